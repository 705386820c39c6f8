// Test helper: the game started on the host with a data folder of its own, driven by the host's
// commands, as a user would drive it.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play : IDisposable
{
    public readonly string Data;
    public string Cloud;
    public readonly StringWriter Out = new StringWriter();
    public Game Game { get; private set; }
    internal readonly int port = FreePort();

    /// <summary>A device of its own; devices given the same cloud folder share the servers.</summary>
    public Play(string cloud = null, Action<Settings> configure = null)
    {
        Data = Path.Combine(Path.GetTempPath(), "puzzle-test-" + Guid.NewGuid().ToString("N"));
        Cloud = cloud;
        this.configure = configure;
        Start();
    }

    readonly Action<Settings> configure;

    void Start()
    {
        var settings = new Settings { Data = Data, Cloud = Cloud, RankPort = port, Seed = 1 };
        configure?.Invoke(settings);
        Game = Game.Start(settings, Out);
    }

    internal static int FreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int p = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return p;
    }

    /// <summary>Runs host commands, one a line.</summary>
    public Play Do(params string[] commands)
    {
        foreach (var c in commands) Game.Execute(c);
        return this;
    }

    /// <summary>Quits and launches again on the same data, after whileOff when given.</summary>
    public Play Restart(Action whileOff = null)
    {
        Game.Dispose();
        whileOff?.Invoke();
        Start();
        return this;
    }

    public GameObject Obj(string path) { return Game.Find(path); }
    public bool Shown(string path) { return Game.Find(path).activeInHierarchy; }
    public string Text(string path) { return Game.Find(path).GetComponent<Text>().text; }

    public void Dispose()
    {
        Game.Dispose();
        try { Directory.Delete(Data, true); } catch (IOException) { }
    }
}
