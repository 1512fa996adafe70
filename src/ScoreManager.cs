/*
 * Counts a point each time a collider tagged Building leaves this trigger and passes the new total
 * to the parent GameController; the static score restarts at zero on Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{
    private GameController gameController;
    public static int score { get; private set; }

        void Awake()
    {
        score = 0;
        gameController = GetComponentInParent<GameController>();
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Building"))
        {
            score++;
            NotifyScoring();
        }
    }


    private void NotifyScoring()
    {
        gameController.Scoring(score);
    }
}
