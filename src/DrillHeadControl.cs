/*
 * Drill head unit for the driller. When it wakes, it plays its sprite animation and gives itself a
 * triangular edge collider that points down. On Init it sets the per-second damage that Tile reads
 * while the two overlap, and it adds its heat to the driller.
 */
using UnityEngine;

public class DrillHeadControl : UnitBase
{
    public tk2dSpriteAnimator animator;
    public int damage;
    AudioSource audioSource;
    int heat;
    EdgeCollider2D m_edgeCollider;

    protected override void OnAwake()
    {
        base.OnAwake();
        // Needs property to be loaded already, because its spriteName picks the animation clip.
        animator.Play(property.spriteName);
        m_edgeCollider = GetComponent<EdgeCollider2D>();
        // This is a closed outline: the tip sits at (0, -0.5), and repeating the first point joins
        // the two sides back across the top.
        m_edgeCollider.points = new Vector2[]{new Vector2(-0.5f, 0.5f),
                                                                            new Vector2(0, -0.5f),
                                                                            new Vector2(0.5f, 0.5f),
                                                                            new Vector2(-0.5f, 0.5f)
                                                                            };
    }

    

    

    
    void Update()
    {
        if (MonoSingleton<MainGameLogic>.inst.PauseMainGame)
        {
            return;
        }
    }

    protected override void Init()
    {
        audio.Play();
        // Tile takes this amount per second of overlap, so the engine bonus adds to the drill's
        // own value on every frame of contact.
        damage = (property as DrillProperty).damage+Constant.Damage_Engine;
        heat = (property as DrillProperty).heat;
        m_driller.AddHeat(heat);
    }

    protected override void InitProperty()
    {
        property = MonoSingleton<LoadData>.inst.GetUnitProperty(UnitNames.DrillHead, MonoSingleton<PlayerInfo>.inst.player.DrillLevel);
    }
}
