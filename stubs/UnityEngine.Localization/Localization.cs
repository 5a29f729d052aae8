// Stand-in for Unity Localization: locales, and localized strings and assets read from the selected locale's tables.
using System;
using UnityEngine.Localization.Settings;
using UnityEngine.Localization.Tables;

namespace UnityEngine.Localization
{
    [Serializable]
    public struct LocaleIdentifier
    {
        [SerializeField] string m_Code;
        public LocaleIdentifier(string code) { m_Code = code; }
        public string Code => m_Code;
        public static implicit operator LocaleIdentifier(string code) => new LocaleIdentifier(code);
        public override string ToString() => m_Code;
    }

    public class Locale : ScriptableObject
    {
        [SerializeField] LocaleIdentifier m_Identifier;
        [SerializeField] string m_LocaleName;

        public LocaleIdentifier Identifier { get => m_Identifier; set => m_Identifier = value; }
        public string LocaleName { get => m_LocaleName; set => m_LocaleName = value; }

        public static Locale CreateLocale(string code) => CreateLocale(new LocaleIdentifier(code));

        public static Locale CreateLocale(LocaleIdentifier identifier)
        {
            Locale locale = CreateInstance<Locale>();
            locale.Identifier = identifier;
            locale.LocaleName = identifier.Code;
            locale.name = identifier.Code;
            return locale;
        }

        public override string ToString() => LocaleName + " (" + Identifier.Code + ")";
    }

    /// <summary>A table + entry reference, the base of the localized strings and assets.</summary>
    [Serializable]
    public abstract class LocalizedReference
    {
        [SerializeField] protected TableReference m_TableReference;
        [SerializeField] protected TableEntryReference m_TableEntryReference;

        public TableReference TableReference { get => m_TableReference; set => m_TableReference = value; }
        public TableEntryReference TableEntryReference { get => m_TableEntryReference; set => m_TableEntryReference = value; }
    }

    /// <summary>A table + entry reference whose text comes from the selected locale's string table.</summary>
    [Serializable]
    public class LocalizedString : LocalizedReference
    {
        public delegate void ChangeHandler(string value);

        [NonSerialized] ChangeHandler m_Changed;

        public LocalizedString() { }

        public LocalizedString(TableReference tableReference, TableEntryReference entryReference)
        {
            m_TableReference = tableReference;
            m_TableEntryReference = entryReference;
        }

        public bool IsEmpty => m_TableReference.IsEmpty || m_TableEntryReference.IsEmpty;

        /// <summary>Raised with the text at once on subscribing and again on every locale change.</summary>
        public event ChangeHandler StringChanged
        {
            add
            {
                if (m_Changed == null) LocalizationSettings.SelectedLocaleChanged += OnLocaleChanged;
                m_Changed += value;
                value(GetLocalizedString());
            }
            remove
            {
                m_Changed -= value;
                if (m_Changed == null) LocalizationSettings.SelectedLocaleChanged -= OnLocaleChanged;
            }
        }

        void OnLocaleChanged(Locale locale) => m_Changed?.Invoke(GetLocalizedString());

        /// <summary>The entry's text in the selected locale; a missing entry gives "No translation found ..."; an empty reference throws.</summary>
        public string GetLocalizedString()
        {
            if (IsEmpty) throw new InvalidOperationException("The LocalizedString has no table or entry reference.");
            return LocalizationSettings.StringDatabase.GetLocalizedString(m_TableReference, m_TableEntryReference);
        }

        public override string ToString() => "[" + m_TableReference + "]" + m_TableEntryReference;
    }

    /// <summary>A table + entry reference whose asset comes from the selected locale's asset table (null when missing).</summary>
    [Serializable]
    public class LocalizedAsset<TObject> : LocalizedReference where TObject : Object
    {
        public LocalizedAsset() { }

        public LocalizedAsset(TableReference tableReference, TableEntryReference entryReference)
        {
            m_TableReference = tableReference;
            m_TableEntryReference = entryReference;
        }

        public TObject LoadAsset() => LocalizationSettings.GetAsset(m_TableReference, m_TableEntryReference) as TObject;
    }

    [Serializable]
    public class LocalizedSprite : LocalizedAsset<Sprite>
    {
        public LocalizedSprite() { }
        public LocalizedSprite(TableReference tableReference, TableEntryReference entryReference) : base(tableReference, entryReference) { }
    }
}

namespace UnityEngine.Localization.Tables
{
    [Serializable]
    public struct TableReference
    {
        [SerializeField] string m_TableCollectionName;
        public string TableCollectionName => m_TableCollectionName;
        public bool IsEmpty => string.IsNullOrEmpty(m_TableCollectionName);
        public static implicit operator TableReference(string tableCollectionName) => new TableReference { m_TableCollectionName = tableCollectionName };
        public override string ToString() => m_TableCollectionName;
    }

    [Serializable]
    public struct TableEntryReference
    {
        [SerializeField] string m_Key;
        public string Key => m_Key;
        public bool IsEmpty => string.IsNullOrEmpty(m_Key);
        public static implicit operator TableEntryReference(string key) => new TableEntryReference { m_Key = key };
        public override string ToString() => m_Key;
    }

    public class StringTableEntry
    {
        internal StringTableEntry(string key, string value) { Key = key; Value = value; }
        public string Key { get; }
        public string Value { get; set; }
        /// <summary>
        /// Returns the stored text as it is; Unity's entry runs Smart Format on the text when the
        /// entry is marked smart.
        /// </summary>
        public string GetLocalizedString() => Value;
    }

    /// <summary>One locale's entries of a string table collection.</summary>
    public class StringTable
    {
        readonly System.Collections.Generic.Dictionary<string, StringTableEntry> m_Entries = new System.Collections.Generic.Dictionary<string, StringTableEntry>();

        public StringTable(string tableCollectionName, LocaleIdentifier localeIdentifier)
        {
            TableCollectionName = tableCollectionName;
            LocaleIdentifier = localeIdentifier;
        }

        public string TableCollectionName { get; }
        public LocaleIdentifier LocaleIdentifier { get; }

        public StringTableEntry GetEntry(string key) => key != null && m_Entries.TryGetValue(key, out StringTableEntry e) ? e : null;

        public StringTableEntry AddEntry(string key, string localized)
        {
            StringTableEntry entry = GetEntry(key);
            if (entry == null) m_Entries[key] = entry = new StringTableEntry(key, localized);
            else entry.Value = localized;
            return entry;
        }
    }
}
