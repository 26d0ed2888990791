// Stand-in for the Unity engine: the UI parts that the scripts set, and scene loading.
using System;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite overrideSprite;
    }

    public class Button : Component
    {
        public Image image => GetComponent<Image>();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene is loaded at the end of the frame, from those that the host registered.
        public static void LoadScene(string sceneName)
        {
            if (!Player.Scenes.ContainsKey(sceneName)) throw new ArgumentException("Scene '" + sceneName + "' is not in the build settings");
            Player.next = sceneName;
        }
    }
}
