/*
 * A component that asks for an interstitial ad when it starts.
 */
using UnityEngine;

public class ChartboostLogic : MonoBehaviour
{
    void Start()
    {
        ChartboostManager.inst.ShowInterstitial();
    }
}
