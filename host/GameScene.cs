// Scene Level4 (a run), built in code in place of the Unity scene: only the objects and fields the scripts look up or use.
using System;
using UnityEngine;

static class GameScene
{
    /// <summary>
    /// Hands Build to EngineHost under the scene name Level4; Build itself is not called here.
    /// </summary>
    public static void Register()
    {
        EngineHost.RegisterScene("Level4", Build);
    }

    /// <summary>A named object under parent with the given components; a component with an NData View field gets its root context.</summary>
    internal static GameObject Obj(string name, Transform parent, params Type[] comps)
    {
        // Unity's constructor adds every type in comps to the new object, in order, before the
        // parent is set.
        GameObject go = new GameObject(name, comps);
        // A null parent leaves the object at the root of the scene.
        go.transform.parent = parent;
        foreach (Type t in comps)
        {
            // GetField without binding flags finds only public fields, so a private View is
            // skipped.
            var view = t.GetField("View");
            // The field type must be NguiRootContext exactly; a field declared as a base or
            // derived type is not filled. Each matching component adds its own NguiRootContext, so
            // two such components on one object get two separate contexts.
            if (view != null && view.FieldType == typeof(NguiRootContext))
                view.SetValue(go.GetComponent(t), go.AddComponent<NguiRootContext>());
        }
        return go;
    }

    /// <summary>
    /// Use this for an object that carries one component: it returns that component, not the
    /// object.
    /// </summary>
    internal static T Add<T>(string name, Transform parent) where T : Component
    {
        return Obj(name, parent, typeof(T)).GetComponent<T>();
    }

    internal static GameObject At(this GameObject go, float x, float y)
    {
        // Sets localPosition, so the numbers are relative to the parent once the object has one. z
        // is always 0.
        go.transform.localPosition = new Vector3(x, y, 0);
        // Returning the object lets a call chain, as in Obj(...).At(0, 1).
        return go;
    }

    internal static AudioClip Clip()
    {
        // Each call makes a new empty clip, so no two fields ever share one.
        return new AudioClip();
    }

    /// <summary>PageControl with its two masks (objects "FirstMask" and "SecondMask", each a MaskPanel with its tween).</summary>
    internal static PageControl Pages()
    {
        PageControl pc = Add<PageControl>("PageControl", null);
        // The masks are parented under pc, so pc must exist before this line; Panel and NoMoney
        // need it for the same reason.
        pc.firstMask = Mask("FirstMask", pc, MaskPanel.MaskIndex.firstMask);
        pc.secondMask = Mask("SecondMask", pc, MaskPanel.MaskIndex.secondMask);
        return pc;
    }

    static UIPlayTween Mask(string name, PageControl pc, MaskPanel.MaskIndex index)
    {
        // Each mask object carries both MaskPanel and UIPlayTween, and the PageControl field holds
        // the tween.
        GameObject m = Obj(name, pc.transform, typeof(MaskPanel), typeof(UIPlayTween));
        // The two MaskPanel components differ only in this index.
        m.GetComponent<MaskPanel>().maskIndex = index;
        return m.GetComponent<UIPlayTween>();
    }

    /// <summary>A pop-up panel under PageControl: the panel script, its View and the tween that brings it in.</summary>
    internal static UIPlayTween Panel(string name, PageControl pc, params Type[] comps)
    {
        GameObject p = Obj(name, pc.transform, comps);
        // A UIPlayTween already listed in comps is reused, so a panel never ends up with two
        // tweens.
        return p.GetComponent<UIPlayTween>() ?? p.AddComponent<UIPlayTween>();
    }

    /// <summary>
    /// Level2 in Scenes shares this helper and then adds ButtonAudio to the same object.
    /// </summary>
    internal static void NoMoney(PageControl pc)
    {
        pc.NoMoneyPanelTween = Panel("NoMoneyPanel", pc, typeof(NoMoneyPanel));
    }

    static void Build()
    {
        MainGameLogic logic = Obj("MainGameLogic", null, typeof(MainGameLogic), typeof(AudioSource)).GetComponent<MainGameLogic>();
        logic.LevelUpSound = Clip();
        logic.AffixSound = Clip();

        // The rig: drill head at (0, 0), engine at (0, 1); (0, 2) stays free for the tutorial's build step.
        GameObject rig = Obj("Driller", null, typeof(DrillerControl), typeof(Rigidbody2D), typeof(AudioSource), typeof(BoxCollider2D)).At(0, 1);
        // The tag goes on the rig root only; the head and engine children below keep the default
        // tag.
        rig.tag = "Driller";
        DrillerControl dc = rig.GetComponent<DrillerControl>();
        dc.CollectOreSound = Clip();
        GameObject head = Prefabs.DrillHead(), engine = Prefabs.Engine();
        head.transform.parent = rig.transform;
        engine.transform.parent = rig.transform;
        // Parenting comes before At, so these positions are relative to the rig. With the rig at
        // world (0, 1), the head lands at world (0, 1) and the engine at (0, 2).
        head.At(0, 0);
        engine.At(0, 1);
        // The head goes only into Units and the engine only into Engins.
        dc.Units.Add(head);
        dc.Engins.Add(engine);

        // The Devourer starts at y 12, 11 units above the rig's y 1.
        DevourererLogic dev = Obj("Devourer", null, typeof(DevourererLogic)).At(0, 12).GetComponent<DevourererLogic>();
        dev.Fore = Add<SpriteRenderer>("Fore", dev.transform);
        dev.Back = Add<SpriteRenderer>("Back", dev.transform);
        dev.fires = Obj("Fires", dev.transform);
        DevourererEye eye = Add<DevourererEye>("Eye", dev.transform);
        eye.Pupil = Obj("Pupil", eye.transform);

        // The start position (0, -1) is the rig's position (0, 1) plus the Offset (0, -2) set
        // below.
        GameObject cam = Obj("Main Camera", null, typeof(Camera), typeof(CameraFollow)).At(0, -1);
        // The stub's Camera.main picks the first active camera with this tag, so this becomes the
        // main camera.
        cam.tag = "MainCamera";
        CameraFollow follow = cam.GetComponent<CameraFollow>();
        follow.Target = rig.transform;
        follow.Offset = new Vector2(0, -2);

        // The inner call runs first, so GUIRoot exists at the root and Fader becomes its child.
        Obj("Fader", Obj("GUIRoot", null, typeof(GUIRoot)).transform, typeof(SpriteRenderer));
        Obj("AlarmLogic", null, typeof(AlarmLogic), typeof(SpriteRenderer), typeof(AudioSource));
        Obj("FrameCount", null, typeof(FrameCount));

        InGamePanel hud = Add<InGamePanel>("InGamePanel", null);
        hud.depthBar = Add<UIProgressBar>("DepthBar", hud.transform);
        hud.goldBar = Add<UIProgressBar>("GoldBar", hud.transform);
        hud.heatBar = Add<UIProgressBar>("HeatBar", hud.transform);
        hud.topPanel = Add<UIPanel>("TopPanel", hud.transform);
        hud.goldDoubleTween = Add<UIPlayTween>("GoldDouble", hud.transform);

        TextPanel text = Obj("TextPanel", null, typeof(TextPanel), typeof(AudioSource)).GetComponent<TextPanel>();
        text.goldSprite = Add<UISprite>("Gold", text.transform);
        // Each label is parented under its sprite, not directly under the panel.
        text.goldText = Add<UILabel>("GoldText", text.goldSprite.transform);
        text.diamondSprite = Add<UISprite>("Diamond", text.transform);
        text.diamondText = Add<UILabel>("DiamondText", text.diamondSprite.transform);

        GameObject buttons = Obj("UnitButtonPanel", null, typeof(UnitButtonPanel), typeof(UIPlayTween));
        // There is one MoveUnitIcon per UnitNames value, named "btn_" plus the value's name. A
        // value added to the enum gets a button here with no other change.
        foreach (UnitNames u in Enum.GetValues(typeof(UnitNames)))
            Obj("btn_" + u, buttons.transform, typeof(MoveUnitIcon), typeof(UISprite)).GetComponent<MoveUnitIcon>().unitName = u;

        // Pages has to run first, because every Panel below is parented under pc.
        PageControl pc = Pages();
        pc.PausePanelTween = Panel("PausePanel", pc, typeof(PausePanel));
        pc.RevivePanelTween = Panel("RevivePanel", pc, typeof(RevivePanel));
        pc.RewardPanelTween = Panel("RewardPanel", pc, typeof(RewardPanel), typeof(AudioSource));
        // Panel returns the tween on the panel's own object, so the RewardPanel is found on that
        // same object.
        RewardPanel reward = pc.RewardPanelTween.GetComponent<RewardPanel>();
        reward.newScoreTween = Add<UIPlayTween>("NewScore", reward.transform);
        reward.goldAudio = Add<AudioSource>("GoldAudio", reward.transform);
        reward.shareBubble = Obj("ShareBubble", reward.transform);
        NoMoney(pc);

        // Terrain: 20x20 cells, three columns (x -30..29) from the surface down to depth 600 (ice below 300); one temple cell on the rig's path.
        for (int row = 1; row <= 30; row++)
            for (int col = -1; col <= 1; col++)
            {
                // Columns -1, 0 and 1 give x -30, -10 and 10, and rows 1 to 30 give y -20 down to
                // -600, which makes 90 cells. The temple cell at row 5, col 0 sits at (-10, -100),
                // in the column that holds x 0.
                TerrainGenerationCell cell = Obj("Cell", null, typeof(TerrainGenerationCell)).At(col * 20 - 10, -20 * row).GetComponent<TerrainGenerationCell>();
                cell.IsTemple = row == 5 && col == 0;
                // Row 16 (y -320) is the first Ice row; row 15 (y -300) is still Dirt.
                cell.dirtName = row > 15 ? TileName.Ice : TileName.Dirt;
                cell.stoneName = row > 15 ? TileName.HardIce : TileName.Stone;
            }
    }
}
