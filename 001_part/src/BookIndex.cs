/*
 * Maps localization string keys to indexed-term assets. The lookup is built lazily on the first
 * GetTerm call.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Localization.Settings;
using UnityEngine.Localization.Tables;

[CreateAssetMenu(menuName = ("Data/Book Index"))]
public class BookIndex : ScriptableObject
{
    public List<IndexedTerm> indexedTerms;
    Dictionary<string, IndexedTerm> dict_IndexedTerms;

    public IndexedTerm GetTerm(string key)
    {
        if (dict_IndexedTerms == null)
        {
            dict_IndexedTerms = new Dictionary<string, IndexedTerm>();
            // Each key comes from its term's string table entry. A duplicate key makes Add throw,
            // and a key that is not present makes the indexer on the return line throw
            // KeyNotFoundException.
            for (int i = 0 ; i < indexedTerms.Count ; i++)
            {
                StringTableEntry entry = LocalizationSettings.StringDatabase.GetTableEntry(indexedTerms[i].term.TableReference, indexedTerms[i].term.TableEntryReference).Entry;
                dict_IndexedTerms.Add(entry.Key, indexedTerms[i]);
            }
        }
        return dict_IndexedTerms[key];
    }
}
