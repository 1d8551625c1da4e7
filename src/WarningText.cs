/*
 * Caches its UILabel at Start and has a coroutine, StartMove, that alternates an isIn phase on a
 * one-second cycle.
 */
using UnityEngine;
using System.Collections;

public class WarningText : MonoBehaviour {

    UILabel label;
    
	// Use this for initialization
	void Start () {
        label = GetComponent<UILabel>();
	}

	// Update is called once per frame
	void Update () {
	    
	}

    /// <summary>
    /// Runs one step per frame until stopped: passTime climbs to needTime (1 s), then resets and
    /// flips isIn.
    /// </summary>
    IEnumerator StartMove()
    {
        float needTime = 1f;
        float passTime = 0f;
        bool isIn=false;
        while(true){
            if(passTime<needTime){
                passTime+=Time.deltaTime;
                if(isIn){

                }else{

                }
            }else{
                passTime=0f;
                isIn=!isIn;
            }
            yield return null;
        }
    }
}
