// A small replacement for the dad-joke web API that GetJokes calls, which can't be reached from here: it listens on
// 127.0.0.1 at the port given, answers GET / with a joke picked at random from the jokes file given (one a line)
// as {"id": ..., "joke": ..., "status": 200}, and 404 for other paths.
// Start: dotnet run --project stubs/JokeServer -- PORT JOKES_FILE
using System;
using System.IO;
using System.Net;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

public static class JokeServer
{
    public static void Main(string[] args)
    {
        Start(int.Parse(args[0]), File.ReadAllLines(args[1]));
        Console.WriteLine($"Serving jokes at http://127.0.0.1:{args[0]}/");
        Thread.Sleep(Timeout.Infinite);
    }

    public static HttpListener Start(int port, string[] jokes)
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        Task.Run(() =>
        {
            while (listener.IsListening)
            {
                Answer(listener.GetContext(), jokes);
            }
        });
        return listener;
    }

    static void Answer(HttpListenerContext context, string[] jokes)
    {
        HttpListenerResponse response = context.Response;
        if (context.Request.HttpMethod == "GET" && context.Request.Url.AbsolutePath == "/")
        {
            int id = Random.Shared.Next(jokes.Length);
            response.ContentType = "application/json";
            response.OutputStream.Write(JsonSerializer.SerializeToUtf8Bytes(new { id = id.ToString(), joke = jokes[id], status = 200 }));
        }
        else
        {
            response.StatusCode = 404;
        }
        response.Close();
    }
}
