using UnityEngine;

/// <summary>
/// Holds X and Y as doubles; its Start and Update do nothing.
/// </summary>
public class GlobalWorldCoordinates : MonoBehaviour {
    public double X;
    public double Y;
    
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
