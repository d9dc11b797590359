// Stand-in for SimpleJSON (no package serves it): JSON.Parse, the string indexer and the string
// conversion, handed on to System.Text.Json.
using System.Text.Json;

namespace SimpleJSON
{
    public class JSONNode
    {
        readonly JsonElement element;
        internal JSONNode(JsonElement element) { this.element = element; }

        /// <summary>A missing key gives null, which converts to a null string.</summary>
        public JSONNode this[string key] => element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out JsonElement v) ? new JSONNode(v) : null;

        public static implicit operator string(JSONNode node) => node == null ? null
            : node.element.ValueKind == JsonValueKind.String ? node.element.GetString() : node.element.GetRawText();
    }

    public static class JSON
    {
        public static JSONNode Parse(string text) => new JSONNode(JsonDocument.Parse(text).RootElement);
    }
}
