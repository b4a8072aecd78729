using System.Collections.Generic;
using System.Text;
using LorraVia.Bundles.Internal;
using UnityEngine;

/// <summary>
/// Loads a row class's table, the text asset "Tables/&lt;class name&gt;" (CSV, header row first), into its
/// cache keyed by the first key column.
/// </summary>
public class RefManager : Singleton<RefManager>
{
    public T GetProperty<T>(int key, ref Dictionary<int, T> cacheMap) where T : RefBase, new()
    {
        LoadTable(ref cacheMap);
        T result;
        cacheMap.TryGetValue(key, out result);
        return result;
    }

    /// <summary>
    /// Fills the cache once; later calls keep what is loaded.
    /// </summary>
    public void LoadTable<T>(ref Dictionary<int, T> cacheMap) where T : RefBase, new()
    {
        if (cacheMap.Count > 0)
        {
            return;
        }
        string[] lines = Resources.Load<TextAsset>("Tables/" + typeof(T).Name).text.Split('\n');
        List<string> header = SplitLine(lines[0]);
        for (int i = 1; i < lines.Length; i++)
        {
            if (lines[i].Trim() == string.Empty)
            {
                continue;
            }
            List<string> cells = SplitLine(lines[i]);
            Dictionary<string, string> row = new Dictionary<string, string>();
            for (int j = 0; j < header.Count && j < cells.Count; j++)
            {
                row[header[j]] = cells[j];
            }
            T item = new T();
            item.LoadByLine(row, i - 1);
            cacheMap[RefBase.GetInt(ref row, item.GetFirstKeyName())] = item;
        }
    }

    /// <summary>
    /// Splits one CSV line; a quoted cell may hold commas and doubled quotes.
    /// </summary>
    private static List<string> SplitLine(string line)
    {
        List<string> cells = new List<string>();
        StringBuilder cell = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < line.Length; i++)
        {
            char c = line[i];
            if (quoted && c == '"' && i + 1 < line.Length && line[i + 1] == '"')
            {
                cell.Append('"');
                i++;
            }
            else if (c == '"')
            {
                quoted = !quoted;
            }
            else if (c == ',' && !quoted)
            {
                cells.Add(cell.ToString());
                cell.Clear();
            }
            else if (c != '\r')
            {
                cell.Append(c);
            }
        }
        cells.Add(cell.ToString());
        return cells;
    }
}
