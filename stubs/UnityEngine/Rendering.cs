// Part of the stand-in for the Unity engine (a plain stand-in: renders nothing, plays no sound).
using System;
using System.Collections.Generic;
using BigGustave;

namespace UnityEngine
{
    /// <summary>
    /// Holds textures, sprites, materials, and renderer, audio, animator and camera state as plain
    /// values. PNG encoding and decoding go through BigGustave.
    /// </summary>
    public enum TextureFormat { RGBA32, ARGB32, RGB24 }

    public class Texture : Object
    {
        public virtual int width => 0;
        public virtual int height => 0;
    }

    // Pixels are kept bottom row first: index = y * width + x, y = 0 at the bottom (as in Unity).
    public class Texture2D : Texture
    {
        int m_width, m_height;
        Color32[] pixels;

        public Texture2D(int width, int height) { Resize(width, height); }
        /// <summary>
        /// The format and mipChain arguments are ignored, and pixels are always stored as Color32.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }

        void Resize(int w, int h) { m_width = w; m_height = h; pixels = new Color32[w * h]; }

        public override int width => m_width;
        public override int height => m_height;

        public Color32[] GetPixels32() => (Color32[])pixels.Clone();
        public void SetPixels32(Color32[] colors)
        {
            if (colors == null || colors.Length != pixels.Length) throw new ArgumentException("SetPixels32: array size does not match the texture");
            Array.Copy(colors, pixels, pixels.Length);
        }
        /// <summary>
        /// Out-of-range coordinates are always clamped here, while Unity clamps or repeats them
        /// according to the texture's wrapMode.
        /// </summary>
        public Color GetPixel(int x, int y) =>
            pixels.Length == 0 ? Color.clear : (Color)pixels[Mathf.Clamp(y, 0, m_height - 1) * m_width + Mathf.Clamp(x, 0, m_width - 1)];
        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < m_width && y < m_height) pixels[y * m_width + x] = color;
        }
        /// <summary>
        /// Empty here, unlike Unity, where Apply uploads the pixels to the GPU. Reads and writes
        /// already act on the stored array.
        /// </summary>
        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            var png = PngBuilder.Create(m_width, m_height, true);
            for (int y = 0; y < m_height; y++)
                for (int x = 0; x < m_width; x++)
                {
                    var c = pixels[y * m_width + x];
                    png.SetPixel(new Pixel(c.r, c.g, c.b, c.a, false), x, m_height - 1 - y);
                }
            return png.Save();
        }

        public bool LoadImage(byte[] data)
        {
            Png png;
            try { png = Png.Open(data); }
            catch (Exception) { return false; }
            Resize(png.Width, png.Height);
            for (int y = 0; y < m_height; y++)
                for (int x = 0; x < m_width; x++)
                {
                    var p = png.GetPixel(x, m_height - 1 - y);
                    pixels[y * m_width + x] = new Color32(p.R, p.G, p.B, p.A);
                }
            return true;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        internal Vector2 pivot;
        internal float pixelsPerUnit;
        Sprite() { }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) =>
            new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit };
    }

    public class Material : Object
    {
        Dictionary<string, float> floats = new Dictionary<string, float>();
        public Material(string name) { this.name = name; }
        public Texture mainTexture { get; set; }
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0f;
    }

    public class Font : Object
    {
        public Font(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        public Material material { get; set; }
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class MeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Font font { get; set; }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        /// <summary>
        /// Values are only stored. No state machine reacts to them as Unity's Animator does.
        /// </summary>
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
    }

    public class AudioSource : Behaviour
    {
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Play only sets a flag, so isPlaying stays true until Stop is called even without loop,
        /// whereas in Unity a clip ends on its own.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
    }

    // Always orthographic, looking along +z from its transform's position.
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public bool orthographic { get; set; } = true;
        public float aspect => (float)Screen.width / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect,
                               c.y + (p.y / Screen.height - 0.5f) * 2f * orthographicSize,
                               c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            var c = transform.position;
            return new Vector3(((w.x - c.x) / (2f * orthographicSize * aspect) + 0.5f) * Screen.width,
                               ((w.y - c.y) / (2f * orthographicSize) + 0.5f) * Screen.height,
                               w.z - c.z);
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            var w = ScreenToWorldPoint(new Vector3(p.x, p.y, 0));
            return new Ray(new Vector3(w.x, w.y, transform.position.z), Vector3.forward);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class ScrollRect : Behaviour
    {
        public RectTransform content { get; set; }
    }
}
