/*
 * Empty Start and Update; attaching this component has no effect.
 */
using UnityEngine;

public class TileManger : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
