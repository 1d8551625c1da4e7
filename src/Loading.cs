/*
 * Runs the loading screen. It shows a random tip, silences the alert, resets the time scale to 1
 * and fades out the music, then loads the next scene additively. For Level4 and Level2 it waits
 * for the scene and the object pool, reports progress to the bound view, and then starts the
 * matching music. Any other level name goes straight to the "LoadOver" broadcast, after which the
 * loading object destroys itself.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour
{

    public NguiRootContext View;
    public Level1Context Context;
    float progress = 0;

    void Awake()
    {
        Context = new Level1Context();
        View.SetContext(Context);
    }

    void Start()
    {
        SetLoadingText();
        StartCoroutine(Load());
    }

    IEnumerator Load()
    {
        AudioManager.inst.Alert(false);
        // The time scale is reset so Time.deltaTime and WaitForSeconds advance even if the
        // previous scene left it at zero.
        Time.timeScale = 1;
        AudioManager.inst.FadeOutMusic();
        if (LoadLevel.inst.NextLevel == "Level4")
        {
            AsyncOperation asyn = Application.LoadLevelAdditiveAsync(LoadLevel.inst.NextLevel);
            while (!asyn.isDone)
            {
                yield return null;
            }

            Context.Progress = 0.5f;
            //init pool objects
            PoolManager.inst.InitPool();
            while (!PoolManager.inst.HasInit)
            {
                // The bar shows 0.2 plus the pool's progress, capped at 0.8. An InitProgress of
                // 0.3 shows 0.5, and 0.7 shows 0.8 instead of 0.9.
                Context.Progress = 0.2f + PoolManager.inst.InitProgress;
                Context.Progress = Mathf.Clamp(Context.Progress, 0, 0.8f);
                yield return null;
            }

            yield return new WaitForSeconds(1f);
            yield return null;

            Context.Progress = 1;

            yield return asyn;
            AudioManager.inst.PlayInGame();
        }
        else if (LoadLevel.inst.NextLevel == "Level2")
        {
            AsyncOperation asyn = Application.LoadLevelAdditiveAsync(LoadLevel.inst.NextLevel);
            while (!asyn.isDone)
            {
                yield return null;
            }

            //init pool objects
            PoolManager.inst.InitPool();
            while (!PoolManager.inst.HasInit)
            {
                Context.Progress = 0.2f + PoolManager.inst.InitProgress;
                Context.Progress = Mathf.Clamp(Context.Progress, 0, 0.8f);
                yield return null;
            }

            Context.Progress = 1;

            yield return new WaitForSeconds(2f);

            yield return asyn;
            AudioManager.inst.PlayMainMenu();
            if (TutorialManager.inst.IsInTurorial)
            {
                TutorialManager.inst.NextStep();
            }
            ChartboostManager.inst.ShowInterstitial();

        }

        Messenger.Broadcast("LoadOver");
        Destroy(gameObject);
    }

    void SetLoadingText()
    {
        // Random.Range with integers excludes its upper bound, so the keys run from loadingText1
        // to loadingText9.
        string loadingTextKey = "loadingText" + Random.Range(1, 10);
        Context.LoadingText = LanguageManager.inst.GetValue(loadingTextKey);
    }
}
