/*
 * Laser part: on awake it loads stats for the player's laser level and adds its heat to the
 * driller. It then sweeps its emitter back and forth while Update fires a raycast every unpaused
 * frame, damaging terrain tiles or setting off lava rocks and sizing its beam to the hit.
 */
using UnityEngine;
using System.Collections;

public class LaserControl : UnitBase {
   

    private float laserDis = 5;
    public tk2dSprite laserEmitterSprite;
    public GameObject laserRing;
    public tk2dSprite laserLine;
    private int damage;
    private int heat;
    private float needRotateTime = 2f;
    private float rotateAngle = 15f;
    private bool rotateToLeft = false;
    private float rotateTime = 0;

    private AudioSource audioSource;
    protected override void OnAwake()
    {
        base.OnAwake();

        // base.OnAwake has already run InitProperty and Init at this point, so damage and heat are
        // set.
        laserRing.SetActive(true);
        laserEmitterSprite.transform.localEulerAngles = new Vector3(0, 0, -0.5f * rotateAngle * Time.deltaTime);
        StartCoroutine("AutoRotate");

        // Set at the end of awake, so OnEnable only restarts the sweep once awake has finished.
        hasOnAwake = true;
    }

    private void Fire()
    {
        // Casts only against the terrain layer.
        int terrainLayer = 1 << Constant.Layer_Terrain;

        // Casts from the emitter along its down direction for up to laserDis units.
        RaycastHit2D hit2D = Physics2D.Raycast(laserEmitterSprite.transform.position, -laserEmitterSprite.transform.up, laserDis, terrainLayer);
        
        if (hit2D.collider != null)
        {
            Tile tmpTile = hit2D.collider.GetComponent<Tile>();
            if (tmpTile != null)
            {
                // Damage is scaled by frame time, so damage is a per-second rate.
                tmpTile.Damage(damage * Time.deltaTime);
                float distance = Vector3.Distance(hit2D.point, laserEmitterSprite.transform.position);
                laserLine.scale = new Vector3(1, distance, 1);
                laserRing.transform.position = hit2D.point;
            }
            else //如果不是土地，是道具
            {
                // A collider on the terrain layer without a Tile leaves the beam drawn as it was
                // last frame, unless it is a lava rock.
                LavaRockLogic tmpLog = hit2D.collider.GetComponent<LavaRockLogic>();

                if (tmpLog != null)
                {
                    float distance = Vector3.Distance(hit2D.point, laserEmitterSprite.transform.position);
                    laserLine.scale = new Vector3(1, distance, 1);
                    laserRing.transform.position = hit2D.point;
                    tmpLog.Explode();
                }
            }
        }
        else
        {
            // On a miss, the beam is drawn at full length, with the ring at its end point.
            laserLine.scale = new Vector3(1, laserDis, 1);
            laserRing.transform.position = laserEmitterSprite.transform.position - laserEmitterSprite.transform.up * laserDis;
        }
    }
    void Update()
    {
        if (MonoSingleton<MainGameLogic>.inst.PauseMainGame || Time.timeScale == 0)
        {
            return;
        }

        Fire();
    }

    private bool hasOnAwake = false;
    void OnEnable()
    {
        if (hasOnAwake)
        {
            // Restarting the sweep after the object is re-enabled.
            StopCoroutine("AutoRotate");
            StartCoroutine("AutoRotate");
        }
    }
    IEnumerator AutoRotate()
    {
        float needTime = 0.6f;
        float passTime = 0;
        float targetAngle = 30;
        // passTime is reset to 0 whenever it reaches needTime, so the loop never ends. Each pass
        // swings from -targetAngle to +targetAngle in 0.6 seconds, then the direction flips.
        while (passTime < needTime)
        {
            if (MonoSingleton<MainGameLogic>.inst.PauseMainGame)
            {
                // While paused, the sweep waits without advancing.
                yield return null;
            }
            else
            {
                float lerpVal = passTime / needTime;
                float angle = Mathf.Lerp(-targetAngle, targetAngle, lerpVal);
                laserEmitterSprite.transform.localEulerAngles = new Vector3(0, 0, angle);
                passTime += Time.deltaTime;
                if (passTime >= needTime)
                {
                    passTime = 0;
                    targetAngle = -targetAngle;
                }

                yield return null;
            }
        }
    }

    protected override void Init()
    {
        LaserProperty property = (LaserProperty)this.property;

        laserEmitterSprite.SetSprite(property.spriteName);
        // Damage is the level's value plus a shared laser constant.
        damage = property.damage + Constant.Damage_Laser;
        heat = property.heat;
        
        m_driller.AddHeat(heat);
    }


    protected override void InitProperty()
    {
        property = MonoSingleton<LoadData>.inst.GetUnitProperty(UnitNames.Laser, MonoSingleton<PlayerInfo>.inst.player.LaserLevel);
    }
}
