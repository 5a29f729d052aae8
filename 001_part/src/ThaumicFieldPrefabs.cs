/*
 * Maps each field type to its prefab through a dictionary. The dictionary is built on Awake or on
 * the first lookup, whichever comes first, and the null check keeps it from being built twice. A
 * duplicate type throws while building, and a type with no entry throws when looked up.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Data/ThaumicFields")]
public class ThaumicFieldPrefabs : ScriptableObject
{
    public ThaumicFieldPrefab[] thaumicFieldPrefabs;

    private Dictionary<ThaumicFieldType, ThaumicField> thaumicFieldPrefabDict;

    private void Awake()
    {
        BuildDictionary();
    }

    private void BuildDictionary()
    {
        if (thaumicFieldPrefabDict != null)
            return;

        thaumicFieldPrefabDict = new Dictionary<ThaumicFieldType, ThaumicField>();

        for (int i = 0; i < thaumicFieldPrefabs.Length; i++)
        {
            thaumicFieldPrefabDict.Add(thaumicFieldPrefabs[i].thaumicFieldType, thaumicFieldPrefabs[i].prefab);
        }
    }

    public ThaumicField GetThaumicFieldPrefab(ThaumicFieldType thaumicFieldType)
    {
        BuildDictionary();

        return thaumicFieldPrefabDict[thaumicFieldType];
    }
}
