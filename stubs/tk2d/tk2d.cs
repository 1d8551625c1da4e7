// Stand-in for 2D Toolkit (tk2d): tk2dSprite, tk2dSpriteAnimator, tk2dButton and tk2dSpriteCollectionData keep their state, draw nothing.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public string spriteName;
    public Color color = new Color(1f, 1f, 1f, 1f);
    public Vector3 scale = new Vector3(1f, 1f, 1f);

    public void SetSprite(string name)
    {
        spriteName = name;
    }
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public void Play(string name)
    {
    }
}

public class tk2dButton : MonoBehaviour
{
    public Camera viewCamera;
}

public class tk2dSpriteCollectionData : MonoBehaviour
{
}
