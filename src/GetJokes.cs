/*
 * Fetches one joke as JSON from a web service and stores it in the joke field. GetToTalk starts
 * the request coroutine, which asks for JSON through the Accept header and waits for the response.
 * It then logs connection, processing and HTTP errors separately, and on success parses the body
 * with JsonUtility into a Joke. After a failed request the field keeps its previous value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class GetJokes : MonoBehaviour
{

    public Joke joke;
    public string url = "https://icanhazdadjoke.com/";
    public void GetToTalk(DadTalk dad)
    {
        StartCoroutine(GetRequest(url, dad));
    }

    
    /// <summary>
    /// The using block disposes the request once the result has been handled.
    /// </summary>
    IEnumerator GetRequest(string uri, DadTalk dad)
    {
        using (UnityWebRequest webRequest = UnityWebRequest.Get(uri))
        {
            webRequest.SetRequestHeader("Accept", "application/json");
            // Request and wait for the desired page.
            yield return webRequest.SendWebRequest();

            // The log prefix is the last segment of the URI after splitting on '/'.
            string[] pages = uri.Split('/');
            int page = pages.Length - 1;

            switch (webRequest.result)
            {
                case UnityWebRequest.Result.ConnectionError:
                case UnityWebRequest.Result.DataProcessingError:
                    Debug.LogError(pages[page] + ": Error: " + webRequest.error);
                    break;
                case UnityWebRequest.Result.ProtocolError:
                    Debug.LogError(pages[page] + ": HTTP Error: " + webRequest.error);
                    break;
                case UnityWebRequest.Result.Success:
                    Debug.Log(pages[page] + ":\nReceived: " + webRequest.downloadHandler.text);

                    // JsonUtility fills fields by matching names, so Joke's id, joke and status
                    // must match the JSON keys; keys that are absent leave their fields at default
                    // values.
                    joke = JsonUtility.FromJson<Joke>(webRequest.downloadHandler.text);

                    break;
            }
        }

    }
}

/// <summary>
/// Marked serializable for JsonUtility, which maps its public fields to JSON keys.
/// </summary>
[System.Serializable]
public class Joke
{
    public string id;
    public string joke;
    public int status;
}
