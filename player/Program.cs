// The host program: starts the game at the scene "main" and runs the commands typed on standard input.
using System;
using UnityEngine;

public static class Program
{
    public static int Main()
    {
        Game.Start();
        EngineHost.Wait(2);
        Console.WriteLine("scene main; type help for the commands");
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
