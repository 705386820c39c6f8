// Plain stand-in for the game's rank server (the code's http://203.0.113.1:3000 endpoints): an HTTP
// server on 127.0.0.1 that keeps the players' brain-point scores and user info in a file, and
// answers every endpoint BrainPointRankManager posts to, in the shapes it parses. Ranks are 1-based,
// by score, highest first; list ranges are 0-based and inclusive, as the game asks for them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;

public sealed class RankServer : IDisposable
{
    class Store
    {
        public Dictionary<string, long> Scores { get; set; } = new Dictionary<string, long>();
        public Dictionary<string, Dictionary<string, string>> Users { get; set; } = new Dictionary<string, Dictionary<string, string>>();
    }

    static readonly JsonSerializerOptions json = new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    readonly HttpListener listener = new HttpListener();
    readonly string file;
    readonly object gate = new object();
    Store store;

    public int Port { get; private set; }

    /// <summary>Starts serving on 127.0.0.1:port, keeping its data in the given file.</summary>
    public RankServer(int port, string dataFile)
    {
        Port = port;
        file = dataFile;
        store = File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) : new Store();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(Serve) { IsBackground = true, Name = "rank server" }.Start();
    }

    void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext ctx;
            try { ctx = listener.GetContext(); }
            catch (Exception) { return; }
            try
            {
                string body;
                using (var r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) body = r.ReadToEnd();
                var form = new Dictionary<string, string>();
                foreach (var pair in body.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    var kv = pair.Split(new[] { '=' }, 2);
                    form[WebUtility.UrlDecode(kv[0])] = kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : "";
                }
                string answer;
                lock (gate) answer = Answer(ctx.Request.Url.AbsolutePath, form);
                Reply(ctx, answer == null ? 404 : 200, answer ?? "Not Found");
            }
            catch (Exception e) { Reply(ctx, 500, e.Message); }
        }
    }

    static void Reply(HttpListenerContext ctx, int status, string text)
    {
        var bytes = Encoding.UTF8.GetBytes(text);
        ctx.Response.StatusCode = status;
        ctx.Response.ContentType = "application/json; charset=utf-8";
        ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
        ctx.Response.Close();
    }

    static string Get(Dictionary<string, string> form, string key)
    {
        if (!form.TryGetValue(key, out var v)) throw new ArgumentException("missing field " + key);
        return v;
    }

    List<KeyValuePair<string, long>> Ranked()
    {
        var list = new List<KeyValuePair<string, long>>(store.Scores);
        list.Sort((a, b) => b.Value != a.Value ? b.Value.CompareTo(a.Value) : string.CompareOrdinal(a.Key, b.Key));
        return list;
    }

    int RankOf(string id)
    {
        var list = Ranked();
        for (int i = 0; i < list.Count; i++) if (list[i].Key == id) return i + 1;
        return 0;
    }

    string Range(int start, int end)
    {
        var list = Ranked();
        var rows = new List<object>();
        for (int i = Math.Max(0, start); i <= end && i < list.Count; i++) rows.Add(new { member = list[i].Key, score = list[i].Value.ToString() });
        return JsonSerializer.Serialize(rows, json);
    }

    void Save() { File.WriteAllText(file, JsonSerializer.Serialize(store, json)); }

    string Answer(string path, Dictionary<string, string> form)
    {
        switch (path)
        {
            case "/profile":
            case "/setRankUpdate":
            {
                var id = Get(form, "userid");
                store.Scores[id] = long.Parse(Get(form, "score"));
                Save();
                return JsonSerializer.Serialize(new { rank = RankOf(id) }, json);
            }
            case "/getRank":
                return JsonSerializer.Serialize(new { rank = RankOf(Get(form, "userid")) }, json);
            case "/getRankScore":
            {
                var id = Get(form, "userid");
                store.Scores.TryGetValue(id, out var score);
                return JsonSerializer.Serialize(new { rank = RankOf(id), score = score }, json);
            }
            case "/getRankList":
                return Range(0, 199);
            case "/getRankList2":
                return Range(int.Parse(Get(form, "start")), int.Parse(Get(form, "end")));
            case "/getNewRankList":
                return Range(int.Parse(Get(form, "minRank")), int.Parse(Get(form, "maxRank")));
            case "/existsUserInfo":
                return store.Users.ContainsKey(Get(form, "id")) ? "1" : "0";
            case "/setUserInfo":
                store.Users[Get(form, "id")] = new Dictionary<string, string>
                {
                    { "name", Get(form, "name") }, { "nation", Get(form, "nation") }, { "fbid", Get(form, "fbid") }
                };
                Save();
                return "OK";
            case "/getUserInfo":
            {
                store.Users.TryGetValue(Get(form, "id"), out var user);
                return JsonSerializer.Serialize(new { value = JsonSerializer.Serialize(user ?? new Dictionary<string, string> { { "name", "" }, { "nation", "" }, { "fbid", "" } }, json) }, json);
            }
            case "/SetRemove":
            {
                bool found = store.Scores.Remove(Get(form, "userid"));
                if (found) store.Scores[Get(form, "newid")] = long.Parse(Get(form, "score"));
                Save();
                return JsonSerializer.Serialize(new { success = found ? 1 : 0 }, json);
            }
            default:
                return null;
        }
    }

    public void Dispose()
    {
        try { listener.Stop(); listener.Close(); } catch (Exception) { }
    }
}
