/*
 * Lava rock hazard placed among the terrain tiles. When the driller touches it by trigger or
 * collision, it explodes once. The blast damages nearby tiles by type and distance, raises the
 * driller's heat, spawns a pooled explosion effect and returns the rock to the pool. While on
 * screen its collider is on and its sprite pulses in alpha, and off screen both stop. Several
 * contact callbacks can fire, so the Exploded flag, reset in OnEnable, stops a second explosion
 * within one use.
 */
using UnityEngine;
using System.Collections;

public class LavaRockLogic : MonoBehaviour
{
    public bool Exploded;
    /// <summary>
    /// Taken from MainGameLogic in Start, and stays null when no MainGameLogic exists.
    /// </summary>
    private DrillerControl m_driller;
    public new BoxCollider2D collider;
    public tk2dSprite sprite;
    public Transform myTransform;
    private float radius = 3f;

    void Awake()
    {
        myTransform = transform;
    }

    // Use this for initialization
    void Start()
    {
        if (MainGameLogic.Exist())
        {
            m_driller = MainGameLogic.inst.drillControl;
        }
    }

    /// <summary>
    /// Runs until stopped. Alpha falls from 1 to 0.5 over 0.8 s, then climbs back, and the
    /// direction flips each time passTime exceeds needTime.
    /// </summary>
    IEnumerator ChangeAlpha()
    {
        float needTime = 0.8f;
        float passTime = 0f;
        bool fadeIn = false;
        float alpha = 1;
        Color col = sprite.color;
        while (true)
        {
            float lepVal = passTime / needTime;
            if (fadeIn)
            {
                alpha = Mathf.Lerp(0.5f, 1f, lepVal);
            }
            else
            {
                alpha = Mathf.Lerp(1f, 0.5f, lepVal);
            }
            // Read again each frame so that only alpha changes and any other colour change is
            // kept.
            col = sprite.color;
            col.a = alpha;
            sprite.color = col;

            passTime += Time.deltaTime;
            if (passTime > needTime)
            {
                passTime = 0;
                fadeIn = !fadeIn;
            }
            yield return null;
        }
    }

    void OnEnable()
    {
        Exploded = false;
    }

    void OnTriggerStay2D(Collider2D _colision)
    {
        if (_colision.GetComponent<DrillerControl>() != null)
        {
            Explode();
        }
    }

    public void Explode()
    {
        if (Exploded)
            return;
        Exploded = true;


        // Deeper rocks blast wider. For example, at y = -1200 the 1000 threshold applies, which
        // gives a radius of 4.5.
        if (Mathf.Abs(myTransform.position.y) > 1400f)
        {
            radius = 5f;
        }
        else if (Mathf.Abs(myTransform.position.y) > 1000f)
        {
            radius = 4.5f;
        }
        else if (Mathf.Abs(myTransform.position.y) > 600f)
        {
            radius = 3.5f;
        }
        else
        {
            radius = 3f;
        }
        Collider2D[] cols = Physics2D.OverlapCircleAll(myTransform.position, radius);
        foreach (Collider2D col in cols)
        {
            float heatScale = 0.1f;
            Tile _tile = col.GetComponent<Tile>();
            if (_tile != null)
            {
                float dist = (col.transform.position - myTransform.position).magnitude;
                // Linear falloff. At radius 4 and distance 1 the modifier is 0.75, and anything at
                // or past the edge gets 0.
                float modifier = 1 - dist / radius;
                modifier = Mathf.Clamp01(modifier);

                float damage = 0;

                // Damage is a share of the tile's full health, chosen by type, and other tile
                // types keep 0. Example: stone with OrgHealth 10 at modifier 0.75 takes 7 × 0.75 =
                // 5.25.
                switch (_tile.tileName)
                {
                    case TileName.Dirt:
                        damage = _tile.OrgHealth;
                        break;
                    case TileName.Stone:
                        damage = _tile.OrgHealth * 0.7f;
                        break;
                    case TileName.HardIce:
                    case TileName.Ice:
                    case TileName.TempleBlock:
                        damage = _tile.OrgHealth * 0.5f;
                        break;
                }
                _tile.Damage(damage * modifier);
            }

            
            // Each UnitBase collider in range adds heat separately, measured from that collider.
            // Several driller parts near the blast therefore add heat several times, and one part
            // at modifier 1 adds a tenth of MaxHeat.
            bool isDirller = col.GetComponent<UnitBase>() != null;
            if (isDirller)
            {
                float dist = (col.transform.position - myTransform.position).magnitude;
                float modifier = 1 - dist / radius;
                modifier = Mathf.Clamp01(modifier);
                m_driller.CurrentHeat += DrillerControl.MaxHeat * heatScale * modifier;
            }
        }
        Messenger.Broadcast("LavaExplosion");
        // The effect is spawned and the rock returned to the pool only after the whole overlap has
        // been processed.
        MonoSingleton<PoolManager>.inst.GetObject("Explosion", myTransform.position, Quaternion.identity);
        ObjectPoolManager.destroyPooled(gameObject);
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.tag == "Driller")
        {
            Explode();
        }
    }

    void OnCollisionEnter2D(Collision2D _colision)
    {
        if (_colision.transform.GetComponent<DrillerControl>() != null)
        {
            Explode();
        }
    }

    void OnBecameVisible()
    {
        collider.enabled = true;
        // Stops any running pulse first so that only one ChangeAlpha ever runs.
        StopAllCoroutines();
        StartCoroutine("ChangeAlpha");
    }
    void OnBecameInvisible()
    {
        StopAllCoroutines();
        collider.enabled = false;
    }
}
