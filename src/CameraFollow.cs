/*
 * Trails Target in 2D at an offset, easing toward it each frame, and zooms out one unit on screens
 * narrower than iphone5Ratio.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public Transform Target;
    public Vector2 Offset;
    public float TransitionParam;
    float ratio;
    float orgOrthographicSize;
    float iphone5Ratio = 0.5633803f; 

    void Start()
    {
        TransitionParam = 0;
        ratio = (float)(Screen.width) / (float)(Screen.height);
        orgOrthographicSize = camera.orthographicSize;
        // For example, 720x1280 gives 0.5625, which is below the threshold, so orthographicSize
        // grows by 1; 768x1024 gives 0.75 and is left alone.
        if (ratio < iphone5Ratio) {
            camera.orthographicSize = orgOrthographicSize + 1f;
        }
    }

    void LateUpdate()
    {
        Vector2 pos = Target.position + (Vector3)Offset;
        // At 30 fps, 0.033*5 is about 0.17, so each frame covers about a sixth of the gap.
        float smoothTime = Mathf.Clamp01(Time.deltaTime * 5);
        transform.position = (Vector3)Vector2.Lerp(transform.position, pos, smoothTime) + Vector3.back * 5;
    }
}
