/*
 * Engine part: on awake it loads the EngineProperty for the player's engine level, adds its force
 * and heat to the driller, and sets the sprite on its "Firer" child.
 */
using UnityEngine;

public class EngineControl : UnitBase {
    private GameObject m_parentDriller;
    private int heat;
    public int force;  

	
	void Start () 
    {
        m_parentDriller = transform.parent.gameObject;
	}
	
	void Update () 
    {
        if(MonoSingleton<MainGameLogic>.inst.PauseMainGame)
        {
            return ;
        }

	
	}

    void OnEnable()
    {      
      
    }

    protected override void Init()
    {
        heat = (property as EngineProperty).heat;
        force = (property as EngineProperty).force;
        
        // Adds this engine's contribution to the driller's running totals.
        m_driller.AddForce(force);
        m_driller.AddHeat(heat);
    }


    protected override void OnAwake() 
    {
        base.OnAwake();
        // Runs after base.OnAwake, so the property is already loaded, and the sprite used is the
        // "Firer" child's instead of the root's.
        sprite = transform.Find("Firer").GetComponent<tk2dSprite>();
        sprite.SetSprite(property.spriteName);
    }

    protected override void InitProperty()
    {
        property = MonoSingleton<LoadData>.inst.GetUnitProperty(UnitNames.Engine, MonoSingleton<PlayerInfo>.inst.player.EngineLevel);
    }


    
}
