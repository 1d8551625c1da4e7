// Stand-in for NGUI's UIGrid, UICenterOnChild and BetterList<T>: a row of children, the child centred on, a list.
using System.Collections.Generic;
using UnityEngine;

public class BetterList<T> : List<T>
{
}

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;

    public BetterList<Transform> GetChildList()
    {
        BetterList<Transform> list = new BetterList<Transform>();
        for (int i = 0; i < transform.childCount; i++) list.Add(transform.GetChild(i));
        return list;
    }

    public void Reposition()
    {
        BetterList<Transform> list = GetChildList();
        for (int i = 0; i < list.Count; i++) list[i].localPosition = new Vector3(i * cellWidth, 0f, 0f);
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
