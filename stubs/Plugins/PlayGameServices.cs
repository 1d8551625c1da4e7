// Stand-in for the Play Game Services plug-in (PlayGameServices, GPGManager, namespaces GooglePlayGames[.BasicApi]):
// signs in a local player, keeps the best score per board and the unlocked achievements, prints them when shown.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GPGManager
{
    public static Action<string> authenticationSucceededEvent;
}

public static class PlayGameServices
{
    public static bool signedIn;
    public static Dictionary<string, long> scores = new Dictionary<string, long>();
    public static List<string> achievements = new List<string>();

    public static bool isSignedIn()
    {
        return signedIn;
    }

    public static void authenticate()
    {
        // Sign-in succeeds at once, every time; the plug-in runs a sign-in flow that can fail.
        signedIn = true;
        GPGManager.authenticationSucceededEvent?.Invoke("local player");
    }

    public static void submitScore(string leaderboardId, long score)
    {
        long best;
        if (!scores.TryGetValue(leaderboardId, out best) || score > best) scores[leaderboardId] = score;
    }

    public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
    {
        if (!achievements.Contains(achievementId)) achievements.Add(achievementId);
    }

    public static void showLeaderboards()
    {
        List<string> lines = new List<string>();
        foreach (KeyValuePair<string, long> s in scores) lines.Add(s.Key + " " + s.Value);
        EngineHost.Print("Leaderboards: " + string.Join(", ", lines));
    }

    public static void showAchievements()
    {
        EngineHost.Print("Achievements: " + string.Join(", ", achievements));
    }
}

namespace GooglePlayGames
{
    class Placeholder
    {
    }
}

namespace GooglePlayGames.BasicApi
{
    class Placeholder
    {
    }
}
