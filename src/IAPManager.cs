/*
 * Front end for in-app purchases. On start it attaches the Google Play store component to its own
 * object, initializes it, and then hands every purchase request to it. Purchase needs Start to
 * have run first, because that is where the component field is set.
 */
using UnityEngine;

public class IAPManager : MonoSingleton<IAPManager>
{
    IAPMangerGooglePlay iapManagerGooglePlay;
    public string[] iapIds = new string[] { 
        "com.renraro.driller.gold1", 
        "com.renraro.driller.gold2", 
        "com.renraro.driller.gold3", 
        "com.renraro.driller.diamond1", 
        "com.renraro.driller.diamond2", 
        "com.renraro.driller.diamond3" };

    void Start()
    {
        RequestProductData();

        iapManagerGooglePlay = gameObject.AddComponent<IAPMangerGooglePlay>();
        iapManagerGooglePlay.Init();
    }

    public void RequestProductData()
    {
    }

    public void Purchase(string productIdentifier)
    {
        iapManagerGooglePlay.Purchase(productIdentifier);
    }

    public override void Release()
    {
    }
}
