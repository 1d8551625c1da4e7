/*
 * Unit build tray used during a level-up. Messenger events slide it in on LevelUp, slide it out on
 * LevelUpFinish, and store the last clicked extension slot. On a build-button click it places a
 * pooled unit of that type at the slot under the driller, registers it, broadcasts AddUnit and
 * ends the level-up. Listeners are added in Awake and removed in OnDestroy.
 */
using UnityEngine;

public class UnitButtonPanel : MonoBehaviour 
{
	UIPlayTween playTween;
	GameObject extension;
	DrillerControl drillerControl;
	bool isBringIn;

	void Awake()
	{
		Messenger.AddListener("LevelUp", BringIn);
		Messenger.AddListener("LevelUpFinish", BringOut);
		Messenger<GameObject>.AddListener("ClickExtension", ClickExtension);
		Messenger<UnitNames>.AddListener("OnClickBuildBtn", OnClickBuildBtn);
	}

	void OnDestroy()
	{
		Messenger.RemoveListener("LevelUp", BringIn);
		Messenger.RemoveListener("LevelUpFinish", BringOut);
		Messenger<GameObject>.RemoveListener("ClickExtension", ClickExtension);
		Messenger<UnitNames>.RemoveListener("OnClickBuildBtn", OnClickBuildBtn);
	}

	// Use this for initialization
	void Start () 
	{
		playTween = GetComponent<UIPlayTween>();
		drillerControl = MonoSingleton<MainGameLogic>.inst.m_driller.GetComponent<DrillerControl>();
	}

	public void BringIn()
	{
		// The guard stops a repeated LevelUp from replaying the tween. BringOut has no guard and
		// plays the tween backwards on every call.
		if(isBringIn)
		{
			return;
		}
		playTween.Play (true);
		isBringIn = true;
	}

	public void BringOut()
	{
		playTween.Play(false);
		isBringIn = false;
	}

	void OnClickBuildBtn(UnitNames name)
	{
		AddUnit(name);
		
		// The tutorial check does not depend on whether AddUnit placed anything. A Fridge click at
		// the build-button step advances the tutorial even with no slot selected.
		if(MonoSingleton<TutorialManager>.inst.IsInTurorial 
		   && MonoSingleton<TutorialManager>.inst.CurrentStep == TutorialSteps.step_clickBuildBtn
		   && name == UnitNames.Fridge)
		{
			MonoSingleton<TutorialManager>.inst.NextStep();
		}
	}


	void ClickExtension(GameObject extension)
	{
		this.extension = extension;
	}

	void AddUnit(UnitNames unitName)
	{
		// Nothing happens until a ClickExtension message has stored a slot that is still active in
		// the hierarchy.
		if(extension != null && extension.activeInHierarchy)
		{
			BringOut();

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
