// Stand-in for Unity's scene management: the build's scene list (set by the host through
// EngineHost.Boot), LoadScene (done at the next frame: the current scene's objects end and the host
// builds the named scene) and the active scene's name.
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static int sceneCountInBuildSettings
        {
            get { return EngineHost.ScenePaths.Length; }
        }

        public static void LoadScene(string sceneName)
        {
            EngineHost.LoadScene(sceneName);
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = EngineHost.ActiveScene };
        }
    }

    public static class SceneUtility
    {
        public static string GetScenePathByBuildIndex(int buildIndex)
        {
            return EngineHost.ScenePaths.ElementAtOrDefault(buildIndex) ?? string.Empty;
        }
    }
}
