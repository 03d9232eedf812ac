// Stand-in for Unity's WWW, AssetBundle, AssetBundleManifest and Resources (engine not rebuilt): file:// URLs and the plain-text bundle format.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public sealed class WWW
    {
        readonly byte[] data;
        AssetBundle bundle;

        public WWW(string url)
        {
            this.url = url;
            if (!url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) { error = "Cannot connect to destination host"; return; }
            string path = Resolve(url.Substring(7));
            if (path == null) error = "Couldn't open file " + url.Substring(7);
            else data = File.ReadAllBytes(path);
        }

        public string url { get; }
        public string error { get; }
        /// <summary>
        /// Fixed at 1 because the file is read whole in the constructor, whereas Unity's value
        /// rises as the download proceeds.
        /// </summary>
        public float progress { get { return 1f; } }
        public byte[] bytes { get { return data ?? new byte[0]; } }
        /// <summary>
        /// Only width and height are taken from the image header, and no pixels are decoded as in
        /// Unity.
        /// </summary>
        public Texture2D texture { get { return Texture2D.FromBytes(Path.GetFileNameWithoutExtension(url), bytes); } }
        public AssetBundle assetBundle { get { return bundle ?? (data == null ? null : bundle = AssetBundle.Parse(Encoding.UTF8.GetString(data).TrimStart('\uFEFF'))); } }
        /// <summary>
        /// Frees nothing, unlike Unity's Dispose.
        /// </summary>
        public void Dispose() { }

        // The exact path, else resolved segment by segment ignoring case (the loader lower-cases whole URLs).
        static string Resolve(string path)
        {
            if (File.Exists(path)) return path;
            string full = Path.GetFullPath(path), cur = Path.GetPathRoot(full);
            foreach (var seg in full.Substring(cur.Length).Split(Path.DirectorySeparatorChar, StringSplitOptions.RemoveEmptyEntries))
            {
                if (!Directory.Exists(cur)) return null;
                string hit = Directory.GetFileSystemEntries(cur).FirstOrDefault(e => string.Equals(Path.GetFileName(e), seg, StringComparison.OrdinalIgnoreCase));
                if (hit == null) return null;
                cur = hit;
            }
            return File.Exists(cur) ? cur : null;
        }
    }

    // One asset per bundle: first line "<kind> <assetName>", then the body (see the team's bundle format).
    public class AssetBundle : Object
    {
        string kind, asset, body;
        Object loaded;
        Sprite sprite;
        bool unloaded;

        internal static AssetBundle Parse(string text)
        {
            int nl = text.IndexOf('\n');
            string head = (nl < 0 ? text : text.Substring(0, nl)).Trim();
            int sp = head.IndexOf(' ');
            if (sp < 0) return null;
            return new AssetBundle { kind = head.Substring(0, sp), asset = head.Substring(sp + 1).Trim(), body = nl < 0 ? "" : text.Substring(nl + 1) };
        }

        public string[] GetAllAssetNames() { return new[] { asset }; }

        public Object LoadAsset(string name)
        {
            if (unloaded || name == null || !(string.Equals(name, asset, StringComparison.OrdinalIgnoreCase)
                || string.Equals(name, Path.GetFileNameWithoutExtension(asset), StringComparison.OrdinalIgnoreCase))) return null;
            return loaded ?? (loaded = Build());
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            Object o = LoadAsset(name);
            if (typeof(T) == typeof(Sprite) && o is Texture2D t) return (T)(object)(sprite ?? (sprite = new Sprite { name = t.name }));
            return o as T;
        }

        public T[] LoadAllAssets<T>() where T : Object
        {
            T a = LoadAsset<T>(asset);
            return a ? new[] { a } : new T[0];
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            unloaded = true;
            if (unloadAllLoadedObjects && loaded) { Object.DestroyImmediate(loaded); if (sprite) sprite.destroyed = true; }
        }

        Object Build()
        {
            switch (kind)
            {
                case "text": return new TextAsset { name = asset, text = body };
                // A texture bundle gives a Texture2D of width and height 0, since its body is
                // never read as an image.
                case "texture": return new Texture2D { name = asset };
                case "sprite": return new Sprite { name = asset };
                case "material": return new Material { name = asset };
                // An audio bundle gives an empty clip that has only a name, so there is nothing to
                // play.
                case "audio": return new AudioClip { name = asset };
                case "manifest": return AssetBundleManifest.Parse(asset, body);
                case "prefab": return Prefab.Build(asset, body);
            }
            StandIn.AddLog("Error: unknown bundle kind " + kind);
            return null;
        }
    }

    public class AssetBundleManifest : Object
    {
        readonly Dictionary<string, string[]> deps = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);

        internal static AssetBundleManifest Parse(string name, string body)
        {
            var m = new AssetBundleManifest { name = name };
            foreach (var line in body.Split('\n'))
            {
                int c = line.IndexOf(':');
                if (c > 0) m.deps[line.Substring(0, c).Trim()] = line.Substring(c + 1).Split(new[] { ' ', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries);
            }
            return m;
        }

        // All dependencies, direct and indirect, as Unity gives them.
        public string[] GetAllDependencies(string assetBundleName)
        {
            var all = new List<string>();
            var todo = new Queue<string>(new[] { assetBundleName });
            while (todo.Count > 0)
                if (deps.TryGetValue(todo.Dequeue(), out var ds))
                    foreach (var d in ds) if (!all.Contains(d) && d != assetBundleName) { all.Add(d); todo.Enqueue(d); }
            return all.ToArray();
        }
    }

    // The project ships no Resources folder: nothing is found.
    public static class Resources { public static Object Load(string path) { return null; } }

    // Builds a prefab (an asset: outside the scene, no messages) from the bundle's "<path> | <keys> | <components>" lines.
    static class Prefab
    {
        static Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal static GameObject Build(string asset, string body)
        {
            var byPath = new Dictionary<string, GameObject>();
            GameObject root = null;
            foreach (var raw in body.Split('\n'))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                string[] parts = line.Split(new[] { '|' }, 3);
                string path = parts[0].Trim();
                var comps = Components(parts.Length > 2 ? parts[2].Trim() : "");
                int slash = path.LastIndexOf('/');
                var g = new GameObject(path.Substring(slash + 1), comps.Any(c => c.Key == "RectTransform"), true);
                if (root == null) root = g;
                else
                {
                    // Paths below the root leave out the root's own name.
                    if (!byPath.TryGetValue(slash < 0 ? "" : path.Substring(0, slash), out var parent)) { StandIn.AddLog("Error: prefab " + asset + ": no parent for " + path); continue; }
                    g.transform.p = parent.transform;
                    parent.transform.kids.Add(g.transform);
                }
                byPath[g == root ? "" : path] = g;
                if (parts.Length > 1)
                    foreach (var kv in parts[1].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        int eq = kv.IndexOf('=');
                        string k = eq < 0 ? kv : kv.Substring(0, eq), v = eq < 0 ? "" : kv.Substring(eq + 1);
                        if (k == "active") g.activeSelf = bool.Parse(v);
                        else if (k == "tag") g.tag = v;
                        else if (k == "layer") g.layer = int.TryParse(v, out int l) ? l : LayerMask.NameToLayer(v);
                        else if (k == "pos") g.transform.localPosition = (Vector3)Convert(v, typeof(Vector3));
                    }
                foreach (var c in comps)
                {
                    Component target = g.transform;
                    if (c.Key != "Transform" && c.Key != "RectTransform")
                    {
                        Type t = Find(c.Key);
                        if (t == null) { StandIn.AddLog("Warning: prefab " + asset + ": unknown component " + c.Key); continue; }
                        target = (Component)Activator.CreateInstance(t, true);
                        target.go = g;
                        g.comps.Add(target);
                    }
                    foreach (var a in c.Value.Split(';'))
                    {
                        int eq = a.IndexOf('=');
                        if (eq > 0) Set(target, a.Substring(0, eq).Trim(), a.Substring(eq + 1));
                    }
                }
            }
            return root;
        }

        // "Text(text=a b;fontSize=20) Image" -> (Text, "text=a b;fontSize=20"), (Image, "").
        static List<KeyValuePair<string, string>> Components(string s)
        {
            var r = new List<KeyValuePair<string, string>>();
            int i = 0;
            while (i < s.Length)
            {
                if (char.IsWhiteSpace(s[i])) { i++; continue; }
                int j = i;
                while (j < s.Length && !char.IsWhiteSpace(s[j]) && s[j] != '(') j++;
                string name = s.Substring(i, j - i), args = "";
                if (j < s.Length && s[j] == '(')
                {
                    int k = j + 1;
                    while (k < s.Length && !(s[k] == ')' && (k + 1 == s.Length || char.IsWhiteSpace(s[k + 1])))) k++;
                    args = s.Substring(j + 1, Math.Min(k, s.Length) - j - 1);
                    j = k + 1;
                }
                r.Add(new KeyValuePair<string, string>(name, args));
                i = j;
            }
            return r;
        }

        static Type Find(string name)
        {
            if (types.TryGetValue(name, out var t)) return t;
            // Assemblies load lazily: those the loaded ones reference (e.g. Spine) are loaded first.
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                foreach (var r in asm.GetReferencedAssemblies()) try { Assembly.Load(r); } catch (Exception) { }
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] all;
                try { all = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types; }
                foreach (var x in all)
                    if (x != null && !x.IsAbstract && typeof(Component).IsAssignableFrom(x) && !types.ContainsKey(x.Name)) types[x.Name] = x;
            }
            types.TryGetValue(name, out t);
            return t;
        }

        static void Set(Component target, string member, string value)
        {
            const BindingFlags pub = BindingFlags.Instance | BindingFlags.Public;
            try
            {
                var p = target.GetType().GetProperty(member, pub);
                if (p != null && p.CanWrite) { p.SetValue(target, Convert(value, p.PropertyType)); return; }
                var f = target.GetType().GetField(member, pub);
                if (f != null) { f.SetValue(target, Convert(value, f.FieldType)); return; }
                StandIn.AddLog("Warning: prefab: no member " + member + " on " + target.GetType().Name);
            }
            catch (Exception e) { StandIn.AddLog("Warning: prefab: " + target.GetType().Name + "." + member + "=" + value + ": " + e.Message); }
        }

        static object Convert(string v, Type t)
        {
            var ci = CultureInfo.InvariantCulture;
            if (t == typeof(string)) return v;
            string[] l = v.Split(',');
            float F(int i) { return i < l.Length ? float.Parse(l[i].Trim(), ci) : 0f; }
            if (t == typeof(Vector2)) return new Vector2(F(0), F(1));
            if (t == typeof(Vector3)) return new Vector3(F(0), F(1), F(2));
            if (t == typeof(List<string>)) return new List<string>(l);
            return System.Convert.ChangeType(v.Trim(), t, ci);
        }
    }
}
