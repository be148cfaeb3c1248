/*
 * Tracks hit points, raises DieAction when they run out and drives a UI bar from the damage taken.
 */
using UnityEngine;
using UnityEngine.UI;

public class Life : MonoBehaviour
{
    [SerializeField] float life;
    [SerializeField] Image lifeBarFill;

    [SerializeField] GameObject canvasLife;
    float currentLife;

    public System.Action DieAction;

    private void Awake()
    {
        currentLife = life;
        UpdateFeedback();
    }

    public void EnableCanvasLife(bool isEnable)
    {
        canvasLife.SetActive(isEnable);
    }

    public void TakeDmg(float dmg)
    {
        currentLife -= dmg;

        if (currentLife <= 0)
        {
            DieAction?.Invoke();
            // Life is set to zero after the event, so any later hit takes it to or below zero
            // again and raises DieAction again.
            currentLife = 0;
        }

        UpdateFeedback();
    }

    void UpdateFeedback()
    {
        // The bar shows the fraction lost, not the fraction left: life 100 and currentLife 75 give
        // a fillAmount of 0.25.
        lifeBarFill.fillAmount = 1f - currentLife / life;
    }
}
