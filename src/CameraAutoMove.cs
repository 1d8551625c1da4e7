using UnityEngine;

public class CameraAutoMove : MonoBehaviour {
    float ratio;
    float orgOrthographicSize;
    float iphone5Ratio = 0.5633803f; 

	// Use this for initialization
	void Start () {
        ratio = (float)(Screen.width) / (float)(Screen.height);
        orgOrthographicSize = camera.orthographicSize;
        // Screens narrower than iphone5Ratio (width/height) get one extra unit of orthographic
        // size.
        if (ratio < iphone5Ratio) {
            camera.orthographicSize = orgOrthographicSize + 1f;
        }
	}
	
	// Update is called once per frame
	void Update () {
        // Scrolls down one world unit per second, independent of frame rate.
        transform.Translate(Vector3.down * Time.deltaTime);
	}
}
