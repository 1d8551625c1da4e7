/*
 * Drives one unit build button. Awake binds a UnitButtonItem context to the view. Start caches the
 * sprite, the driller's DrillerControl and the starting position, then calls Init. Init reads the
 * player's level for this unitName and shows the sprite that LoadData returns for that level.
 * Engine and Laser also get a back sprite. A click broadcasts OnClickBuildBtn with the unit name
 * for any listener to act on.
 */
using UnityEngine;

public class MoveUnitIcon : MonoBehaviour 
{
	public NguiRootContext View;
	public UnitButtonItem Context;
	public UnitNames unitName;
	UISprite sprite;

	DrillerControl drillerControl;
	Vector3 orgPos = Vector3.zero;

	void Awake()
	{
		Context = new UnitButtonItem();
		View.SetContext(Context);
	}

	void Start () 
	{
		sprite = GetComponent<UISprite>();
		drillerControl = MonoSingleton<MainGameLogic>.inst.m_driller.GetComponent<DrillerControl>();
		orgPos = transform.localPosition;
		Init();
	}
	
	void Init()
	{
		// Units not matched by the switch keep level 1. The back sprite is hidden first, so only
		// Engine and Laser turn it on.
		int level = 1;
		Context.VisibleUnitBack = false;
		switch (unitName)
		{
		case UnitNames.DrillHead:
			level = MonoSingleton<PlayerInfo>.inst.player.DrillLevel;
			break;
		case UnitNames.Engine:
			level = MonoSingleton<PlayerInfo>.inst.player.EngineLevel;
			Context.UnitSpriteBackName = "yinqing_back";
			Context.VisibleUnitBack = true;

			break;
		case UnitNames.Fridge:
			level = MonoSingleton<PlayerInfo>.inst.player.FridgeLevel;
			break;
		case UnitNames.Laser:
			level = MonoSingleton<PlayerInfo>.inst.player.LaserLevel;
			Context.UnitSpriteBackName = "jiguang_back";
			Context.VisibleUnitBack = true;

			break;
		}

		UnitProperyBase prop = MonoSingleton<LoadData>.inst.GetUnitProperty(unitName, level);
		Context.UnitSpriteName = prop.spriteName;
	}

	void OnClick()
	{
		Messenger<UnitNames>.Broadcast("OnClickBuildBtn", unitName);
	}

	/// <summary>
	/// Acts only on an extension slot that exists and is active. It restores the icon's start
	/// position, places a pooled unit of this type under the driller at the slot's local position,
	/// registers it, broadcasts AddUnit and ends the level-up.
	/// </summary>
	void AddUnit(GameObject extension)
	{
		if(extension != null && extension.activeInHierarchy)
		{
			transform.localPosition = orgPos;

			GameObject unit = MonoSingleton<PoolManager>.inst.GetObject(unitName.ToString());
			unit.transform.parent = drillerControl.transform;
			unit.transform.localPosition = extension.transform.localPosition;
			unit.transform.localRotation = Quaternion.identity;

			drillerControl.AddUnit(unit);
			Messenger.Broadcast("AddUnit");
			
			MonoSingleton<MainGameLogic>.inst.EndLevelUp();
		}
	}
}
