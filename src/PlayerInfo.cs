/*
 * Owns the single Player record and mirrors it to PlayerPrefs. Awake loads it, or creates and
 * saves defaults when no PlayerId key exists. SaveData writes each public string or int property
 * of Player under its own property name, and loading reads them back the same way, so a new
 * property needs no code here. GetCurrentProperty joins the player's equipped levels with
 * LoadData's tables.
 */
using System.Reflection;
using WELTEREN;
using UnityEngine;

public class PlayerInfo:MonoSingleton<PlayerInfo>
{
    public Player player = new Player();

    void Awake()
    {
        player = new Player();
        LoadPlayerData();
    }

    public override void Release()
    {
    }

    void LoadPlayerData()
    {
        player = new Player();
        // PlayerId marks saved data; NewData writes it, so the next launch takes the load path.
        if (!PlayerPrefs.HasKey("PlayerId"))
        {
            NewData();
            return;
        }

        PropertyInfo[] propertyInfos=typeof(Player).GetProperties();
        foreach (PropertyInfo propertyInfo in propertyInfos)
        {
            // The type test uses a fresh Player's values, so a property whose default is null is
            // skipped. A key missing from PlayerPrefs loads as 0 or an empty string and replaces
            // the constructor default.
            object value = propertyInfo.GetValue(player, null);
            if (value is string)
            {
                propertyInfo.SetValue(player,PlayerPrefs.GetString(propertyInfo.Name),null);
            }

            else if (value is int)
            {
                propertyInfo.SetValue(player,PlayerPrefs.GetInt(propertyInfo.Name),null);
            }
        }

    }

    /// <summary>
    /// 保存玩家数据
    /// </summary>
    public void SaveData()
    {
        PropertyInfo[] propertyInfos=typeof(Player).GetProperties();
        foreach (PropertyInfo propertyInfo in propertyInfos)
        {
            object value = propertyInfo.GetValue(player, null);
            if (value is string)
            {
                PlayerPrefs.SetString(propertyInfo.Name,(string)value);
            }

            else if (value is int)
            {
                PlayerPrefs.SetInt(propertyInfo.Name,int.Parse(value.ToString()));
            }
        }
        PlayerPrefs.Save();
    }

    public void NewData()
    {
        player = new Player();
        player.Gold = 1000;
        player.Diamond = 10;
        player.FinishTutorial = 0;
        // SaveData runs at once, so the PlayerId key exists from the first run.
        player.PlayerId = SystemInfo.deviceUniqueIdentifier;
        player.GameTime = 0;
        player.LastShareDate = string.Empty;
        player.ShareTime = 0;
        SaveData();
    }

    /// <summary>
    /// 获取UnitName单位当前属性
    /// </summary>
    public UnitProperyBase GetCurrentProperty(UnitNames unitName)
    {
        // Level 1 is the fallback for names outside the four handled, and GetUnitProperty returns
        // null for those anyway.
        int level = 1;
        switch (unitName)
        {
            case UnitNames.DrillHead:
                level = MonoSingleton<PlayerInfo>.inst.player.DrillLevel;
                break;
            case UnitNames.Engine:
                level = MonoSingleton<PlayerInfo>.inst.player.EngineLevel;
                break;
            case UnitNames.Fridge:
                level = MonoSingleton<PlayerInfo>.inst.player.FridgeLevel;
                break;
            case UnitNames.Laser:
                level = MonoSingleton<PlayerInfo>.inst.player.LaserLevel;
                break;
        }
        return MonoSingleton<LoadData>.inst.GetUnitProperty(unitName,level);
    }
}
