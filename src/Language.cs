using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CheckInClient
{
    /// <summary>
    /// Translated texts, read from Resources/language.txt: a header row naming the languages, then
    /// one row per key, tab separated. The setting language picks the column, 1 for the first.
    /// </summary>
    class Language
    {
        private static Language singleton_instance = null;
        private Dictionary<string, string[]> texts = new Dictionary<string, string[]>();

        public string[] languages;

        private Language()
        {
            string[] lines = File.ReadAllLines("Resources/language.txt");
            languages = lines[0].Split('\t').Skip(1).ToArray();
            foreach (string line in lines.Skip(1))
            {
                string[] columns = line.Split('\t');
                texts[columns[0]] = columns.Skip(1).ToArray();
            }
        }

        public static Language Instance
        {
            get
            {
                if (singleton_instance == null)
                {
                    singleton_instance = new Language();
                }
                return singleton_instance;
            }
        }

        /// <summary>
        /// An unknown key is returned as it is.
        /// </summary>
        public string GetVar(string key)
        {
            string[] translations;
            if (texts.TryGetValue(key, out translations))
            {
                return translations[Properties.Settings.Default.language - 1];
            }
            return key;
        }
    }
}
