/*
 * Breakable terrain tile reused from a pool. InitTile resets its sprite, health, tint and links
 * for a given type and depth level. The drill head wears it down each second and throws debris,
 * while other driller parts chip it on contact and on impact. When health reaches zero it drops
 * any ore, plays a crumble sound and returns to the pool. UpdateVisuals darkens the tile as it
 * weakens.
 */
using System.Collections.Generic;
using UnityEngine;

public class Tile : MonoBehaviour
{
    public Transform block;
    /// <summary>
    /// OrgHealth is the full health that other code scales damage from, and Health is what remains.
    /// </summary>
    public float OrgHealth = 1;
    public float Health = 1;
    private float m_baseHealth;
    public new BoxCollider2D collider;
    public TileType tileType;
    public TileName tileName;
    public List<string> Variations;
    public List<string> DamageSprites;
    public TileDebris debrisName;
    public tk2dSprite m_sprite;
    public tk2dSprite m_damageSprite;
    float lastDebrisTime = 0f;
    /// <summary>
    /// Minimum number of seconds between debris bursts from the drill.
    /// </summary>
    float createDebrisInteval = 0.2f;
    Color orgColor = Color.white;
    public OreTileLogic oreTileLogic;
    void Awake()
    {
    }

    void OnEnable()
    {
        m_damageSprite.gameObject.SetActive(false);
    }

    void OnDestroy()
    {
    }

    public void InitTile(TileProperty tileProperty,int level)
    {
        tileType = TileType.Tile;
        collider.enabled = true;
        string tileSpriteName = MonoSingleton<LoadData>.inst.GetTileSpriteName(tileProperty.tileName);
        m_sprite.SetSprite(tileSpriteName);
        tileName = tileProperty.tileName;
        // Deeper tiles get 1.5 more health per level; durable 3 at level 5 gives 3 + 6 = 9.
        Health = tileProperty.durable+1.5f*(level-1);
        OrgHealth = Health;
        m_baseHealth = Health;
        // Random brightness from half to one and a half times white, with alpha set back to 1.
        orgColor = Random.Range(0.5f, 1.5f) * Color.white;
        orgColor.a = 1f;
        m_sprite.color = orgColor;
        // Cleared so that a pooled tile never keeps the previous ore or block; callers set them
        // afterwards.
        oreTileLogic = null;
        block = null;
        switch (tileProperty.tileName)
        {
            case TileName.Dirt:
                debrisName = TileDebris.DirtDebris;
                break;
            case TileName.HardIce:
            case TileName.Ice:
                debrisName = TileDebris.IceDebris;
                break;
            case TileName.Stone:
                debrisName = TileDebris.StoneDebris;
                break;
            case TileName.TempleBlock:
                debrisName = TileDebris.TempleDebris;
                break;
        }
    }

    void OnTriggerStay2D(Collider2D _colision)
    {
        DrillHeadControl _drillhead = _colision.GetComponent<DrillHeadControl>();
        if (_drillhead != null)
        {
            // Continuous wear: the drill's damage per second times the frame time, with at most
            // one debris burst every 0.2 s.
            Damage(_drillhead.damage * Time.deltaTime);

            if (Time.time - lastDebrisTime > createDebrisInteval)
            {
                CreateDebris(_colision.transform.position, 0.5f);
                lastDebrisTime = Time.time;
            }
        }
        else if (_colision.gameObject.tag == "Driller")
        {
            // Other driller parts tagged Driller chip off 0.2 on every stay callback.
            Damage(0.2f);
        }
    }

    void OnTriggerEnter2D(Collider2D _colision)
    {
         DrillHeadControl _drillhead = _colision.GetComponent<DrillHeadControl>();
        if (_drillhead != null){
            if (MainGameLogic.Exist())
            {
                float val = MainGameLogic.inst.drillControl.VelocityPercent;
                // drillhead.damage already includes Damage_Engine, so this works out to
                // VelocityPercent × (drill property damage − 8).
                float damage = val* (_drillhead.damage - Constant.Damage_Engine - 8f);
            Damage(damage);
            }
          

        }
    }


    void OnCollisionEnter2D(Collision2D _colision)
    {
        if (_colision.gameObject.tag == "Driller")
        {
            // Impact damage scales with speed, so a relative speed of 10 deals 4.
            Damage(_colision.relativeVelocity.magnitude * 0.4f);
        }
    }

    public void CreateDebris(Vector2 _point, float _scale)
    {
        GameObject clone = MonoSingleton<PoolManager>.inst.GetObject("TileDebris", _point, Quaternion.identity);
            Debris _debris = clone.GetComponent<Debris>();
            _debris.Init(debrisName);
        clone.transform.localScale = new Vector3(_scale, _scale);
    }

    public void Damage(float _damage)
    {
        Health -= _damage;

        // Breaking throws three full-size debris pieces before the tile and its ore marker go back
        // to the pool.
        if (Health <= 0)
        {
            for (int i = 0; i < 3; i++)
            {
                CreateDebris(transform.position, 1f);
            }
            DropOre();
            MonoSingleton<AudioManager>.inst.PlayCrumble();
            ObjectPoolManager.destroyPooled(gameObject);
        }
        UpdateVisuals();
    }

    void DropOre()
    {
        if (oreTileLogic == null)
        {
            return;
        }
        // Each drop is spawned at the tile with a random rotation, and then the ore marker is
        // returned to the pool.
        foreach (var each in oreTileLogic.PrefabDropNames)
        {
            MonoSingleton<PoolManager>.inst.GetObject(each.ToString(),transform.position, Quaternion.Euler(0f, 0, Random.Range(-180f,180f)));
        }
        ObjectPoolManager.destroyPooled(oreTileLogic.gameObject);
    }

    void UpdateVisuals()
    {
        float healthPercent = Health / m_baseHealth;
        // The last step below Health wins. A base of 9 with 3 sprites gives steps 0, 3 and 6, so
        // Health 5 shows sprite 1 and Health 8 shows sprite 2.
        float eachPercent = m_baseHealth / DamageSprites.Count;

        for (int i = 0; i < DamageSprites.Count; i++)
        {
            float curVal = i * eachPercent;
            if (Health > curVal)
            {
                m_damageSprite.SetSprite(DamageSprites[i]);
            }
        }
        // Fades from orgColor at full health to gray at zero.
        m_sprite.color = Color.Lerp(Color.gray, orgColor, healthPercent);
    }

    void OnBecameVisible()
    {
        // Tiles that are off screen take no contacts.
        collider.enabled = true;
    }
    void OnBecameInvisible()
    {
        collider.enabled = false;
    }
}
