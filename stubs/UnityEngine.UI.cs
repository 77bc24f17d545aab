// Part of the Unity stand-in in UnityEngine.cs.
namespace UnityEngine.UI
{
    public class Slider : Component { public float value; }

    public class Text : Component { public string text; }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Every object goes, and the host's builder for the scene makes it anew.
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.objects.Clear();
            Engine.scenes[sceneBuildIndex]();
        }
    }
}
