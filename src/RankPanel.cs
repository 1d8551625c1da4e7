/*
 * RankPanelContext exposes the bindable rank collection and a close handler that goes through
 * PageControl.BringOutRankPanel. RankPanel binds a new context in Awake and subscribes to the
 * ShowRankItems and ShowAvatar messages, then unsubscribes in OnDestroy. In Start it gathers the
 * RankItemLogic of each grid child.
 */
using UnityEngine;
using EZData;
using System.Collections.Generic;

[Schema]
public class RankPanelContext : Context
{
    private readonly Collection<RankItem> _privateRankCollection = new Collection<RankItem>();

    [Binding]
    public Collection<RankItem> RankCollection
    {
        get
        {
            return _privateRankCollection;
        }
    }

    public void OnClick_Close()
    {
        MonoSingleton<PageControl>.inst.BringOutRankPanel();
    }

    public void OnClick_LogOut()
    {
    }

    public void OnClick_InviteFriends()
    {
    }
}

public class RankPanel : MonoBehaviour
{
    public NguiRootContext View;
    public RankPanelContext Context;
    public UIGrid grid;
    public List<RankItemLogic> rankItemLogics = new List<RankItemLogic>();
    void Awake()
    {
        Context = new RankPanelContext();
        View.SetContext(Context);

        Messenger.AddListener("ShowRankItems", ShowRankItems);
        Messenger<int>.AddListener("ShowAvatar", ShowAvatar);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("ShowRankItems", ShowRankItems);
        Messenger<int>.RemoveListener("ShowAvatar", ShowAvatar);
    }

    void Start()
    {
        // The list is public and may hold inspector entries, so it is cleared before being rebuilt
        // from the grid.
        rankItemLogics.Clear();
        BetterList<Transform> itemList = grid.GetChildList();
        foreach (Transform trans in itemList)
        {
            // A child without a RankItemLogic adds null.
            rankItemLogics.Add(trans.GetComponent<RankItemLogic>());
        }
    }

    void ShowRankItems()
    {
        
    }

    void Update()
    {

    }

    void ShowAvatar(int index)
    {
        
    }
}
