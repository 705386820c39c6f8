// Plain stand-in for Google Play Games' real-time rooms: a quick game of two players on this
// machine. The first player of a variant posts a waiting room in the lobby folder (a host setting,
// shared by the hosts as their cloud folder is); the next player of that variant takes it and the
// two connect over loopback TCP. Messages arrive reliably and in order; a peer that leaves or drops
// is reported to the other. The events run on the game's frame loop.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class RealTimeRooms
    {
        /// <summary>Host setting: the folder the waiting rooms are posted in.</summary>
        public static string Lobby;

        public event Action<bool> RoomConnected;
        public event Action<byte[]> MessageReceived;
        public event Action<string[]> PeersDisconnected;

        readonly object gate = new object();
        int room;
        TcpListener waiting;
        string posted;
        TcpClient peer;

        public RealTimeRooms()
        {
            Engine.OnReset += () => { LeaveRoom(); RoomConnected = null; MessageReceived = null; PeersDisconnected = null; };
        }

        /// <summary>Joins the waiting room of the variant, or posts one and waits in it.</summary>
        public void CreateQuickGame(uint minOpponents, uint maxOpponents, uint variant)
        {
            LeaveRoom();
            int id;
            lock (gate) id = room;
            new Thread(() => Play(id, Path.Combine(Lobby, "variant" + variant + ".room"))) { IsBackground = true, Name = "room" }.Start();
        }

        public void ShowWaitingRoomUI()
        {
            Engine.Report("[play games] waiting room: looking for an opponent");
        }

        public void SendMessageToAll(bool reliable, byte[] data)
        {
            lock (gate)
            {
                if (peer == null) return;
                try
                {
                    var w = new BinaryWriter(peer.GetStream());
                    w.Write(data.Length);
                    w.Write(data);
                    w.Flush();
                }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException) { }
            }
        }

        public void LeaveRoom()
        {
            lock (gate)
            {
                room++;
                if (posted != null && File.Exists(posted) && File.ReadAllText(posted) == ((IPEndPoint)waiting.LocalEndpoint).Port.ToString()) File.Delete(posted);
                waiting?.Stop();
                waiting = null;
                posted = null;
                peer?.Close();
                peer = null;
            }
        }

        void Play(int id, string file)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            var client = Match(id, file);
            lock (gate)
            {
                if (id != room || client == null) { client?.Close(); return; }
                peer = client;
            }
            string other = "p_" + ((IPEndPoint)client.Client.RemoteEndPoint).Port;
            Engine.Post(() => RoomConnected?.Invoke(true));
            var reader = new BinaryReader(client.GetStream());
            try
            {
                while (true)
                {
                    var data = reader.ReadBytes(reader.ReadInt32());
                    Engine.Post(() => MessageReceived?.Invoke(data));
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException) { }
            lock (gate) if (id != room) return;
            Engine.Post(() => PeersDisconnected?.Invoke(new[] { other }));
        }

        /// <summary>The connection to the other player, or null once this player has left.</summary>
        TcpClient Match(int id, string file)
        {
            while (true)
            {
                lock (gate) if (id != room) return null;
                string taken = file + "." + Guid.NewGuid().ToString("N");
                try
                {
                    File.Move(file, taken);
                    int port = int.Parse(File.ReadAllText(taken));
                    File.Delete(taken);
                    var client = new TcpClient();
                    client.Connect(IPAddress.Loopback, port);
                    return client;
                }
                catch (Exception e) when (e is IOException || e is SocketException) { }

                // No room to join: post one and wait in it.
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                File.WriteAllText(taken, ((IPEndPoint)listener.LocalEndpoint).Port.ToString());
                try { File.Move(taken, file); }
                catch (IOException) { File.Delete(taken); listener.Stop(); continue; }
                lock (gate)
                {
                    if (id != room) { listener.Stop(); File.Delete(file); return null; }
                    waiting = listener;
                    posted = file;
                }
                try { return listener.AcceptTcpClient(); }
                catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidOperationException) { return null; }
                finally { lock (gate) if (waiting == listener) { waiting = null; posted = null; listener.Stop(); } }
            }
        }
    }
}
