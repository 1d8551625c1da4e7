/*
 * Holds the bindable state of one upgrade card: two stat values with their icons and visibility,
 * unit and backdrop sprites, price and currency sprite, and four state flags, all filled by
 * UnitItemAssembly.GetUnitItem, which sets exactly one flag true. The plain fields unitName, level
 * and priceType are not bound but feed the two handlers. BuyItem hands the card's data to the
 * MessageBox singleton. EquipItem writes the card's level as the player's equipped level, saves,
 * and broadcasts RefreshUnitGrid so MainPanel rebuilds the grid.
 */
using UnityEngine;
using EZData;

[Schema]
public class UnitItemContext : Context
{
    /// <summary>
    /// Damage for drill and laser, force for engine, and negated cold for fridge.
    /// </summary>
    private readonly Property<int> _privateAttr1Property = new Property<int>();
    [Binding]
    public int Attr1
    {
        get
        {
            return Attr1Property.GetValue();
        }
        set
        {
            Attr1Property.SetValue(value);
        }
    }
    public Property<int> Attr1Property
    {
        get
        {
            return _privateAttr1Property;
        }
    }

    /// <summary>
    /// Zero for the fridge, whose second stat is hidden.
    /// </summary>
    private readonly Property<int> _privateAttr2Property = new Property<int>();
    [Binding]
    public int Attr2
    {
        get
        {
            return Attr2Property.GetValue();
        }
        set
        {
            Attr2Property.SetValue(value);
        }
    }
    public Property<int> Attr2Property
    {
        get
        {
            return _privateAttr2Property;
        }
    }//heat

    /// <summary>
    /// GetUnitItem assigns it together with ShowAttricon2, so the value and its icon appear or hide
    /// as a pair.
    /// </summary>
    private readonly Property<bool> _privateShowAttr2Property = new Property<bool>();
    [Binding]
    public bool ShowAttr2
    {
        get
        {
            return ShowAttr2Property.GetValue();
        }
        set
        {
            ShowAttr2Property.SetValue(value);
        }
    }
    public Property<bool> ShowAttr2Property
    {
        get
        {
            return _privateShowAttr2Property;
        }
    }

    /// <summary>
    /// Icon sprite names come from GetAttrIcon; AttrIcon2 stays empty for the fridge.
    /// </summary>
    private readonly Property<string> _privateAttrIcon1Property = new Property<string>();
    [Binding]
    public string AttrIcon1
    {
        get
        {
            return AttrIcon1Property.GetValue();
        }
        set
        {
            AttrIcon1Property.SetValue(value);
        }
    }
    public Property<string> AttrIcon1Property
    {
        get
        {
            return _privateAttrIcon1Property;
        }
    }


    private readonly Property<string> _privateAttrIcon2Property = new Property<string>();
    [Binding]
    public string AttrIcon2
    {
        get
        {
            return AttrIcon2Property.GetValue();
        }
        set
        {
            AttrIcon2Property.SetValue(value);
        }
    }
    public Property<string> AttrIcon2Property
    {
        get
        {
            return _privateAttrIcon2Property;
        }
    }

    /// <summary>
    /// Mirrors ShowAttr2 for the second icon.
    /// </summary>
    private readonly Property<bool> _privateShowAttricon2Property = new Property<bool>();
    [Binding]
    public bool ShowAttricon2
    {
        get
        {
            return ShowAttricon2Property.GetValue();
        }
        set
        {
            ShowAttricon2Property.SetValue(value);
        }
    }
    public Property<bool> ShowAttricon2Property
    {
        get
        {
            return _privateShowAttricon2Property;
        }
    }

    /// <summary>
    /// Set only for engine and laser cards, the same two for which ShowUnitBack is true.
    /// </summary>
    private readonly Property<string> _privateUnitSpriteBackProperty = new Property<string>();
    [Binding]
    public string UnitSpriteBack
    {
        get
        {
            return UnitSpriteBackProperty.GetValue();
        }
        set
        {
            UnitSpriteBackProperty.SetValue(value);
        }
    }
    public Property<string> UnitSpriteBackProperty
    {
        get
        {
            return _privateUnitSpriteBackProperty;
        }
    }

    private readonly Property<string> _privateUnitSpriteProperty = new Property<string>();
    [Binding]
    public string UnitSprite
    {
        get
        {
            return UnitSpriteProperty.GetValue();
        }
        set
        {
            UnitSpriteProperty.SetValue(value);
        }
    }
    public Property<string> UnitSpriteProperty
    {
        get
        {
            return _privateUnitSpriteProperty;
        }
    }

    private readonly Property<bool> _privateShowUnitBackProperty = new Property<bool>();
    [Binding]
    public bool ShowUnitBack
    {
        get
        {
            return ShowUnitBackProperty.GetValue();
        }
        set
        {
            ShowUnitBackProperty.SetValue(value);
        }
    }
    public Property<bool> ShowUnitBackProperty
    {
        get
        {
            return _privateShowUnitBackProperty;
        }
    }

    /// <summary>
    /// Holds the currency icon's sprite name, while the priceType field below keeps the enum passed
    /// on by BuyItem.
    /// </summary>
    private readonly Property<string> _privatePriceTypeProperty = new Property<string>();
    [Binding]
    public string PriceType
    {
        get
        {
            return PriceTypeProperty.GetValue();
        }
        set
        {
            PriceTypeProperty.SetValue(value);
        }
    }
    public Property<string> PriceTypeProperty
    {
        get
        {
            return _privatePriceTypeProperty;
        }
    }
    /// <summary>
    /// new UnitNames() is the enum's zero value; GetUnitItem overwrites it along with level.
    /// </summary>
    public UnitNames unitName = new UnitNames();
    /// <summary>
    /// Set by GetUnitItem; MainPanel passes levels 1 to 5, and EquipItem writes this value as the
    /// equipped level.
    /// </summary>
    public int level = 0;
    public PriceType priceType = new PriceType();
    /// <summary>
    /// Cost of this level in the currency named by priceType.
    /// </summary>
    private readonly Property<int> _privatePriceProperty = new Property<int>();
    [Binding]
    public int Price
    {
        get
        {
            return PriceProperty.GetValue();
        }
        set
        {
            PriceProperty.SetValue(value);
        }
    }
    public Property<int> PriceProperty
    {
        get
        {
            return _privatePriceProperty;
        }
    }

    /// <summary>
    /// True only for the level right after the player's owned level.
    /// </summary>
    private readonly Property<bool> _privateCanBuyProperty = new Property<bool>();
    [Binding]
    public bool CanBuy
    {
        get
        {
            return CanBuyProperty.GetValue();
        }
        set
        {
            CanBuyProperty.SetValue(value);
        }
    }
    public Property<bool> CanBuyProperty
    {
        get
        {
            return _privateCanBuyProperty;
        }
    }

    /// <summary>
    /// True for levels two or more above the owned level.
    /// </summary>
    private readonly Property<bool> _privateLockedProperty = new Property<bool>();
    [Binding]
    public bool Locked
    {
        get
        {
            return LockedProperty.GetValue();
        }
        set
        {
            LockedProperty.SetValue(value);
        }
    }
    public Property<bool> LockedProperty
    {
        get
        {
            return _privateLockedProperty;
        }
    }

    /// <summary>
    /// True for the owned level that the player has equipped.
    /// </summary>
    private readonly Property<bool> _privateEquippedProperty = new Property<bool>();
    [Binding]
    public bool Equipped
    {
        get
        {
            return EquippedProperty.GetValue();
        }
        set
        {
            EquippedProperty.SetValue(value);
        }
    }
    public Property<bool> EquippedProperty
    {
        get
        {
            return _privateEquippedProperty;
        }
    }

    /// <summary>
    /// True for a level the player owns but has not equipped.
    /// </summary>
    private readonly Property<bool> _privateUnEquipeedProperty = new Property<bool>();
    [Binding]
    public bool UnEquipeed
    {
        get
        {
            return UnEquipeedProperty.GetValue();
        }
        set
        {
            UnEquipeedProperty.SetValue(value);
        }
    }
    public Property<bool> UnEquipeedProperty
    {
        get
        {
            return _privateUnEquipeedProperty;
        }
    }

    //Func
    public void BuyItem()
    {
        // Passes CanBuy along with the price data, so the message box receives whether this level
        // is the next purchasable one.
        MonoSingleton<MessageBox>.inst.InitMessageBox(unitName, level, Price, priceType, CanBuy);
    }

    public void EquipItem()
    {
        // Only the matching unit's equipped level changes; a name without a case changes nothing
        // but still saves and broadcasts.
        switch (unitName)
        {
            case UnitNames.DrillHead: MonoSingleton<PlayerInfo>.inst.player.DrillLevel = level;
                break;
            case UnitNames.Engine: MonoSingleton<PlayerInfo>.inst.player.EngineLevel = level;
                break;
            case UnitNames.Fridge: MonoSingleton<PlayerInfo>.inst.player.FridgeLevel = level;
                break;
            case UnitNames.Laser: MonoSingleton<PlayerInfo>.inst.player.LaserLevel = level;
                break;
        }
        // Saves before broadcasting, so the new equipped level is stored before the grid redraws
        // from PlayerInfo.
        MonoSingleton<PlayerInfo>.inst.SaveData();
        // MainPanel.RefreshGrid handles this message and rebuilds the cards, so the Equipped and
        // UnEquipeed flags follow the new level.
        Messenger<UnitNames>.Broadcast("RefreshUnitGrid", unitName);
    }
}
