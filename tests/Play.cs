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
    public readonly StringWriter Out = new StringWriter();
    public Game Game { get; private set; }
    readonly int port = FreePort();

    public Play(string data = null)
    {
        Data = data ?? Path.Combine(Path.GetTempPath(), "puzzle-test-" + Guid.NewGuid().ToString("N"));
        Start();
    }

    void Start() { Game = Game.Start(new Settings { Data = Data, RankPort = port, Seed = 1 }, Out); }

    static int FreePort()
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
