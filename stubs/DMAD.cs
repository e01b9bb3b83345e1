// Stand-in of the DMAD ad and analytics service (not the service): it shows no ads, writes the
// screens it is told of to the log, and answers placeholder store addresses.
using UnityEngine;

public class DMAD
{
    public static DMAD Instance { get; } = new DMAD();

    public void LogScreen(string screenName)
    {
        Debug.Log("Screen: " + screenName);
    }

    public void ShowInterstitial()
    {
        Debug.Log("DMAD: interstitial asked for, no ad shown");
    }

    public void ShowCrossPromotion()
    {
        Debug.Log("DMAD: cross promotion asked for, no ad shown");
    }

    public string ShowRateUs()
    {
        return "https://store.invalid/rate-us";
    }

    public string ShowMoreFun()
    {
        return "https://store.invalid/more-fun";
    }
}
