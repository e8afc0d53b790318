// Stand-in for the SimpleJSON library: a JSON object, its keys in the order added.
using System.Collections.Generic;
using System.Text.Json;

namespace SimpleJSON
{
    public class JSONClass : JSONNode
    {
        private readonly List<KeyValuePair<string, JSONNode>> mItems = new List<KeyValuePair<string, JSONNode>>();

        public override JSONNode this[string key]
        {
            get
            {
                int i = mItems.FindIndex(item => item.Key == key);
                return i < 0 ? base[key] : mItems[i].Value;
            }
        }

        public override int Count
        {
            get { return mItems.Count; }
        }

        /// <summary>
        /// A repeated key adds a second entry here, and reads find the first; SimpleJSON replaces
        /// the value.
        /// </summary>
        public void Add(string key, JSONNode item)
        {
            mItems.Add(new KeyValuePair<string, JSONNode>(key, item));
        }

        public override string ToString()
        {
            List<string> items = new List<string>();
            foreach (KeyValuePair<string, JSONNode> item in mItems)
            {
                items.Add(JsonSerializer.Serialize(item.Key) + ":" + item.Value);
            }
            return "{" + string.Join(",", items) + "}";
        }
    }
}
