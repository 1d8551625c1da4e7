/*
 * Shows a one-button alert. AlertPanel creates an AlertPanelContext in Awake and binds it to the
 * NGUI view. Init copies the title, hint and button text into the bound properties and asks
 * PageControl to bring the panel in. OnClickBtn asks PageControl to take it out again. Init needs
 * Awake to have run first, because Context is only created there.
 */
using UnityEngine;
using EZData;

public class AlertPanelContext : Context
{
	private readonly Property<string> _privateTitleProperty = new Property<string>();
	public Property<string> TitleProperty
	{
		get { return _privateTitleProperty; }
	}
	public string Title
	{
		get { return TitleProperty.GetValue(); }
		set { TitleProperty.SetValue(value);}
	}

	private readonly Property<string> _privateHintProperty = new Property<string>();
	public Property<string> HintProperty
	{
		get { return _privateHintProperty; }
	}
	public string Hint
	{
		get { return HintProperty.GetValue(); }
		set { HintProperty.SetValue(value);}
	}

	private readonly Property<string> _privateBtnTextProperty = new Property<string>();
	public Property<string> BtnTextProperty
	{
		get { return _privateBtnTextProperty; }
	}
	public string BtnText
	{
		get { return BtnTextProperty.GetValue(); }
		set { BtnTextProperty.SetValue(value);}
	}

	/// <summary>
	/// Bound to the view's button; it hides the panel through the same PageControl call that Init
	/// uses, passing false.
	/// </summary>
	public void OnClickBtn()
	{
		MonoSingleton<PageControl>.inst.BringAlertPanel(false);
	}
}


public class AlertPanel : MonoSingleton<AlertPanel> 
{
	public NguiRootContext View;
	public AlertPanelContext Context;

	void Awake()
	{
		Context = new AlertPanelContext();
		View.SetContext(Context);
	}

	/// <summary>
	/// The texts are set before the panel is brought in, so it appears already filled.
	/// </summary>
	public void Init(string title, string hint, string btnText)
	{
		Context.Title = title;
		Context.Hint = hint;
		Context.BtnText = btnText;

		MonoSingleton<PageControl>.inst.BringAlertPanel(true);
	}

	public override void Release()
	{

	}
}
