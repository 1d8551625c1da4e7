/*
 * Defines RankItem, the bindable data for one leaderboard row (index, name, score text, index
 * color and background sprite). RankItemLogic gives each row object its own RankItem in Awake and
 * binds it to the row's view. Start then fills fixed values: the name Tester, the background
 * sprite bieren and an opaque black index color. RankPanel gathers these components from its grid
 * children.
 */
using UnityEngine;
using EZData;

[Schema]
public class RankItem : Context
{
    /// <summary>
    /// A plain field rather than a Property, so it is not bound and changing it does not update the
    /// view.
    /// </summary>
    public string userId;

    private readonly Property<int> _privateIndexProperty = new Property<int>();
    [Binding]
    public int Index
    {
        get
        {
            return IndexProperty.GetValue();
        }
        set
        {
            IndexProperty.SetValue(value);
        }
    }
    public Property<int> IndexProperty
    {
        get
        {
            return _privateIndexProperty;
        }
    }

    private readonly Property<string> _privateNameProperty = new Property<string>();
    [Binding]
    public string Name
    {
        get
        {
            return NameProperty.GetValue();
        }
        set
        {
            NameProperty.SetValue(value);
        }
    }
    public Property<string> NameProperty
    {
        get
        {
            return _privateNameProperty;
        }
    }

    /// <summary>
    /// Held as text, so callers format the score before setting it.
    /// </summary>
    private readonly Property<string> _privateScoreProperty = new Property<string>();
    [Binding]
    public string Score
    {
        get
        {
            return ScoreProperty.GetValue();
        }
        set
        {
            ScoreProperty.SetValue(value);
        }
    }
    public Property<string> ScoreProperty
    {
        get
        {
            return _privateScoreProperty;
        }
    }

    private readonly Property<Color> _privateIndexColorProperty = new Property<Color>();
    [Binding]
    public Color IndexColor
    {
        get
        {
            return IndexColorProperty.GetValue();
        }
        set
        {
            IndexColorProperty.SetValue(value);
        }
    }
    public Property<Color> IndexColorProperty
    {
        get
        {
            return _privateIndexColorProperty;
        }
    }

    private readonly Property<string> _privateBackSpriteNameProperty = new Property<string>();
    [Binding]
    public string BackSpriteName
    {
        get
        {
            return BackSpriteNameProperty.GetValue();
        }
        set
        {
            BackSpriteNameProperty.SetValue(value);
        }
    }
    public Property<string> BackSpriteNameProperty
    {
        get
        {
            return _privateBackSpriteNameProperty;
        }
    }

    //Func
    public void OnClick_InviteFriends()
    {
    }
}

public class RankItemLogic : MonoBehaviour
{
    public NguiRootContext View;
    public RankItem Context;

    public UITexture avatar;

    void Awake()
    {
        // A fresh context per row keeps each row's bound values separate.
        Context = new RankItem();
        View.SetContext(Context);
        
    }

    void OnDestroy()
    {
    }

    void Start()
    {
        // Runs after Awake, so the context already exists and is bound; these values replace its
        // defaults.
        Context.Name = "Tester";
        Context.BackSpriteName = "bieren";
        Context.IndexColor = new Color(0f, 0f, 0f, 1f);
    }

    void Update()
    {

    }
}
