// Stand-in for NGUI's UIPlayTween: plays nothing, records whether its panel is brought in.
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
    // True after Play(true) until Play(false); the host lists open panels from it.
    public bool isIn;

    public void Play(bool forward)
    {
        isIn = forward;
    }
}
