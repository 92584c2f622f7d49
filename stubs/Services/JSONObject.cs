// Stand-in for Boomlagoon.JSON's JSONObject: Parse and GetString only, the parsing handed to System.Text.Json.
using System.Text.Json;

namespace Boomlagoon.JSON
{
    public class JSONObject
    {
        readonly JsonElement root;

        JSONObject(JsonElement root) { this.root = root; }

        // Null when the text is not a JSON object.
        public static JSONObject Parse(string jsonString)
        {
            try
            {
                using var doc = JsonDocument.Parse(jsonString);
                return doc.RootElement.ValueKind == JsonValueKind.Object ? new JSONObject(doc.RootElement.Clone()) : null;
            }
            catch (System.Exception) { return null; }
        }

        public string GetString(string key) =>
            root.TryGetProperty(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : null;
    }
}
