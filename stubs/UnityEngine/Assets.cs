// Stand-in for Unity's asset types (engine not rebuilt): TextAsset, Texture, Texture2D, Sprite, Material, AudioClip, AudioSource keep what is set.
using System.Collections.Generic;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        internal string body = "";
        public string text { get { return body; } }
    }

    public class Texture : Object
    {
        internal int w, h;
        public virtual int width { get { return w; } }
        public virtual int height { get { return h; } }
    }

    public sealed class Texture2D : Texture
    {
        // Width and height read from a PNG or JPEG header; 0 for anything else.
        internal static Texture2D FromBytes(string name, byte[] b)
        {
            var t = new Texture2D { name = name };
            if (b.Length >= 24 && b[0] == 0x89 && b[1] == 'P') { t.w = Be(b, 16, 4); t.h = Be(b, 20, 4); }
            else if (b.Length > 3 && b[0] == 0xFF && b[1] == 0xD8)
                for (int i = 2; i + 8 < b.Length && b[i] == 0xFF; i += 2 + Be(b, i + 2, 2))
                    if (b[i + 1] >= 0xC0 && b[i + 1] <= 0xC3) { t.h = Be(b, i + 5, 2); t.w = Be(b, i + 7, 2); break; }
            return t;
        }
        static int Be(byte[] b, int at, int n) { int v = 0; for (int i = 0; i < n; i++) v = v << 8 | b[at + i]; return v; }
    }

    public sealed class Sprite : Object
    {
        internal Texture2D texture;
        internal Rect rect;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { name = texture ? texture.name : "", texture = texture, rect = rect };
        }
    }

    public class Material : Object
    {
        internal readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>(), scales = new Dictionary<string, Vector2>();
        public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }
        public void SetTextureScale(string name, Vector2 value) { scales[name] = value; }
    }

    public sealed class AudioClip : Object { }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float volume { get; set; } = 1;
        internal bool playing;
        public void Play() { playing = true; }
    }
}
