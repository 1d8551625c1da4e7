// Stand-in for the Etcetera Android plug-in (EtceteraAndroid, EtceteraAndroidManager): an alert is printed and waits for
// the host's answer, which raises alertButtonClickedEvent with the chosen button's text.
using System;
using UnityEngine;

public static class EtceteraAndroidManager
{
    public static Action<string> alertButtonClickedEvent;
}

public static class EtceteraAndroid
{
    // Buttons of the alert waiting for an answer, null when none is open.
    public static string[] pendingButtons;

    public static void showAlert(string title, string message, string positiveButton, string negativeButton = null)
    {
        pendingButtons = negativeButton == null ? new[] { positiveButton } : new[] { positiveButton, negativeButton };
        EngineHost.Print("Alert: " + title + ": " + message + " [" + string.Join("] [", pendingButtons) + "]");
    }

    // Called by the host: clicks the button with this text on the open alert.
    public static void Answer(string button)
    {
        if (pendingButtons == null || Array.IndexOf(pendingButtons, button) < 0)
        {
            EngineHost.Print("No open alert has a button " + button);
            return;
        }
        pendingButtons = null;
        EtceteraAndroidManager.alertButtonClickedEvent?.Invoke(button);
    }
}
