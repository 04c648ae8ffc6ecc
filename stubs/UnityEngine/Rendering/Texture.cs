// Stand-in for UnityEngine.Texture, Texture2D, RenderTexture and Sprite (engine): no GPU; a Texture2D keeps a real Color[] pixel buffer.
using System;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, R16 = 9, DXT1 = 10, DXT5 = 12, BGRA32 = 14, RFloat = 18, RGBAHalf = 17, RGBAFloat = 20 }
    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1, Mirror = 2, MirrorOnce = 3 }
    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, Default = 7, ARGBFloat = 11, DefaultHDR = 9 }

    public class Texture : Object
    {
        internal int m_Width, m_Height;

        public virtual int width { get => m_Width; set => m_Width = value; }
        public virtual int height { get => m_Height; set => m_Height = value; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; }
        public int anisoLevel { get; set; } = 1;
        /// <summary>A distinct made-up handle per texture.</summary>
        public IntPtr GetNativeTexturePtr() => new IntPtr(0x100000L + (uint)GetInstanceID());
    }

    public class Texture2D : Texture
    {
        private Color[] m_Pixels;

        internal Texture2D() : this(2, 2) { }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height, textureFormat, mipChain, false) { }
        /// <summary>
        /// mipChain and linear are ignored, so there is one level and no colour-space handling;
        /// Unity's GetRawTextureData includes every mip level when mipChain is true.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear)
        {
            m_Width = Math.Max(0, width);
            m_Height = Math.Max(0, height);
            format = textureFormat;
            m_Pixels = new Color[m_Width * m_Height];
        }

        public TextureFormat format { get; private set; }
        public override int width { get => m_Width; set { } }
        public override int height { get => m_Height; set { } }

        /// <summary>
        /// Uploads nothing here; in Unity, Apply sends the pixel changes to the GPU.
        /// </summary>
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }

        public Color GetPixel(int x, int y)
        {
            if (m_Width == 0 || m_Height == 0) return default;
            // Always clamps here, whatever wrapMode says; Unity clamps or repeats out-of-range
            // coordinates depending on the wrap mode.
            x = Mathf.Clamp(x, 0, m_Width - 1);
            y = Mathf.Clamp(y, 0, m_Height - 1);
            return m_Pixels[y * m_Width + x];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= m_Width || y >= m_Height) return;
            m_Pixels[y * m_Width + x] = color;
        }

        public Color[] GetPixels() => (Color[])m_Pixels.Clone();
        public void SetPixels(Color[] colors) => Array.Copy(colors, m_Pixels, Math.Min(colors.Length, m_Pixels.Length));

        public Color32[] GetPixels32()
        {
            var result = new Color32[m_Pixels.Length];
            for (int i = 0; i < result.Length; i++) result[i] = m_Pixels[i];
            return result;
        }

        public void SetPixels32(Color32[] colors)
        {
            int n = Math.Min(colors.Length, m_Pixels.Length);
            for (int i = 0; i < n; i++) m_Pixels[i] = colors[i];
        }

        /// <summary>Bytes per pixel of the raw layout: 1 for Alpha8, 3 for RGB24, 4 (RGBA, ARGB or BGRA order) otherwise.</summary>
        private int RawStride => format == TextureFormat.Alpha8 ? 1 : format == TextureFormat.RGB24 ? 3 : 4;

        public byte[] GetRawTextureData()
        {
            int stride = RawStride;
            var bytes = new byte[m_Pixels.Length * stride];
            for (int i = 0; i < m_Pixels.Length; i++)
            {
                Color32 c = m_Pixels[i];
                int o = i * stride;
                switch (format)
                {
                    case TextureFormat.Alpha8: bytes[o] = c.a; break;
                    case TextureFormat.RGB24: bytes[o] = c.r; bytes[o + 1] = c.g; bytes[o + 2] = c.b; break;
                    case TextureFormat.ARGB32: bytes[o] = c.a; bytes[o + 1] = c.r; bytes[o + 2] = c.g; bytes[o + 3] = c.b; break;
                    case TextureFormat.BGRA32: bytes[o] = c.b; bytes[o + 1] = c.g; bytes[o + 2] = c.r; bytes[o + 3] = c.a; break;
                    // Every other format, compressed ones included, is written as 4-byte RGBA
                    // here; Unity returns that format's real byte layout.
                    default: bytes[o] = c.r; bytes[o + 1] = c.g; bytes[o + 2] = c.b; bytes[o + 3] = c.a; break;
                }
            }
            return bytes;
        }

        public void LoadRawTextureData(byte[] data)
        {
            int stride = RawStride;
            // Short data fills only the leading pixels here and keeps the rest; Unity reports an
            // error for too little data.
            int n = Math.Min(m_Pixels.Length, data.Length / stride);
            for (int i = 0; i < n; i++)
            {
                int o = i * stride;
                Color32 c;
                switch (format)
                {
                    case TextureFormat.Alpha8: c = new Color32(255, 255, 255, data[o]); break;
                    case TextureFormat.RGB24: c = new Color32(data[o], data[o + 1], data[o + 2], 255); break;
                    case TextureFormat.ARGB32: c = new Color32(data[o + 1], data[o + 2], data[o + 3], data[o]); break;
                    case TextureFormat.BGRA32: c = new Color32(data[o + 2], data[o + 1], data[o], data[o + 3]); break;
                    default: c = new Color32(data[o], data[o + 1], data[o + 2], data[o + 3]); break;
                }
                m_Pixels[i] = c;
            }
        }

        /// <summary>
        /// Reads nothing here; Unity copies pixels from the active render target.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
    }

    public class RenderTexture : Texture
    {
        private bool m_Created;

        internal RenderTexture() : this(256, 256, 24) { }
        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            m_Width = width;
            m_Height = height;
            this.depth = depth;
            this.format = format;
        }

        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }
        public static RenderTexture active { get; set; }

        public bool Create() => m_Created = true;
        public void Release() => m_Created = false;
        public bool IsCreated() => m_Created;

        public static RenderTexture GetTemporary(int width, int height) => GetTemporary(width, height, 0);
        /// <summary>
        /// Each call makes a new texture here, and ReleaseTemporary only marks it released; Unity
        /// hands out and reuses textures from a pool.
        /// </summary>
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer) => new RenderTexture(width, height, depthBuffer);
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format) => new RenderTexture(width, height, depthBuffer, format);
        public static void ReleaseTemporary(RenderTexture temp) => temp?.Release();
    }

    public class Sprite : Object
    {
        // A blank sprite (as the loader makes one) draws a blank 2x2 texture, as every sprite has its texture.
        internal Sprite() { texture = new Texture2D(2, 2); rect = new Rect(0f, 0f, 2f, 2f); pivot = new Vector2(1f, 1f); pixelsPerUnit = 100f; }

        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Rect textureRect => rect;
        /// <summary>Pivot in pixels from the rect's bottom left.</summary>
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }

        /// <summary>Local bounds in world units, centred as the pivot places the rect.</summary>
        public Bounds bounds
        {
            get
            {
                float ppu = pixelsPerUnit > 0f ? pixelsPerUnit : 100f;
                var size = new Vector3(rect.width / ppu, rect.height / ppu, 0f);
                var center = new Vector3((rect.width * 0.5f - pivot.x) / ppu, (rect.height * 0.5f - pivot.y) / ppu, 0f);
                return new Bounds(center, size);
            }
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100f);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) =>
            new Sprite
            {
                texture = texture,
                rect = rect,
                pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height),
                pixelsPerUnit = pixelsPerUnit,
                name = texture != null ? texture.name : "",
            };
    }
}
