// Stand-in for NGUI's UIGrid, UICenterOnChild and BetterList<T>: a row of children, the child centred on, a list.
using System.Collections.Generic;
using UnityEngine;

public class BetterList<T> : List<T>
{
}

public class UIGrid : MonoBehaviour
{
    public BetterList<Transform> GetChildList()
    {
        BetterList<Transform> list = new BetterList<Transform>();
        for (int i = 0; i < transform.childCount; i++) list.Add(transform.GetChild(i));
        return list;
    }

    public void Reposition()
    {
    }
}

public class UICenterOnChild : MonoBehaviour
{
    public GameObject centeredObject;

    public void CenterOn(Transform target)
    {
        centeredObject = target.gameObject;
    }
}
