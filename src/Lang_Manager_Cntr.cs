/*
 * Gives the text of a key in the player's language (pref "Lang": KO, JP, otherwise English), from
 * the language table Resources/Lang.txt: one key a line, then its English, Korean and Japanese
 * text, separated by tabs.
 */
using System.Collections.Generic;
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

public class Lang_Manager_Cntr : MonoBehaviour
{
    private Dictionary<string, string[]> Table = new Dictionary<string, string[]>();

    private void Awake()
    {
        foreach (string Line in Resources.Load<TextAsset>("Lang").text.Split('\n'))
        {
            string[] Cells = Line.TrimEnd('\r').Split('\t');
            if (Cells.Length == 4) Table[Cells[0]] = Cells;
        }
    }

    /// <summary>
    /// An empty string for a key that the table lacks.
    /// </summary>
    public string GetText(string Key)
    {
        string[] Cells;
        if (!Table.TryGetValue(Key, out Cells)) return string.Empty;
        switch (ObscuredPrefs.GetString("Lang"))
        {
            case "KO": return Cells[2];
            case "JP": return Cells[3];
            default: return Cells[1];
        }
    }
}
