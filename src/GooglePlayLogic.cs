/*
 * Reports depth and lava scores to Google Play Games leaderboards and unlocks depth achievements
 * from the same depth score. Asking for leaderboards or achievements while signed out only starts
 * sign-in, so the player must ask again afterwards. When sign-in succeeds, the stored best depth
 * is submitted, and that submission also unlocks its achievements.
 */
using UnityEngine;

//Google play logic: login, submit achievement, submit score,etc.
public class GooglePlayLogic : MonoSingleton<GooglePlayLogic>
{
	/// <summary>
	/// The depth achievement ids run from lowest to highest, and the loop in UnlockScoreAchievement
	/// walks them in this same order.
	/// </summary>
	public static string achievementDepth500 = "ACHIEVEMENT_DEPTH_500_ID";
	public static string achievementDepth1000 = "ACHIEVEMENT_DEPTH_1000_ID";
	public static string achievementDepth1500 = "ACHIEVEMENT_DEPTH_1500_ID";
	public static string achievementDepth2000 = "ACHIEVEMENT_DEPTH_2000_ID";
	public static string achievementDepth2500 = "ACHIEVEMENT_DEPTH_2500_ID";
	public static string achievementDepth5000 = "ACHIEVEMENT_DEPTH_5000_ID";
	public static string achievementDepth8000 = "ACHIEVEMENT_DEPTH_8000_ID";
	public static string achievementDepth10000 = "ACHIEVEMENT_DEPTH_10000_ID";

	public static string leaderboardMaximumDepth = "LEADERBOARD_MAXIMUM_DEPTH_ID";
	public static string leaderboardDetonateLava = "LEADERBOARD_DETONATE_LAVA_ID";

	void OnEnable()
	{
		//subscribe event. When google login in success, we submit score and achievements
		GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
	}
	void OnDisable()
	{
		GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
	}

	//show the google leaderboard
	public void ShowLeaderboard()
	{
		if (PlayGameServices.isSignedIn())
		{
			PlayGameServices.showLeaderboards();
		}
		else
		{
			//if not login, login first
			PlayGameServices.authenticate();
		}
	}

	//submit the score: depth and lava
	public void SubmitScore(int score)
	{
		// Every depth submission, including the one made at sign-in, then unlocks the matching
		// achievements.
		PlayGameServices.submitScore(leaderboardMaximumDepth, score);
		UnlockScoreAchievement(score);
	}
	public void SubmitLavaScore(int score)
	{
		PlayGameServices.submitScore(leaderboardDetonateLava, score);
	}

	//unlock score achievement
	void UnlockScoreAchievement(int score)
	{
		// Picks the highest depth tier the score reaches and unlocks every tier from 500 up to it.
		// For a score of 2600 the 2500–5000 range matches and tempId becomes the 2500 id. The loop
		// then unlocks 500, 1000, 1500, 2000 and 2500 before breaking. A score that matches no
		// range leaves tempId empty and unlocks nothing.
		string tempId = string.Empty;
		if (Utils.ScoreInRange(score, 500, 1000))
		{
			tempId = achievementDepth500;
		}
		else if (Utils.ScoreInRange(score, 1000, 1500))
		{
			tempId = achievementDepth1000;
		}
		else if (Utils.ScoreInRange(score, 1500, 2000))
		{
			tempId = achievementDepth1500;
		}
		else if (Utils.ScoreInRange(score, 2000, 2500))
		{
			tempId = achievementDepth2000;
		}
		else if (Utils.ScoreInRange(score, 2500, 5000))
		{
			tempId = achievementDepth2500;
		}
		else if (Utils.ScoreInRange(score, 5000, 8000))
		{
			tempId = achievementDepth5000;
		}
		else if (Utils.ScoreInRange(score, 8000, 10000))
		{
			tempId = achievementDepth8000;
		}
		else if (Utils.ScoreInRange(score, 10000, int.MaxValue))
		{
			tempId = achievementDepth10000;
		}

		if (tempId != string.Empty)
		{
			// The lower depth achievements are unlocked too, for scores never submitted before.
			foreach (string id in new string[] { achievementDepth500, achievementDepth1000, achievementDepth1500, achievementDepth2000,
				achievementDepth2500, achievementDepth5000, achievementDepth8000, achievementDepth10000 })
			{
				PlayGameServices.unlockAchievement(id, true);
				// Breaking after the chosen id keeps the higher tiers locked.
				if (id == tempId) break;
			}
		}
	}

	//show the google achievements
	public void ShowAchievement()
	{
		if (PlayGameServices.isSignedIn())
		{
			PlayGameServices.showAchievements();
		}
		else
		{
			//in not login, login first
			PlayGameServices.authenticate();
		}
	}

	void authenticationSucceededEvent(string param)
	{
		//submit the score when the game service login in success
		//it does not matter if the score is less
		//the leaderboard will set the highest score to the account
		SubmitScore(PlayerInfo.inst.player.BestScore);
	}

	public override void Release()
	{
	}
}
