// Stand-in for SimpleJSON (namespace SimpleJSON) over System.Text.Json: read-only nodes; a missing key, a JSON null and
// text that is not JSON read as an empty node (Value "", AsInt 0, AsBool false, AsArray empty), so callers don't crash.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            if (string.IsNullOrWhiteSpace(aJSON))
            {
                return JSONNode.Empty;
            }
            try
            {
                var options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
                using (JsonDocument document = JsonDocument.Parse(aJSON, options))
                {
                    return JSONNode.From(document.RootElement);
                }
            }
            catch (JsonException)
            {
                return new JSONValue(aJSON.Trim(), false);
            }
        }
    }

    public abstract class JSONNode
    {
        internal static readonly JSONNode Empty = new JSONValue(string.Empty, false);

        public virtual JSONNode this[string aKey]
        {
            get { return Empty; }
        }

        public virtual JSONNode this[int aIndex]
        {
            get { return Empty; }
        }

        public virtual string Value
        {
            get { return string.Empty; }
        }

        public virtual int Count
        {
            get { return 0; }
        }

        internal virtual double AsDouble
        {
            get
            {
                double v;
                return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0.0;
            }
        }

        public int AsInt
        {
            get { return (int)Math.Clamp(Math.Truncate(AsDouble), int.MinValue, int.MaxValue); }
        }

        public float AsFloat
        {
            get { return (float)AsDouble; }
        }

        public virtual bool AsBool
        {
            get
            {
                bool v;
                // Text that is neither true/false nor a number gives false here (for example
                // "yes"), while SimpleJSON's AsBool gives true for any non-empty value it cannot
                // parse as a bool.
                return bool.TryParse(Value, out v) ? v : AsDouble != 0.0;
            }
        }

        public JSONArray AsArray
        {
            // A node that is not an array gives an empty array here; SimpleJSON's AsArray gives
            // null.
            get { return this as JSONArray ?? new JSONArray(new List<JSONNode>()); }
        }

        public override string ToString()
        {
            // Gives the plain value, and "" for objects and arrays; SimpleJSON's ToString writes
            // the node back out as JSON text, with strings in quotes.
            return Value;
        }

        internal static JSONNode From(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var members = new Dictionary<string, JSONNode>();
                    foreach (JsonProperty p in e.EnumerateObject())
                    {
                        members[p.Name] = From(p.Value);
                    }
                    return new JSONObject(members);
                case JsonValueKind.Array:
                    var items = new List<JSONNode>();
                    foreach (JsonElement item in e.EnumerateArray())
                    {
                        items.Add(From(item));
                    }
                    return new JSONArray(items);
                case JsonValueKind.String:
                    return new JSONValue(e.GetString(), false);
                case JsonValueKind.Number:
                    return new JSONValue(e.GetRawText(), false);
                case JsonValueKind.True:
                case JsonValueKind.False:
                    return new JSONValue(e.GetRawText(), true);
                default:
                    return Empty;
            }
        }
    }

    public class JSONArray : JSONNode
    {
        readonly List<JSONNode> items;

        internal JSONArray(List<JSONNode> items)
        {
            this.items = items;
        }

        public override JSONNode this[int aIndex]
        {
            get { return aIndex >= 0 && aIndex < items.Count ? items[aIndex] : Empty; }
        }

        public override int Count
        {
            get { return items.Count; }
        }
    }

    internal sealed class JSONObject : JSONNode
    {
        readonly Dictionary<string, JSONNode> members;

        internal JSONObject(Dictionary<string, JSONNode> members)
        {
            this.members = members;
        }

        public override JSONNode this[string aKey]
        {
            get
            {
                JSONNode node;
                return aKey != null && members.TryGetValue(aKey, out node) ? node : Empty;
            }
        }
    }

    // A string, number or bool, kept as its text (numbers as written, bools as "true"/"false").
    internal sealed class JSONValue : JSONNode
    {
        readonly string text;
        readonly bool isBool;

        internal JSONValue(string text, bool isBool)
        {
            this.text = text;
            this.isBool = isBool;
        }

        public override string Value
        {
            get { return text; }
        }

        internal override double AsDouble
        {
            get { return isBool ? (text == "true" ? 1.0 : 0.0) : base.AsDouble; }
        }
    }
}
