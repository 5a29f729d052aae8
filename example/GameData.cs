/*
 * Loads a JSON data file: locales and strings go to LocalizationSettings, then each entry in
 * "assets" becomes a ScriptableObject kept by name. Assets are created in one pass and filled in a
 * second. Fill and Value call each other to set fields by reflection, recursing into arrays and
 * nested objects. Get and All read only what the last Load produced.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using UnityEngine;
using UnityEngine.Localization.Settings;

namespace Example
{
    /// <summary>
    /// The data file: "locales" (code: name), "strings" ("Table/key": {code: text}) for the Localization tables, and "assets",
    /// each {"type", "name", field: value...} made with ScriptableObject.CreateInstance. A string names another asset for an
    /// object field, is "Table/key" for a LocalizedString, an enum value's name for an enum.
    /// </summary>
    public static class GameData
    {
        static readonly Dictionary<string, ScriptableObject> assets = new Dictionary<string, ScriptableObject>();

        public static void Load(string path)
        {
            // Earlier assets are dropped, so lookups after a second Load see only this file's
            // assets.
            assets.Clear();
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
            {
                JsonElement root = doc.RootElement;
                foreach (JsonProperty locale in root.GetProperty("locales").EnumerateObject())
                    LocalizationSettings.AddLocale(locale.Name, locale.Value.GetString());
                foreach (JsonProperty entry in root.GetProperty("strings").EnumerateObject())
                {
                    // The key splits at its first slash, so "Menu/title" gives table "Menu" and
                    // key "title". A name with no slash makes Substring throw.
                    int slash = entry.Name.IndexOf('/');
                    foreach (JsonProperty text in entry.Value.EnumerateObject())
                        LocalizationSettings.AddString(text.Name, entry.Name.Substring(0, slash), entry.Name.Substring(slash + 1), text.Value.GetString());
                }
                JsonElement list = root.GetProperty("assets");
                foreach (JsonElement a in list.EnumerateArray())
                {
                    // The type name is looked up in the assembly that defines PlayerData. An
                    // unknown name throws instead of giving null.
                    ScriptableObject so = ScriptableObject.CreateInstance(typeof(PlayerData).Assembly.GetType(a.GetProperty("type").GetString(), true));
                    so.name = a.GetProperty("name").GetString();
                    SceneKit.Defaults(so, 0);
                    assets[so.name] = so;
                }
                // Filling only after every asset exists lets a field name an asset that appears
                // later in the file.
                foreach (JsonElement a in list.EnumerateArray()) Fill(assets[a.GetProperty("name").GetString()], a);
            }
        }

        public static T Get<T>(string name) where T : ScriptableObject
        {
            // An unknown name throws KeyNotFoundException, and a wrong T throws
            // InvalidCastException.
            return (T)assets[name];
        }

        public static List<T> All<T>() where T : ScriptableObject
        {
            List<T> found = new List<T>();
            foreach (ScriptableObject so in assets.Values)
                if (so is T t) found.Add(t);
            return found;
        }

        static void Fill(object target, JsonElement fields)
        {
            foreach (JsonProperty p in fields.EnumerateObject())
            {
                if (p.Name == "type" || p.Name == "name") continue;
                FieldInfo f = SceneKit.Field(target.GetType(), p.Name);
                // A field the type lacks stops the load, so a misspelt key is not silently
                // dropped.
                if (f == null) throw new MissingFieldException(target.GetType().Name, p.Name);
                f.SetValue(target, Value(p.Value, f.FieldType));
            }
        }

        static object Value(JsonElement v, Type type)
        {
            switch (v.ValueKind)
            {
                case JsonValueKind.Null: return null;
                case JsonValueKind.True: case JsonValueKind.False: return v.GetBoolean();
                // Every number is read as a double and then converted to the field's type, so 2.7
                // for an int field gives 3.
                case JsonValueKind.Number: return System.Convert.ChangeType(v.GetDouble(), type);
                case JsonValueKind.Array:
                    // Arrays take their element type. Other collections take their first generic
                    // argument, as List<T> does.
                    Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                    List<object> items = new List<object>();
                    foreach (JsonElement e in v.EnumerateArray()) items.Add(Value(e, element));
                    return SceneKit.Convert(items, type);
                case JsonValueKind.Object:
                    object o = Activator.CreateInstance(type);
                    SceneKit.Defaults(o, 0);
                    Fill(o, v);
                    return o;
                default:
                    string s = v.GetString();
                    // A string for an object field is the name of another loaded asset.
                    if (typeof(UnityEngine.Object).IsAssignableFrom(type)) return assets[s];
                    return SceneKit.Convert(s, type);
            }
        }
    }
}
