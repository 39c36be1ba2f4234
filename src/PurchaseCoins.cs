/*
 * Starts coin pack purchases through AndroidInAppPurchases, passing itself as the
 * IinAppPurchaseEvents listener; for a recognised product id it adds the matching amount to the
 * TotalCoins player preference, refreshes the menu's coin text and hides the buy panel.
 */
using UnityEngine;
using GSSAndroidInApp;

using UnityEngine.Advertisements;


public class PurchaseCoins : MonoBehaviour ,IinAppPurchaseEvents
{
    /// <summary>
    /// Must be assigned; the success handler writes to its coin text and buy panel.
    /// </summary>
    public MainMenuScreen mainMenuScreen;
    
    void Start()
    {
    }

    public void PurchaseSuccessful(string id)
    {
        // Ids not listed here change nothing and leave the buy panel open. Example: 1200 stored
        // coins plus the 5000 pack stores 6200.
        if (id == "com.ng.train.subway.run.3000")
        {
            // GetInt yields 0 when the key is missing, so the first purchase starts from zero.
            PlayerPrefs.SetInt("TotalCoins",PlayerPrefs.GetInt("TotalCoins") + 3000);
            mainMenuScreen.totalCoinsText.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            mainMenuScreen.buyPanel.SetActive(false);
        }
        else if(id ==  "com.ng.train.subway.run.5000")
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 5000);
            mainMenuScreen.totalCoinsText.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            mainMenuScreen.buyPanel.SetActive(false);
        }
        else if(id == "com.ng.train.subway.run.10000")
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 10000);
            mainMenuScreen.totalCoinsText.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            mainMenuScreen.buyPanel.SetActive(false);
        }
        else if (id == "android.test.purchased")
        {
            // The static test product credits the same 3000 coins as the smallest pack.
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 3000);
            mainMenuScreen.totalCoinsText.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            mainMenuScreen.buyPanel.SetActive(false);
        }
    }

    public void BuyCoins3000()
    {
        AndroidInAppPurchases.PurchaseItem("com.ng.train.subway.run.3000",this);
    }

    public void BuyCoins5000()
    {
        AndroidInAppPurchases.PurchaseItem("com.ng.train.subway.run.5000",this);
    }

    public void BuyCoins10000()
    {
        AndroidInAppPurchases.PurchaseItem("com.ng.train.subway.run.10000",this);
    }

    public void BuyCoins3000DUMMY()
    {
        Debug.Log("han");
        AndroidInAppPurchases.PurchaseItem("android.test.purchased", this);
        Debug.Log("bhai");
    }
}
