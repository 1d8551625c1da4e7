/*
 * Builds the display state of one upgrade card for a unit type and level. GetUnitItem reads the
 * level's stats, sprite and price from LoadData and the player's equipped and owned levels from
 * PlayerInfo. It writes all of these into a UnitItemContext for MainPanel's grid. GetAttrIcon
 * picks the icon sprites for the two stats. Access goes through a lazily created static instance.
 */
using UnityEngine;

public class UnitItemAssembly
{
    const string icon_heat = "small_heat";
    const string icon_speed = "small_speed";
    const string icon_damage = "small_damage";

    const string unitSpriteBack_engin = "yinqing_back";
    const string unitSpriteBack_laser = "jiguang_back";

    #region inst
    /// <summary>
    /// Created on first access to instance and kept for the rest of the run.
    /// </summary>
    static UnitItemAssembly _inst;
    public static UnitItemAssembly instance
    {
        get
        {
            if (_inst == null)
                _inst = new UnitItemAssembly();
            return _inst;
        }
    }
    #endregion

    /// <summary>
    /// Through ref the caller can pass an existing context to update in place, or null to get a new
    /// one back.
    /// </summary>
    public void GetUnitItem(UnitNames name, int level, ref UnitItemContext unitItemContext)
    {
        if (unitItemContext == null) unitItemContext = new UnitItemContext();

        string attr1 = string.Empty, attr2 = string.Empty;

        GetAttrIcon(name, out attr1, out attr2);

        int att1 = 0, att2 = 0;
        string unitSprite = string.Empty;
        bool showUnitBack = false;
        bool showAttr2 = true;

        UnitProperyBase property = MonoSingleton<LoadData>.inst.GetUnitProperty(name, level);
        unitSprite = property.spriteName;
        int playerAtLevel = 1;
        int playerOwnLevel = 1;

        // The branch depends on the property's runtime type, not on the name argument.
        if (property is DrillProperty)
        {
            att1 = (property as DrillProperty).damage;
            att2 = (property as DrillProperty).heat;
            playerAtLevel = MonoSingleton<PlayerInfo>.inst.player.DrillLevel;
            playerOwnLevel = MonoSingleton<PlayerInfo>.inst.player.OwnDrillerLevel;

            showUnitBack = false;
        }
        else if (property is EngineProperty)
        {
            att1 = (property as EngineProperty).force;
            att2 = (property as EngineProperty).heat;
            // Only engine and laser set UnitSpriteBack, so a reused context keeps an older value
            // for drill or fridge, where ShowUnitBack is false.
            unitItemContext.UnitSpriteBack = unitSpriteBack_engin;
            playerAtLevel = MonoSingleton<PlayerInfo>.inst.player.EngineLevel;
            playerOwnLevel = MonoSingleton<PlayerInfo>.inst.player.OwnEngineLevel;

            showUnitBack = true;
        }
        else if (property is LaserProperty)
        {
            att1 = (property as LaserProperty).damage;
            att2 = (property as LaserProperty).heat;
            showUnitBack = true;
            playerAtLevel = MonoSingleton<PlayerInfo>.inst.player.LaserLevel;
            playerOwnLevel = MonoSingleton<PlayerInfo>.inst.player.OwnLaserLevel;

            unitItemContext.UnitSpriteBack = unitSpriteBack_laser;
        }
        else if (property is FridgeProperty)
        {
            // Cold is negated, so cold 20 shows as -20 beside the heat icon.
            att1 = -(property as FridgeProperty).cold;
            att2 = 0;
            showUnitBack = false;
            showAttr2 = false;
            playerAtLevel = MonoSingleton<PlayerInfo>.inst.player.FridgeLevel;
            playerOwnLevel = MonoSingleton<PlayerInfo>.inst.player.OwnFridgeLevel;
        }

        //is this item equipped or can buy or locked?
        unitItemContext.Equipped = false;
        unitItemContext.UnEquipeed = false;
        unitItemContext.CanBuy = false;
        unitItemContext.Locked = false;
        // All four flags are cleared first so exactly one ends true. With owned level 2 and
        // equipped level 1: level 1 is Equipped, level 2 UnEquipeed, level 3 CanBuy, and levels 4
        // and 5 Locked.
        if (level == playerOwnLevel + 1)
        {
            unitItemContext.CanBuy = true;
        }
        else if (level > playerOwnLevel + 1)
        {
            unitItemContext.Locked = true;
        }
        else if (level < playerOwnLevel + 1)
        {
            if (level == playerAtLevel)
            {
                unitItemContext.Equipped = true;
            }
            else
            {
                unitItemContext.UnEquipeed = true;
            }
        }

        unitItemContext.unitName = name;
        unitItemContext.level = level;
        unitItemContext.Attr1 = att1;
        unitItemContext.Attr2 = att2;
        unitItemContext.AttrIcon1 = attr1;
        unitItemContext.AttrIcon2 = attr2;
        unitItemContext.UnitSprite = unitSprite;
        unitItemContext.ShowUnitBack = showUnitBack;
        unitItemContext.Price = property.price;
        unitItemContext.priceType = property.priceType;
        // Any price type other than diamond gets the second currency sprite name.
        if (property.priceType == PriceType.diamond)
            unitItemContext.PriceType = "small_zuanshi";
        else
            unitItemContext.PriceType = "small_huangjing";
        // Both flags take the same value, which is false only for fridge properties.
        unitItemContext.ShowAttr2 = unitItemContext.ShowAttricon2 = showAttr2;
    }

    /// <summary>
    /// Fridge gets only a first icon; any name without a case leaves both icons empty.
    /// </summary>
    void GetAttrIcon(UnitNames name, out string attr1, out string attr2)
    {
        attr1 = string.Empty;
        attr2 = string.Empty;

        switch (name)
        {
            case UnitNames.DrillHead: 
                attr1 = icon_damage;
                attr2 = icon_heat;
                break;
            case UnitNames.Engine: 
                attr1 = icon_speed;
                attr2 = icon_heat;
                break;
            case UnitNames.Fridge: 
                attr1 = icon_heat;
                break;
            case UnitNames.Laser:
                attr1 = icon_damage;
                attr2 = icon_heat;
                break;
        }
    }
}
