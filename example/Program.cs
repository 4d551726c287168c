using System;
using UnityEngine;

/// <summary>
/// The host example: runs the game from its Launch scene and reads one command a line from
/// standard input, until the end of input or Application.Quit. The first argument is the folder
/// for the saves (default: saves).
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Host.Start(args.Length > 0 ? args[0] : "saves");
        Console.WriteLine(Host.Help);
        string line;
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Console.Write(Host.Do(line));
        }
        Console.WriteLine(Engine.quitRequested ? "the game quit" : "end of input");
    }
}
