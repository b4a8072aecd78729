// Stand-in for I2 Localization's LocalizationManager (namespace I2.Loc); the package is not available here.
// The terms come from the Resources text asset "I2Languages": a CSV with header "Key,<Language>,..." and one row per term.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        public delegate void OnLocalizeCallback();
        public static event OnLocalizeCallback OnLocalizeEvent;

        static List<string> languages;
        static readonly Dictionary<string, List<string>> terms = new Dictionary<string, List<string>>();
        static string current;

        static void Load()
        {
            if (languages != null) return;
            languages = new List<string>();
            var asset = Resources.Load<TextAsset>("I2Languages");
            if (asset == null) return;
            var rows = ParseCsv(asset.text);
            if (rows.Count > 0) languages.AddRange(rows[0].GetRange(1, rows[0].Count - 1));
            for (int i = 1; i < rows.Count; i++)
                if (rows[i][0] != "") terms[rows[i][0]] = rows[i];
        }

        static List<List<string>> ParseCsv(string text)
        {
            var rows = new List<List<string>>();
            var row = new List<string>();
            var cell = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (quoted)
                {
                    if (c != '"') cell.Append(c);
                    else if (i + 1 < text.Length && text[i + 1] == '"') cell.Append(text[++i]);
                    else quoted = false;
                }
                else if (c == '"') quoted = true;
                else if (c == ',' || c == '\n')
                {
                    row.Add(cell.ToString());
                    cell.Clear();
                    if (c == '\n') { rows.Add(row); row = new List<string>(); }
                }
                else if (c != '\r') cell.Append(c);
            }
            if (cell.Length > 0 || row.Count > 0) { row.Add(cell.ToString()); rows.Add(row); }
            return rows;
        }

        public static string CurrentLanguage
        {
            get { Load(); return current ?? (languages.Count > 0 ? languages[0] : null); }
            set { Load(); current = value; OnLocalizeEvent?.Invoke(); }
        }

        // The term's text in the current language; null for an unknown term, like I2.
        public static string GetTranslation(string Term)
        {
            Load();
            int column = languages.IndexOf(CurrentLanguage) + 1;
            if (Term == null || column == 0 || !terms.TryGetValue(Term, out var row)) return null;
            return column < row.Count ? row[column] : "";
        }
    }
}
