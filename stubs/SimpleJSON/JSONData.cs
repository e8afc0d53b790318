// Stand-in for the SimpleJSON library: a single value, kept as text; written as a JSON string.
using System.Text.Json;

namespace SimpleJSON
{
    public class JSONData : JSONNode
    {
        private readonly string mValue;

        public JSONData(string value)
        {
            mValue = value;
        }

        public override string Value
        {
            get { return mValue; }
        }

        public override string ToString()
        {
            return JsonSerializer.Serialize(mValue);
        }
    }
}
