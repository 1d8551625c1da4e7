using UnityEngine;

/// <summary>
/// Walks a new player through TutorialSteps. Callers move each step on; the four message steps
/// move on with a tap. Reaching over, or cancelling, saves the tutorial as finished.
/// </summary>
public class TutorialManager : MonoSingleton<TutorialManager>
{
    TutorialSteps currentStep = TutorialSteps.none;
    public TutorialSteps CurrentStep
    {
        get { return currentStep; }
    }

    public bool IsInTurorial
    {
        get { return MonoSingleton<PlayerInfo>.inst.player.FinishTutorial == 0; }
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0) && (currentStep == TutorialSteps.step_welcome || currentStep == TutorialSteps.step_showHeat
            || currentStep == TutorialSteps.step_showGold || currentStep == TutorialSteps.step_over))
        {
            NextStep();
        }
    }

    public void NextStep()
    {
        if (!IsInTurorial)
        {
            return;
        }
        currentStep++;
        if (currentStep == TutorialSteps.over)
        {
            CancelTutorial();
        }
    }

    public void CancelTutorial()
    {
        currentStep = TutorialSteps.over;
        MonoSingleton<PlayerInfo>.inst.player.FinishTutorial = 1;
        MonoSingleton<PlayerInfo>.inst.SaveData();
    }

    public override void Release()
    {
    }
}
