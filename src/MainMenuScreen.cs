/*
 * Runs the main menu, where the menu panel leads to character selection, then map selection, then
 * loads the chosen map's scene. Unlock flags, the chosen character and map, the coin total and the
 * ad flag all live in PlayerPrefs, so the game scene reads the same CurrentCharacter key. Start
 * restores these values, queues ads and a delayed play-services connect, and starts the snowball
 * spawns. The canvas appears three seconds later through ChartboostCall. Buying a character, a map
 * or ad removal either spends coins and sets a PlayerPrefs flag, or opens the matching
 * cannot-afford panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MainMenuScreen : MonoBehaviour {
    /// <summary>
    /// The loading object stays visible until ChartboostCall hides it, and is shown again while the
    /// next scene loads.
    /// </summary>
    public GameObject    loading;

    public GameObject    snowBall;

    // Analytics
    public GoogleAnalyticsV4 ga;

    // Canvas
    public GameObject    canvasUI;

    // Panel
    public   GameObject    mainMenuPanel;
    public   GameObject    charSelectPanel;
    public   GameObject    mapSelectPanel;

    // Character Sprites in Select Panel
    public   GameObject characterLockedSprite;
    public   GameObject mapLockedSprite;

    // Buttons in Select Panel
    public   GameObject unlockCharacterButton;
    public   GameObject unlockMapButton;
    public   GameObject removeAdsButton;

    // In Game Stats Object
    public   GameObject unlockCharacterPanel;
    public   GameObject unlockMapPanel;
    public   GameObject removeAdsPanel;


    /// <summary>
    /// These panels open when a purchase lacks coins, and BuyPanelButton and
    /// CantUnlockPanelBackButton hide all three together.
    /// </summary>
    public   GameObject cantUnlockCharacterPanel;
    public   GameObject cantUnlockMapPanel;
    public   GameObject cantRemoveAdsPanel;


    public   GameObject buyPanel;

    /// <summary>
    /// This button is interactable only while the shown character is unlocked, and it leads on to
    /// the map panel.
    /// </summary>
    public Button        selectLevelButton;
    /// <summary>
    /// This button is interactable only while the shown map is unlocked, and it loads that map's
    /// scene.
    /// </summary>
    public Button        startButton;

    public Text          totalCoinsText;


    // Character
    public int           currentCharacterNumber;
    // Add Characters Here
    public GameObject[]  characters;


    // Map
    public int           currentMapNumber;
    /// <summary>
    /// Map i loads scene build index i + 1, so entries here must follow the build order of the map
    /// scenes.
    /// </summary>
    public GameObject[]  maps;

    // Use this for initialization
    void Start() {

        // The first character and map are always unlocked
        PlayerPrefs.SetInt("Character0", 1);
        PlayerPrefs.SetInt("Map0", 1);

        // Set Current Character Active in Character Selection Panel
        currentCharacterNumber = PlayerPrefs.GetInt("CurrentCharacter", 0);
        characters[currentCharacterNumber].SetActive(true);


        // Set Current Map Active in Map Selection Panel
        currentMapNumber = PlayerPrefs.GetInt("CurrentMap", 0);
        maps[currentMapNumber].SetActive(true);

        // Set Total Coins Text
        totalCoinsText.text = PlayerPrefs.GetInt("TotalCoins", 0).ToString();


        // Remove Ads Button Logic
        if (PlayerPrefs.GetInt("ShowAds", 1) == 1) {
            removeAdsButton.SetActive(true);
        } else if (PlayerPrefs.GetInt("ShowAds", 1) == 0) {
            removeAdsButton.SetActive(false);
        }

        // WaitForSeconds and Invoke below run on scaled time, so a time scale of 0 would stall
        // them.
        Time.timeScale = 1.0f;


        // Analytics
        ga.LogScreen("MainMenu");



        // The interstitial is cached here so that ChartboostCall, three seconds later, can show it
        // if it has loaded.
        if (PlayerPrefs.GetInt("ShowAds", 1) == 1) {
            ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);

            // Load interstitial ad
            GameObject.Find("_Controller").
                GetComponent<AndroidGoogleAdsExample>().LoadInterstitialAd();
        }

        StartCoroutine("LoginGooglePlayGames");
        StartCoroutine("SnowBallAnimation1st");
        // Showing the menu canvas is delayed by three seconds, and until then only the loading
        // object is visible.
        Invoke("ChartboostCall", 3);
    }

    /// <summary>
    /// Shows the canvas. When ads are on, it shows the cached interstitial only if one is ready,
    /// then requests another interstitial for the next show.
    /// </summary>
    public void ChartboostCall() {
        //Load Canvas
        canvasUI.SetActive(true);
        loading.SetActive(false);

        if (PlayerPrefs.GetInt("ShowAds", 1) == 1) {
            //Show Chartboost Call
            if (ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default)) {
                ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
            }

            // Load interstitial ad again
            GameObject.Find("_Controller").
                GetComponent<AndroidGoogleAdsExample>().LoadInterstitialAd();
        }    
    }


    /// <summary>
    /// Waits two seconds, then calls the connect method on the object named Controller.
    /// </summary>
    public IEnumerator LoginGooglePlayGames() {
        yield return new WaitForSeconds(2.0f);
        GameObject.Find("Controller").GetComponent<PlayServiceExample>().ConncetButtonPress();
    }

    /// <summary>
    /// The first snowball spawns 9.5 seconds after Start, then one more every 4.7 seconds for as
    /// long as this object lives.
    /// </summary>
    public IEnumerator SnowBallAnimation1st() {
        yield return new WaitForSeconds(9.5f);
        Instantiate(snowBall);
        StartCoroutine("SnowBallAnimationLoop");
    }

    /// <summary>
    /// Each run starts a fresh copy of itself before spawning, so snowballs appear at 9.5, 14.2,
    /// 18.9 seconds and so on.
    /// </summary>
    public IEnumerator SnowBallAnimationLoop() {
        yield return new WaitForSeconds(4.7f);
        StartCoroutine("SnowBallAnimationLoop");
        Instantiate(snowBall);
    }

    public void PlayButtonClicked() {
        GameObject.Find("TapButton").GetComponent<AudioSource>().Play();

        mainMenuPanel.SetActive(false);
        charSelectPanel.SetActive(true);
    }

    /// <summary>
    /// Character Panel Buttons
    /// </summary>
    public void BackButtonCharacterSelect() {
        GameObject.Find("TapButton").GetComponent<AudioSource>().Play();

        charSelectPanel.SetActive(false);
        mainMenuPanel.SetActive(true);
    }

    /// <summary>
    /// Map Panel Buttons
    /// </summary>
    public void BackButtonMapSelect() {
        GameObject.Find("TapButton").GetComponent<AudioSource>().Play();

        // Going back re-shows the character model that SelectLevelButton hid.
        characters[currentCharacterNumber].SetActive(true);
        mapSelectPanel.SetActive(false);
        charSelectPanel.SetActive(true);
    }



    /// <summary>
    /// Select Character Logic
    /// </summary>
    

    // Character Select Buttons

    public void NextCharacter() {
        GameObject.Find("TapButton").GetComponent<AudioSource>().Play();

        characters[currentCharacterNumber].SetActive(false);

        // Past the last index the selection wraps to 0, so with three characters index 2 goes to
        // 0.
        if (currentCharacterNumber < characters.Length - 1) {
            currentCharacterNumber++;
        } else {
            currentCharacterNumber = 0;
        }

        characters[currentCharacterNumber].SetActive(true);

        // A Character{n} flag of 0 or no key means locked, which disables Select and shows the
        // lock overlay and unlock button.
        if (PlayerPrefs.GetInt("Character" + currentCharacterNumber.ToString(), 0) == 0) {
            selectLevelButton.interactable = false;
            characterLockedSprite.SetActive(true);
            unlockCharacterButton.SetActive(true);
        } else {
            selectLevelButton.interactable = true;
            characterLockedSprite.SetActive(false);
            unlockCharacterButton.SetActive(false);
        }      
    }

    public void PreviousCharacter() {
        GameObject.Find("TapButton").GetComponent<AudioSource>().Play();

        characters[currentCharacterNumber].SetActive(false);

        // Below 0 the selection wraps to the last index, mirroring NextCharacter.
        if (currentCharacterNumber > 0) {
            currentCharacterNumber--;
        } else {
            currentCharacterNumber = characters.Length - 1;
        }

        characters[currentCharacterNumber].SetActive(true);

        if (PlayerPrefs.GetInt("Character" + currentCharacterNumber.ToString(), 0) == 0) {
            selectLevelButton.interactable = false;
            characterLockedSprite.SetActive(true);
            unlockCharacterButton.SetActive(true);
        } else {
            selectLevelButton.interactable = true;
            characterLockedSprite.SetActive(false);
            unlockCharacterButton.SetActive(false);
        }
    }



    /// <summary>
    /// Select Map Logic
    /// </summary>


    // Map Select Buttons

    public void NextMap() {
        GameObject.Find("TapButton").GetComponent<AudioSource>().Play();

        maps[currentMapNumber].SetActive(false);

        // Map arrows use the same wrap and lock handling as the character arrows, keyed by Map{n}
        // and gating the Start button.
        if (currentMapNumber < maps.Length - 1) {
            currentMapNumber++;
        } else {
            currentMapNumber = 0;
        }

        maps[currentMapNumber].SetActive(true);

        if (PlayerPrefs.GetInt("Map" + currentMapNumber.ToString(), 0) == 0) {
            startButton.interactable = false;
            mapLockedSprite.SetActive(true);
            unlockMapButton.SetActive(true);
        } else {
            startButton.interactable = true;
            mapLockedSprite.SetActive(false);
            unlockMapButton.SetActive(false);
        }
    }

    public void PreviousMap() {
        GameObject.Find("TapButton").GetComponent<AudioSource>().Play();

        maps[currentMapNumber].SetActive(false);

        if (currentMapNumber > 0) {
            currentMapNumber--;
        } else {
            currentMapNumber = maps.Length - 1;
        }

        maps[currentMapNumber].SetActive(true);

        if (PlayerPrefs.GetInt("Map" + currentMapNumber.ToString(), 0) == 0) {
            startButton.interactable = false;
            mapLockedSprite.SetActive(true);
            unlockMapButton.SetActive(true);
        } else {
            startButton.interactable = true;
            mapLockedSprite.SetActive(false);
            unlockMapButton.SetActive(false);
        }
    }





    /// <summary>
    /// Unlock Collectibles
    /// </summary>


    /// Buttons


    public void UnlockCharacterPanel() {
        unlockCharacterPanel.SetActive(true);
    }

    public void UnlockCharacterPanelBack() {
        unlockCharacterPanel.SetActive(false);
    }

    public void UnlockCharacter() {

        // A character costs 3000 coins, so a total of 3500 leaves 500. The purchase unlocks
        // whichever character is currently shown by setting Character{n} to 1.
        if (PlayerPrefs.GetInt("TotalCoins", 0) >= 3000) {

            PlayerPrefs.SetInt("TotalCoins", (PlayerPrefs.GetInt("TotalCoins") - 3000));
            totalCoinsText.text = PlayerPrefs.GetInt("TotalCoins").ToString();

            PlayerPrefs.SetInt("Character" + currentCharacterNumber.ToString(), 1);

            selectLevelButton.interactable = true;
            characterLockedSprite.SetActive(false);
            unlockCharacterButton.SetActive(false);
            unlockCharacterPanel.SetActive(false);

        } else {
            // Without enough coins, the confirm panel is swapped for the cannot-afford panel.
            unlockCharacterPanel.SetActive(false);
            cantUnlockCharacterPanel.SetActive(true);
        }
    }

    public void UnlockMapPanel() {
        unlockMapPanel.SetActive(true);
    }

    public void UnlockMapPanelBack() {
        unlockMapPanel.SetActive(false);
    }

    public void UnlockMap() {
        // A map costs 2000 coins, and the purchase unlocks the currently shown map through its
        // Map{n} flag.
        if (PlayerPrefs.GetInt("TotalCoins", 0) >= 2000) {

            PlayerPrefs.SetInt("TotalCoins", (PlayerPrefs.GetInt("TotalCoins") - 2000));
            totalCoinsText.text = PlayerPrefs.GetInt("TotalCoins").ToString();

            PlayerPrefs.SetInt("Map" + currentMapNumber.ToString(), 1);

            startButton.interactable = true;
            mapLockedSprite.SetActive(false);
            unlockMapButton.SetActive(false);
            unlockMapPanel.SetActive(false);

        } else {
            unlockMapPanel.SetActive(false);
            cantUnlockMapPanel.SetActive(true);
        }
    }


    public void RemoveAdsPanel() {
        removeAdsPanel.SetActive(true);
    }

    public void RemoveAdsPanelBack() {
        removeAdsPanel.SetActive(false);
    }

    public void RemoveAds() {

        // Ad removal costs 5000 coins. Storing ShowAds as 0 skips every ad call in this menu from
        // then on, since each one checks for 1.
        if (PlayerPrefs.GetInt("TotalCoins", 0) >= 5000) {

            PlayerPrefs.SetInt("TotalCoins", (PlayerPrefs.GetInt("TotalCoins") - 5000));
            totalCoinsText.text = PlayerPrefs.GetInt("TotalCoins").ToString();

            PlayerPrefs.SetInt("ShowAds", 0);

            removeAdsButton.SetActive(false);
            removeAdsPanel.SetActive(false);

        } else {
            removeAdsPanel.SetActive(false);
            cantRemoveAdsPanel.SetActive(true);
        }

    }

    /// <summary>
    /// Cant Unlock Logic
    /// </summary>


    // Buttons

    public void BuyPanelButton() {
        // Whichever cannot-afford panel is open is swapped for the buy panel.
        cantUnlockCharacterPanel.SetActive(false);
        cantUnlockMapPanel.SetActive(false);
        cantRemoveAdsPanel.SetActive(false);
        buyPanel.SetActive(true);
    }

    public void CantUnlockPanelBackButton() {
        cantUnlockCharacterPanel.SetActive(false);
        cantUnlockMapPanel.SetActive(false);
        cantRemoveAdsPanel.SetActive(false);
    }


    /// <summary>
    /// Buy Panel Logic
    /// </summary>

    // Buttons

    public void BuyPanelBackButton() {
        buyPanel.SetActive(false);
    }
    


    /// <summary>
    /// Stores the shown index as CurrentCharacter, which GameManager reads when the game scene
    /// starts. The button can only be pressed while that character is unlocked.
    /// </summary>
    public void SelectLevelButton() {

        GameObject.Find("TapButton").GetComponent<AudioSource>().Play();

        // Saving current chosen Character

        PlayerPrefs.SetInt("CurrentCharacter", currentCharacterNumber);
        // The character model is hidden before the map panel opens, and BackButtonMapSelect shows
        // it again.
        characters[currentCharacterNumber].SetActive(false);

        charSelectPanel.SetActive(false);
        mapSelectPanel.SetActive(true);


        // Show interstitial ad
        if (PlayerPrefs.GetInt("ShowAds", 1) == 1) {
            // An interstitial plays between character and map selection while ads are on.
            GameObject.Find("_Controller").
                GetComponent<AndroidGoogleAdsExample>().ShowInterstitialAd();
        }
    }

    public void StartButton() {
        GameObject.Find("TapButton").GetComponent<AudioSource>().Play();

        // Saving current chosen Map in Player Preference
        PlayerPrefs.SetInt("CurrentMap", currentMapNumber);

        // Hiding the canvas leaves only the loading object visible while the scene loads.
        GameObject.Find("Canvas").SetActive(false);
        loading.SetActive(true);

        // Load Current Chosen Map
        Application.LoadLevel(currentMapNumber + 1);
    }


    public void More() {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }

    public void Rate() {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
    } 


}
