/*
 * Bindable data for the in-game HUD. Each value is an EZData.Property wrapped by a plain C#
 * property, so assigning the plain property pushes the value to its binders. InGamePanel creates
 * one, gives it to its view and fills it through Refresh. OnClick_Pause opens the pause panel and
 * can advance the tutorial.
 */
using UnityEngine;

public class InGameModel  : EZData.Context
{
    public int Gold
    {
        get { return GoldProperty.GetValue(); } // Get value directly from property
        set
        {
            GoldProperty.SetValue(value); // This will trigger update on all attached Binders
        }
    }
    /// <summary>
    /// readonly keeps one Property instance for the model's whole life, so binders holding
    /// GoldProperty stay attached.
    /// </summary>
    private readonly EZData.Property<int> _privateGoldProperty = new EZData.Property<int>();
    public EZData.Property<int> GoldProperty { get { return _privateGoldProperty; } }

    /// <summary>
    /// Gold bar fill; InGamePanel.Refresh sets it to 1 while a level-up is running.
    /// </summary>
    public float GoldBarValue {
        get {
            return GoldBarValueProperty.GetValue();
        }
        set {
            GoldBarValueProperty.SetValue(value);
        }
    }
    private readonly EZData.Property<float> _privateGoldBarValueProperty = new EZData.Property<float>();
    public EZData.Property<float> GoldBarValueProperty { get { return _privateGoldBarValueProperty; } }

    public int Diamond {
        get {
            return DiamondProperty.GetValue();
        }
        set {
            DiamondProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<int> _privateDiamondProperty = new EZData.Property<int>();
    public EZData.Property<int> DiamondProperty { get { return _privateDiamondProperty; } }

    public int Distance {
        get {
            return DistanceProperty.GetValue();
        }
        set {
            DistanceProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<int> _privateDistanceProperty = new EZData.Property<int>();
    public EZData.Property<int> DistanceProperty { get { return _privateDistanceProperty; } }

    /// <summary>
    /// Heat bar fill, copied unchanged from InGamePanel.Refresh.
    /// </summary>
    public float HeatBarValue {
        get {
            return HeatBarValueProperty.GetValue();
        }
        set {
            HeatBarValueProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<float> _privateHeatBarValueProperty = new EZData.Property<float>();
    public EZData.Property<float> HeatBarValueProperty { get { return _privateHeatBarValueProperty; } }

    /// <summary>
    /// Text such as "x 2", built from the float ratio by InGamePanel.Refresh, which also compares
    /// against it to detect a change.
    /// </summary>
    public string GoldRatio {
        get {
            return GoldRatioProperty.GetValue();
        }
        set {
            GoldRatioProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<string> _privateGoldRatioProperty = new EZData.Property<string>();
    public EZData.Property<string> GoldRatioProperty { get { return _privateGoldRatioProperty; } }

    /// <summary>
    /// Shows or hides the heat warning; Refresh copies heatWarn here and powerWarn into the power
    /// warning below.
    /// </summary>
    public bool VisableHeatWarning {
        get {
            return VisableHeatWarningProperty.GetValue();
        }
        set {
            VisableHeatWarningProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<bool> _privateVisableHeatWarningProperty = new EZData.Property<bool>();
    public EZData.Property<bool> VisableHeatWarningProperty { get { return _privateVisableHeatWarningProperty; } }

    public bool VisablePowerWarning {
        get {
            return VisablePowerWarningProperty.GetValue();
        }
        set {
            VisablePowerWarningProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<bool> _privateVisablePowerWarningProperty = new EZData.Property<bool>();
    public EZData.Property<bool> VisablePowerWarningProperty { get { return _privateVisablePowerWarningProperty; } }

    /// <summary>
    /// The pause panel opens first; the tutorial advances only on the pause-button step, so clicks
    /// at other steps skip nothing.
    /// </summary>
    public void OnClick_Pause() {
        MonoSingleton<PageControl>.inst.BringPausePanel(true);
        if (MonoSingleton<TutorialManager>.inst.CurrentStep == TutorialSteps.step_pauseBtn) {
            MonoSingleton<TutorialManager>.inst.NextStep();
        }
    }
}
