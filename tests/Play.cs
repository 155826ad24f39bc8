using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The example host in a data folder of the test's own, as a fresh start of the program: what it
/// prints is captured.
/// </summary>
public sealed class Play : IDisposable
{
    public readonly string DataPath = Path.Combine(Path.GetTempPath(), "maketen-" + Guid.NewGuid().ToString("N"));
    private readonly StringWriter output = new StringWriter();
    private readonly TextWriter console = Console.Out;
    public Host Host;

    public Play(params string[] commands)
    {
        Console.SetOut(output);
        Restart();
        Run(commands);
    }

    /// <summary>Starts the program again on the same data, with the game's statics as a new process has them.</summary>
    public void Restart()
    {
        GameMod.HexagonMode = false;
        GameMod.IsTimeAttack = false;
        typeof(GameMod).GetField("pulse", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, true);
        typeof(GeneralSettings).GetField("adsDisabled", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, -1);
        typeof(InAppPurchases).GetField("m_StoreController", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        UnityEngine.Random.InitState(7);
        Host = new Host(DataPath);
    }

    /// <summary>Runs the typed commands and returns what they printed.</summary>
    public string Run(params string[] commands)
    {
        return Call(() => System.Array.ForEach(commands, Host.Run));
    }

    // Console.Out is the synchronized writer around output; its lock keeps timer threads out.
    public string Output
    {
        get { lock (Console.Out) { return output.ToString(); } }
    }

    /// <summary>Calls into the game and returns what that printed.</summary>
    public string Call(Action action)
    {
        int start = Output.Length;
        action();
        return Output.Substring(start);
    }

    public string Show()
    {
        return Run("show");
    }

    /// <summary>From the menu into a hex game, as the player goes.</summary>
    public static Play HexGame()
    {
        return new Play("wait 1", "press MenuScreen.OnLogoClick", "press MenuScreen.OnPlayClick", "wait 1");
    }

    public static HexItem[] Cells
    {
        get { return Find<HexGrid>().unsortedGrid; }
    }

    public static int[] Numbers()
    {
        return System.Array.ConvertAll(Cells, cell => cell.block == null ? -1 : cell.block.Number);
    }

    public static T Named<T>(string name) where T : UnityEngine.Object
    {
        return (T)System.Array.Find(UnityEngine.Object.FindObjectsOfType(typeof(T)), found => found.name == name);
    }

    public static T Find<T>() where T : UnityEngine.Object
    {
        UnityEngine.Object[] found = UnityEngine.Object.FindObjectsOfType(typeof(T));
        return found.Length == 0 ? null : (T)found[0];
    }

    public void Dispose()
    {
        Console.SetOut(console);
        if (Directory.Exists(DataPath))
        {
            Directory.Delete(DataPath, true);
        }
    }
}
