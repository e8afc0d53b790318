// Stand-in for the SimpleJSON library: a JSON array.
using System.Collections.Generic;

namespace SimpleJSON
{
    public class JSONArray : JSONNode
    {
        private readonly List<JSONNode> mItems = new List<JSONNode>();

        /// <summary>
        /// This indexer is read-only, while SimpleJSON's array indexer can also set items.
        /// </summary>
        public override JSONNode this[int index]
        {
            get { return index >= 0 && index < mItems.Count ? mItems[index] : base[index]; }
        }

        public override int Count
        {
            get { return mItems.Count; }
        }

        public void Add(JSONNode item)
        {
            mItems.Add(item);
        }

        public override string ToString()
        {
            return "[" + string.Join(",", mItems) + "]";
        }
    }
}
