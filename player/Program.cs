// The host program: starts the game at the scene "main" (or at the scene named by its argument) and runs the commands typed on standard input.
using System;
using UnityEngine;

public static class Program
{
    public static int Main(string[] aArgs)
    {
        string scene = aArgs.Length > 0 ? aArgs[0] : "main";
        Game.Start(scene);
        EngineHost.Wait(2);
        Console.WriteLine("scene " + scene + "; type help for the commands");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (Console.IsInputRedirected)
            {
                Console.WriteLine("> " + line);
            }
            if (!Commands.Run(line, Console.Out))
            {
                break;
            }
            if (Application.QuitCalled)
            {
                Console.WriteLine("the game quit (Application.Quit)");
                break;
            }
        }
        return 0;
    }
}
