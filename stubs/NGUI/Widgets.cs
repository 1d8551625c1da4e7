// Stand-in for NGUI's UILabel, UISprite, UITexture, UIPanel and UIProgressBar: plain state, nothing drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
    public FontStyle fontStyle;
    public int spacingX;
    public Font trueTypeFont;
}

public class UISprite : MonoBehaviour
{
    public float alpha = 1f;
}

public class UIPanel : MonoBehaviour
{
    public float alpha = 1f;
}

public class UITexture : MonoBehaviour
{
}

public class UIProgressBar : MonoBehaviour
{
}
