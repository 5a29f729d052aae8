// Stand-in for Unity Localization settings: available/selected locale and the string and asset databases, filled by the host.
using System;
using System.Collections.Generic;
using UnityEngine.Localization.Tables;

namespace UnityEngine.Localization.Settings
{
    /// <summary>
    /// The locales and tables. Host: AddLocale(code, name) (the first one added is the project locale and starts selected),
    /// AddString(localeCode, table, key, value), AddAsset(localeCode, table, key, asset); SelectedLocale = ... raises SelectedLocaleChanged.
    /// </summary>
    public static class LocalizationSettings
    {
        static readonly LocalesProvider s_Locales = new LocalesProvider();
        static readonly LocalizedStringDatabase s_StringDatabase = new LocalizedStringDatabase();
        static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();
        static Locale s_Selected;

        public static event Action<Locale> SelectedLocaleChanged;

        public static LocalesProvider AvailableLocales => s_Locales;
        public static LocalizedStringDatabase StringDatabase => s_StringDatabase;
        public static Locale ProjectLocale { get; set; }

        public static Locale SelectedLocale
        {
            // With nothing selected, this stub returns the project locale; Unity picks the
            // starting locale through its startup locale selectors.
            get => s_Selected ?? ProjectLocale;
            set
            {
                if (value == SelectedLocale) return;
                s_Selected = value;
                SelectedLocaleChanged?.Invoke(value);
            }
        }

        public static Locale AddLocale(string code, string localeName)
        {
            Locale locale = s_Locales.GetLocale(code);
            if (locale == null)
            {
                locale = Locale.CreateLocale(code);
                s_Locales.Locales.Add(locale);
            }
            locale.LocaleName = localeName;
            locale.name = localeName + " (" + code + ")";
            if (ProjectLocale == null) ProjectLocale = locale;
            return locale;
        }

        public static StringTableEntry AddString(string localeCode, string table, string key, string value) =>
            s_StringDatabase.GetOrAddTable(table, localeCode).AddEntry(key, value);

        public static void AddAsset(string localeCode, string table, string key, Object asset) => s_Assets[localeCode + "\n" + table + "\n" + key] = asset;

        internal static Object GetAsset(TableReference table, TableEntryReference entry)
        {
            Locale locale = SelectedLocale;
            return locale != null && s_Assets.TryGetValue(locale.Identifier.Code + "\n" + table.TableCollectionName + "\n" + entry.Key, out Object asset) ? asset : null;
        }
    }

    public class LocalesProvider
    {
        public List<Locale> Locales { get; } = new List<Locale>();
        public Locale GetLocale(LocaleIdentifier id) => Locales.Find(l => l.Identifier.Code == id.Code);
    }

    public struct TableEntryResult
    {
        internal TableEntryResult(StringTable table, StringTableEntry entry) { Table = table; Entry = entry; }
        public StringTable Table { get; }
        public StringTableEntry Entry { get; }
    }

    public class LocalizedStringDatabase
    {
        readonly Dictionary<string, StringTable> m_Tables = new Dictionary<string, StringTable>();

        internal StringTable GetOrAddTable(string table, string localeCode)
        {
            if (!m_Tables.TryGetValue(localeCode + "\n" + table, out StringTable t)) m_Tables[localeCode + "\n" + table] = t = new StringTable(table, localeCode);
            return t;
        }

        /// <summary>The table of that collection for the locale (the selected one by default), or null.</summary>
        public StringTable GetTable(TableReference tableReference, Locale locale = null)
        {
            locale = locale ?? LocalizationSettings.SelectedLocale;
            return locale != null && m_Tables.TryGetValue(locale.Identifier.Code + "\n" + tableReference.TableCollectionName, out StringTable t) ? t : null;
        }

        public TableEntryResult GetTableEntry(TableReference tableReference, TableEntryReference tableEntryReference, Locale locale = null)
        {
            StringTable table = GetTable(tableReference, locale);
            return new TableEntryResult(table, table?.GetEntry(tableEntryReference.Key));
        }

        public string GetLocalizedString(TableReference tableReference, TableEntryReference tableEntryReference, Locale locale = null)
        {
            StringTableEntry entry = GetTableEntry(tableReference, tableEntryReference, locale).Entry;
            return entry != null ? entry.GetLocalizedString() : "No translation found for '" + tableEntryReference.Key + "' in " + tableReference.TableCollectionName;
        }
    }
}
