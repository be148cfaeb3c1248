using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DadTalk : MonoBehaviour
{   
    public List<ScriptableJoke> JokeList = new List<ScriptableJoke>();
    int index;

    public Animator animator;
    public AudioSource audioSource;

    public ProjectileManager projectileManager; // Make sure projectileManager is properly assigned

    private void Start()
    {
        StartCoroutine(PlayJokes());
    }

    /// <summary>
    /// Each joke is removed once played, so none repeats and the loop ends when the list is empty.
    /// </summary>
    IEnumerator PlayJokes()
    {
        yield return new WaitForSeconds(2f);

        while (JokeList.Count > 0)
        {
            int index = Random.Range(0, JokeList.Count); // Select a random index
            string[] words = JokeList[index].jokeText.Split(' ');
            audioSource.clip = JokeList[index].jokeAudioClip;
            audioSource.Play();

            JokeList.RemoveAt(index); // Remove the joke at the random index

            // Projectile manager Counter
            projectileManager.AddNewJoke();

            yield return StartCoroutine(Talk(words)); // Wait for the talking to finish

            // Delay before playing the next joke
            yield return new WaitForSeconds(3f);
        }
    }

    IEnumerator Talk(string[] _words)
    {
        // GetSpectrumData needs a power-of-two length from 64 to 8192, and 256 fits.
        float[] spectrum = new float[256];

        int wordIndex = 0;

        while (audioSource.isPlaying)
        {
            float averageVolume = 0;
            AudioListener.GetSpectrumData(spectrum, 0, FFTWindow.Rectangular);

            // Exclude the first and last data points
            for (int i = 1; i < spectrum.Length - 1; i++)
            {
                averageVolume += Mathf.Abs(spectrum[i]);
            }

            averageVolume /= (spectrum.Length);

            // A word is shot only while the output level is above the threshold. The 0.35 s wait
            // spaces the volleys.
            if(averageVolume > 0.0005f && wordIndex < _words.Length)
            {
                animator.SetTrigger("talk");

                projectileManager.ShootWord(_words[wordIndex]);

                wordIndex++;
                yield return new WaitForSeconds(0.35f);
            }
            else
            {
                yield return null;
            }

        }
    }
}
