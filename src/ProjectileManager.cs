/*
 * Runs the thrown-letter attack. ShootWord splits a word into single letters and fires each from a
 * fixed pool of Projectile objects toward one random target, each later letter taking longer to
 * arrive. Every frame, Update advances each active projectile; when one finishes, Update reports
 * its landing point to letraImpactMain and drops it from the active list. AddNewJoke counts jokes
 * and steps through papaStatsArr, raising ChangeDificultyAction at each step and ending in victory
 * after the last stage. A normal finish waits until the projectiles in flight have landed, then
 * raises GameFinishAction and pauses.
 */
using System.Collections.Generic;
using UnityEngine;
using static UnityEngine.UI.Image;

public class ProjectileManager : MonoBehaviour
{

    [Header("Settings")]
    [SerializeField] Transform[] targetsArr;
    [SerializeField] Projectile[] projectil_arr;
    [SerializeField] Transform projectileSpawnPoint;

    [SerializeField] ScriptablePapaStats[] papaStatsArr;

    [SerializeField] LetraImpactMain letraImpactMain;


    [Header("Testing")]
    [SerializeField] string word;
    [SerializeField] float fireCooldown;

    [SerializeField] bool isTesting;
    [SerializeField] bool testStatsArr;

    /// <summary>
    /// Projectiles in flight, advanced by Update; Shoot checks Contains, so each appears at most
    /// once.
    /// </summary>
    List<Projectile> activeProjectilsList = new List<Projectile>();
    /// <summary>
    /// Scratch list for projectiles that landed this frame, emptied at the end of the same Update.
    /// </summary>
    List<Projectile> disableProjectilsList = new List<Projectile>();

    public ScriptablePapaStats activeStat;
  
    /// <summary>
    /// Next pool slot to fire, kept inside projectil_arr by the wrap in Shoot.
    /// </summary>
    int projectileIndex;
    float timer;

    int statIndex;

    /// <summary>
    /// Jokes counted in the current stage; NextStat resets it to 0.
    /// </summary>
    int jokeCount;

    /// <summary>
    /// Set by GameOver: blocks new shots and lets Update announce the end once no projectile is
    /// left in flight.
    /// </summary>
    bool isFinish;
    /// <summary>
    /// Set after the result is announced or by InstaGameOver; it freezes Update and blocks
    /// ShootWord.
    /// </summary>
    bool pause;

    bool isVictory;

    /// <summary>
    /// Static, so listeners subscribe without a reference; the bool is true for victory.
    /// </summary>
    public static System.Action<bool> GameFinishAction;
    public System.Action ChangeDificultyAction;

    private void Awake()
    {
        // Testing without testStatsArr keeps the activeStat set in the Inspector; every other mode
        // starts at the first stage, so papaStatsArr needs at least one entry.
        if(testStatsArr || !isTesting)
        {
            activeStat = papaStatsArr[0];

        }
    }

    void Update()
    {
        if (pause)
        {
            // Salir de la función de actualización si la pausa está activada
            return;

        }
        else
        {
            if (activeProjectilsList.Count > 0)
            {
                foreach (Projectile p in activeProjectilsList)
                {
                    if (!p.MoveScaleAndRotate())
                    {

                        // Finished projectiles are only collected here, because removing them
                        // inside this foreach would change the list during enumeration and throw.
                        disableProjectilsList.Add(p);

                        letraImpactMain.SetImpact(p.endPoint, p.endScale);

                    }
                }
            }


            if (disableProjectilsList.Count > 0)
            {
                foreach (Projectile p in disableProjectilsList)
                {
                    activeProjectilsList.Remove(p);
                }
                disableProjectilsList.Clear();
            }

            // Test mode fires the Inspector word every fireCooldown seconds until the game
            // finishes; with testStatsArr, each shot also counts as a joke, so stages advance with
            // no jokes being told.
            if (isTesting && !isFinish && ShootTimer())
            {
                if (testStatsArr)
                {
                    AddNewJoke();
                }

                ShootWord(word);
            }

            // A finished game waits here until every projectile has landed; setting pause stops
            // this from firing again on later frames.
            if (isFinish && activeProjectilsList.Count == 0)
            {
                GameFinishAction?.Invoke(isVictory);
                pause = true;
            }

        }
    }

    public void InstaGameOver()
    {
        // Unlike GameOver, this announces defeat at once, and projectiles still in flight freeze
        // under pause.
        isVictory = false;
        pause = true;
        GameFinishAction?.Invoke(isVictory);
    }

    public void GameOver(bool _isVictory)
    {
        // This only marks the end. ShootWord refuses new shots from now on, and Update announces
        // the result once the active list is empty.
        isFinish = true;
        isVictory = _isVictory;
    }

    bool ShootTimer()
    {
        // Counts up to fireCooldown, returns true on the frame after reaching it, then restarts
        // from zero; the true frame adds no time.
        if (timer < fireCooldown)
        {
            timer += Time.deltaTime;
            return false;
        }
        else
        {
            timer = 0;
            return true;
        }
    }

    public void ShootWord(string _word)
    {
        if (pause || isFinish)
        {
            return;

        }
        else
        {
            // Every letter of one word shares this randomly chosen target, raised by the stage's
            // targetYOffset.
            Vector3 targetPos = targetsArr[Random.Range(0, targetsArr.Length)].position;
            targetPos.y += activeStat.targetYOffset;

            string[] letrasArray = ObtenerLetrasDePalabra(_word);

            if (letrasArray.Length > 0)
            {
                for (int i = 0; i < letrasArray.Length; i++)
                {
                    float timetoReach = activeStat.timeToReachTarget;
                    // Letter i takes timeToReachTarget * (1 + trailDistanceInPercent * i): with 2
                    // s and 0.25, letters 0, 1 and 2 take 2, 2.5 and 3 s, so the word trails out.
                    timetoReach += activeStat.timeToReachTarget * activeStat.trailDistanceInPercent * i;
                    Shoot(targetPos, timetoReach, letrasArray[i]);
                }
            }

            
        }
    }

    public void AddNewJoke()
    {
        jokeCount++;

        if(jokeCount >= activeStat.jokesToNext)
        {
            print("llegue");

            statIndex++;
            
            // With two stages, reaching the threshold in stage 1 makes statIndex 2, which is past
            // the end and wins the game.
            if(statIndex >= papaStatsArr.Length)
            {
                print("termine");
                GameOver(true);
                return;
            }
            else
            {
                print("siguiente");
                NextStat();
            }
        }
        
    }

    void NextStat()
    {
        // Counting restarts for the new stage, and listeners are told only after activeStat holds
        // the new values.
        jokeCount = 0;
        activeStat = papaStatsArr[statIndex];

        ChangeDificultyAction?.Invoke();
    }

    string[] ObtenerLetrasDePalabra(string palabra)
    {
        // Each char becomes its own one-character string; an empty word gives an empty array and
        // fires nothing.
        char[] letrasChar = palabra.ToCharArray();
        string[] letrasString = new string[letrasChar.Length];

        for (int i = 0; i < letrasChar.Length; i++)
        {
            letrasString[i] = letrasChar[i].ToString();
        }

        return letrasString;
    }

    void Shoot(Vector3 _targetPos, float _timeToReach, string _letra)
    {
        // A letter with no mesh is skipped without advancing projectileIndex, so the next letter
        // uses the same pool slot.
        if (!projectil_arr[projectileIndex].IsValidLetter(_letra))
        {
            return;
        }

        projectil_arr[projectileIndex].SetProjectile(projectileSpawnPoint.position, _targetPos, projectileSpawnPoint.rotation,
                                                     activeStat.eulerEndRotation, _timeToReach, activeStat.yCurve, 
                                                     activeStat.startScale, activeStat.endScale, _letra);

        // A wrapped index may reuse a projectile still in flight: it is reset, but listed once.
        if (!activeProjectilsList.Contains(projectil_arr[projectileIndex]))
        {
            activeProjectilsList.Add(projectil_arr[projectileIndex]);
        }
        projectileIndex++;

        //Contador reinica
        if (projectileIndex >= projectil_arr.Length)
        {
            // Wrapping makes the pool round-robin: with 10 projectiles, the eleventh valid letter
            // goes back to slot 0.
            projectileIndex = 0;
        }
    }
}
