using UnityEngine;

/// <summary>
/// Runs in edit mode too, so the sorting layer also applies in the editor.
/// </summary>
[ExecuteInEditMode]
public class EnginFire : MonoBehaviour {
	ParticleSystem partic;
	// Use this for initialization
	void Start () {
		partic = GetComponent<ParticleSystem> ();
		partic.renderer.sortingLayerName = "drill3";

    }
	// Update is called once per frame
	void Update () {
       
       
	}
    
}
