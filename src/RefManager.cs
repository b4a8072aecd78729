using System.Collections.Generic;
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
        string[] header = lines[0].TrimEnd('\r').Split(',');
        for (int i = 1; i < lines.Length; i++)
        {
            if (lines[i].Trim() == string.Empty)
            {
                continue;
            }
            string[] cells = lines[i].TrimEnd('\r').Split(',');
            Dictionary<string, string> row = new Dictionary<string, string>();
            for (int j = 0; j < header.Length && j < cells.Length; j++)
            {
                row[header[j]] = cells[j];
            }
            T item = new T();
            item.LoadByLine(row, i - 1);
            cacheMap[RefBase.GetInt(ref row, item.GetFirstKeyName())] = item;
        }
    }
}
