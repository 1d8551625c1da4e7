/*
 * Holds the game's pause and level-up flags. It finds the driller in Awake so other components can
 * read it in their Start, and it stays paused from Awake until a LoadOver message. BeginLevelUp
 * and EndLevelUp work as a pair: they pause and resume play, play sounds and broadcast
 * ShowTopPanel.
 */
using UnityEngine;
using System.Collections;

public class MainGameLogic : MonoSingleton<MainGameLogic> {
    public bool PauseMainGame = false;
    public AudioClip LevelUpSound;
    public AudioClip AffixSound;
    public float TransitionParam = 0;
    private bool m_levellingUp = false;
    public bool IsLevellingUp { 
        get {
            return m_levellingUp;
        }
    }
    public GameObject m_driller;
    public DrillerControl drillControl;
    void Awake () {
        Messenger.AddListener("LoadOver", LoadOver);
        PauseMainGame = true;
        m_driller = GameObject.Find("Driller");
        drillControl = m_driller.GetComponent<DrillerControl>();
    }

    private IEnumerator Start () {
        // After 3 s, advances the tutorial one step if a tutorial is running.
        yield return new WaitForSeconds(3f);
        if (MonoSingleton<TutorialManager>.inst.IsInTurorial) {
            MonoSingleton<TutorialManager>.inst.NextStep();
        }
    }

    public void BeginLevelUp() {
        PauseMainGame = true;
        m_levellingUp = true;
        audio.PlayOneShot(LevelUpSound);

        if (MonoSingleton<TutorialManager>.inst.IsInTurorial && MonoSingleton<TutorialManager>.inst.CurrentStep == TutorialSteps.step_showGoldWait) {
            MonoSingleton<TutorialManager>.inst.NextStep();
        }
        // false dims the in-game top panel and hides the pursuer's fire effects.
        Messenger<bool>.Broadcast("ShowTopPanel", false);
    }

    public void EndLevelUp()
    {
        m_levellingUp = false;
        PauseMainGame = false;
        // Makes the driller's Rigidbody2D non-kinematic so physics moves it, before LevelUpFinish
        // is broadcast.
        m_driller.rigidbody2D.isKinematic = false;
        audio.PlayOneShot(AffixSound);
        Messenger.Broadcast("LevelUpFinish");
        Messenger<bool>.Broadcast("ShowTopPanel", true);
    }

    public override void Release()
    {
        Messenger.RemoveListener("LoadOver", LoadOver);
    }

    private void LoadOver()
    {
        PauseMainGame = false;
    }
}
