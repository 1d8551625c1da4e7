/*
 * Holds a singleton whose lifecycle hooks, score and lava-explosion posting, leaderboard display,
 * depth achievement and Release override all have empty bodies, so every call returns without
 * doing anything.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class GameCenterLogic : MonoSingleton<GameCenterLogic>
{

	void OnEnable()
	{
	}
	
	void OnDisable()
	{
	}

    void Start()
    {
    }

    void OnPlayerAuthenticated()
    {
    }
    #region Post Score
    public void PostScore(int score)
    {
    }
    #endregion
    #region LavaExplosion times
    public void PostLavaExplosionTimes(int times)
    {
    }

    #endregion
    #region Show LeaderBoard
    public void ShowLeaderBoard()
    {
    }
    #endregion
    #region Achievement

    public void GetAchievement_Depth(int depth)
    {
    }
    #endregion
    public override void Release()
    {
    }
}
