/*
 * Serves as the bindable data model for the main menu. The view binds to a collection of unit item
 * contexts and to the current unit's sprite name, backdrop sprite name, backdrop visibility and
 * display scale, all of which MainPanel fills. Its click handlers forward to other singletons:
 * play loads a scene, and the other two open the Google Play leaderboard or achievement screens.
 */
using UnityEngine;
using EZData;

[Schema]
public class MainContext : Context
{
    /// <summary>
    /// Readonly, so bindings always see one collection; MainPanel.GetUnitItemList reuses its
    /// entries and clears it only when the count is not five.
    /// </summary>
    private readonly Collection<UnitItemContext> _privateUnitItemList = new Collection<UnitItemContext>();

    [Binding]
    public Collection<UnitItemContext> UnitItemList
    {
        get
        {
            return _privateUnitItemList;
        }
    }

    /// <summary>
    /// Each bindable value follows one pattern: a private Property&lt;T&gt; holds it, the Property
    /// accessor exposes it for binding, and the plain property reads and writes through GetValue
    /// and SetValue.
    /// </summary>
    private readonly Property<string> _privateCurrentUnitSpriteNameProperty = new Property<string>();
    [Binding]
    public string CurrentUnitSpriteName
    {
        get
        {
            return CurrentUnitSpriteNameProperty.GetValue();
        }
        set
        {
            CurrentUnitSpriteNameProperty.SetValue(value);
        }
    }
    public Property<string> CurrentUnitSpriteNameProperty
    {
        get
        {
            return _privateCurrentUnitSpriteNameProperty;
        }
    }

    private readonly Property<string> _privateCurrentUnitBackNameProperty = new Property<string>();
    [Binding]
    public string CurrentUnitBackName
    {
        get
        {
            return CurrentUnitBackNameProperty.GetValue();
        }
        set
        {
            CurrentUnitBackNameProperty.SetValue(value);
        }
    }
    public Property<string> CurrentUnitBackNameProperty
    {
        get
        {
            return _privateCurrentUnitBackNameProperty;
        }
    }

    private readonly Property<bool> _privateVisibleUnitBackProperty = new Property<bool>();
    [Binding]
    public bool VisibleUnitBack
    {
        get
        {
            return VisibleUnitBackProperty.GetValue();
        }
        set
        {
            VisibleUnitBackProperty.SetValue(value);
        }
    }
    public Property<bool> VisibleUnitBackProperty
    {
        get
        {
            return _privateVisibleUnitBackProperty;
        }
    }

    private readonly Property<Vector3> _privateShowSpriteScaleProperty = new Property<Vector3>();
    [Binding]
    public Vector3 ShowSpriteScale
    {
        get
        {
            return ShowSpriteScaleProperty.GetValue();
        }
        set
        {
            ShowSpriteScaleProperty.SetValue(value);
        }
    }
    public Property<Vector3> ShowSpriteScaleProperty
    {
        get
        {
            return _privateShowSpriteScaleProperty;
        }
    }

    //Func
    public void OnClick_Play()
    {
        // Switches to the level named Level4 through the LoadLevel singleton.
        MonoSingleton<LoadLevel>.inst.LoadLevelTo("Level4");
    }

    public void ClickLeaderBoard()
    {
        MonoSingleton<GooglePlayLogic>.inst.ShowLeaderboard();
    }

    public void ClickAchievement()
    {
        MonoSingleton<GooglePlayLogic>.inst.ShowAchievement();
    }

}
