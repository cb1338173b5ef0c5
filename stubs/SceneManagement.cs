// A plain stand-in for the Unity engine: scenes, UI text and the AI namespace that the scripts use.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Host.scenes[Host.scene] };
        public static void LoadScene(int sceneBuildIndex) => Host.next = sceneBuildIndex;
        public static void LoadScene(string sceneName) => LoadScene(Host.scenes.IndexOf(sceneName));
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.AI
{
}
