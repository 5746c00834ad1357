// Stand-in for the YManager ads, rating, site and exit service: there is no ad network, store or
// browser here, so each call prints one line naming itself.
using UnityEngine;

public static class YManager
{
    public static void RateApp() => Debug.Log("YManager.RateApp");
    public static void OpenSite() => Debug.Log("YManager.OpenSite");
    public static void AppTryExit() => Debug.Log("YManager.AppTryExit");
    public static void InterstitialShow() => Debug.Log("YManager.InterstitialShow");
}
