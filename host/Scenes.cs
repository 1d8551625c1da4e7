// Scenes Level0, Level1, Level3 and Level2 (main menu), built in code in place of the Unity scenes: only the objects and fields the scripts look up or use.
using System;
using UnityEngine;
using static GameScene;

public static class Scenes
{
    public static void Register()
    {
        // Level1 below is a single object holding the Level1 script.
        EngineHost.RegisterScene("Level0", Level0);
        EngineHost.RegisterScene("Level1", () => Obj("Level1", null, typeof(Level1)));
        EngineHost.RegisterScene("Level3", Level3);
        EngineHost.RegisterScene("Level2", Level2);
        // This one call registers all five scenes and every prefab; GameScene and Prefabs are
        // registered nowhere else in these files.
        GameScene.Register();
        Prefabs.Register();
    }

    // The kept singletons.
    static void Level0()
    {
        // All of the kept singletons share the one object "Game".
        GameObject g = Obj("Game", null, typeof(DontDestroy), typeof(GameConfig), typeof(LoadLevel), typeof(PlayerInfo), typeof(LoadData),
            typeof(LanguageManager), typeof(AudioManager), typeof(PoolManager), typeof(ChartboostManager), typeof(GooglePlayLogic),
            typeof(GameCenterLogic), typeof(IAPManager), typeof(TutorialManager));
        g.GetComponent<LanguageManager>().autoDetect = true;
        AudioManager a = g.GetComponent<AudioManager>();
        a.BgmSource = Add<AudioSource>("Bgm", g.transform);
        a.music_mainMenu = Clip();
        // Only the two music clips get names; every other Clip() in these files stays unnamed.
        a.music_mainMenu.name = "music_mainMenu";
        a.music_inGame = Clip();
        a.music_inGame.name = "music_inGame";
        a.auido_alert = Add<AudioSource>("Alert", g.transform);
        a.audio_click = Add<AudioSource>("Click", g.transform);
        a.audio_crumble = Add<AudioSource>("Crumble", g.transform);
        a.audio_coin = Add<AudioSource>("Coin", g.transform);
        // ShareSDKLogic is a child object under Game, not another component on it.
        Obj("ShareSDKLogic", g.transform, typeof(ShareSDKLogic));
    }

    // The loading screen; its camera is Camera.main while the pools wake.
    static void Level3()
    {
        // The inner call runs first. The MainCamera tag goes on the Camera child, not on Loading.
        Obj("Camera", Obj("Loading", null, typeof(Loading)).transform, typeof(Camera)).tag = "MainCamera";
    }

    // The main menu.
    static void Level2()
    {
        // Pages comes first, because every Panel here is parented under pc.
        PageControl pc = Pages();
        pc.messageBoxTween = Panel("MessageBox", pc, typeof(MessageBox), typeof(ButtonAudio));
        // The message label is a child of the message box object.
        Label("Message", pc.messageBoxTween.transform, false, false);
        pc.IAPPanelTween = Panel("IAPPanel", pc, typeof(IAPPanel), typeof(ButtonAudio));
        pc.AlertPanelTween = Panel("AlertPanel", pc, typeof(AlertPanel), typeof(ButtonAudio));
        pc.LeaderboardSelectTween = Panel("LeaderboardSelectPanel", pc, typeof(LeaderboardSelectPanel), typeof(ButtonAudio));
        pc.RankPanelTween = Panel("RankPanel", pc, typeof(RankPanel), typeof(ButtonAudio));
        RankPanel rank = pc.RankPanelTween.GetComponent<RankPanel>();
        rank.grid = Add<UIGrid>("Grid", rank.transform);
        // Three empty RankItemLogic rows are placed under the grid.
        for (int i = 1; i <= 3; i++) Obj("Rank" + i, rank.grid.transform, typeof(RankItemLogic));
        NoMoney(pc);
        // ButtonAudio is added here and not inside NoMoney, because Level4 shares NoMoney and
        // gives its panel none.
        pc.NoMoneyPanelTween.gameObject.AddComponent<ButtonAudio>();

        MainPanel main = Obj("MainPanel", null, typeof(MainPanel), typeof(ButtonAudio)).GetComponent<MainPanel>();
        Label("Title", main.transform, true, false);
        main.unitGrid = Obj("UnitGrid", main.transform, typeof(UIGrid), typeof(UICenterOnChild)).GetComponent<UIGrid>();
        // Five plain card objects with no components.
        for (int i = 1; i <= 5; i++) Obj("Card" + i, main.unitGrid.transform);
        // The toggles array follows the enum's name order. All toggles share NGUI group 1, so at
        // most one is on, and each reports changes to main.OnToggleChange.
        main.toggles = Array.ConvertAll(Enum.GetNames(typeof(UnitNames)), n =>
        {
            UIToggle t = Obj("btn_" + n, main.transform, typeof(UIToggle), typeof(ButtonAudio)).GetComponent<UIToggle>();
            t.group = 1;
            t.onChange.Add(main.OnToggleChange);
            return t;
        });

        GameObject top = Obj("TopPanel", null, typeof(TopPanel), typeof(ButtonAudio));
        Label("Gold", top.transform, false, true);
        Label("Diamond", top.transform, false, true);
        Obj("ChartboostLogic", null, typeof(ChartboostLogic));
        // This camera is left untagged, so the stub's Camera.main does not return it.
        Obj("Camera", null, typeof(Camera), typeof(CameraAutoMove));
    }

    static void Label(string name, Transform parent, bool title, bool number)
    {
        LabelControl l = Obj(name, parent, typeof(UILabel), typeof(LabelControl)).GetComponent<LabelControl>();
        // The two flags are the only difference between the labels made here.
        l.isTitle = title;
        l.isNuml = number;
    }
}
