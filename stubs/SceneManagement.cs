// Stand-in for Unity's scene manager (UnityEngine.SceneManagement), not Unity: a load takes effect
// at the end of the frame through the builder that the host registered under the scene's name.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => EngineHost.pendingScene = sceneName;
        public static Scene GetActiveScene() => new Scene { name = EngineHost.activeScene };
    }
}
