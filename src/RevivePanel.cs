/*
 * Offers a revive, paid in gold or diamonds, after a run ends. Each OnBringIn message raises the
 * revive count and scales both prices by it. A click checks funds with Utils.IsCanBuy. If the
 * player can pay, it deducts the price, saves, revives the driller and hides the panel; otherwise
 * it opens NoMoneyPanel. Closing instead hides the panel and starts the reward screen.
 */
using UnityEngine;
using EZData;

public class RevivePanelContext: Context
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

	public void OnClick_Gold()
	{
		if(Utils.IsCanBuy(PriceType.gold, Gold))
		{
			MonoSingleton<PlayerInfo>.inst.player.Gold = MonoSingleton<PlayerInfo>.inst.player.Gold - Gold;
			MonoSingleton<PlayerInfo>.inst.SaveData();
			MonoSingleton<MainGameLogic>.inst.drillControl.Revive();
			MonoSingleton<PageControl>.inst.BringRevivePanel(false);
		}
		else
		{
			MonoSingleton<NoMoneyPanel>.inst.BringIn(false, PriceType.gold);
		}
	}

	public void OnClick_Diamond()
	{
		if(Utils.IsCanBuy(PriceType.diamond, Diamond))
		{
			MonoSingleton<PlayerInfo>.inst.player.Diamond = MonoSingleton<PlayerInfo>.inst.player.Diamond - Diamond;
			MonoSingleton<PlayerInfo>.inst.SaveData();
			MonoSingleton<MainGameLogic>.inst.drillControl.Revive();
			MonoSingleton<PageControl>.inst.BringRevivePanel(false);	
		}
		else
		{
			MonoSingleton<NoMoneyPanel>.inst.BringIn(false, PriceType.diamond);
		}
	}

	public void OnClick_Close()
	{
		MonoSingleton<PageControl>.inst.BringRevivePanel(false);
		MonoSingleton<RewardPanel>.inst.Init();
	}
}


public class RevivePanel : MonoBehaviour 
{
	public NguiRootContext View;
	public RevivePanelContext Context;

	/// <summary>
	/// Starts at 0 and is incremented before use, so prices grow linearly with each bring-in. For
	/// example, if Revive_Gold were 100, the first offer would cost 100 and the second 200.
	/// </summary>
	int reviveTime = 0;
	
	void Awake()
	{
		Context = new RevivePanelContext();
		View.SetContext(Context);
	}

	void OnBringIn()
	{
		reviveTime++;
		Context.Gold = Constant.Revive_Gold * reviveTime;
		Context.Diamond = Constant.Revive_Diamond * reviveTime;
	}
}
