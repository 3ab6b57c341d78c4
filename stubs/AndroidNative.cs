// Stand-in for the Android native plug-in and the services behind it: package info, the licence
// server (always refuses), billing (no store: not set up and nothing paid unless a test's own call
// sets it), toasts, the Google+ button and Google Play games (sign-in succeeds; boards keep the best).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SA.Common.Pattern
{
    // One instance on its own DontDestroyOnLoad object, made when first asked for.
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour, new()
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    DontDestroyOnLoad(instance);
                }
                return instance;
            }
        }

        public static bool IsDestroyed { get { return !ReferenceEquals(instance, null) && instance == null; } }
    }
}

public class PackageAppInfo
{
    public string packageName;
    public string versionCode;
}

public class AndroidAppInfoLoader : SA.Common.Pattern.Singleton<AndroidAppInfoLoader>
{
    // The package that the host declares installed.
    public static PackageAppInfo installed;
    public static event Action<PackageAppInfo> ActionPacakgeInfoLoaded;
    public PackageAppInfo PacakgeInfo;

    public void LoadPackageInfo()
    {
        PacakgeInfo = installed;
        if (ActionPacakgeInfoLoaded != null) ActionPacakgeInfoLoaded(PacakgeInfo);
    }
}

public enum AN_LicenseRequestResult { NOT_LICENSED }

public class AN_LicenseManager : SA.Common.Pattern.Singleton<AN_LicenseManager>
{
    public static event Action<AN_LicenseRequestResult> OnLicenseRequestResult;

    // No licence server here: every request is refused.
    public void StartLicenseRequest(string base64EncodedPublicKey)
    {
        Debug.Log("Licence request with key \"" + base64EncodedPublicKey + "\": " + AN_LicenseRequestResult.NOT_LICENSED);
        if (OnLicenseRequestResult != null) OnLicenseRequestResult(AN_LicenseRequestResult.NOT_LICENSED);
    }
}

public class AndroidNativeSettings
{
    public static readonly AndroidNativeSettings Instance = new AndroidNativeSettings();
    public string base64EncodedPublicKey = "";
}

public class AndroidProduct
{
    public string LocalizedPrice;
}

public class AndroidInventory
{
    public readonly Dictionary<string, AndroidProduct> products = new Dictionary<string, AndroidProduct>();
    public AndroidProduct GetProductDetails(string sku) { return products[sku]; }
}

public class AndroidInAppPurchaseManager
{
    public static AndroidInAppPurchaseManager Client = new AndroidInAppPurchaseManager();
    // No store here: only a test's own call sets these.
    public bool storeReady, paid;
    public readonly AndroidInventory Inventory = new AndroidInventory();

    /// <summary>
    /// The callback runs inside Connect, before it returns; the plug-in's own client reports from
    /// the store later.
    /// </summary>
    public void Connect(Action<bool> onSetUp) { onSetUp(storeReady); }

    public void Purchase(string sku, Action<bool> onPurchased)
    {
        Debug.Log("Purchase " + sku + ": " + (paid ? "paid" : "not paid"));
        onPurchased(paid);
    }
}

public static class AndroidToast
{
    public static void ShowToastNotification(string text) { Debug.Log("Toast: " + text); }
}

public enum AN_PlusBtnSize { SIZE_STANDARD }
public enum AN_PlusBtnAnnotation { ANNOTATION_BUBBLE }

public class AN_PlusButton
{
    private readonly string url;
    public bool IsShowed { get; private set; }

    public AN_PlusButton(string url, AN_PlusBtnSize size, AN_PlusBtnAnnotation annotation) { this.url = url; }
    /// <summary>
    /// This has an empty body, while the plug-in places the button by this gravity.
    /// </summary>
    public void SetGravity(TextAnchor gravity) { }

    public void Show()
    {
        IsShowed = true;
        Debug.Log("G+ button: " + url);
    }
}

public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTED }

public class GooglePlayConnectionResult
{
    public bool IsSuccess;
}

public class GooglePlayConnection : SA.Common.Pattern.Singleton<GooglePlayConnection>
{
    public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;
    private GPConnectionState state;

    public static GPConnectionState State { get { return Instance.state; } }

    public void Connect()
    {
        // The state becomes connected at once, inside the call; the plug-in's own sign-in finishes
        // later.
        state = GPConnectionState.STATE_CONNECTED;
        Debug.Log("Google Play games: signed in");
        if (ActionConnectionResultReceived != null) ActionConnectionResultReceived(new GooglePlayConnectionResult { IsSuccess = true });
    }
}

public class GooglePlayManager : SA.Common.Pattern.Singleton<GooglePlayManager>
{
    private readonly Dictionary<string, int> boards = new Dictionary<string, int>();

    public void SubmitScoreById(string leaderboardId, int score)
    {
        int best;
        // Nothing leaves this process: the best scores last only as long as this object.
        if (!boards.TryGetValue(leaderboardId, out best) || score > best) boards[leaderboardId] = score;
    }

    public void ShowLeaderBoardById(string leaderboardId)
    {
        int best;
        boards.TryGetValue(leaderboardId, out best);
        Debug.Log("Leaderboard " + leaderboardId + ": best " + best);
    }
}
