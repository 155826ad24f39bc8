using System;
using UnityEngine;

/// <summary>
/// Starts the game at scene "start" and reads one command a line from standard input.
/// `--seed N` seeds UnityEngine.Random.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        int seedAt = Array.IndexOf(args, "--seed");
        if (seedAt >= 0 && seedAt + 1 < args.Length)
        {
            UnityEngine.Random.InitState(int.Parse(args[seedAt + 1]));
        }
        var host = new Host(Application.persistentDataPath);
        string line;
        while (!host.Quit && (line = Console.ReadLine()) != null)
        {
            host.Run(line);
        }
        if (!host.Quit)
        {
            host.Run("quit");
        }
    }
}
