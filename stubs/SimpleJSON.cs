// Replacement of the SimpleJSON library (namespace SimpleJSON), written on System.Text.Json: the
// nodes, the conversions to and from int, bool and string, Parse and ToString that the game uses.
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public class JSONNode
    {
        internal JsonNode node;

        public JSONNode this[string key]
        {
            get { return new JSONNode { node = (node as JsonObject)?[key] }; }
        }

        public static implicit operator JSONNode(int value) { return new JSONNode { node = JsonValue.Create(value) }; }
        public static implicit operator JSONNode(bool value) { return new JSONNode { node = JsonValue.Create(value) }; }
        public static implicit operator JSONNode(string value) { return new JSONNode { node = JsonValue.Create(value) }; }

        /// <summary>
        /// A string value such as "5" throws here, where SimpleJSON parses it to 5; a missing key
        /// gives 0 in both.
        /// </summary>
        public static implicit operator int(JSONNode n)
        {
            return n.node == null ? 0 : n.node.GetValue<int>();
        }

        public static implicit operator bool(JSONNode n)
        {
            return n.node != null && n.node.GetValueKind() == JsonValueKind.True;
        }

        public static implicit operator string(JSONNode n)
        {
            if (n.node == null) return null;
            return n.node.GetValueKind() == JsonValueKind.String ? n.node.GetValue<string>() : n.node.ToJsonString();
        }

        public override string ToString()
        {
            return node == null ? "null" : node.ToJsonString();
        }
    }

    public class JSONObject : JSONNode
    {
        public JSONObject()
        {
            node = new JsonObject();
        }

        public void Add(string aKey, JSONNode aItem)
        {
            ((JsonObject)node)[aKey] = aItem.node;
        }
    }

    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            JsonNode parsed = JsonNode.Parse(aJSON);
            return parsed is JsonObject ? new JSONObject { node = parsed } : new JSONNode { node = parsed };
        }
    }
}
