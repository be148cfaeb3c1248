/*
 * Shows the end-of-game screen when ProjectileManager.GameFinishAction fires, then waits for a
 * held key combination to restart or quit. Awake hides the canvas and subscribes GameOver, and
 * OnDestroy unsubscribes it, so the static event keeps no handler on a destroyed panel. GameOver
 * picks the clip and message from the victory flag, plays the sound and starts a coroutine. The
 * coroutine fades three UI colours in parallel, then polls input every frame.
 */
using System.Collections;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameOverPanel : MonoBehaviour
{
    [Header("Settings")]
    [SerializeField] GameObject gameOverCanvas;
    [SerializeField] Image imgGameOverPanel;
    [SerializeField] TextMeshProUGUI textVictoryDefeat;
    [SerializeField] TextMeshProUGUI textInstruction;
    [SerializeField] AudioSource aSourceGameOver;

    [Header("Colors")]
    [SerializeField] Color startFillColor;
    [SerializeField] Color endFillColor;
    [SerializeField] Color startVictoryTextColor;
    [SerializeField] Color endVictoryTextColor;
    [SerializeField] Color startInstructionTextColor;
    [SerializeField] Color endInstructionTextColor;
    [Header("Anim Times")]
    [SerializeField] float fillTime;
    [SerializeField] float changeTextVictoryTime;
    [SerializeField] float changeTextRestartTime;

    [Header("Inputs Times")]
    [SerializeField] float jaTimeToRestart;
    [SerializeField] float haTimeToExit;

    [Header("Clips")]
    [SerializeField] AudioClip clipVictory;
    [SerializeField] AudioClip clipDefeat;

    private void Awake()
    {
        // The panel stays hidden until GameOver runs.
        gameOverCanvas.SetActive(false);
        ProjectileManager.GameFinishAction += GameOver;
    }

    void GameOver(bool isVictory)
    {
        print("gameOver");
        if (isVictory)
        {
            if (clipVictory)
            {
                // A missing clip only logs a message; Play below still runs with whatever clip the
                // source already had.
                aSourceGameOver.clip = clipVictory;
            }
            else
            {
                print("clipVictory is missed");
            }
            textVictoryDefeat.text = "You didn't understand the joke";
        }
        else
        {
            if (clipDefeat)
            {
                aSourceGameOver.clip = clipDefeat;
            }
            else
            {
                print("clipDefeat is missed");
            }
            textVictoryDefeat.text = "You Laughed";
        }
        aSourceGameOver.Play();
        StartCoroutine(GameOverPanelCoroutine());
    }



    void OnDestroy()
    {
        ProjectileManager.GameFinishAction -= GameOver;
    }

    IEnumerator GameOverPanelCoroutine()
    {
        gameOverCanvas.SetActive(true);

        //Triggers Anim
        float tFill = 0;
        float tTextVictory = 0;
        float tTextRestart = 0;

        // All three fades share one start time, and each progress value is elapsed time over its
        // own duration. With fillTime 2, one second in gives tFill 0.5 and a panel colour halfway
        // between start and end.
        float startTime = Time.time;
        bool isOnAnim = true;



        while (isOnAnim)
        {
            // Each branch that still updates sets this back to true, so the loop ends on the first
            // frame after all three values reach 1. Color.Lerp clamps t, so the last step lands
            // exactly on the end colour.
            isOnAnim = false;

            if (tFill < 1)
            {
                tFill = (Time.time - startTime) / fillTime;
                imgGameOverPanel.color = Color.Lerp(startFillColor, endFillColor, tFill);

                isOnAnim = true;
            }

            if (tTextVictory < 1)
            {
                tTextVictory = (Time.time - startTime) / changeTextVictoryTime;
                textVictoryDefeat.color = Color.Lerp(startVictoryTextColor, endVictoryTextColor, tTextVictory);

                isOnAnim = true;
            }

            if (tTextRestart < 1)
            {
                tTextRestart = (Time.time - startTime) / changeTextRestartTime;
                textInstruction.color = Color.Lerp(startInstructionTextColor, endInstructionTextColor, tTextRestart);

                isOnAnim = true;
            }

            yield return null;
        }

        //When returns false continue
        bool waitingInput = true;
        float jaTimer = 0;
        float haTimer = 0;

        while (waitingInput)
        {
            // Releasing either key resets the timer, so only a continuous hold counts.
            if (Input.GetKey(KeyCode.J) && Input.GetKey(KeyCode.A))
            {
                jaTimer += Time.deltaTime;
            }
            else
            {
                jaTimer = 0;
            }

            if (Input.GetKey(KeyCode.H) && Input.GetKey(KeyCode.A))
            {
                haTimer += Time.deltaTime;
            }
            else
            {
                haTimer = 0;
            }

            // Waiting stops once either timer reaches its threshold; with jaTimeToRestart 2, about
            // two seconds of frames with J and A held ends the loop.
            waitingInput = (jaTimer < jaTimeToRestart) && (haTimer < haTimeToExit);

            yield return null;
        }

        // Reloads the active scene by its build index.
        if (jaTimer > jaTimeToRestart)
        {
            //Restart
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }

        if (haTimer > haTimeToExit)
        {
            //Close
            Application.Quit();
        }
    }
}
