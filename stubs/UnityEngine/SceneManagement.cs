// Stand-in for UnityEngine.SceneManagement: loads wait for the end of the frame (Engine.cs).
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.RequestLoad(sceneName);

        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
