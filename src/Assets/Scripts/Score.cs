/*
 * Counts a score while running: a coroutine adds 10 points each second, IncreaseScore adds more on
 * request, and every accepted change is pushed to the UI score text. Stopping clears the running
 * flag, so further increases are ignored and the loop ends at its next check.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Score : MonoBehaviour
{
    [SerializeField]
    private UIManager uiManager;

    public int ScoreValue
    {
        get
        {
            return score;
        }
    }

    private int score = 0;
    private bool running;

    public void StartScoreCount()
    {
        running = true;
        StartCoroutine(ScoreTimerCount());
    }

    public void StopScoreCount()
    {
        running = false;
        Debug.Log("Stop score");
    }

    private IEnumerator ScoreTimerCount()
    {
        while (running)
        {
            IncreaseScore(10);
            Debug.LogWarning("Score coroutine running!");
            yield return new WaitForSeconds(1f);
        }
    }

    public void IncreaseScore(int amount)
    {
        if (running)
        {
            score += amount;
            uiManager.ChangeScoreText(score);
        }
    }
}
