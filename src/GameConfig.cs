/*
 * Startup object: keeps the screen awake, sends play to the main menu through LoadLevel, and asks
 * for confirmation before quitting on Android Back.
 */
using UnityEngine;

public class GameConfig: MonoBehaviour
{
    void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        MonoSingleton<LoadLevel>.inst.LoadLevelTo(Constant.Level_MainMenu);
    }

    void Update()
    {
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            EtceteraAndroidManager.alertButtonClickedEvent += OnClick;
            EtceteraAndroid.showAlert("Quit", "Do you want to close this game?", "YES", "NO");
        }
    }

    void OnClick(string btn)
    {
        // Removes itself first, so it hears one click per subscription; only YES quits.
        EtceteraAndroidManager.alertButtonClickedEvent -= OnClick;
        if (btn == "YES")
        {
            Application.Quit();
        }
    }
}
