/*
 * Holds shared tuning values for a run and activates the saved character, giving its matching coin
 * prefab to the coin pool. It also moves Game through the Start, Playing and GameOver states.
 * GameIsOver stops the audio, plays the death effects, saves the best score and shows the
 * game-over popup a second later. Meanwhile Update eases the player down through the death lerp.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
    public static GameManager instance;

    public int powerDuration = 7;
	public float jumpHeight = 40.0f;
	public float gravity = 120.0f;
    public float jetPackHeight = 30.0f;

    public float playerStartSpeed = 50.0f;
    public float speedBoostDueToJetPack = 2.0f;
    public float playerLeftRightSpeed = 30.0f;

    public float gapBetweenCoins = 6.0f;

    public Vector4 platformCurveAmount;

    public float[] lanePositions;

    public int numberOfUpperCoins;

    public int currentCharacterNumber;
    public GameObject[] characters;

    public GameObject player;

    public GameObject[] coinObjects;

    public float damping;
    public bool  startDeathLerp;

	#region Monobehaviors
	void Awake() {
		// The instance is set in Awake so that other scripts reading it later, such as the
		// camera's delayed SetTarget, find it.
		instance = this;
	}
	
	void Start () {
        // The saved index also selects the coin prefab, so characters and coinObjects must line up
        // by index.
        currentCharacterNumber = PlayerPrefs.GetInt("CurrentCharacter", 0);

        characters[currentCharacterNumber].SetActive(true);

        player = characters[currentCharacterNumber];

        GameObject.Find("Coin Pooling").GetComponent<ObjectPooling>().objectToPool = coinObjects[currentCharacterNumber];

        Game.gameState = Game.GameState.Start;
	}

    public void Update() {
        if (startDeathLerp) {
            // The target 0.4 minus y is recomputed every frame. At y = 2 it is -1.6, so the player
            // moves down by damping times deltaTime of that gap.
            float offset = (0.4f - player.transform.position.y);
            player.transform.position = new Vector3(player.transform.position.x,
                                                    Mathf.Lerp(player.transform.position.y, offset, Time.deltaTime * damping),
                                                    player.transform.position.z);
        }
    }

    /// <summary>
    /// Starts the game.
    /// </summary>
    internal void StartGame() {
		if (Game.gameState == Game.GameState.Playing) {
			return;
		}

		// Change states
		Game.gameState = Game.GameState.Playing;

        GamePlayGUI.instance.OnGameStart();
	}
    /// <summary>
    /// Indicate that game is finished
    /// </summary>
	internal void GameIsOver() {
        // This guard stops a second call from replaying the death sounds and saving again.
        if (Game.gameState == Game.GameState.GameOver)
            return;

        GameObject.Find("Main Camera").GetComponent<AudioSource>().mute = true;
        player.GetComponent<AudioSource>().Play();

        GameObject.Find("Game Over Sound").GetComponent<AudioSource>().Play();
        Handheld.Vibrate();
        GameObject.Find("Model").GetComponent<Animator>().SetBool("Dead", true);
        startDeathLerp = true;

        SoundFxManager.instance.gameMusic.Stop();



        // Change states
        Game.gameState = Game.GameState.GameOver;
        Game.bestScore = Mathf.Max(GamePlayGUI.instance.score, Game.bestScore);
        Game.SaveGameSettings();

        GamePlayGUI.instance.Invoke("ShowGameOverPopup", 1.0f);
    }		

	#endregion
}
