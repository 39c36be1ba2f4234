/*
 * Runs the in-run HUD and the end of a run. Each frame it turns the player's forward distance into
 * the shown score and raises the time scale at fixed score values. Other scripts report coin
 * pickups, which update the coin counter and flash a notice once the stored best is passed. That
 * stored "Highscore" is compared against coins collected, not distance. At game over it saves the
 * best and the running coin total, tries the ad providers in turn and shows the game-over screen.
 * Pausing works through Time.timeScale, which is global, so Start resets it to 1 to clear a pause
 * or speed-up left from before a restart.
 */
using System.Collections;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Advertisements;
using ChartboostSDK;

public class GamePlayGUI : MonoBehaviour {

	/// <summary>
	/// Set in Awake so the collision and swipe scripts can reach this HUD through
	/// GamePlayGUI.instance.
	/// </summary>
	public static GamePlayGUI instance;
	internal int score;
	public int coinsCollected;
	public GameObject gameOverScreenPrefab, pausePrefab, pauseButton;
	public GameObject ScorePanel, CoinsPanel, PausePanel, PauseScore;
	public GameObject SantaAnim;

	public GameObject Player;

	public GameObject[] background;

	public TextMesh scoreText, coinText;
	public GameObject tapToStart, highscoreText;

	public int highscore;
	public GoogleAnalyticsV4 ga;
	public PlayServiceExample pse;
	void Awake(){
		instance=this;
	}
	void Start () {
		// Loaded once per scene with a default of 0, which also disables the notice in
		// OnCoinCollected.
		highscore=PlayerPrefs.GetInt("Highscore", 0);
		Time.timeScale=1;
		
		// ShowAds defaults to 1, so ads stay on unless the key was stored with another value.
		if(PlayerPrefs.GetInt("ShowAds", 1)==1){
			if(!Advertisement.isInitialized)
				Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID",false);
		}
		
		
		ga=GameObject.Find("GAv4").GetComponent<GoogleAnalyticsV4>();
		ga.LogScreen("Gameplay");
		scoreText.text="0";
		coinText.text="0";

		if(PlayerPrefs.GetInt("ShowAds",1)==1){
			// Called by name through Invoke two seconds later, so renaming LoadAdmob breaks this
			// call silently.
			Invoke("LoadAdmob",2.0f);
		}
	}
	
		public void LoadAdmob(){
		Chartboost.cacheInterstitial(CBLocation.Default);
		GameObject.Find("_Controller").GetComponent<AndroidGoogleAdsExample>().LoadInterstitialAd();
	}
	
	internal void OnCoinCollected() {
		coinsCollected++;
		coinText.text=coinsCollected.ToString();
		// The equality fires once per run; with a best of 12 the notice shows on coin 13 only, and
		// never when no best is stored yet.
		if(coinsCollected==highscore+1 && highscore!=0){
			//show highscore text
			StartCoroutine(ShowHighscoreText());
		}
	}
	
	IEnumerator ShowHighscoreText(){
		highscoreText.SetActive(true);
		yield return new WaitForSeconds(3f);
		highscoreText.SetActive(false);
	}
	
	void Update () {
		//set Score with respective of player position Z
		score = (int)(PlayerScript.instance.transform.position.z-2);
		// Score is Z minus 2, truncated and floored at 0: z=1 gives 0, z=10.7 gives 8.
		score= Mathf.Max(0,score);
		scoreText.text= score.ToString();

		//speed up the game according to score
		if(score==2200){
			// Each threshold sets an absolute scale instead of multiplying, so the steps go 1,
			// 1.1, 1.3, 1.5.
			Time.timeScale=1.1f;
			Debug.Log(Time.timeScale);
		}
		else if(score==4200){
			Time.timeScale=1.3f;
			Debug.Log(Time.timeScale);
		}
		else if(score==7300){
			Time.timeScale=1.5f;
			Debug.Log(Time.timeScale);
		}

	}
	internal void OnGameStart(){
		scoreText.gameObject.SetActive(true);
		tapToStart.gameObject.SetActive(false);
	}
	
	public void MainMenuButtonClicked(){
		Application.LoadLevel("Main Menu");
	}
	public void RestartButtonClicked(){
		
		print("Restart");
		GameObject.Find("Button Tap Sound").GetComponent<AudioSource>().Play(); //play the button click sound 
		Application.LoadLevel(Application.loadedLevel);
	}
	
	internal void ShowGameOverPopup(){
		// The stored best counts coins, matching the check in OnCoinCollected.
		if(coinsCollected>highscore){
				highscore=coinsCollected;
				PlayerPrefs.SetInt("Highscore",highscore);
			}
			// Only hands the value to pse; submitting it happens there.
			pse.scoreToSubmit=coinsCollected;
			PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0)+coinsCollected);
			
			if(PlayerPrefs.GetInt("ShowAds",1)==1){
			// Ad order is Unity Ads, then a cached Chartboost interstitial, then the interstitial
			// on the "_Controller" object.
			if(Advertisement.IsReady()){
				Advertisement.Show();
			}
			else if(Chartboost.hasInterstitial(CBLocation.Default)){
				Chartboost.showInterstitial(CBLocation.Default);
			}
			else{
				GameObject.Find("_Controller").GetComponent<AndroidGoogleAdsExample>().ShowInterstitialAd();
			}
			}

			pauseButton.SetActive(false);
			// The background array needs an entry for every character number GameManager can hold.
			background [GameManager.instance.currentCharacterNumber].SetActive (true);
			PausePanel.SetActive (false);
			
			gameOverScreenPrefab.SetActive(true);
	}
	/// <summary>
	/// Toggles pause by time scale: 0 resumes at 1, any running scale pauses, also after the
	/// speed-up has set 1.1 or higher.
	/// </summary>
	public void PauseGame(){
		
		GameObject.Find("Button Tap Sound").GetComponent<AudioSource>().Play(); //play the button click sound 
		
		// Resuming preloads the next interstitial so the one shown on the next pause is ready.
		if(Time.timeScale==0){
			if(PlayerPrefs.GetInt("ShowAds", 1)==1){
				GameObject.Find("_Controller").GetComponent<AndroidGoogleAdsExample>().LoadInterstitialAd();
			}
			
			PausePanel.SetActive(false);
			Time.timeScale=1;
			
		}
		else{
			if(PlayerPrefs.GetInt("ShowAds", 1)==1){
				// The ad is shown and then reloaded straight away so the following pause has one
				// available.
				GameObject.Find("_Controller").GetComponent<AndroidGoogleAdsExample>().ShowInterstitialAd();
				GameObject.Find("_Controller").GetComponent<AndroidGoogleAdsExample>().LoadInterstitialAd();
				Debug.Log ("ShowAdMob");
				
			}
			
			PausePanel.SetActive(true);
			Time.timeScale=0;
			
		}
	}
}
