// The engine's part for the main scene: it builds the scene as Unity would load it, with the scripts of src/ and
// their serialized fields set before Awake. Voice recordings and other art are missing: each joke's clip is a
// placeholder with a short tone for each word, other clips are silent and the letters' meshes are blank.
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The constructor builds the whole scene when Program.Load's entry in Host.scenes runs during a
/// scene load. The public fields keep handles to the objects so that Report can read their state
/// after each frame.
/// </summary>
public class MainScene
{
    /// <summary>
    /// Each scene load runs the constructor again, which resets current to the newest scene;
    /// Program reads it every frame.
    /// </summary>
    public static MainScene current;

    public DadTalk dad;
    public ProjectileManager manager;
    public Projectile[] projectiles;
    public readonly List<TargetFeedback> markers = new List<TargetFeedback>();
    public Transform[] impacts;
    public Player player;
    public Rigidbody body;
    public ParticleSystem particlePeo, particleHit;
    public Image lifeBar;
    public GameObject lifeCanvas, panelCanvas;
    public TextMeshProUGUI panelText;
    public Animator dadAnimator, cameraAnimator;

    /// <summary>
    /// Holds one entry per projectile: whether it was active at the last Launched call. The entries
    /// start false, so the first call reports every letter that is already active.
    /// </summary>
    bool[] flying;
    /// <summary>
    /// Report stores the last values it saw in these fields, so it prints only changes.
    /// </summary>
    float lifeBarFill;
    bool panelShown;
    AudioClip telling;

    public MainScene(string[] jokes)
    {
        current = this;
        Collider ground = Make<Collider>("Ground", new Vector3(0, -0.5f, 0));
        ground.gameObject.tag = "Ground";
        ground.transform.localScale = new Vector3(20, 1, 20);

        // The player, its life bar and its camera.
        player = Make<Player>("Player");
        player.gameObject.tag = "Player";
        player.transform.localScale = new Vector3(1, 2, 1);
        player.gameObject.AddComponent<Collider>();
        body = player.gameObject.AddComponent<Rigidbody>();
        Movement movement = player.gameObject.AddComponent<Movement>();
        // Host.Set writes private serialized fields by name. This works before Awake because
        // Host.Load sends Awake only after the constructor returns. rb is the same Rigidbody kept
        // in body.
        Host.Set(movement, "rb", body, "YForce", 5f, "zForce", 3f, "xForce", 2f);
        lifeCanvas = new GameObject("LifeCanvas");
        lifeCanvas.SetActive(false);
        lifeBar = Make<Image>("LifeBar");
        Life life = player.gameObject.AddComponent<Life>();
        Host.Set(life, "life", 100f, "lifeBarFill", lifeBar, "canvasLife", lifeCanvas);
        // The player is made at the origin, so a camera at (0, 3, -8) already sits at its follow
        // offset and doesn't jump on the first frame.
        CameraFollow follow = Make<CameraFollow>("Camera", new Vector3(0, 3, -8));
        follow.target = player.transform;
        follow.offset = new Vector3(0, 3, -8);
        cameraAnimator = follow.gameObject.AddComponent<Animator>();
        follow.gameObject.AddComponent<HideCursor>();

        // The dad, his eye and the letters he throws.
        dad = Make<DadTalk>("Dad", new Vector3(0, 0, 10));
        // The dad's Animator is stored both on the dad and in dadAnimator.
        dadAnimator = dad.animator = dad.gameObject.AddComponent<Animator>();
        dad.audioSource = dad.gameObject.AddComponent<AudioSource>();
        // Lines that are empty or only whitespace are dropped; each other line becomes one joke,
        // in file order.
        dad.JokeList.AddRange(jokes.Where(j => j.Trim() != "").Select(Joke));
        Make<EyeFollow>("Eye", new Vector3(0, 3, 10)).player = player.transform;

        ScriptableLetra letters = ScriptableObject.CreateInstance<ScriptableLetra>();
        // Enumerable.Range('A', 26) yields the codes 65 to 90, so the meshes are named "A" to "Z".
        // Report prints these names as the letters.
        Host.Set(letters, "lettersMeshArr", Enumerable.Range('A', 26).Select(c => new Mesh { name = ((char)c).ToString() }).ToArray());
        // Makes a pool of 30 inactive letters, each with its own marker; flying gets the same
        // length.
        projectiles = Enumerable.Range(0, 30).Select(_ => Projectile(letters)).ToArray();
        flying = new bool[projectiles.Length];
        impacts = Enumerable.Range(0, 8).Select(_ => Make<Transform>("Impact", default, false)).ToArray();
        LetraImpactMain impactMain = Make<LetraImpactMain>("Impacts");
        Host.Set(impactMain, "particleImpact", impacts);
        manager = Make<ProjectileManager>("ProjectileManager");
        // Three targets sit at x = -4, 0 and 4. The spawn point at (0, 2, 9) is just in front of
        // the dad at z = 10.
        Host.Set(manager, "targetsArr", new[] { -4, 0, 4 }.Select(x => Make<Transform>("Target", new Vector3(x, 0, 0))).ToArray(),
            "projectil_arr", projectiles, "projectileSpawnPoint", Make<Transform>("SpawnPoint", new Vector3(0, 2, 9)),
            "papaStatsArr", new[] { Stat(2, 20, 2, 3), Stat(2, 34, 1.5f, 4) }, "letraImpactMain", impactMain);
        dad.projectileManager = manager;

        particlePeo = Make<ParticleSystem>("ParticlePeo");
        particleHit = Make<ParticleSystem>("ParticleHit");
        Host.Set(player, "movement", movement, "life", life, "projectileManager", manager,
            "aSourcePlayerSFX", player.gameObject.AddComponent<AudioSource>(), "clipHahaha", Blank("Hahaha"), "clipMove", Blank("Move"),
            "particlePeo", particlePeo, "particleHit", particleHit, "camAnimator", cameraAnimator, "inmunidadTime", 1f);

        // The game-over panel.
        panelCanvas = new GameObject("GameOverCanvas");
        panelText = Make<TextMeshProUGUI>("TextVictoryDefeat");
        TextMeshProUGUI instruction = Make<TextMeshProUGUI>("TextInstruction");
        // Program's input lines hold these keys, for example "JA 1" holds J and A for one second.
        instruction.text = "Hold J+A to play again, H+A to quit";
        GameOverPanel panel = Make<GameOverPanel>("GameOverPanel");
        Color clear = new Color(0, 0, 0, 0), white = new Color(1, 1, 1);
        Host.Set(panel, "gameOverCanvas", panelCanvas, "imgGameOverPanel", Make<Image>("PanelImage"),
            "textVictoryDefeat", panelText, "textInstruction", instruction, "aSourceGameOver", panel.gameObject.AddComponent<AudioSource>(),
            "startFillColor", clear, "endFillColor", new Color(0, 0, 0, 0.8f), "startVictoryTextColor", clear, "endVictoryTextColor", white,
            "startInstructionTextColor", clear, "endInstructionTextColor", white, "fillTime", 1f, "changeTextVictoryTime", 1.5f,
            "changeTextRestartTime", 2f, "jaTimeToRestart", 1f, "haTimeToExit", 1f, "clipVictory", Blank("Victory"), "clipDefeat", Blank("Defeat"));
    }

    /// <summary>
    /// For T = Transform, it returns the transform the new object already has instead of adding a
    /// second one; any other T is added as a new component.
    /// </summary>
    static T Make<T>(string name, Vector3 position = default, bool active = true) where T : Component, new()
    {
        GameObject o = new GameObject(name);
        o.transform.position = position;
        // Host.loaded is false while the scene is built, so this sends no Awake. Host.Load later
        // awakens the objects still active, and inactive ones awaken when first activated.
        o.SetActive(active);
        return o.transform as T ?? o.AddComponent<T>();
    }

    /// <summary>
    /// Markers are added in the same order as the projectiles, so markers[i] belongs to
    /// projectiles[i]. Both Letra components share the one letters asset.
    /// </summary>
    Projectile Projectile(ScriptableLetra letters)
    {
        Projectile p = Make<Projectile>("Projectile", default, false);
        p.gameObject.tag = "Projectil";
        TargetFeedback feedback = Make<TargetFeedback>("TargetFeedback", default, false);
        Host.Set(feedback, "letra", Letra(feedback.gameObject, letters), "trans", feedback.transform);
        markers.Add(feedback);
        Host.Set(p, "trans", p.transform, "letra", Letra(p.gameObject, letters), "targetFeedback", feedback,
            "meshColl", p.gameObject.AddComponent<MeshCollider>());
        return p;
    }

    /// <summary>
    /// The MeshFilter added here is the projectile's only one, which is the one Report reads the
    /// mesh name from.
    /// </summary>
    static Letra Letra(GameObject o, ScriptableLetra letters)
    {
        Letra letra = o.AddComponent<Letra>();
        Host.Set(letra, "filter", o.AddComponent<MeshFilter>(), "letra", letters);
        return letra;
    }

    /// <summary>
    /// Every level shares the remaining values: trail 0.1, scale 0.3 to 1, a 180 degree turn about
    /// y and a target y offset of 0.5.
    /// </summary>
    static ScriptablePapaStats Stat(int jokesToNext, float damage, float timeToReachTarget, float yCurve)
    {
        ScriptablePapaStats stat = ScriptableObject.CreateInstance<ScriptablePapaStats>();
        stat.jokesToNext = jokesToNext;
        stat.projectileDmg = damage;
        stat.timeToReachTarget = timeToReachTarget;
        stat.yCurve = yCurve;
        stat.trailDistanceInPercent = 0.1f;
        stat.startScale = 0.3f;
        stat.endScale = 1;
        stat.eulerEndRotation = new Vector3(0, 180, 0);
        stat.targetYOffset = 0.5f;
        return stat;
    }

    // The missing recording: a 0.3 s tone for each word, then 0.2 s of silence.
    static ScriptableJoke Joke(string text)
    {
        // Each word gets rate / 2 = 4000 samples (0.5 s), sounding while i % 4000 < 2400 (0.3 s).
        // For example, "Why did the" gives 12000 samples, 1.5 s. Two spaces in a row make an empty
        // word, which still takes a slot.
        const int rate = 8000;
        string[] words = text.Split(' ');
        float[] samples = new float[words.Length * rate / 2];
        for (int i = 0; i < samples.Length; i++)
        {
            // Makes a 440 Hz sine at amplitude 0.5.
            samples[i] = i % (rate / 2) < rate * 3 / 10 ? 0.5f * MathF.Sin(2 * MathF.PI * 440 * i / rate) : 0;
        }
        ScriptableJoke joke = ScriptableObject.CreateInstance<ScriptableJoke>();
        joke.jokeText = text;
        // The clip is named by the joke text, which Report prints as what the dad tells.
        joke.jokeAudioClip = AudioClip.Create(text, samples.Length, 1, rate, false);
        joke.jokeAudioClip.SetData(samples, 0);
        return joke;
    }

    /// <summary>
    /// Makes one second of silence: 8000 mono samples at 8000 Hz, with no data written.
    /// </summary>
    static AudioClip Blank(string name) => AudioClip.Create(name, 8000, 1, 8000, false);

    // The letters that took flight since the last call.
    public List<Projectile> Launched()
    {
        // A letter counts as launched if it is active now and was not active at the last call. A
        // reused letter is reported again after it has been inactive. Any other caller would
        // consume launches that Report then misses.
        List<Projectile> launched = projectiles.Where((p, i) => p.gameObject.activeSelf && !flying[i]).ToList();
        flying = projectiles.Select(p => p.gameObject.activeSelf).ToArray();
        return launched;
    }

    // Prints what a player would see change in this frame.
    public void Report()
    {
        // The comparison uses Unity-style Object equality, so both being null counts as equal and
        // prints nothing.
        if (dad.audioSource.clip != telling)
        {
            telling = dad.audioSource.clip;
            Console.WriteLine($"The dad tells: {telling.name}");
        }
        foreach (Projectile p in Launched())
        {
            Console.WriteLine($"  letter {p.GetComponent<MeshFilter>().mesh.name} flies toward {p.endPoint}");
        }
        // The float is compared exactly, so any change in fill prints, whether up or down.
        if (lifeBar.fillAmount != lifeBarFill)
        {
            lifeBarFill = lifeBar.fillAmount;
            Console.WriteLine($"Hit! Life bar fill: {lifeBarFill:F2}");
        }
        // Prints only on the frame the canvas turns active; since panelShown follows every call,
        // showing it again later prints again.
        if (panelCanvas.activeSelf && !panelShown)
        {
            Console.WriteLine($"Game over: {panelText.text}");
        }
        panelShown = panelCanvas.activeSelf;
    }
}
