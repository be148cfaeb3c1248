/*
 * Loads the scene with the given build index, replacing the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NextScene : MonoBehaviour
{
    public void Next(int scene)
    {
        SceneManager.LoadScene(scene);
    }
}
