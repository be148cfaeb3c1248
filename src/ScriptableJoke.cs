/*
 * Asset pairing a joke's text with its recorded audio; DadTalk splits the text on spaces and fires
 * the words while the clip plays.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Joke_", menuName = "ScriptableObjects/Joke", order = 3)]
public class ScriptableJoke : ScriptableObject
{
    [TextArea] public string jokeText;
    public AudioClip jokeAudioClip;
}
