using System;
using UnityEngine;

/// <summary>
/// Starts the game in a console: an optional WIDTHxHEIGHT argument sets the screen, then each line
/// of standard input is one command (show, tap NAME, tap, back, touch A B, wait S, quit).
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        string[] size = args.Length > 0 ? args[0].Split('x') : new[] { "1080", "1920" };
        Demo demo = new Demo(int.Parse(size[0]), int.Parse(size[1]));
        string line;
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
        {
            Console.Write(demo.Run(line));
        }
    }
}
