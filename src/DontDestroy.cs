/*
 * Keeps this object across scene loads and sets a 30 fps target.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    void Start ()
    {
        Application.targetFrameRate = 30;
    }
}
