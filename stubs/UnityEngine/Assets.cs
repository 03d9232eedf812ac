// Stand-in for Unity's asset types (engine not rebuilt): TextAsset, Texture2D (size read from the image), Sprite, Material, AudioClip, AudioSource.

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; } = "";
    }

    public sealed class Texture2D : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }

        // Width and height read from a PNG or JPEG header; 0 for anything else.
        internal static Texture2D FromBytes(string name, byte[] b)
        {
            var t = new Texture2D { name = name };
            if (b.Length >= 24 && b[0] == 0x89 && b[1] == 'P') { t.width = Be(b, 16, 4); t.height = Be(b, 20, 4); }
            else if (b.Length > 3 && b[0] == 0xFF && b[1] == 0xD8)
                for (int i = 2; i + 8 < b.Length && b[i] == 0xFF; i += 2 + Be(b, i + 2, 2))
                    if (b[i + 1] >= 0xC0 && b[i + 1] <= 0xC3) { t.height = Be(b, i + 5, 2); t.width = Be(b, i + 7, 2); break; }
            return t;
        }
        static int Be(byte[] b, int at, int n) { int v = 0; for (int i = 0; i < n; i++) v = v << 8 | b[at + i]; return v; }
    }

    public sealed class Sprite : Object
    {
        /// <summary>
        /// Rect and pivot are ignored, while Unity uses them to cut and place the sprite.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { name = texture ? texture.name : "" }; }
    }

    public class Material : Object
    {
        public void SetTextureOffset(string name, Vector2 value) { }
        public void SetTextureScale(string name, Vector2 value) { }
    }

    public sealed class AudioClip : Object { }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; }
        public float volume { get; set; }
        /// <summary>
        /// Plays nothing, unlike Unity, which starts the clip.
        /// </summary>
        public void Play() { }
    }
}
