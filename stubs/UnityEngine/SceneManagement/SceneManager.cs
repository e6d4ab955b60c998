// Stand-in for Unity's SceneManager: the scene the host registered under that name runs on the
// next frame, after what DontDestroyOnLoad does not keep is destroyed.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadSceneAsync(string sceneName)
        {
            Engine.pendingScene = sceneName;
        }
    }
}
