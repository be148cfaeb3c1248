// A plain stand-in for the Unity engine, not the engine: time, input, logging, scenes, quitting, the scripts' attributes,
// and what the renderer and animator would show, kept to be read.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        A,
        H,
        J
    }

    public static class Time
    {
        public static float time => Host.frame * Host.step;
        /// <summary>
        /// deltaTime is always the fixed step here, while Unity's varies from frame to frame.
        /// </summary>
        public static float deltaTime => Host.step;
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Host.keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Host.keysDown.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
        public static void LogError(object message) => System.Console.Error.WriteLine(message);
    }

    public static class Application
    {
        public static void Quit() => Host.quit = true;
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    public class Mesh : Object
    {
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Animator : Component
    {
        public readonly List<string> triggers = new List<string>();
        /// <summary>
        /// Only records the trigger's name; no animation state changes, unlike Unity's Animator.
        /// </summary>
        public void SetTrigger(string name) => triggers.Add(name);
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class SerializeField : System.Attribute
    {
    }

    public class HideInInspector : System.Attribute
    {
    }

    public class TextAreaAttribute : System.Attribute
    {
    }

    public class HeaderAttribute : System.Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class RangeAttribute : System.Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class CreateAssetMenuAttribute : System.Attribute
    {
        public string fileName, menuName;
        public int order;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { buildIndex = Host.activeScene };

        // The active scene is unloaded at the end of the frame, then this one is loaded.
        public static void LoadScene(int sceneBuildIndex)
        {
            if (Host.scenes.ContainsKey(sceneBuildIndex))
            {
                Host.pendingScene = sceneBuildIndex;
            }
            else
            {
                Debug.LogError($"Scene with build index {sceneBuildIndex} can't be loaded: it is not in the build settings.");
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color;
        /// <summary>
        /// A plain field that keeps any value set, whereas Unity's fillAmount clamps to 0 to 1.
        /// </summary>
        public float fillAmount;
    }

    public class Text : Component
    {
        public string text;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
        public UnityEngine.Color color;
    }
}
