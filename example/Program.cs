// The example plays the engine's part: it registers the main scene under build index 0, loads it and runs frames at
// the stand-in's fixed step. Each line of standard input holds keys for a time: "JA 1.5" holds J and A for 1.5 s,
// "- 2" holds nothing for 2 s. When input runs out it plays on until the game-over panel shows.
// Start: dotnet run --project example [JOKES_FILE] < keys.txt
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main(string[] args)
    {
        Load(File.ReadAllLines(args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "jokes.txt")));
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null)
        {
            string[] parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length < 2)
            {
                continue;
            }
            Host.keys.Clear();
            Host.keys.UnionWith(parts[0].Where(char.IsLetter).Select(c => Enum.Parse<KeyCode>(char.ToUpper(c).ToString())));
            for (int i = (int)Math.Round(float.Parse(parts[1]) / Host.step); i > 0 && !Host.quit; i--)
            {
                Frame();
            }
        }
        Host.keys.Clear();
        while (!Host.quit && !MainScene.current.panelCanvas.activeSelf)
        {
            Frame();
        }
        Console.WriteLine(Host.quit ? "Quit." : "The game has ended.");
    }

    public static void Load(string[] jokes)
    {
        Host.scenes[0] = () => new MainScene(jokes);
        SceneManager.LoadScene(0);
        Host.Step();
    }

    public static void Frame()
    {
        Host.Step();
        MainScene.current.Report();
    }
}
