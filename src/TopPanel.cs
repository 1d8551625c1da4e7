/*
 * Keeps the top bar's gold and diamond counts in step with the player. TopPanel binds a
 * PlayerInfoConext in Awake, seeds both values from PlayerInfo in Start and then updates them on
 * each UpdateGoldDiamond message. GotoIAP opens the IAP panel through PageControl.
 */
using UnityEngine;
using EZData;

[Schema]
public class PlayerInfoConext : Context
{
    private readonly Property<int> _privateGoldProperty = new Property<int>();
    [Binding]
    public int Gold
    {
        get
        {
            return GoldProperty.GetValue();
        }
        set
        {
            GoldProperty.SetValue(value);
        }
    }
    public Property<int> GoldProperty
    {
        get
        {
            return _privateGoldProperty;
        }
    }

    private readonly Property<int> _privateDiamondProperty = new Property<int>();
    [Binding]
    public int Diamond
    {
        get
        {
            return DiamondProperty.GetValue();
        }
        set
        {
            DiamondProperty.SetValue(value);
        }
    }
    public Property<int> DiamondProperty
    {
        get
        {
            return _privateDiamondProperty;
        }
    }

    public void GotoIAP()
    {
        MonoSingleton<PageControl>.inst.BringIAPPanel(true);
    }
}

public class TopPanel : MonoBehaviour {

    public NguiRootContext View;
    public PlayerInfoConext Context;
    void Awake(){
        Context = new PlayerInfoConext();
        View.SetContext(Context);

        // The message carries gold first and diamond second; a broadcast with them swapped would
        // show each in the other's slot.
        Messenger<int, int>.AddListener("UpdateGoldDiamond", UpdateGoldDiamond);
    }
    
    void OnDestroy()
    {
        Messenger<int, int>.RemoveListener("UpdateGoldDiamond", UpdateGoldDiamond);
    }

    void UpdateGoldDiamond(int gold, int diamond)
    {
        Context.Gold = gold;
        Context.Diamond = diamond;
    }

    void Start()
    {
        // Values are read once here so the bar is correct before any UpdateGoldDiamond message
        // arrives.
        UpdateGoldDiamond(MonoSingleton<PlayerInfo>.inst.player.Gold, MonoSingleton<PlayerInfo>.inst.player.Diamond);
    }

    void Update()
    {

    }
}
