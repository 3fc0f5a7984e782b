/*
 * Runs the main menu: Start shows ads unless the remove-ads flag is stored, hides the help, exit
 * and rating panels, and opens the rating panel on every seventh visit. isMainMenuEnable is the
 * shared gate: opening a panel clears it so the menu buttons ignore presses, and each way of
 * closing a panel sets it again. Button handlers load the race scene, open links or mail, or start
 * the remove-ads purchase, and log clicks through GSSdk.
 */
using UnityEngine;
using Soomla.Store;
using Soomla;

public class MainMenuScript : MonoBehaviour
{
    private GameObject helpScreen;

    private GameObject ExitDialog;

    private bool isMainMenuEnable;

    private GameObject RateUs;

    // Use this for initialization
    void Start()
    {
        Debug.Log("000000000000000000000000000000000" + PlayerPrefsX.GetBool("snowexcavator_unlock_remove_ads"));
        if (!PlayerPrefsX.GetBool("snowexcavator_unlock_remove_ads"))
        {
            Debug.Log("Enter in Ads");
            GSSdk.Instance.ShowBanner();
            GSSdk.Instance.ShowSequence(0);
        }
        helpScreen = GameObject.Find("HelpScreen");
        helpScreen.SetActive(false);
        ExitDialog = GameObject.Find("ExitDialog");
        RateUs = GameObject.Find("RateUs");
        isMainMenuEnable = true;
        ExitDialog.SetActive(false);
        RateUs.SetActive(false);

        // The counter rises on every Start, so the panel appears on the 7th, 14th, 21st… visit; an
        // unset counter reads as 0.
        int a = PlayerPrefs.GetInt("rating_dialog", 0);
        PlayerPrefs.SetInt("rating_dialog", a + 1);
        if ((PlayerPrefs.GetInt("rating_dialog", 0) % 7 == 0))
        {
            RateUs.SetActive(true);
            isMainMenuEnable = false;
        }
        GameObject.Find("RestoreBtn").SetActive(false);
        GameManager.Instance.rateUsURL = GSSdk.Instance.rateUsURL;
        GSSdk.Instance.LogScreen("MainMenu Screen");
    }

    // Update is called once per frame
    void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // GetKey is true on every frame the key is held, so the dialog stays shown and the
            // menu stays disabled until NoButtonUp.
            if (Input.GetKey(KeyCode.Escape))
            {
                ExitDialog.SetActive(true);
                isMainMenuEnable = false;
            }
        }
    }

    #region Button Methods
    /// <summary>
    /// The gate is cleared before mode 2 is stored and scene index 1 loads, so repeated presses
    /// during loading are ignored.
    /// </summary>
    public void RaceBtnUp()
    {
        if (isMainMenuEnable)
        {
            isMainMenuEnable = false;
            GameManager.Instance.selectedMode = 2;
            Application.LoadLevel(1);
            GSSdk.Instance.LogEvent("ButtonClick", "MainMenuScene", "Play", 0);
        }
    }
    public void SelectMode(int mode)
    {
    }

    public void HelpBtnUp()
    {
        if (isMainMenuEnable)
        {
            isMainMenuEnable = false;
            helpScreen.SetActive(true);
            GSSdk.Instance.LogEvent("ButtonClick", "MainMenuScene", "HelpButtonUp", 0);
        }
    }
    public void HideHelpScreen()
    {
        isMainMenuEnable = true;
        helpScreen.SetActive(false);
    }

    public void YesButtonUp()
    {
        Application.Quit();
    }

    public void NoButtonUp()
    {
        ExitDialog.SetActive(false);
        isMainMenuEnable = true;


    }
    public void HideUpdateScreen()
    {
        // Slides the NewUpdate panel to local x = -8 with a bouncing ease instead of deactivating
        // it.
        animateDialog(GameObject.Find("NewUpdate"), new Vector3(-8f, 0f, 0f));
        isMainMenuEnable = true;

    }
    public void SendEmail()
    {
        isMainMenuEnable = true;
        RateUs.SetActive(false);
        string email = GSSdk.Instance.supportEmail;
        string subject = MyEscapeURL("Feeback");
        string body = MyEscapeURL("");
        Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
    }

    string MyEscapeURL(string url)
    {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }

    public void RateUsBtn()
    {
        isMainMenuEnable = true;
        RateUs.SetActive(false);
        // The rating time is stored as local-time text.
        PlayerPrefs.SetString("RatingDate", System.DateTime.Now.ToString());
        Application.OpenURL(GSSdk.Instance.rateUsURL);
        GSSdk.Instance.LogEvent("ButtonClick", "MainMenuScene", "RateUs", 0);
    }

    public void MoreFun()
    {
        isMainMenuEnable = true;
        RateUs.SetActive(false);
        Application.OpenURL(GSSdk.Instance.moreFunURL);
        GSSdk.Instance.LogEvent("ButtonClick", "MainMenuScene", "MoreFun", 0);
    }



    public void RateUsBtnClick()
    {
        if (isMainMenuEnable)
        {
            PlayerPrefs.SetString("RatingDate", System.DateTime.Now.ToString());
            Application.OpenURL(GSSdk.Instance.rateUsURL);
        }
    }
    public void hideRateUs()
    {
        isMainMenuEnable = true;
        RateUs.SetActive(false);

    }


    /// <summary>
    /// This only starts the purchase of the first SoomlaTest good. The remove-ads flag is not set
    /// here; SoomlaFoo sets it from the store's purchase event.
    /// </summary>
    public void RemoveAdsUp()
    {

        if (isMainMenuEnable)
        {
            Debug.Log("AcTesting");
            Soomla.Store.StoreInventory.BuyItem(Soomla.SoomlaTest.goods[0].ItemId);
            GSSdk.Instance.LogEvent("ButtonClick", "MainMenuScene", "RemoveAdsBtn", 0);
        }
    }

    /// <summary>
    /// Stores the flag and hides the banner only the first time; later calls do nothing.
    /// </summary>
    public void remove_ads()
    {
        if (!PlayerPrefsX.GetBool("snowexcavator_unlock_remove_ads"))
        {
            PlayerPrefsX.SetBool("snowexcavator_unlock_remove_ads", true);            
            GSSdk.Instance.HideBanner();
        }
    }

    void animateDialog(GameObject gameObj, Vector3 points)
    {
        iTween.MoveTo(gameObj, iTween.Hash("position", points, "islocal", true, "easeType", iTween.EaseType.easeOutBounce, "time", 0.5f));
    }

    #endregion
    #region Google Methods

    /// <summary>
    /// Only logs the click; Start hides this button.
    /// </summary>
    public void RestoreBtnUp()
    {
        GSSdk.Instance.LogEvent("ButtonClick", "MainMenuScene", "RestoreBtn", 0);
    }
    #endregion
}
