/*
 * Once Android package info loads, stores the installed version code and sets isGajja when the
 * package name differs from csInfo.Inst.PKGName. Both results are static fields, and they stay at
 * their defaults until the callback runs.
 */
using System;
using UnityEngine;

public class csGajja : MonoBehaviour
{
    public static int currentCode;
    public static bool isGajja;

    private void Start()
    {
        AndroidAppInfoLoader.ActionPacakgeInfoLoaded += OnPackageInfoLoaded;
        SA.Common.Pattern.Singleton<AndroidAppInfoLoader>.Instance.LoadPackageInfo();
    }

    private void OnPackageInfoLoaded(PackageAppInfo PacakgeInfo)
    {
        // The handler unsubscribes itself first, so it runs only once per Start.
        AndroidAppInfoLoader.ActionPacakgeInfoLoaded -= OnPackageInfoLoaded;
        String str = SA.Common.Pattern.Singleton<AndroidAppInfoLoader>.Instance.PacakgeInfo.versionCode;
        currentCode = Int32.Parse(str);
        str = SA.Common.Pattern.Singleton<AndroidAppInfoLoader>.Instance.PacakgeInfo.packageName;
        if (str != csInfo.Inst.PKGName)
        {
            isGajja = true;
        }
    }
}
