// Stand-in for UnityEngine.SceneManagement (no scene files here): loads scenes the host registered with Engine.RegisterScene.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Destroys what is not DontDestroyOnLoad and runs the scene's builder (at the end of the frame when called during one).</summary>
        public static void LoadScene(string sceneName)
        {
            Engine.RequestLoad(sceneName);
        }
    }
}
