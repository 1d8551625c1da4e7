/*
 * Pause menu. PausePanel binds a PausePanleContext to the view in Awake. The context's handlers
 * close the panel, leave for the main menu by surrendering the current run, or restart by loading
 * Level4. Both leaving and restarting cancel any running tutorial first.
 */
using UnityEngine;
using EZData;

public class PausePanleContext : Context
{
	private readonly Property<string> _privateDrillerTextProperty = new Property<string>();
	public Property<string> DrillerTextProperty
	{
		get { return _privateDrillerTextProperty; }
	}
	public string DrillerText
	{
		get { return DrillerTextProperty.GetValue(); }
		set { DrillerTextProperty.SetValue(value);}
	}
	private readonly Property<string> _privateEngineTextProperty = new Property<string>();
	public Property<string> EngineTextProperty
	{
		get { return _privateEngineTextProperty; }
	}
	public string EngineText
	{
		get { return EngineTextProperty.GetValue(); }
		set { EngineTextProperty.SetValue(value);}
	}
	private readonly Property<string> _privateLaserTextProperty = new Property<string>();
	public Property<string> LaserTextProperty
	{
		get { return _privateLaserTextProperty; }
	}
	public string LaserText
	{
		get { return LaserTextProperty.GetValue(); }
		set { LaserTextProperty.SetValue(value);}
	}
	private readonly Property<string> _privateFridgeTextProperty = new Property<string>();
	public Property<string> FridgeTextProperty
	{
		get { return _privateFridgeTextProperty; }
	}
	public string FridgeText
	{
		get { return FridgeTextProperty.GetValue(); }
		set { FridgeTextProperty.SetValue(value);}
	}



	public void OnClick_Close()
	{
		MonoSingleton<PageControl>.inst.BringPausePanel(false);
	}


	/// <summary>
	/// The main menu is reached by surrendering the run through the driller rather than by loading
	/// a level directly. The panel is closed before the surrender.
	/// </summary>
	public void OnClick_MainMenu()
	{
		if(MonoSingleton<TutorialManager>.inst.IsInTurorial)
		{
			MonoSingleton<TutorialManager>.inst.CancelTutorial();
		}

		OnClick_Close();
		MonoSingleton<MainGameLogic>.inst.drillControl.Surrender();
	}
	/// <summary>
	/// Restarting loads Level4, the same level RewardModel.PlayAgain loads, without calling
	/// OnClick_Close first.
	/// </summary>
	public void OnClick_PlayAgain()
	{
		if(MonoSingleton<TutorialManager>.inst.IsInTurorial)
		{
			MonoSingleton<TutorialManager>.inst.CancelTutorial();
		}

		MonoSingleton<LoadLevel>.inst.LoadLevelTo("Level4");
	}
}

public class PausePanel : MonoBehaviour 
{
	public NguiRootContext View;
	public PausePanleContext Context;

	void Awake()
	{
		Context = new PausePanleContext();
		View.SetContext(Context);
	}

}
