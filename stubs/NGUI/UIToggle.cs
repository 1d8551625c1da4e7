// Stand-in for NGUI's UIToggle: a tab whose value change runs the onChange list with current set.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    public static UIToggle current;
    // Sibling toggles sharing a non-zero group turn off when this one turns on.
    public int group;
    // Wired by the scene.
    public List<System.Action> onChange = new List<System.Action>();
    bool mValue;

    public bool value
    {
        get { return mValue; }
        set
        {
            if (mValue == value) return;
            Transform parent = transform.parent;
            if (value && group != 0 && parent != null)
            {
                for (int i = 0; i < parent.childCount; i++)
                {
                    UIToggle other = parent.GetChild(i).GetComponent<UIToggle>();
                    if (other != null && other != this && other.group == group) other.value = false;
                }
            }
            mValue = value;
            UIToggle last = current;
            current = this;
            foreach (System.Action callback in onChange.ToArray()) callback();
            current = last;
        }
    }
}
