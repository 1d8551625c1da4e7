/*
 * Singleton that stores the requested scene in NextLevel but always loads Constant.Level_3.
 */
using UnityEngine;

public class LoadLevel : MonoSingleton<LoadLevel>
{
    public string NextLevel = string.Empty;

    public override void Release()
    {
    }

    public void LoadLevelTo(string level)
    {
        NextLevel = level;
        Application.LoadLevel(Constant.Level_3);
    }
}
