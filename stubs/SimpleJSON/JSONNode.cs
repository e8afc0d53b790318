// Stand-in for the SimpleJSON library: a JSON value. An absent key or index reads as an empty
// node: Value "", AsInt and AsDouble 0, AsBool false, Count 0. Parsing hands on to System.Text.Json.
using System.Globalization;
using System.Text.Json;

namespace SimpleJSON
{
    public class JSONNode
    {
        /// <summary>
        /// The indexers have no setters here, unlike SimpleJSON's, so nodes are built only through
        /// Parse and Add.
        /// </summary>
        public virtual JSONNode this[string key]
        {
            get { return new JSONNode(); }
        }

        public virtual JSONNode this[int index]
        {
            get { return new JSONNode(); }
        }

        public virtual string Value
        {
            get { return ""; }
        }

        public virtual int Count
        {
            get { return 0; }
        }

        public int AsInt
        {
            get { return (int)AsDouble; }
        }

        public double AsDouble
        {
            get
            {
                double value;
                return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0.0;
            }
        }

        /// <summary>
        /// A value other than true or false reads as false here, while SimpleJSON reads any such
        /// non-empty value as true.
        /// </summary>
        public bool AsBool
        {
            get
            {
                bool value;
                return bool.TryParse(Value, out value) && value;
            }
        }

        public static JSONNode Parse(string json)
        {
            using (JsonDocument document = JsonDocument.Parse(json))
            {
                return From(document.RootElement);
            }
        }

        public override string ToString()
        {
            return "null";
        }

        private static JSONNode From(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    JSONClass obj = new JSONClass();
                    foreach (JsonProperty property in element.EnumerateObject())
                    {
                        obj.Add(property.Name, From(property.Value));
                    }
                    return obj;
                case JsonValueKind.Array:
                    JSONArray array = new JSONArray();
                    foreach (JsonElement item in element.EnumerateArray())
                    {
                        array.Add(From(item));
                    }
                    return array;
                case JsonValueKind.String:
                    return new JSONData(element.GetString());
                case JsonValueKind.Null:
                    return new JSONNode();
                default:
                    return new JSONData(element.GetRawText());
            }
        }
    }
}
