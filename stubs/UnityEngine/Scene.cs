// Stand-in for Unity's SceneManager (engine not rebuilt): at the end of the frame, drops every root object not kept by DontDestroyOnLoad.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static string pending;

        public static void LoadScene(string sceneName) { pending = sceneName; }

        internal static void Finish()
        {
            if (pending == null) return;
            string name = pending;
            pending = null;
            foreach (var g in StandIn.AllObjects) if (g.transform.parent == null && !g.keep) Object.DestroyNow(g);
            StandIn.SceneLoaded?.Invoke(name);
        }
    }
}
