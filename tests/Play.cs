using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is one for the whole process, as in Unity, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    // Loads a scene built by the test, as the host does with a registered build index.
    public static void Load(System.Action build)
    {
        Host.keys.Clear();
        Host.scenes[1] = build;
        SceneManager.LoadScene(1);
        Host.Step();
    }

    // Loads the example's main scene with these jokes.
    public static MainScene Game(params string[] jokes)
    {
        Host.keys.Clear();
        Program.Load(jokes);
        return MainScene.current;
    }

    public static void Run(float seconds)
    {
        for (int i = (int)System.MathF.Round(seconds / Host.step); i > 0; i--)
        {
            Host.Step();
        }
    }

    // Holds the keys for one frame, then releases them for one.
    public static void Press(params KeyCode[] keys)
    {
        Host.keys.UnionWith(keys);
        Host.Step();
        Host.keys.Clear();
        Host.Step();
    }

    public static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.Equal(expected.x, actual.x, 3);
        Assert.Equal(expected.y, actual.y, 3);
        Assert.Equal(expected.z, actual.z, 3);
    }
}
