/*
 * Drives the main menu's unit upgrade grid. Awake creates and binds a MainContext and subscribes
 * RefreshGrid to the RefreshUnitGrid message, which UnitItemContext.EquipItem broadcasts after an
 * equip. Either a toggle change or that message calls RefreshGrid. RefreshGrid rebuilds the five
 * item contexts, shows the selected unit's current sprite and backdrop, and one frame later
 * centers the grid on the equipped level.
 */
using UnityEngine;
using System.Collections;
using EZData;

public class MainPanel : MonoBehaviour {
    public NguiRootContext View;
    public MainContext Context;
    public UIGrid unitGrid;

    UICenterOnChild uiCenterOnChild;
    UnitNames currentUnit = UnitNames.Laser;
    public UIToggle[] toggles;

    void Awake()
    {
        Context = new MainContext();
        View.SetContext(Context);

        uiCenterOnChild = unitGrid.GetComponent<UICenterOnChild>();

        Messenger<UnitNames>.AddListener("RefreshUnitGrid", RefreshGrid);
    }

    void OnDestroy()
    {
        Messenger<UnitNames>.RemoveListener("RefreshUnitGrid", RefreshGrid);
    }

    /// <summary>
    /// Turns centering off for one frame before the first toggle is switched on, then turns it back
    /// on.
    /// </summary>
    IEnumerator Start()
    {
        Context.ShowSpriteScale = new Vector3(0.7f, 0.7f, 1);
        uiCenterOnChild.enabled = false;
        yield return null;

        toggles[0].value = true;
        uiCenterOnChild.enabled = true;
    }

    void Update()
    {
    }

    public void OnToggleChange()
    {
        if (UIToggle.current.value)
        {
            // Toggle objects are named btn_ plus a UnitNames member, so btn_Laser parses to
            // UnitNames.Laser; any other name makes Enum.Parse throw.
            string uiName = UIToggle.current.name.Replace("btn_", string.Empty);
            UnitNames name = (UnitNames)System.Enum.Parse(typeof(UnitNames), uiName);
            RefreshGrid(name);
        }
    }

    void RefreshGrid(UnitNames unitName)
    {
        GetUnitItemList(unitName);
        BetterList<Transform> itemList = unitGrid.GetChildList();
        unitGrid.Reposition();

        int level = 1;
        UnitProperyBase currentProperty = MonoSingleton<PlayerInfo>.inst.GetCurrentProperty(unitName);
        Context.CurrentUnitSpriteName = currentProperty.spriteName;
        // Hidden by default; only the Engine and Laser cases below give the unit a backdrop.
        Context.VisibleUnitBack = false;

        switch (unitName)
        {
            case UnitNames.DrillHead: level = MonoSingleton<PlayerInfo>.inst.player.DrillLevel;
                break;
            case UnitNames.Engine: level = MonoSingleton<PlayerInfo>.inst.player.EngineLevel;
                Context.CurrentUnitBackName = "yinqing_back";
                Context.VisibleUnitBack = true;
                break;
            case UnitNames.Fridge: level = MonoSingleton<PlayerInfo>.inst.player.FridgeLevel;
                break;
            case UnitNames.Laser: level = MonoSingleton<PlayerInfo>.inst.player.LaserLevel;
                Context.CurrentUnitBackName = "jiguang_back";
                Context.VisibleUnitBack = true;
                break;
        }
        // Levels count from 1, so equipped level 3 centers on child index 2.
        StartCoroutine(CenterOnDelay(itemList[level - 1]));
    }

    IEnumerator CenterOnDelay(Transform target)
    {
        yield return null;
        uiCenterOnChild.CenterOn(target);
    }

    void GetUnitItemList(UnitNames unitName)
    {
        int itemCount = 5;
        // Clears only when the count is not five. Otherwise each entry is updated in place through
        // the ref argument, and a null from GetItem means a new context must be added.
        if (Context.UnitItemList.Count != itemCount)
            Context.UnitItemList.Clear();
        for (int i = 1; i <= itemCount; i++)
        {
            UnitItemContext context = Context.UnitItemList.GetItem(i - 1);
            bool createNew = false;
            if (context == null)
                createNew = true;
            UnitItemAssembly.instance.GetUnitItem(unitName, i, ref context);
            if (createNew)
                Context.UnitItemList.Add(context);
        }
    }
}
