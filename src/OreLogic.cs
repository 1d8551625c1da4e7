/*
 * Loose ore pickup pulled toward the driller by physics. When it touches one of the driller's
 * child colliders, it credits its OreValue, plays the collect sound and returns to the pool. Its
 * collider is active only while it is on screen.
 */
using UnityEngine;

public class OreLogic : MonoBehaviour {
    GameObject m_driller;
    MainGameLogic m_mainGameLogic;
    public int OreValue = 1;
    public new CircleCollider2D collider;

	void Start () 
	{
        if (MainGameLogic.Exist())
        {
            m_driller = MainGameLogic.inst.m_driller;
            m_mainGameLogic = MainGameLogic.inst;
        }
        else
        {
            // Removes only this component, so the pickup stays in the scene with no pull and no
            // collection.
            Destroy(this);
        }
	}
	
	void FixedUpdate ()
    {
        // Making the body kinematic while the game is paused freezes it in place.
        rigidbody2D.isKinematic = m_mainGameLogic.PauseMainGame;
        if (rigidbody2D.isKinematic)
        {
            return;
        }
        Vector3 diff = m_driller.transform.position - transform.position;
        float dist = diff.magnitude;
        // The pull weakens with the square of the distance fraction. At 10 units the scale is (1 −
        // 0.5)² = 0.25, and from 20 units on it is 0.
        float scale = 1 - Mathf.Clamp01(dist / 20);
        scale = scale * scale;
        rigidbody2D.AddForce(scale * diff.normalized * 20 * Time.fixedDeltaTime);

    }

    void OnCollisionEnter2D(Collision2D _collision2D)
    {
        if (m_driller == null)
            return;
        if (m_mainGameLogic.PauseMainGame)
        {
            return;
        }
        if (_collision2D.collider!=null&&_collision2D.collider.transform.parent == m_driller.transform)
        {
            m_driller.GetComponent<DrillerControl>().AddOre(OreValue);
            ObjectPoolManager.destroyPooled(gameObject);
            m_driller.audio.PlayOneShot(m_driller.GetComponent<DrillerControl>().CollectOreSound);
        }
    }

    void OnBecameVisible()
    {
        collider.enabled = true;
    }
    void OnBecameInvisible()
    {
        collider.enabled = false;
    }
}
