/*
 * Opens and closes UI panels by playing their tweens forward or back, each paired with one of two
 * masks. The first mask sits under ordinary panels; the second sits under dialogs such as the
 * message box, no-money, alert and leaderboard-select panels. Every bring-in plays a mask and then
 * records the panel in lastPanel, so a tap on an unblocked mask can close that panel. Bringing in
 * the second mask saves lastPanel and bringing it out restores it, letting a dialog close back to
 * the panel beneath. The pause and reward panels also set Time.timeScale to 0.
 */
using UnityEngine;

public class PageControl : MonoSingleton<PageControl>
{
    public UIPlayTween IAPPanelTween;
    public UIPlayTween MainPanelTween;
    public UIPlayTween RankPanelTween;
    public UIPlayTween NoMoneyPanelTween;
    public UIPlayTween LeaderboardSelectTween;
    public UIPlayTween PausePanelTween;
    public UIPlayTween RewardPanelTween;
    public UIPlayTween RevivePanelTween;

    public UIPlayTween firstMask;
    public UIPlayTween secondMask;

    public UIPlayTween messageBoxTween;
    public UIPlayTween AlertPanelTween;

    /// <summary>
    /// The most recently opened panel, so closing a mask closes that panel; when the second mask
    /// closes, the panel that was open under it becomes the last panel again.
    /// </summary>
    private UIPlayTween lastPanel;
    /// <summary>
    /// Holds one saved panel; each BringInMask on the second mask overwrites it with the lastPanel
    /// of that moment.
    /// </summary>
    private UIPlayTween panelUnderSecondMask;
    /// <summary>
    /// When true, taps on that mask are ignored; set from BringInMask's isBlock and cleared by
    /// BringOutMask.
    /// </summary>
    private bool isBlockFirstMask = false;
    private bool isBlockSecondMask = false;

    public void BringIAPPanel(bool bringIn)
    {
        if (bringIn)
        {
            BringInMask(firstMask);
            IAPPanelTween.Play(true);
            lastPanel = IAPPanelTween;
        }
        else
        {
            // BringOutMask then plays lastPanel back as well, which is this panel unless another
            // panel was opened since.
            IAPPanelTween.Play(false);
            BringOutMask(firstMask);
        }
    }

    public void BringInMessageBox()
    {
        BringInMask(secondMask);
        messageBoxTween.Play(true);
        lastPanel = messageBoxTween;
    }
    public void BringOutMessageBox()
    {
        messageBoxTween.Play(false);
        BringOutMask(secondMask);
    }

    public void BringInRankPanel()
    {
        BringInMask(firstMask);
        RankPanelTween.Play(true);
        lastPanel = RankPanelTween;
    }

    public void BringOutRankPanel()
    {
        RankPanelTween.Play(false);
        BringOutMask(firstMask);
    }

    public void BringPausePanel(bool bringIn)
    {
        if (bringIn)
        {
            BringInMask(firstMask);
            PausePanelTween.Play(true);
            lastPanel = PausePanelTween;
            // Freezes scaled game time while paused; BringPausePanel(false) and a mask close with
            // the pause panel last both set it back to 1.
            Time.timeScale = 0;
        }
        else
        {
            if (MonoSingleton<TutorialManager>.inst.CurrentStep == TutorialSteps.step_closePause)
                MonoSingleton<TutorialManager>.inst.NextStep();

            Time.timeScale = 1;
            PausePanelTween.Play(false);
            BringOutMask(firstMask);
        }
    }

    public void BringRewardPanel(bool bringIn)
    {
        if (bringIn)
        {
            // Blocks taps on the first mask, so this panel closes only through
            // BringRewardPanel(false).
            BringInMask(firstMask, true);
            RewardPanelTween.Play(true);
            lastPanel = RewardPanelTween;
            Time.timeScale = 0;
        }
        else
        {
            RewardPanelTween.Play(false);
            BringOutMask(firstMask);
        }
    }

    public void BringRevivePanel(bool bringIn)
    {
        if (bringIn)
        {
            BringInMask(firstMask, true);
            RevivePanelTween.Play(true);
            lastPanel = RevivePanelTween;
            // Calls any OnBringIn method on the revive panel's object and its children.
            RevivePanelTween.BroadcastMessage("OnBringIn");
        }
        else
        {
            RevivePanelTween.Play(false);
            BringOutMask(firstMask);
        }
    }

    public void BringNoMoneyPanel(bool bringIn)
    {
        if (bringIn)
        {
            // The mask must come first: BringInMask saves the old lastPanel as the panel under the
            // second mask before lastPanel is replaced here.
            BringInMask(secondMask);
            NoMoneyPanelTween.Play(true);
            lastPanel = NoMoneyPanelTween;
        }
        else
        {
            NoMoneyPanelTween.Play(false);
            BringOutMask(secondMask);
        }
    }

    public void BringAlertPanel(bool bringIn)
    {
        if (bringIn)
        {
            BringInMask(secondMask);
            AlertPanelTween.Play(true);
            lastPanel = AlertPanelTween;
        }
        else
        {
            AlertPanelTween.Play(false);
            BringOutMask(secondMask);
        }
    }

    public void BringLeaderboardSelectPanel(bool bringIn)
    {
        if (bringIn)
        {
            BringInMask(secondMask);
            LeaderboardSelectTween.Play(true);
            lastPanel = LeaderboardSelectTween;
        }
        else
        {
            LeaderboardSelectTween.Play(false);
            BringOutMask(secondMask);
        }
    }

    public void BringOutMask(UIPlayTween mask)
    {
        // Only the two known masks are accepted; any other tween is logged and nothing changes.
        if (mask != firstMask && mask != secondMask)
        {
            Debug.LogError("mask error!");
            return;
        }

        if (mask == firstMask) isBlockFirstMask = false;
        if (mask == secondMask) isBlockSecondMask = false;

        mask.Play(false);
        // Null until the first panel opens.
        if (lastPanel != null)
        {
            lastPanel.Play(false);
            // Resumes time and moves the tutorial on when a tap on the mask closes the pause
            // panel, since BringPausePanel(false) is not called on that path.
            if (lastPanel == PausePanelTween) Time.timeScale = 1;
            if (lastPanel == PausePanelTween && MonoSingleton<TutorialManager>.inst.CurrentStep == TutorialSteps.step_closePause)
                MonoSingleton<TutorialManager>.inst.NextStep();
        }
        // For example, with the rank panel open and then the no-money dialog, closing the second
        // mask plays the dialog out and makes the rank panel the last panel again.
        if (mask == secondMask) lastPanel = panelUnderSecondMask;
    }

    void BringInMask(UIPlayTween mask, bool isBlock = false)
    {
        if (mask != firstMask && mask != secondMask)
        {
            Debug.LogError("mask error!");
            return;
        }

        if (mask == firstMask) isBlockFirstMask = isBlock;
        if (mask == secondMask) isBlockSecondMask = isBlock;
        if (mask == secondMask) panelUnderSecondMask = lastPanel;
        mask.Play(true);
    }

    public void ClickFirstMask()
    {
        if (!isBlockFirstMask)
            BringOutMask(firstMask);
    }

    public void ClickSecondMask()
    {
        if (!isBlockSecondMask)
            BringOutMask(secondMask);
    }

    public override void Release()
    {
    }
}
