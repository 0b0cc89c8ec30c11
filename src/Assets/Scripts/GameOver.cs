/*
 * Hides the game-over UI at startup. EndGame fades in a black panel, the final score and a prompt,
 * then waits for any key and reloads scene 0.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameOver : MonoBehaviour
{
	[SerializeField] private Image blackPanel;
	[SerializeField] private Text gameOverText;
	[SerializeField] private Text scoreText;
	[SerializeField] private Text pressAnyKey;

	[SerializeField] private Score score;
	
	private void Awake()
	{
		// Zero-duration fades hide all four elements at once.
		blackPanel.CrossFadeAlpha(0.0f, 0.0f, true);
		gameOverText.CrossFadeAlpha(0.0f, 0.0f, true);
		scoreText.CrossFadeAlpha(0.0f, 0.0f, true);
		pressAnyKey.CrossFadeAlpha(0.0f, 0.0f, true);
	}

	public void EndGame()
	{
		StartCoroutine(GameOverAnim());
	}
	
	private IEnumerator GameOverAnim()
	{
		blackPanel.CrossFadeAlpha(1f, 1.5f, true);
		yield return new WaitForSeconds(1.5f);
		scoreText.text = "Score: " + score.ScoreValue.ToString();
		gameOverText.CrossFadeAlpha(1f, 1.0f, true);
		scoreText.CrossFadeAlpha(1f, 1.0f, true);
		yield return new WaitForSeconds(1f);
		pressAnyKey.CrossFadeAlpha(1f, 1.0f, true);
		// Polls once per frame, and input is only checked after the prompt has started fading in.
		while (!Input.anyKey)
		{
			yield return null;
		}
		SceneManager.LoadScene(0);
	}
}
