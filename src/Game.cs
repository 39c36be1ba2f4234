using UnityEngine;

/// <summary>
/// State of the current run, read by every gameplay script. The best score is kept in PlayerPrefs
/// under "BestScore".
/// </summary>
public static class Game {

	public enum GameState {
		Start,
		Playing,
		GameOver
	}

	public static GameState gameState;
	public static int bestScore = PlayerPrefs.GetInt("BestScore", 0);

	internal static void SaveGameSettings(){
		PlayerPrefs.SetInt("BestScore", bestScore);
	}
}
