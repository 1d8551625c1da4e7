/*
 * Fridge part: loads the FridgeProperty for the player's fridge level and adds its cooling to the
 * driller, which offsets the heat from other units.
 */
using UnityEngine;

public class FridgeControl : UnitBase {
    
    private int cold;
    
    
	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
        if (MonoSingleton<MainGameLogic>.inst.PauseMainGame)
        {
            return ;
        }
       
    }
   
    protected override void Init()
    {
        cold = (property as FridgeProperty).cold;
        sprite.SetSprite(property.spriteName);

        // Cooling is added to the driller's per-second total, so it counts against every unit's
        // heat.
        m_driller.AddCold(cold);
    }

    protected override void InitProperty()
    {
        property = MonoSingleton<LoadData>.inst.GetUnitProperty(UnitNames.Fridge, MonoSingleton<PlayerInfo>.inst.player.FridgeLevel);
    }
}
