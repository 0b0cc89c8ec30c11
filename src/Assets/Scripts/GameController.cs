/*
 * Starts or stops the object spawner and the score count together; EndGame, called by AtomStats,
 * also runs the GameOver screen.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
	[SerializeField] private ObjectsManager objectsManager;
	[SerializeField] private Score score;
	[SerializeField] private GameOver gameOver;

	public void StartGame()
	{
		objectsManager.StartObjectsManager();
		score.StartScoreCount();
	}
	
	public void EndGame()
	{
		score.StopScoreCount();
		objectsManager.StopObjectsManager();
		gameOver.EndGame();
	}
}
