using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game through the example's own host and drives it with its typed commands.
static class Game
{
    // A first launch (or the launch on saveFile) on a machine of that culture, offline, with no store.
    public static void Start(string saveFile = null, string culture = "")
    {
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        UnityEngine.Random.InitState(1);
        csData.gemChance = 0.015f;
        Application.internetReachability = NetworkReachability.NotReachable;
        AndroidInAppPurchaseManager.Client = new AndroidInAppPurchaseManager();
        Host.Start(saveFile);
    }

    // Saves the mode and starts a run in it.
    public static void Play(csGameManager.MODE mode)
    {
        Run("send GameManager ModeSelect " + (int)mode, "wait 0.1", "send GameManager TapToStart TapToStart", "wait 0.6");
    }

    // Where the right touch falls for the block ahead (0.2 left, 0.8 right).
    public static string RightTouch()
    {
        BetterList<int> h = Manager.HeightList;
        bool left = Manager.mode == csGameManager.MODE.JUMP ? h[0] != h[1] : h[0] == -1;
        return left ? "touch 0.2" : "touch 0.8";
    }

    public static string WrongTouch()
    {
        return RightTouch() == "touch 0.2" ? "touch 0.8" : "touch 0.2";
    }

    public static void Run(params string[] commands)
    {
        foreach (string command in commands) Host.Run(command);
    }

    // What the game prints while the commands run.
    public static string Output(params string[] commands)
    {
        return Output(() => Run(commands));
    }

    public static string Output(Action action)
    {
        StringWriter writer = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(writer);
        try { action(); }
        finally { Console.SetOut(console); }
        return writer.ToString();
    }

    public static string Label(string name)
    {
        return GameObject.Find(name).GetComponent<UILabel>().text;
    }

    public static csGameManager Manager { get { return csGameManager.Inst; } }
}
