// Stand-in for TextMesh Pro's assets, text info and enums (TMP_FontAsset, TMP_SpriteAsset, TMP_TextInfo, VertexGradient, FontStyles, ...).
using System;
using UnityEngine;

namespace TMPro
{
    public abstract class TMP_Asset : ScriptableObject
    {
        public Material material;
    }

    public class TMP_FontAsset : TMP_Asset
    {
        public Font sourceFontFile;
    }

    public class TMP_SpriteAsset : TMP_Asset
    {
    }

    public struct TMP_CharacterInfo
    {
        public char character;
        public int index;
        public bool isVisible;
        public int lineNumber;
    }

    /// <summary>Counts of the parsed text of a TMP_Text: characters (visible when not white space), words and lines.</summary>
    public class TMP_TextInfo
    {
        public TMP_Text textComponent;
        public int characterCount;
        public int spriteCount;
        public int spaceCount;
        public int wordCount;
        public int linkCount;
        public int lineCount;
        public int pageCount;
        public TMP_CharacterInfo[] characterInfo = new TMP_CharacterInfo[0];

        public TMP_TextInfo() { }
        public TMP_TextInfo(TMP_Text textComponent) { this.textComponent = textComponent; }

        /// <summary>
        /// Line numbers here advance only at '\n', with no word wrapping, and pageCount is 1 for
        /// any non-empty text, unlike TextMesh Pro, whose layout also starts lines where text wraps
        /// and splits pages in page overflow mode.
        /// </summary>
        internal void Build(string parsed)
        {
            characterCount = parsed.Length;
            characterInfo = new TMP_CharacterInfo[parsed.Length];
            spaceCount = wordCount = 0;
            int line = 0;
            bool inWord = false;
            for (int i = 0; i < parsed.Length; i++)
            {
                char c = parsed[i];
                bool white = char.IsWhiteSpace(c);
                characterInfo[i] = new TMP_CharacterInfo { character = c, index = i, isVisible = !white, lineNumber = line };
                if (c == ' ') spaceCount++;
                if (!white && !inWord) wordCount++;
                inWord = !white;
                if (c == '\n') line++;
            }
            lineCount = parsed.Length == 0 ? 0 : line + 1;
            pageCount = parsed.Length == 0 ? 0 : 1;
        }
    }

    [Serializable]
    public struct VertexGradient
    {
        public Color topLeft;
        public Color topRight;
        public Color bottomLeft;
        public Color bottomRight;

        public VertexGradient(Color color) { topLeft = topRight = bottomLeft = bottomRight = color; }

        public VertexGradient(Color color0, Color color1, Color color2, Color color3)
        {
            topLeft = color0;
            topRight = color1;
            bottomLeft = color2;
            bottomRight = color3;
        }
    }

    [Flags]
    public enum FontStyles
    {
        Normal = 0x0, Bold = 0x1, Italic = 0x2, Underline = 0x4, LowerCase = 0x8, UpperCase = 0x10, SmallCaps = 0x20,
        Strikethrough = 0x40, Superscript = 0x80, Subscript = 0x100, Highlight = 0x200
    }

    public enum TextAlignmentOptions
    {
        TopLeft = 0x101, Top = 0x102, TopRight = 0x104, TopJustified = 0x108,
        Left = 0x201, Center = 0x202, Right = 0x204, Justified = 0x208,
        BottomLeft = 0x401, Bottom = 0x402, BottomRight = 0x404, BottomJustified = 0x408,
        MidlineLeft = 0x2001, Midline = 0x2002, MidlineRight = 0x2004
    }

    public enum TextOverflowModes { Overflow = 0, Ellipsis = 1, Masking = 2, Truncate = 3, ScrollRect = 4, Page = 5, Linked = 6 }

    /// <summary>Shader property ids of the TextMesh Pro shaders.</summary>
    public static class ShaderUtilities
    {
        public static int ID_WeightNormal => Shader.PropertyToID("_WeightNormal");
    }
}
