/*
 * Selects a TextMeshPro font and line-spacing settings for a locale. Locales listed in
 * additionalFonts are found through a dictionary keyed by locale code. Any other locale falls back
 * to defaultFonts. Each FontWithSimplified then returns its simplified or default font, depending
 * on the caller's flag. The dictionary is built once, either by Awake or by the first GetFont
 * call.
 */
using System.Collections.Generic;
using NaughtyAttributes;
using TMPro;
using UnityEngine;
using UnityEngine.Localization;

[CreateAssetMenu(menuName = ("Data/FontMapData"))]
public class FontMapData : ScriptableObject
{
    public FontWithSimplified defaultFonts;
    public FontForLocale[] additionalFonts;
    Dictionary<string, FontForLocale> dict_AdditionalFonts;

    void Awake() => BuildDictionary();

    void BuildDictionary()
    {
        if (dict_AdditionalFonts != null)
        {
            return;
        }
        dict_AdditionalFonts = new Dictionary<string, FontForLocale>();
        // If two entries share a locale code, Add throws.
        for (int i = 0 ; i < additionalFonts.Length ; i++)
        {
            dict_AdditionalFonts.Add(additionalFonts[i].locale.Identifier.Code, additionalFonts[i]);
        }
    }
    public TMP_FontAsset GetFont(bool simplifiedIsOn, Locale locale)
    {
        BuildDictionary();
        if (dict_AdditionalFonts.ContainsKey(locale.Identifier.Code))
        {
            return dict_AdditionalFonts[locale.Identifier.Code].GetFont(simplifiedIsOn);
        }
        return defaultFonts.GetFont(simplifiedIsOn);
    }

    public FontDisplayData GetFontDisplayData(bool simplifiedIsOn, Locale locale)
    {
        // Unlike GetFont, this method does not call BuildDictionary. It therefore needs Awake or
        // an earlier GetFont call to have built the dictionary first.
        if (dict_AdditionalFonts.ContainsKey(locale.Identifier.Code))
        {
            return dict_AdditionalFonts[locale.Identifier.Code].GetFontDisplayData(simplifiedIsOn);
        }
        return defaultFonts.GetFontDisplayData(simplifiedIsOn);
    }
}


[System.Serializable]
public class FontForLocale
{
    public Locale locale;
    public FontWithSimplified font;
    public TMP_FontAsset GetFont(bool simplifiedIsOn) => font.GetFont(simplifiedIsOn);

    public FontDisplayData GetFontDisplayData(bool simplifiedIsOn) => font.GetFontDisplayData(simplifiedIsOn);
}

[System.Serializable]
public class FontWithSimplified
{
    public TMP_FontAsset font_Default;
    public TMP_FontAsset font_Simplified;
    public FontDisplayData simplifiedDisplayData;

    public TMP_FontAsset GetFont(bool simplifiedIsOn)
    {
        if (simplifiedIsOn)
        {
            return font_Simplified;
        }
        return font_Default;
    }

    public FontDisplayData GetFontDisplayData(bool simplifiedIsOn)
    {
        // Custom settings apply only in simplified mode. In every other case a fresh
        // FontDisplayData is returned, with setLineSpacing false and lineSpacing 0.
        if(simplifiedIsOn && simplifiedDisplayData != null)
        {
            return simplifiedDisplayData;
        }
        return new FontDisplayData();
    }
}

[System.Serializable]
public class FontDisplayData
{
    public bool setLineSpacing = false;
    /// <summary>
    /// ShowIf hides lineSpacing in the inspector unless setLineSpacing is ticked. AllowNesting lets
    /// this work inside nested serialized classes.
    /// </summary>
    [ShowIf("setLineSpacing")]
    [AllowNesting]
    public float lineSpacing = 0;
}
