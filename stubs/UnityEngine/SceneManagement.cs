// Part of the stand-in for the Unity engine (not rebuilt): scenes by name. Loading a scene destroys the root objects not
// kept by DontDestroyOnLoad; it happens at the end of the frame (or the start of the next Step), as in Unity.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static string activeName = "";
        public static Scene GetActiveScene() { return new Scene { name = activeName }; }
        public static void LoadScene(string sceneName) { PlayerLoop.pendingScene = sceneName; }
    }
}
