// Stand-ins for two JSON helpers the game uses: Facebook's MiniJSON (Facebook.MiniJSON.Json) and the
// JSONObject asset. Both parse and write real JSON, handed on to System.Text.Json.
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Facebook.MiniJSON
{
    public static class Json
    {
        /// <summary>Objects become Dictionary&lt;string, object&gt;, arrays List&lt;object&gt;, numbers long or double.</summary>
        public static object Deserialize(string json)
        {
            try { return Convert(JsonDocument.Parse(json).RootElement); }
            catch (JsonException) { return null; }
        }

        static object Convert(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var d = new Dictionary<string, object>();
                    foreach (var p in e.EnumerateObject()) d[p.Name] = Convert(p.Value);
                    return d;
                case JsonValueKind.Array:
                    var l = new List<object>();
                    foreach (var i in e.EnumerateArray()) l.Add(Convert(i));
                    return l;
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: return e.TryGetInt64(out var n) ? (object)n : e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }

        public static string Serialize(object obj) { return JsonSerializer.Serialize(obj, JSONObject.Options); }
    }
}

public class JSONObject
{
    internal static readonly JsonSerializerOptions Options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    readonly JsonNode node;

    public JSONObject(string json) { node = string.IsNullOrEmpty(json) ? null : JsonNode.Parse(json); }
    JSONObject(JsonNode n) { node = n; }

    public int Count
    {
        get
        {
            if (node is JsonArray a) return a.Count;
            if (node is JsonObject o) return o.Count;
            return 0;
        }
    }

    public JSONObject this[int index] { get { return node is JsonArray a && index < a.Count ? Wrap(a[index]) : null; } }

    public JSONObject this[string key] { get { return node is JsonObject o && o.TryGetPropertyValue(key, out var v) ? Wrap(v) : null; } }

    static JSONObject Wrap(JsonNode n) { return new JSONObject(n); }

    /// <summary>String values come unquoted; anything else as its JSON text.</summary>
    public Dictionary<string, string> ToDictionary()
    {
        var d = new Dictionary<string, string>();
        if (node is JsonObject o)
            foreach (var p in o)
                d[p.Key] = p.Value is JsonValue v && v.TryGetValue<string>(out var s) ? s : (p.Value == null ? "null" : p.Value.ToJsonString(Options));
        return d;
    }

    /// <summary>The node's JSON text: a string keeps its quotes, as the callers trim them.</summary>
    public override string ToString() { return node == null ? "null" : node.ToJsonString(Options); }
}
