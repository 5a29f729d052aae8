// Stand-in for TMPro: TextMeshPro text components holding text, font and size, with a rough layout (fixed-width glyphs, word wrap, auto size) for textInfo.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        private const float CharWidth = 0.5f;
        private const float LineHeight = 1.2f;

        [SerializeField] protected string m_text = "";
        [SerializeField] protected TMP_FontAsset m_fontAsset;
        [SerializeField] protected float m_fontSize = 36f;
        [SerializeField] protected float m_fontSizeMin = 18f;
        [SerializeField] protected float m_fontSizeMax = 72f;
        [SerializeField] protected bool m_enableAutoSizing;
        [SerializeField] protected float m_lineSpacing;
        [SerializeField] protected bool m_enableWordWrapping = true;
        [SerializeField] protected int m_maxVisibleCharacters = 99999;

        private TMP_TextInfo m_textInfo;
        private bool dirty = true;

        public virtual string text { get { return m_text; } set { SetText(value); } }

        public void SetText(string sourceText)
        {
            if (m_text != (sourceText ?? ""))
            {
                m_text = sourceText ?? "";
                dirty = true;
            }
        }

        public TMP_FontAsset font { get { return m_fontAsset; } set { m_fontAsset = value; dirty = true; } }

        public float fontSize { get { return m_fontSize; } set { m_fontSize = value; dirty = true; } }

        public bool enableAutoSizing { get { return m_enableAutoSizing; } set { m_enableAutoSizing = value; dirty = true; } }

        /// <summary>Extra line spacing in hundredths of an em.</summary>
        public float lineSpacing { get { return m_lineSpacing; } set { m_lineSpacing = value; dirty = true; } }

        /// <summary>
        /// Stored only: nothing here hides the characters past this count, as TextMesh Pro's
        /// rendering does.
        /// </summary>
        public int maxVisibleCharacters { get { return m_maxVisibleCharacters; } set { m_maxVisibleCharacters = value; } }

        public TMP_TextInfo textInfo
        {
            get
            {
                if (dirty || m_textInfo == null)
                {
                    ForceMeshUpdate();
                }
                return m_textInfo;
            }
        }

        /// <summary>Lays the text out now; with auto sizing, fontSize becomes the largest size that fits the rect.</summary>
        public void ForceMeshUpdate()
        {
            if (m_enableAutoSizing)
            {
                m_fontSize = FitFontSize();
            }
            m_textInfo = Layout(m_text, m_fontSize);
            dirty = false;
        }

        /// <summary>Lays out the given text without changing this component's text.</summary>
        public TMP_TextInfo GetTextInfo(string text)
        {
            m_textInfo = Layout(text ?? "", m_fontSize);
            dirty = true;
            return m_textInfo;
        }

        private Rect Area()
        {
            RectTransform rt = rectTransform;
            return rt != null ? rt.rect : new Rect(0f, 0f, 0f, 0f);
        }

        private float FitFontSize()
        {
            Rect area = Area();
            float lo = m_fontSizeMin;
            float hi = m_fontSizeMax;
            if (Fits(hi, area))
            {
                return hi;
            }
            for (int i = 0; i < 20; i++)
            {
                float mid = (lo + hi) * 0.5f;
                if (Fits(mid, area))
                {
                    lo = mid;
                }
                else
                {
                    hi = mid;
                }
            }
            return lo;
        }

        private bool Fits(float size, Rect area)
        {
            TMP_TextInfo info = Layout(m_text, size);
            if (area.height > 0f && info.lineCount * size * LineHeight + (info.lineCount - 1) * m_lineSpacing * 0.01f * size > area.height)
            {
                return false;
            }
            if (area.width > 0f)
            {
                for (int i = 0; i < info.characterCount; i++)
                {
                    if (info.characterInfo[i].topRight.x > area.xMax + 0.001f)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>Strips rich text tags, then places fixed-width glyphs line by line from the rect's top left, wrapping at spaces.</summary>
        private TMP_TextInfo Layout(string source, float size)
        {
            List<TMP_CharacterInfo> chars = new List<TMP_CharacterInfo>();
            for (int i = 0; i < source.Length; i++)
            {
                if (source[i] == '<')
                {
                    // Any '<' to '>' run with no other '<' inside is dropped, whatever it holds,
                    // unlike TextMesh Pro, which strips only tags it recognizes and shows the rest
                    // as text.
                    int close = source.IndexOf('>', i + 1);
                    int nextOpen = source.IndexOf('<', i + 1);
                    if (close > i && (nextOpen < 0 || nextOpen > close))
                    {
                        i = close;
                        continue;
                    }
                }
                chars.Add(new TMP_CharacterInfo { character = source[i], index = i });
            }

            Rect area = Area();
            float advance = size * CharWidth;
            float lineStep = size * LineHeight + m_lineSpacing * 0.01f * size;
            bool wrap = m_enableWordWrapping && area.width > 0f;
            List<TMP_LineInfo> lines = new List<TMP_LineInfo>();
            int line = 0;
            int lineStart = 0;
            int column = 0;
            int lastSpace = -1;
            for (int i = 0; i < chars.Count; i++)
            {
                char c = chars[i].character;
                if (c == '\n')
                {
                    Place(chars, i, line, column, area, advance, lineStep, size);
                    lines.Add(new TMP_LineInfo { firstCharacterIndex = lineStart, lastCharacterIndex = i, characterCount = i - lineStart + 1 });
                    line++;
                    lineStart = i + 1;
                    column = 0;
                    lastSpace = -1;
                    continue;
                }
                if (wrap && !char.IsWhiteSpace(c) && (column + 1) * advance > area.width && column > 0)
                {
                    int breakAt = lastSpace >= lineStart ? lastSpace + 1 : i;
                    lines.Add(new TMP_LineInfo { firstCharacterIndex = lineStart, lastCharacterIndex = breakAt - 1, characterCount = breakAt - lineStart });
                    line++;
                    lineStart = breakAt;
                    column = 0;
                    for (int j = breakAt; j < i; j++)
                    {
                        Place(chars, j, line, column++, area, advance, lineStep, size);
                    }
                    lastSpace = -1;
                }
                if (char.IsWhiteSpace(c))
                {
                    lastSpace = i;
                }
                Place(chars, i, line, column++, area, advance, lineStep, size);
            }
            if (lineStart < chars.Count || lines.Count == 0 && chars.Count > 0)
            {
                lines.Add(new TMP_LineInfo { firstCharacterIndex = lineStart, lastCharacterIndex = chars.Count - 1, characterCount = chars.Count - lineStart });
            }

            return new TMP_TextInfo
            {
                characterCount = chars.Count,
                characterInfo = chars.ToArray(),
                lineCount = lines.Count,
                lineInfo = lines.ToArray()
            };
        }

        private static void Place(List<TMP_CharacterInfo> chars, int i, int line, int column, Rect area, float advance, float lineStep, float size)
        {
            TMP_CharacterInfo info = chars[i];
            float left = area.xMin + column * advance;
            float top = area.yMax - line * lineStep;
            info.lineNumber = line;
            info.bottomLeft = new Vector3(left, top - size, 0f);
            info.topRight = new Vector3(left + advance, top, 0f);
            chars[i] = info;
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    /// <summary>
    /// Holds no glyphs or metrics here, so the font that is set never changes the layout.
    /// </summary>
    public class TMP_FontAsset : ScriptableObject
    {
    }

    public class TMP_TextInfo
    {
        public int characterCount;
        public TMP_CharacterInfo[] characterInfo;
        public int lineCount;
        public TMP_LineInfo[] lineInfo;
    }

    public struct TMP_CharacterInfo
    {
        public char character;
        public int index;
        public int lineNumber;
        public Vector3 bottomLeft;
        public Vector3 topRight;
    }

    public struct TMP_LineInfo
    {
        public int characterCount;
        public int firstCharacterIndex;
        public int lastCharacterIndex;
    }
}
