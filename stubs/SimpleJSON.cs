// Stand-in for SimpleJSON, the JSON reader that Unity projects carry as source: the members the scripts call,
// handing the parsing on to System.Text.Json. A missing key or index gives a node that equals both null and "".
using System.Linq;
using System.Text.Json;

#pragma warning disable 660, 661
namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string json) => json == "" ? null : new JSONNode(JsonDocument.Parse(json).RootElement);
    }

    public class JSONNode
    {
        readonly JsonElement? e;

        public JSONNode(JsonElement? e) => this.e = e;

        public JSONNode this[string key] => new JSONNode(e?.ValueKind == JsonValueKind.Object && e.Value.TryGetProperty(key, out JsonElement v) ? v : null);

        public JSONNode this[int index] => new JSONNode(index >= 0 && index < Count && e.Value.ValueKind == JsonValueKind.Array ? e.Value[index] : null);

        public int Count => e?.ValueKind switch
        {
            JsonValueKind.Array => e.Value.GetArrayLength(),
            JsonValueKind.Object => e.Value.EnumerateObject().Count(),
            _ => 0,
        };

        static bool Missing(object o) => o is null || o is JSONNode n && (n.e == null || n.e.Value.ValueKind == JsonValueKind.Null);

        public static bool operator ==(JSONNode a, object b) => Missing(a) ? Missing(b) || b as string == "" : ReferenceEquals(a, b) || b is string s && (string)a == s;
        public static bool operator !=(JSONNode a, object b) => !(a == b);

        public static implicit operator string(JSONNode n) => Missing(n) ? null : n.e.Value.ValueKind == JsonValueKind.String ? n.e.Value.GetString() : n.e.Value.GetRawText();
    }
}
