using UnityEngine;
using SimpleJSON;

public static class LanguageManager
{
    private const string STRINGS_RESOURCE = "strings";

    private static JSONNode mStrings;

    /// <summary>
    /// The text for the key from the strings resource; the key itself when it has none.
    /// </summary>
    public static string GetLangString(string key)
    {
        if (mStrings == null)
        {
            mStrings = JSONNode.Parse(Resources.Load<TextAsset>(STRINGS_RESOURCE).text);
        }

        string text = mStrings[key].Value;
        return text == "" ? key : text;
    }
}
