/*
 * Pooled explosion effect. On the first Update after each enable it plays its sound and starts the
 * animation. After two seconds it stops the animation and returns to the pool. OnDisable clears
 * hasInit so a reused instance starts again.
 */
using UnityEngine;

public class Explosion : MonoBehaviour {
    public Animator explosionAnimator;
    private float beginTime;
    private bool hasInit = false;
    private float needTime = 2;

	void Awake () 
    {
	}

	void Start () 
    {
	}

	void Update () {
        if (!hasInit)
        {
            Init();
        }
        if ((Time.time - beginTime) > needTime)
        {
            explosionAnimator.SetBool("Enable", false);
            ObjectPoolManager.destroyPooled(gameObject);
        }
	}


    void OnDisable()
    {
        hasInit = false;
    }
    void Init()
    {
        hasInit = true;
        audio.Play();
        beginTime = Time.time;
        explosionAnimator.SetBool("Enable", true);
    }
}
