using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's texts by key, from the text table Resources/Localization: one "key=text" a line.
/// </summary>
public static class XLocalization
{
    static Dictionary<string, string> texts;

    /// <summary>
    /// A key that the table lacks comes back as itself.
    /// </summary>
    public static string Get(string key)
    {
        if (texts == null)
        {
            texts = new Dictionary<string, string>();
            TextAsset table = Resources.Load("Localization") as TextAsset;
            foreach (string line in table.text.Split('\n'))
            {
                int separator = line.IndexOf('=');
                if (separator > 0)
                    texts[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
            }
        }

        string text;
        return texts.TryGetValue(key, out text) ? text : key;
    }
}
