/*
 * Purchase confirmation dialog. MessageBoxContext carries bindable fields for the view and routes
 * its button clicks. MessageBox fills it in InitMessageBox from a unit's data at a given level,
 * remembers what is being bought and shows the dialog. SureToBuy then checks funds again and
 * either raises the owned and equipped level, charges, saves and refreshes, or closes and opens
 * NoMoneyPanel.
 */
using UnityEngine;

public class MessageBoxContext : EZData.Context {
    public string Message {
        get {
            return MessageProperty.GetValue();
        }
        set {
            MessageProperty.SetValue(value);
        }
    }
    /// <summary>
    /// readonly keeps each Property instance fixed, so the view's bindings stay valid.
    /// </summary>
    private readonly EZData.Property<string> _privateMessageProperty = new EZData.Property<string>();
    public EZData.Property<string> MessageProperty { get { return _privateMessageProperty; } }

    /// <summary>
    /// Sprite name of the small currency icon, chosen by price type in InitMessageBox.
    /// </summary>
    public string PriceTypeSpriteName {
        get {
            return PriceTypeSpriteNameProperty.GetValue();
        }
        set {
            PriceTypeSpriteNameProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<string> _privatePriceTypeSpriteNameProperty = new EZData.Property<string>();
    public EZData.Property<string> PriceTypeSpriteNameProperty { get { return _privatePriceTypeSpriteNameProperty; } }

    public int Price {
        get {
            return PriceProperty.GetValue();
        }
        set {
            PriceProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<int> _privatePriceProperty = new EZData.Property<int>();
    public EZData.Property<int> PriceProperty { get { return _privatePriceProperty; } }

    /// <summary>
    /// Val1/Hint1 and Val2/Hint2 are two stat lines, each a signed number and a localized unit
    /// word, colored by ValColor1 and ValColor2.
    /// </summary>
    public string Val1 {
        get {
            return Val1Property.GetValue();
        }
        set {
            Val1Property.SetValue(value);
        }
    }

    private readonly EZData.Property<string> _privateVal1Property = new EZData.Property<string>();
    public EZData.Property<string> Val1Property { get { return _privateVal1Property; } }

    public string Hint1 {
        get {
            return Hint1Property.GetValue();
        }
        set {
            Hint1Property.SetValue(value);
        }
    }

    private readonly EZData.Property<string> _privateHint1Property = new EZData.Property<string>();
    public EZData.Property<string> Hint1Property { get { return _privateHint1Property; } }

    public Color ValColor1 {
        get {
            return ValColor1Property.GetValue();
        }
        set {
            ValColor1Property.SetValue(value);
        }
    }

    private readonly EZData.Property<Color> _privateValColor1Property = new EZData.Property<Color>();
    public EZData.Property<Color> ValColor1Property { get { return _privateValColor1Property; } }

    public string Val2 {
        get {
            return Val2Property.GetValue();
        }
        set {
            Val2Property.SetValue(value);
        }
    }

    private readonly EZData.Property<string> _privateVal2Property = new EZData.Property<string>();
    public EZData.Property<string> Val2Property { get { return _privateVal2Property; } }

    public string Hint2 {
        get {
            return Hint2Property.GetValue();
        }
        set {
            Hint2Property.SetValue(value);
        }
    }

    private readonly EZData.Property<string> _privateHint2Property = new EZData.Property<string>();
    public EZData.Property<string> Hint2Property { get { return _privateHint2Property; } }

    public Color ValColor2 {
        get {
            return ValColor2Property.GetValue();
        }
        set {
            ValColor2Property.SetValue(value);
        }
    }

    private readonly EZData.Property<Color> _privateValColor2Property = new EZData.Property<Color>();
    public EZData.Property<Color> ValColor2Property { get { return _privateValColor2Property; } }

    public string UnitSpritName {
        get {
            return UnitSpritNameProperty.GetValue();
        }
        set {
            UnitSpritNameProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<string> _privateUnitSpritNameProperty = new EZData.Property<string>();
    public EZData.Property<string> UnitSpritNameProperty { get { return _privateUnitSpritNameProperty; } }

    /// <summary>
    /// Set from InitMessageBox's canBuy argument; SureToBuy does not read it and checks funds with
    /// Utils.IsCanBuy.
    /// </summary>
    public bool CanBuy {
        get {
            return CanBuyProperty.GetValue();
        }
        set {
            CanBuyProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<bool> _privateCanBuyProperty = new EZData.Property<bool>();
    public EZData.Property<bool> CanBuyProperty { get { return _privateCanBuyProperty; } }

    public void OnClick_Yes() {
        MonoSingleton<MessageBox>.inst.SureToBuy();
    }

    /// <summary>
    /// No and Close both dismiss the dialog without buying.
    /// </summary>
    public void OnClick_No() {
        MonoSingleton<PageControl>.inst.BringOutMessageBox();
    }

    public void OnClick_Close() {
        MonoSingleton<PageControl>.inst.BringOutMessageBox();
    }
}

public class MessageBox : MonoSingleton<MessageBox> {

    public NguiRootContext View;
    public MessageBoxContext Context;
    /// <summary>
    /// Purchase parameters stored by InitMessageBox; SureToBuy reads these and not the context, so
    /// InitMessageBox must run first.
    /// </summary>
    UnitNames unitName;
    int level;
    int price;

    PriceType priceType;

    void Awake() {
        Context = new MessageBoxContext();
        View.SetContext(Context);
    }

    public void InitMessageBox(UnitNames name, int level, int price, PriceType priceType, bool canBuy) {
        Context.CanBuy = canBuy;
        Context.Price = price;
        // Any price type other than diamond gets the gold icon.
        if (priceType == PriceType.diamond) {
            Context.PriceTypeSpriteName = "small_zuanshi";
        } else {
            Context.PriceTypeSpriteName = "small_huangjing";
        }

        unitName = name;
        this.level = level;
        this.price = price;
        this.priceType = priceType;

        // Both stat colors reset to green on each call; the heat line then turns red for drill
        // head, engine and laser.
        Context.ValColor2 = Context.ValColor1 = Color.green;
        // Each cast below needs p to be that unit's property type, for example DrillProperty for
        // DrillHead.
        var p = MonoSingleton<LoadData>.inst.GetUnitProperty(name, level);
        Context.UnitSpritName = p.spriteName;

        Context.Message = LanguageManager.inst.GetValue(p.code);
        // Hint fields get language keys here. A drill head with damage 5 and heat 2 shows "+5" and
        // "+2" with the keys DamageUnit and HeatUnit.
        switch (name) {
            case UnitNames.DrillHead:
                Context.Val1 = "+" + ((DrillProperty)p).damage.ToString();
                Context.Hint1 = "DamageUnit";
                Context.Val2 = "+" + ((DrillProperty)p).heat.ToString();
                Context.ValColor2 = Color.red;
                Context.Hint2 = "HeatUnit";
                break;
            case UnitNames.Engine:
                Context.Val1 = "+" + ((EngineProperty)p).force.ToString();
                Context.Hint1 = "SpeedUnit";
                Context.Val2 = "+" + ((EngineProperty)p).heat.ToString();
                Context.ValColor2 = Color.red;
                Context.Hint2 = "HeatUnit";
                break;
            case UnitNames.Laser:
                Context.Val1 = "+" + ((LaserProperty)p).damage.ToString();
                Context.Hint1 = "DamageUnit";
                Context.Val2 = "+" + ((LaserProperty)p).heat.ToString();
                Context.ValColor2 = Color.red;
                Context.Hint2 = "HeatUnit";
                break;
            // A fridge only lowers heat, so it shows "-" before its cold value and leaves the
            // second line empty.
            case UnitNames.Fridge:
                Context.Val1 = "-" + ((FridgeProperty)p).cold.ToString();
                Context.Hint1 = "HeatUnit";
                Context.Val2 = string.Empty;
                Context.Hint2 = string.Empty;
                break;
        }
        // Keys are replaced with localized text only after the switch, so each case just names a
        // key.
        Context.Hint1 = LanguageManager.inst.GetValue(Context.Hint1);
        Context.Hint2 = LanguageManager.inst.GetValue(Context.Hint2);
        MonoSingleton<PageControl>.inst.BringInMessageBox();
    }

    public void SureToBuy() {
        var player = MonoSingleton<PlayerInfo>.inst.player;
        // Funds are checked at confirm time, using the stored price type and price.
        if (Utils.IsCanBuy(priceType, price)) {
            switch (unitName) {
                case UnitNames.DrillHead:
                    // Buying raises the owned level and equips it at once: owned drill level 3
                    // becomes 4, and DrillLevel is set to 4.
                    player.OwnDrillerLevel++;
                    player.DrillLevel = player.OwnDrillerLevel;
                    break;
                case UnitNames.Engine:
                    player.OwnEngineLevel++;
                    player.EngineLevel = player.OwnEngineLevel;
                    break;
                case UnitNames.Fridge:
                    player.OwnFridgeLevel++;
                    player.FridgeLevel = player.OwnFridgeLevel;
                    break;
                case UnitNames.Laser:
                    player.OwnLaserLevel++;
                    player.LaserLevel = player.OwnLaserLevel;
                    break;
            }
            // Money is taken after the level change and before SaveData, so the save holds both.
            Utils.ConsumeMoney(priceType, price);

            MonoSingleton<PageControl>.inst.BringOutMessageBox();
            // Broadcasts the bought unit's name on RefreshUnitGrid.
            Messenger<UnitNames>.Broadcast("RefreshUnitGrid", unitName);
            MonoSingleton<PlayerInfo>.inst.SaveData();
            MonoSingleton<AudioManager>.inst.PlayCoin();
        } else {
            // Without enough funds no level or money changes; the dialog closes and NoMoneyPanel
            // opens for the stored currency.
            MonoSingleton<PageControl>.inst.BringOutMessageBox();
            MonoSingleton<NoMoneyPanel>.inst.BringIn(true, this.priceType);
        }
    }

    public override void Release() {

    }
}
