/*
 * Checks the GetJokes component against a local HTTP server on a free loopback port. A fetch is
 * started with GetToTalk, and frames are stepped until one of three things happens: the joke
 * reference changes, an error is written, or 500 frames pass. A good response fills the joke text,
 * status and id. A missing path or a port with no listener keeps the old joke and writes an error
 * to the console's error stream.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

public class GetJokesTests
{
    /// <summary>
    /// Binding port 0 lets the system choose an unused port, and the number is kept after the probe
    /// stops.
    /// </summary>
    static int FreePort()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    // Starts GetToTalk against the address and runs frames until the request is answered.
    static GetJokes Fetch(string url, Joke before, StringWriter errors)
    {
        GetJokes jokes = null;
        Play.Load(() => jokes = new GameObject().AddComponent<GetJokes>());
        jokes.joke = before;
        jokes.url = url;
        jokes.GetToTalk(null);
        // 500 frames with a 10 ms sleep each allow the request about five seconds before Fetch
        // returns whatever it has.
        for (int i = 0; i < 500 && jokes.joke == before && errors.ToString() == ""; i++)
        {
            Thread.Sleep(10);
            Host.Step();
        }
        return jokes;
    }

    [Fact]
    public void GetToTalkFillsTheJokeFromTheServer()
    {
        int port = FreePort();
        using HttpListener server = JokeServer.Start(port, new[] { "first joke", "second joke" });
        Joke joke = Fetch($"http://127.0.0.1:{port}/", null, new StringWriter()).joke;
        Assert.Contains(joke.joke, new[] { "first joke", "second joke" });
        Assert.Equal(200, joke.status);
        Assert.NotEmpty(joke.id);
    }

    [Fact]
    public void HttpAndConnectionErrorsAreLoggedAndKeepTheJoke()
    {
        int port = FreePort();
        using HttpListener server = JokeServer.Start(port, new[] { "a joke" });
        TextWriter console = System.Console.Error;
        // Each pair is an address and text the error output must contain; the second address uses
        // a fresh port with no server on it.
        foreach ((string url, string error) in new[] { ($"http://127.0.0.1:{port}/nothing", "nothing: HTTP Error: HTTP/1.1 404"), ($"http://127.0.0.1:{FreePort()}/", ": Error: ") })
        {
            StringWriter errors = new StringWriter();
            System.Console.SetError(errors);
            Joke before = new Joke { joke = "old" };
            Assert.Same(before, Fetch(url, before, errors).joke);
            Assert.Contains(error, errors.ToString());
        }
        System.Console.SetError(console);
    }
}
