// Stand-in for TMPro.TMP_Text, TextMeshProUGUI and TextMeshPro (TextMesh Pro): the text and its settings are kept; nothing is drawn.
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    /// <summary>
    /// A text on a UI Graphic. text, colour, font and the layout settings read back what was set. GetParsedText strips
    /// rich-text tags; textInfo counts the parsed characters; preferred and rendered sizes are rough estimates from
    /// the font size (no glyphs are measured). The constructor is protected but the class is not abstract, so the
    /// engine's loader can create a blank one for a serialized field of this type.
    /// </summary>
    public class TMP_Text : MaskableGraphic
    {
        private static readonly Regex s_Tags = new Regex(@"<(/?[A-Za-z#][^<>]*|/)>", RegexOptions.Compiled);

        protected string m_text = "";
        private TMP_FontAsset m_fontAsset;
        private Material m_sharedMaterial;
        private Material m_fontMaterial;
        private TMP_TextInfo m_textInfo;
        private string m_textInfoSource;

        protected TMP_Text() { }

        public virtual string text
        {
            get => m_text;
            set
            {
                m_text = value ?? "";
                havePropertiesChanged = true;
            }
        }

        public void SetText(string sourceText, bool syncTextInputBox = true) => text = sourceText;
        public void SetText(string sourceText, float arg0) => text = Format(sourceText, arg0, 0f, 0f);
        public void SetText(string sourceText, float arg0, float arg1) => text = Format(sourceText, arg0, arg1, 0f);
        public void SetText(string sourceText, float arg0, float arg1, float arg2) => text = Format(sourceText, arg0, arg1, arg2);

        /// <summary>Replaces {n} and {n:format} by the float arguments: "{0:2}" gives two decimals, "{1:00}" or "{2:000.0}" are digit patterns.</summary>
        private static string Format(string source, float a0, float a1, float a2)
        {
            if (source == null) return "";
            var args = new[] { a0, a1, a2 };
            var sb = new StringBuilder();
            for (int i = 0; i < source.Length; i++)
            {
                int close = source[i] == '{' ? source.IndexOf('}', i) : -1;
                if (close > i)
                {
                    string[] parts = source.Substring(i + 1, close - i - 1).Split(':');
                    if (int.TryParse(parts[0], out int index) && index >= 0 && index < args.Length)
                    {
                        float v = args[index];
                        string spec = parts.Length > 1 ? parts[1] : "";
                        string s;
                        if (spec.Length == 0) s = v.ToString("0.#######", CultureInfo.InvariantCulture);
                        else if (int.TryParse(spec, out int decimals) && spec.Trim('0').Length > 0) s = v.ToString("F" + decimals, CultureInfo.InvariantCulture);
                        else s = v.ToString(spec, CultureInfo.InvariantCulture);
                        sb.Append(s);
                        i = close;
                        continue;
                    }
                }
                sb.Append(source[i]);
            }
            return sb.ToString();
        }

        /// <summary>The text with rich-text tags removed (when richText is on).</summary>
        public string GetParsedText() => richText ? StripTags(m_text) : m_text;

        internal static string StripTags(string source) => s_Tags.Replace(source ?? "", "");

        public TMP_FontAsset font { get => m_fontAsset; set { m_fontAsset = value; havePropertiesChanged = true; } }

        public virtual Material fontSharedMaterial
        {
            get => m_sharedMaterial != null ? m_sharedMaterial : m_fontAsset != null && m_fontAsset.material != null ? m_fontAsset.material : defaultMaterial;
            set { m_sharedMaterial = value; m_fontMaterial = null; }
        }

        /// <summary>An instance of the shared material, made on first use, as TextMesh Pro does.</summary>
        public virtual Material fontMaterial
        {
            get => m_fontMaterial ??= new Material(fontSharedMaterial);
            set { m_fontMaterial = value; m_sharedMaterial = value; }
        }

        public override Material material { get => fontSharedMaterial; set => fontSharedMaterial = value; }

        public float alpha
        {
            get => color.a;
            set { var c = color; c.a = value; color = c; }
        }

        public Color32 faceColor { get; set; } = new Color32(255, 255, 255, 255);
        public Color32 outlineColor { get; set; } = new Color32(0, 0, 0, 255);
        public float outlineWidth { get; set; }
        public bool enableVertexGradient { get; set; }
        public VertexGradient colorGradient { get; set; } = new VertexGradient(Color.white);
        public TMP_SpriteAsset spriteAsset { get; set; }
        public float fontSize { get; set; } = 36f;
        public float fontSizeMin { get; set; } = 18f;
        public float fontSizeMax { get; set; } = 72f;
        public bool enableAutoSizing { get; set; }
        public FontStyles fontStyle { get; set; }
        public TextAlignmentOptions alignment { get; set; } = TextAlignmentOptions.TopLeft;
        public bool enableWordWrapping { get; set; } = true;
        public TextOverflowModes overflowMode { get; set; }
        public bool richText { get; set; } = true;
        public bool isRightToLeftText { get; set; }
        public bool parseCtrlCharacters { get; set; } = true;
        public Vector4 margin { get; set; }
        public float characterSpacing { get; set; }
        public float wordSpacing { get; set; }
        public float lineSpacing { get; set; }
        public float paragraphSpacing { get; set; }
        public int maxVisibleCharacters { get; set; } = 99999;
        public int maxVisibleWords { get; set; } = 99999;
        public int maxVisibleLines { get; set; } = 99999;
        public int firstVisibleCharacter { get; set; }
        public int pageToDisplay { get; set; } = 1;
        public bool havePropertiesChanged { get; set; }
        public bool isTextOverflowing => false;

        /// <summary>Character counts of the parsed text, rebuilt when the text changed.</summary>
        public TMP_TextInfo textInfo
        {
            get
            {
                if (m_textInfo == null || m_textInfoSource != m_text) ForceMeshUpdate();
                return m_textInfo;
            }
        }

        public void ForceMeshUpdate(bool ignoreActiveState = false, bool forceTextReparsing = false)
        {
            m_textInfo ??= new TMP_TextInfo(this);
            m_textInfo.Build(GetParsedText());
            m_textInfoSource = m_text;
            havePropertiesChanged = false;
        }

        public void UpdateMeshPadding() { }

        private string[] Lines => GetParsedText().Split('\n');

        public float preferredWidth
        {
            get
            {
                int longest = 0;
                foreach (var line in Lines) longest = Math.Max(longest, line.Length);
                return longest * fontSize * 0.5f + margin.x + margin.z;
            }
        }

        public float preferredHeight => (m_text.Length == 0 ? 0 : Lines.Length) * fontSize * 1.2f + margin.y + margin.w;
        public float renderedWidth => preferredWidth;
        public float renderedHeight => preferredHeight;
        public Vector2 GetPreferredValues() => new Vector2(preferredWidth, preferredHeight);
    }

    /// <summary>TextMesh Pro text on a UI canvas.</summary>
    public class TextMeshProUGUI : TMP_Text
    {
    }

    /// <summary>TextMesh Pro text in the 3D world.</summary>
    public class TextMeshPro : TMP_Text
    {
    }
}
