// Stand-in for Unity's UnityEngine.SceneManagement: no scene files, loading a scene clears what was not kept.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static string active = "";
        public static Scene GetActiveScene() => new Scene { name = active };

        public static void LoadScene(string sceneName)
        {
            foreach (var g in Engine.objects.ToArray())
                if (g.transform.parent == null && !g.keep) Object.Destroy(g);
            active = sceneName;
        }
    }
}
