using UnityEngine;

public class GameController : MonoBehaviour {

	public static bool IsGameOver;
	// The seconds of each level; level scenes start at index 4.
	public static int[] TimerPerlevel = {120, 150, 180, 210, 240};

	// Use this for initialization
	void Start () {
		// Statics keep their values across scene loads, so a new level starts with the game on.
		IsGameOver = false;
	}

	// 1 level completed, 2 time up, 3 game over. Only the first message ends the game.
	void GameOverMessage (int code) {
		if(IsGameOver)
		{
			return;
		}
		IsGameOver = true;
		string[] outcomes = {"Level completed", "Time up", "Game over"};
		GameObject.Find("GameOverText").GetComponent<UnityEngine.UI.Text>().text = outcomes[code - 1];
	}
}
