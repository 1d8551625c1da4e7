/*
 * Singleton component whose Release override does nothing.
 */
using UnityEngine;
public class FacebookLogic :MonoSingleton<FacebookLogic>{



    public override void Release()
    {
        
    }


}
