// Stand-in for UnityEngine.SceneManagement: a load happens at the end of the frame (see Host).
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }
    public struct Scene { public string name { get; internal set; } }

    public static class SceneManager
    {
        internal static string active = "";
        public static Scene GetActiveScene() => new Scene { name = active };
        public static void LoadScene(string sceneName) => Host.RequestLoad(sceneName);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Host.RequestLoad(sceneName);
        /// <summary>
        /// Returns an empty AsyncOperation, unlike Unity's, which reports progress and isDone.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName) { Host.RequestLoad(sceneName); return new AsyncOperation(); }
    }
}

namespace UnityEngine
{
    public class AsyncOperation { }
}
