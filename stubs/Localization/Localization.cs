// Stand-in for Unity Localization (UnityEngine.Localization, .Settings, .Tables): string tables are read
// from Resources/<table name>.tsv under AppContext.BaseDirectory (header line "Key<TAB>English", then
// one "Key<TAB>Text" a line, where the two characters \n in Text stand for a newline). Only the English
// text exists, so every locale reads the same table. A missing key gives a null entry, as in Unity.
// Setting a different SelectedLocale raises SelectedLocaleChanged. Only the members the game calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine.Localization.Tables;

namespace UnityEngine.Localization
{
    public struct LocaleIdentifier
    {
        public string Code { get; }

        internal LocaleIdentifier(string code)
        {
            Code = code;
        }

        public static implicit operator LocaleIdentifier(string code)
        {
            return new LocaleIdentifier(code);
        }

        public override string ToString()
        {
            return Code;
        }
    }

    public class Locale
    {
        public LocaleIdentifier Identifier { get; }

        internal Locale(LocaleIdentifier identifier)
        {
            Identifier = identifier;
        }

        public override string ToString()
        {
            return Identifier.Code;
        }
    }
}

namespace UnityEngine.Localization.Tables
{
    public class StringTableEntry
    {
        public string Key { get; }
        public string Value { get; }

        internal StringTableEntry(string key, string value)
        {
            Key = key;
            Value = value;
        }
    }

    public class StringTable
    {
        private readonly Dictionary<string, StringTableEntry> entries = new Dictionary<string, StringTableEntry>();

        internal StringTable()
        {
        }

        // Reads "Key<TAB>Text" lines after the header line; "\n" (backslash, n) in Text becomes a newline.
        internal static StringTable Load(string path)
        {
            var table = new StringTable();
            bool header = true;
            foreach (string rawLine in File.ReadLines(path, Encoding.UTF8))
            {
                if (header)
                {
                    header = false;
                    continue;
                }
                string line = rawLine.TrimEnd('\r');
                if (line.Length == 0)
                {
                    continue;
                }
                int tab = line.IndexOf('\t');
                string key = tab < 0 ? line : line.Substring(0, tab);
                string text = tab < 0 ? "" : line.Substring(tab + 1);
                table.entries[key] = new StringTableEntry(key, text.Replace("\\n", "\n"));
            }
            return table;
        }

        public StringTableEntry GetEntry(string key)
        {
            if (key == null)
            {
                return null;
            }
            entries.TryGetValue(key, out StringTableEntry entry);
            return entry;
        }
    }
}

namespace UnityEngine.Localization.Settings
{
    public class LocalizedStringDatabase
    {
        private readonly Dictionary<string, StringTable> tables = new Dictionary<string, StringTable>();

        // Every locale reads the one (English) table, so tables are cached by name only.
        public StringTable GetTable(string tableReference)
        {
            if (tables.TryGetValue(tableReference, out StringTable table))
            {
                return table;
            }
            string path = Path.Combine(AppContext.BaseDirectory, "Resources", tableReference + ".tsv");
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("Localization table '" + tableReference + "' not found", path);
            }
            table = StringTable.Load(path);
            tables[tableReference] = table;
            return table;
        }
    }

    public class LocalesProvider
    {
        private readonly List<Locale> locales = new List<Locale>();

        internal LocalesProvider(params string[] codes)
        {
            foreach (string code in codes)
            {
                locales.Add(new Locale(code));
            }
        }

        // The locale with this code, or null when it is not one of the available locales.
        public Locale GetLocale(LocaleIdentifier id)
        {
            foreach (Locale locale in locales)
            {
                if (locale.Identifier.Code == id.Code)
                {
                    return locale;
                }
            }
            return null;
        }
    }

    public static class LocalizationSettings
    {
        private static readonly LocalizedStringDatabase stringDatabase = new LocalizedStringDatabase();
        private static readonly LocalesProvider availableLocales =
            new LocalesProvider("en", "zh-Hans", "es", "fr", "cs", "de", "zh-TW");
        private static Locale selectedLocale = availableLocales.GetLocale("en");

        public static event Action<Locale> SelectedLocaleChanged;
        internal static void Reset() { selectedLocale = availableLocales.GetLocale("en"); SelectedLocaleChanged = null; }

        public static LocalizedStringDatabase StringDatabase => stringDatabase;

        public static LocalesProvider AvailableLocales => availableLocales;

        public static Locale SelectedLocale
        {
            get => selectedLocale;
            set
            {
                if (value == selectedLocale)
                {
                    return;
                }
                selectedLocale = value;
                SelectedLocaleChanged?.Invoke(value);
            }
        }
    }
}
