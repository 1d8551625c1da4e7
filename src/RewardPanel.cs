/*
 * End-of-run results screen. Init reads the run's ore, ore ratio, diamonds and distance from the
 * driller, and hides the share bubble during the tutorial or once today's share limit is reached.
 * It then brings the panel in and restarts Init_Ienum. That coroutine updates and saves the
 * player's totals and best score, submits scores to Google Play, then counts the gold and diamond
 * labels up from zero. It ends by showing either a rate prompt or an interstitial ad. Messenger
 * events hide the bubble and count lava explosions, and Release removes those listeners.
 */
using UnityEngine;
using System.Collections;
using EZData;

public class RewardModel : Context
{
	private readonly Property<int> _privateGoldProperty = new Property<int>();
	public Property<int> GoldProperty
	{
		get { return _privateGoldProperty; }
	}
	public int Gold
	{
		get { return GoldProperty.GetValue(); }
		set { GoldProperty.SetValue(value);}
	}

	private readonly Property<int> _privateDiamondProperty = new Property<int>();
	public Property<int> DiamondProperty
	{
		get { return _privateDiamondProperty; }
	}
	public int Diamond
	{
		get { return DiamondProperty.GetValue(); }
		set { DiamondProperty.SetValue(value);}
	}

	private readonly Property<int> _privateDistanceProperty = new Property<int>();
	public Property<int> DistanceProperty
	{
		get { return _privateDistanceProperty; }
	}
	public int Distance
	{
		get { return DistanceProperty.GetValue(); }
		set { DistanceProperty.SetValue(value);}
	}

	private readonly Property<int> _privateBestDistanceProperty = new Property<int>();
	public Property<int> BestDistanceProperty
	{
		get { return _privateBestDistanceProperty; }
	}
	public int BestDistance
	{
		get { return BestDistanceProperty.GetValue(); }
		set { BestDistanceProperty.SetValue(value);}
	}


	/// <summary>
	/// PlayAgain loads Level4 and MainMenu loads Level2, both through LoadLevel.
	/// </summary>
	public void PlayAgain()
	{
		MonoSingleton<LoadLevel>.inst.LoadLevelTo("Level4");
	}
	
	public void MainMenu()
	{
		MonoSingleton<LoadLevel>.inst.LoadLevelTo("Level2");
	}

	public void FaceBook()
	{
	}

	public void Share()
	{
		MonoSingleton<ShareSDKLogic>.inst.ShowShareMenu(MonoSingleton<MainGameLogic>.inst.drillControl.screenshot);
	}

	public void ShowLeaderboard()
	{
		MonoSingleton<GooglePlayLogic>.inst.ShowLeaderboard();
	}
}


public class RewardPanel : MonoSingleton<RewardPanel> 
{
	public NguiRootContext View;
	public RewardModel Context;

	UIPlayTween playTween;
	public UIPlayTween newScoreTween;
	
	public AudioSource goldAudio;
	public GameObject shareBubble;
	int gold = 0;
	int diamond = 0;
	int distance = 0;
	/// <summary>
	/// Incremented by each LavaExplosion message. Init does not reset it, so it counts every
	/// explosion since Awake and is submitted as the lava score.
	/// </summary>
	int lavaExplosionTimes = 0;
	
	void Awake()
	{
		playTween = GetComponent<UIPlayTween>();
		Context = new RewardModel();
		View.SetContext(Context);

		Messenger.AddListener("DisableShareBubble", DisableShareBubble);
		Messenger.AddListener("LavaExplosion", LavaExplosion);
	}

	public override void Release()
	{
		Messenger.RemoveListener("DisableShareBubble", DisableShareBubble);
		Messenger.RemoveListener("LavaExplosion", LavaExplosion);
	}

	public void Init()
	{
		DrillerControl drillControl = MonoSingleton<MainGameLogic>.inst.drillControl;
		gold = drillControl.SumOre;
		// Gold is the ore sum scaled by OreRatio and truncated toward zero. For example, 35 ore at
		// ratio 1.5 gives 52.
		gold = (int)(drillControl.OreRatio * gold);
		diamond = drillControl.Diamond;
		distance = drillControl.Distance;

		if(MonoSingleton<TutorialManager>.inst.IsInTurorial)
		{
			shareBubble.SetActive(false);
		}

		// The bubble is hidden only when the last share was today and the share count has reached
		// Constant.maxShareTime; a share on an earlier day leaves it as it is.
		if(Utils.GetTodayDate() == MonoSingleton<PlayerInfo>.inst.player.LastShareDate
		   && MonoSingleton<PlayerInfo>.inst.player.ShareTime >= Constant.maxShareTime)
		{
			shareBubble.SetActive(false);
		}

		MonoSingleton<PageControl>.inst.BringRewardPanel(true);

		// Stopping first means a second Init restarts the sequence instead of running two
		// count-ups at once.
		StopAllCoroutines();
		StartCoroutine("Init_Ienum");
	}

	// Use this for initialization
	void Start () 
	{
		Context.Distance = 1200;
	}

	IEnumerator Init_Ienum()
	{
		// GameTime counts finished runs, and ShowRate tests it later in this coroutine.
		MonoSingleton<PlayerInfo>.inst.player.GameTime++;
		Context.Distance = distance;
		// BestDistance is read before the update below, so the screen shows the previous best
		// while a new record plays its tween.
		Context.BestDistance = MonoSingleton<PlayerInfo>.inst.player.BestScore;
		
		MonoSingleton<PlayerInfo>.inst.player.Gold += gold;
		MonoSingleton<PlayerInfo>.inst.player.Diamond += diamond;

		if(MonoSingleton<PlayerInfo>.inst.player.BestScore < distance)
		{
			MonoSingleton<PlayerInfo>.inst.player.BestScore = distance;
			StartCoroutine(PlayNewRecord());
		}

		// One save covers GameTime, both currencies and the best score, and the submissions that
		// follow use the updated best.
		MonoSingleton<PlayerInfo>.inst.SaveData();

		MonoSingleton<GooglePlayLogic>.inst.SubmitScore(MonoSingleton<PlayerInfo>.inst.player.BestScore);
		MonoSingleton<GooglePlayLogic>.inst.SubmitLavaScore(lavaExplosionTimes);
		// The waits measure realtimeSinceStartup, so they still finish while Time.timeScale is 0.
		yield return StartCoroutine(YieldTime(0.5f));
		
		yield return StartCoroutine(IncreasingNum(PriceType.gold));
		yield return StartCoroutine(IncreasingNum(PriceType.diamond));

		if(!ShowRate())
		{
			MonoSingleton<ChartboostManager>.inst.ShowInterstitial();
		}

	}

	/// <summary>
	/// Counts a label from 0 to the target over half a second of real time by linear interpolation,
	/// truncating to int each frame, then sets the exact target. For 200 gold, the label shows 100
	/// at 0.25 s. The coin sound plays only when the target is above zero.
	/// </summary>
	IEnumerator IncreasingNum(PriceType priceType)
	{
		int targetNum = 0;
		if(priceType == PriceType.gold)
		{
			targetNum = gold;
		}
		else 
		{
			targetNum = diamond;
		}

		if(targetNum > 0)
		{
			goldAudio.Play();
		}
		
		float num = 0;
		float time = Time.realtimeSinceStartup;
		float needTime = 0.5f;
		int sourceNum = 0;
		while(Time.realtimeSinceStartup - time < needTime)
		{
			float lep = (Time.realtimeSinceStartup - time) / needTime;
			num = Mathf.Lerp(0, targetNum, lep);
			sourceNum = (int)num;
			if(priceType == PriceType.gold)
			{
				Context.Gold = sourceNum;
			}
			else 
			{
				Context.Diamond = sourceNum;
			}
			yield return null;
		}
		sourceNum = targetNum;
		if(priceType == PriceType.gold)
		{
			Context.Gold = sourceNum;
		}
		else 
		{
			Context.Diamond = sourceNum;
		}
	}

	IEnumerator YieldTime(float needTime)
	{
		float time = Time.realtimeSinceStartup;
		while(Time.realtimeSinceStartup - time < needTime)
		{
			yield return null;
		}
	}

	/// <summary>
	/// Starts the new-record tween, then plays this object's AudioSource one frame later.
	/// </summary>
	IEnumerator PlayNewRecord()
	{
		newScoreTween.Play(true);
		yield return null;
		audio.Play();
	}

	/// <summary>
	/// True on finished runs 20, 40, 60 and so on. The handler is subscribed before the alert is
	/// shown, so the button press is caught.
	/// </summary>
	bool ShowRate()
	{
		if(MonoSingleton<PlayerInfo>.inst.player.GameTime > 1 && MonoSingleton<PlayerInfo>.inst.player.GameTime % 20 == 0)
		{
			EtceteraAndroidManager.alertButtonClickedEvent += OnClickRateButton;
			EtceteraAndroid.showAlert(LanguageManager.inst.GetValue("RateTitle"), LanguageManager.inst.GetValue("RateText"), LanguageManager.inst.GetValue("btn_ok") , LanguageManager.inst.GetValue("btn_notNow"));
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Compares the pressed label with the same localized strings used to build the alert.
	/// Whichever button was pressed, the handler unsubscribes at the end, so it runs once per
	/// prompt.
	/// </summary>
	void OnClickRateButton(string btn)
	{
		if(btn == LanguageManager.inst.GetValue("btn_notNow"))
		{
			
		}
		else if(btn == LanguageManager.inst.GetValue("btn_ok"))
		{
			// Data is saved before the store page is opened.
			MonoSingleton<PlayerInfo>.inst.SaveData();
			
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.obmelin.crazydriller");
		}
		
		EtceteraAndroidManager.alertButtonClickedEvent -= OnClickRateButton;
	}


	void DisableShareBubble()
	{
		shareBubble.SetActive(false);
	}

	void LavaExplosion()
	{
		lavaExplosionTimes++;
		
	}


}
