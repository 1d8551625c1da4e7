/*
 * Compile-time names and numbers shared across the game: scene names, Unity layer indices, pool
 * names, message keys, sprite names, hint keys, revive costs, damage values and share rewards.
 * Changing a string here changes what every user must match, such as scene names in the build or
 * the keys that listeners subscribe with.
 */
using UnityEngine;

public class Constant
{
    public const string Level_0 = "Level0";
    public const string Level_1 = "Level1";
    /// <summary>
    /// Level_MainMenu and Level_2 name the same scene.
    /// </summary>
    public const string Level_MainMenu = "Level2";
    public const string Level_2 = "Level2";
    public const string Level_InGame = "Level4";
    /// <summary>
    /// LoadLevel always loads this scene, whatever target it is given.
    /// </summary>
    public const string Level_3 = "Level3";

	/// <summary>
	/// Unity layer indices, valid from 0 to 31.
	/// </summary>
	public const int Layer_Terrain = 8;
	public const int Layer_Extension = 9;
    public const int Layer_GUI = 11;
    public const int Layer_TutorialGUI = 12;
	public const string Tag_Driller="Driller";

    /**Pool name*/
    public const string Pool_Tile = "Tile";
	public const string Pool_TileDebris = "TileDebris";
	public const string Pool_LavaRock = "LavaRock";
    public const string Pool_Explosion = "Explosion";
    public const string Pool_Extension = "Extension";

    /**Message type*/
    public const string Msg_LevelUp = "LevelUp";
    public const string Msg_LevelUpFinish = "LevelUpFinish";
    public const string Msg_AddUnit = "AddUnit";
    public const string Msg_PlayerDestroy = "PlayerDestroy";
    /// <summary>
    /// Player broadcasts this with current gold and diamond whenever either is set.
    /// </summary>
    public const string Msg_UpdateGoldDiamond = "UpdateGoldDiamond";
    public const string Msg_RefreshUnitGrid = "RefreshUnitGrid";
    public const string Msg_ShowRankItems = "ShowRankItems";
    public const string Msg_ShowAvatar = "ShowAvatar";
    public const string Msg_LoadOver = "LoadOver";
    public const string Msg_EnableTutorialStep = "EnableTutorialStep";
    public const string Msg_SetTutorialButton = "SetTutorialButton";
    public const string Msg_OnClickBuildBtn = "OnClickBuildBtn";
    public const string Msg_Revive = "Revive";
    public const string Msg_ShowTopPanel = "ShowTopPanel";

    /**SpriteName*/
    public const string SpriteName_smallDiamond = "small_zuanshi";
    public const string SpriteName_smallGold = "small_huangjing";
    public const string SpriteName_EngineBack = "yinqing_back";
    public const string SpriteName_LaserBack = "jiguang_back";

    /**Config*/
    public const string App_Name = "Crazy Driller";           //游戏名
    public const string FB_APP_ID = "YOUR_FACEBOOK_APP_ID";    //Facebook APP ID
    public const string Hint_Damage = "DamageUnit";  //伤害hint标识
    public const string Hint_Speed = "SpeedUnit"; //速度hint
    public const string Hint_Heat = "HeatUnit";   //热量hint

    /// <summary>
    /// Revive price, payable in either currency.
    /// </summary>
    public const int Revive_Gold = 500;   //复活花费金币
    public const int Revive_Diamond = 5;  //复活花费钻石

    public const int Damage_Engine = 30;       //引擎伤害
    public const int Damage_Laser = 2;         //激光伤害

    /// <summary>
    /// Cap on rewarded shares; each share gives 2 diamonds and 200 gold.
    /// </summary>
    public const int maxShareTime = 3;      //分享游戏最大次数
    public const int shareDiamondReward = 2;  //分享游戏钻石奖励
    public const int shareGoldReward = 200;  //分享游戏金币奖励

    //way to app url
    public const string app_url = "https://play.google.com/store/apps/details?id=com.obmelin.crazydriller";
}
