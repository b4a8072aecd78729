// Stand-in for I2 Localization's LocalizationManager (namespace I2.Loc); the package is not available here.
// The terms come from the Resources text asset "I2Languages": a CSV with header "Key,<Language>,..." and one row per term.
using System.Collections.Generic;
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
            string[] rows = asset.text.Replace("\r", "").Split('\n');
            languages.AddRange(rows[0].Split(',')[1..]);
            for (int i = 1; i < rows.Length; i++)
                if (rows[i] != "") terms[rows[i].Split(',')[0]] = new List<string>(rows[i].Split(','));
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
