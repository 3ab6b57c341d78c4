// Stand-ins for the three ad networks' managers (AdMob, Vungle, Unity Ads): no network here, so no
// video is ever ready and an interstitial closes at once, handing back to the game over screen.
using UnityEngine;

public static class csAdmobManager
{
    public static void ShowInterstitialAd()
    {
        Debug.Log("Interstitial ad: closed");
        csGameManager.Inst.ShowGameOverScreen();
    }
}

public static class csVungleManager
{
    public static bool GetReadyToVungle() { return false; }
    public static void ShowVungleAD() { }
}

public static class csUnityAdManager
{
    public static bool GetReadyToUnityAD() { return false; }
    public static void ShowAd() { }
}
