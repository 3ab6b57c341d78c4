// The start: hosts the game scene and reads the typed commands (see README.md) until the end of
// the input or Quit. The saved data is kept in prefs.txt in the current folder.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Host.Start("prefs.txt");
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            try
            {
                Host.Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: " + e);
            }
        }
    }
}
