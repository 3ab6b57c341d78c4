using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game through the example's own host and drives it with its typed commands.
static class Game
{
    public static void Start(string saveFile = null, string culture = "")
    {
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        Host.Start(saveFile);
    }

    public static void Run(params string[] commands)
    {
        foreach (string command in commands) Host.Run(command);
    }

    // What the game prints while the commands run.
    public static string Output(params string[] commands)
    {
        StringWriter writer = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(writer);
        try { Run(commands); }
        finally { Console.SetOut(console); }
        return writer.ToString();
    }

    public static string Label(string name)
    {
        return GameObject.Find(name).GetComponent<UILabel>().text;
    }

    public static csGameManager Manager { get { return csGameManager.Inst; } }
}
