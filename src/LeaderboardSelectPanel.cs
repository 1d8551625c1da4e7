/*
 * Leaderboard chooser panel. Awake binds a LeaderboardSelectContext to the view, and its handlers
 * open the Game Center leaderboard or ask PageControl to close the panel.
 */
using UnityEngine;
using EZData;

public class LeaderboardSelectContext : Context 
{
	public void OnClickFacebook()
	{
		
	}
	
	public void OnClickGameCenter()
	{
		MonoSingleton<GameCenterLogic>.inst.ShowLeaderBoard();
	}
	
	public void OnClick_Close()
	{
		MonoSingleton<PageControl>.inst.BringLeaderboardSelectPanel(false);
	}
}


public class LeaderboardSelectPanel : MonoBehaviour 
{
	public NguiRootContext View;
	public LeaderboardSelectContext Context;

	void Awake()
	{
		Context = new LeaderboardSelectContext();
		View.SetContext(Context);
	}
}
