/*
 * HUD singleton that owns an InGameModel bound to its view and updates it through Refresh. Arrow
 * button presses and releases become TurnLeft and TurnRight messages, and each can advance the
 * tutorial. ShowTopPanel messages dim or restore the top panel.
 */
using UnityEngine;

public class InGamePanel : MonoSingleton<InGamePanel> {
    public UIProgressBar depthBar;
    public UIProgressBar goldBar;
    public UIProgressBar heatBar;
    public UIPlayTween goldDoubleTween;
    public GameObject m_driller;
    GameObject devourer;
    private float maxDevourerDis = 100f;
    private float maxDevourerDisInUI = 250f;
    public Camera UICamera;
    public NguiRootContext View;
    public InGameModel Context;
    public UIPanel topPanel;

    void Awake() {
        // The context is created in Awake, so it exists before any Refresh call; the ShowTopPanel
        // listener is removed in Release.
        Context = new InGameModel();
        View.SetContext(Context);
        Messenger<bool>.AddListener("ShowTopPanel", ShowTopPanel);
    }

    public override void Release() {
        Messenger<bool>.RemoveListener("ShowTopPanel", ShowTopPanel);
    }
    // Use this for initialization
    void Start() {
        devourer = GameObject.Find("Devourer");
        m_driller = MonoSingleton<MainGameLogic>.inst.m_driller;
    }

    public void Refresh(int gold, int diamond, int distance, float goldBarValue, float heatBarValue, float goldRatio, bool heatWarn, bool powerWarn) {
        Context.Gold = gold;
        Context.Diamond = diamond;
        Context.Distance = distance;
        // During a level-up the gold bar shows full, whatever goldBarValue is.
        if (MonoSingleton<MainGameLogic>.inst.IsLevellingUp) {
            Context.GoldBarValue = 1f;
        } else {
            Context.GoldBarValue = goldBarValue;
        }
        Context.HeatBarValue = heatBarValue;
        // Runs only when the ratio text changes and the ratio isn't 1. Going from "x 1" to 2 shows
        // "X 2" and plays the tween once, while a second 2 matches "x 2" and does nothing.
        if (Context.GoldRatio != ("x " + goldRatio) && goldRatio != 1) {
            MonoSingleton<TextPanel>.inst.ShowGold("X " + goldRatio);
            goldDoubleTween.Play(true);
        }
        Context.GoldRatio = ("x " + goldRatio);

        Context.VisableHeatWarning = heatWarn;
        Context.VisablePowerWarning = powerWarn;
    }

    public void BtnTurnLeftPress() {
        TutorialTrigger();
        // Press sends true and the matching release sends false, so a receiver can treat the
        // button as held between them.
        Messenger<bool>.Broadcast("TurnLeft", true);
    }

    public void BtnTurnLeftRelease() {
        TutorialTrigger();
        Messenger<bool>.Broadcast("TurnLeft", false);
    }

    public void BtnTurnRightPress() {
        TutorialTrigger();
        Messenger<bool>.Broadcast("TurnRight", true);
    }

    public void BtnTurnRightRelease() {
        TutorialTrigger();
        Messenger<bool>.Broadcast("TurnRight", false);
    }

    void TutorialTrigger() {
        if (MonoSingleton<TutorialManager>.inst.CurrentStep == TutorialSteps.step_pressArrowBtn) {
            MonoSingleton<TutorialManager>.inst.NextStep();
        }
    }

    private void ShowTopPanel(bool isShow) {
        // Half alpha when hidden, full when shown.
        topPanel.alpha = isShow ? 1 : 0.5F;
    }
}
