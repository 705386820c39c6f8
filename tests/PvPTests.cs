/*
 * Races two devices inside one test process on a shared cloud folder. The first is an ordinary
 * Play; the second, Device, loads its own copies of the Host, Stubs and Assembly-CSharp assemblies
 * in a separate load context, so its static state stays apart, and is driven through reflection.
 * Until advances both devices' frames in turns until a condition holds: the start of the match,
 * one device's clear reaching the other, and the result. A second race checks that the device left
 * on its own wins.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using System.Threading;
using Xunit;

public class PvPTests
{
    /// <summary>A second device in this process: the host, the game and the engine loaded apart.</summary>
    sealed class Device : AssemblyLoadContext, IDisposable
    {
        /// <summary>
        /// The three assemblies are loaded from the folder the test's own Game assembly came from.
        /// </summary>
        static readonly string dir = Path.GetDirectoryName(typeof(Game).Assembly.Location);
        readonly object game;
        readonly StringWriter output = new StringWriter();

        public Device(string cloud)
        {
            var host = LoadFromAssemblyPath(Path.Combine(dir, "Host.dll"));
            var settings = Activator.CreateInstance(host.GetType("Settings"));
            // The second device keeps its data in a folder inside the shared cloud folder, uses
            // seed 2 and gets a free port of its own for its RankPort.
            foreach (var (field, value) in new (string, object)[] { ("Data", Path.Combine(cloud, "device2")), ("Cloud", cloud), ("Seed", 2), ("RankPort", Play.FreePort()) })
                settings.GetType().GetField(field).SetValue(settings, value);
            game = host.GetType("Game").GetMethod("Start").Invoke(null, new[] { settings, output });
        }

        /// <summary>
        /// Returning null for any other assembly leaves it to the default context, so framework
        /// types such as the StringWriter handed to Start are the same on both sides.
        /// </summary>
        protected override Assembly Load(AssemblyName name)
        {
            return name.Name == "Host" || name.Name == "Stubs" || name.Name == "Assembly-CSharp" ? LoadFromAssemblyPath(Path.Combine(dir, name.Name + ".dll")) : null;
        }

        public void Do(params string[] commands)
        {
            foreach (var c in commands) game.GetType().GetMethod("Execute").Invoke(game, new object[] { c });
        }

        public string Show(string path)
        {
            // Clearing the writer first makes the returned text only what the show command printed
            // for this path.
            output.GetStringBuilder().Clear();
            Do("show " + path);
            return output.ToString();
        }

        public void Dispose() { game.GetType().GetMethod("Dispose").Invoke(game, null); }
    }

    /// <summary>Runs both devices' frames until the condition holds, as the messages between them arrive.</summary>
    static void Until(Play a, Device b, Func<bool> done)
    {
        // Runs at most 100 rounds of 0.2 game seconds per device, 20 game seconds in all, with a
        // real 20 ms pause in each so messages between the devices can arrive. The assertion after
        // the loop fails if the condition still doesn't hold.
        for (int i = 0; i < 100 && !done(); i++)
        {
            a.Do("wait 0.2");
            b.Do("wait 0.2");
            Thread.Sleep(20);
        }
        Assert.True(done());
    }

    [Fact]
    public void TwoPlayersRaceOnTheSameMapsAndTheFirstToClearThemWins()
    {
        var cloud = Path.Combine(Path.GetTempPath(), "puzzle-cloud-" + Guid.NewGuid().ToString("N"));
        using (var a = new Play(cloud))
        using (var b = new Device(cloud))
        {
            a.Do("click Title/PvP", "click PvP/Start");
            b.Do("click Title/PvP", "click PvP/Start");
            Until(a, b, () => a.Shown("PvPGame/Race") && b.Show("PvPGame/Race").Contains("MyBoard"));

            for (int map = 1; map <= 2; map++)
            {
                // This reads the first device's MapDataManager; the second device's copy lives in
                // its own load context.
                var data = MapDataManager.Instance.mapData;
                var board = "MyBoard/Size" + data.sizeType + "/";
                for (int h = 0; h < data.startPointHint.Length; h++)
                    a.Do("down " + board + (data.startPointHint[h] + 1), "enter " + board + (data.endPointHint[h] + 1), "up", "wait 2");
                if (map == 1) Until(a, b, () => b.Show("OpponentMaps/Map1").Contains("Cleared"));
            }
            Assert.True(a.Shown("PvPGame/Result/Text/Victory"));
            Until(a, b, () => b.Show("PvPGame/Result").Contains("Defeat"));

            // A player who leaves mid-race loses to the one who stays.
            a.Do("click PvPGame/Exit", "click PvP/Start");
            b.Do("click PvPGame/Exit", "click PvP/Start");
            Until(a, b, () => a.Shown("PvPGame/Race"));
            Assert.False(a.Shown("PvPGame/Result"));
            // Closing the second device mid-race is how it leaves; the sleep and the wait give the
            // first device time to notice.
            b.Dispose();
            Thread.Sleep(100);
            a.Do("wait 1");
            Assert.True(a.Shown("PvPGame/Result/Text/Victory"));
        }
    }
}
