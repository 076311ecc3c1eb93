/*
 * Runs the bus showroom. The arrow buttons step an index from 1 to 7 that shows one of seven bus
 * models and its info panel, and each step rereads that bus's saved lock status to show or hide
 * the lock, buy button and price. Buying goes through a confirm dialog or a not-enough-cash
 * dialog, then writes the new status and the reduced cash to PlayerPrefs. Rewarded ads from Unity
 * Ads or Google Mobile Ads add 500 cash. Selecting an owned bus saves its index as SelectedBus and
 * loads the level selection scene.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class BusSelectionScriptNew : MonoBehaviour
{
    public Text cashText;
    public GameObject BuyButton, Locked;
    /// <summary>
    /// The price for index n is busPrices[n - 2], because index 1 is free; indexes 2 to 7 need at
    /// least six entries, e.g. index 4 reads busPrices[2].
    /// </summary>
    public int[] busPrices;
    public Text BusPriceText;
    public GameObject BuyDialog, NotEnoughCashDialog;
    public GameObject leftButton, rightButton, VideoButton;
    public GameObject Bus5, Bus6, Bus7, Bus8, Bus9, Bus10, Bus11;
    public GameObject vehicle;
    /// <summary>
    /// Showroom index from 1 to 7, where index n shows the Bus and busInfo fields numbered n plus
    /// 4, e.g. 3 shows Bus7 and busInfo7.
    /// </summary>
    int currentBus;
    public GameObject unlockAll, MainMenuButtons;
    /// <summary>
    /// Static flag, cleared in Start and set by BackButtonClicked, that can be read without an
    /// instance.
    /// </summary>
    public static bool isback;
    public Image busBG;
    public GameObject carcash;
    public GameObject busInfo5,busInfo6,busInfo7,busInfo8,busInfo9,busInfo10,busInfo11;


    /// <summary>
    /// Shows the saved cash early, before Start replaces it.
    /// </summary>
    void Awake()
    {
        cashText.text =" "+ PlayerPrefs.GetInt("UserCash");
    }
    // Use this for initialization
    void Start()
    {
        // Copies the main menu's cash text, so a MainMenuScriptNew must be in the scene.
        cashText.text = FindObjectOfType<MainMenuScriptNew>().cashText.text;
        // Always opens on index 1, the free bus, shown as Bus5 below.
        currentBus = 1;
        // A saved InAppDone of 1 unlocks every bus each time the showroom opens.
        if (PlayerPrefs.GetInt("InAppDone", 0) == 1)
        {
            UnLockEveryThing();
        }
        // Time scale persists across scenes, and resetting it lets the deltaTime-driven showroom
        // rotation move.
        Time.timeScale = 1;
        HideAllBuses();
        Bus5.SetActive(true);
        isback = false;


    }

    /// <summary>
    /// Marks statuses 2 to 10 as owned, then refreshes the lock display for the current index and
    /// hides the unlock-all button.
    /// </summary>
    public void UnLockEveryThing()
    {
        PlayerPrefs.SetInt("Bus2Status", 1);
        PlayerPrefs.SetInt("Bus3Status", 1);
        PlayerPrefs.SetInt("Bus4Status", 1);
        PlayerPrefs.SetInt("Bus5Status", 1);
        PlayerPrefs.SetInt("Bus6Status", 1);
        PlayerPrefs.SetInt("Bus7Status", 1);
        PlayerPrefs.SetInt("Bus8Status", 1);
        PlayerPrefs.SetInt("Bus9Status", 1);
        PlayerPrefs.SetInt("Bus10Status", 1);
        BusStatus(currentBus);
        if (unlockAll)
        {
            unlockAll.SetActive(false);
        }
        else if (unlockAll != null)
        {
            GameObject.Find("unlockall").SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The arrows hide at the ends of the range, so the buttons never reach the wrap-around
        // branches in the click handlers, and while a buy dialog is open.
        bool dialogOpen = BuyDialog.activeSelf || NotEnoughCashDialog.activeSelf;
        if (currentBus == 1 || dialogOpen)
        {
            leftButton.SetActive(false);
        }
        else
        {
            leftButton.SetActive(true);
        }
        if (currentBus == 7 || dialogOpen)
        {
            rightButton.SetActive(false);
        }
        else
        {
            rightButton.SetActive(true);
        }

        // The video button shows when either network has an ad ready. The no-argument check covers
        // the default Unity Ads placement, while VideoButtonClicked checks the rewardedVideo
        // placement, and the fallback needs a GoogleMobileAdsDemoScript in the scene.
        if (Advertisement.IsReady())
        {
            VideoButton.SetActive(true);
        }
        else if (FindObjectOfType<GoogleMobileAdsDemoScript>().IsRewardedVideoHasBeenLoaded())
        {
            VideoButton.SetActive(true);
        }
        else
        {
            VideoButton.SetActive(false);
        }

    }

    public void BackButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        FindObjectOfType<MainMenuScriptNew>().BusMenuButtons.SetActive(false);
        isback = true;
        MainMenuScriptNew.isplay = false;
        MainMenuButtons.SetActive(true);
    }

    /// <summary>
    /// Shows the model for the index below the current one, then decrements; e.g. from 4 it shows
    /// Bus7 and busInfo7 and sets the index to 3, while from 1 nothing changes on screen but the
    /// index wraps to 7.
    /// </summary>
    public void LeftButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();

        if (currentBus == 1)
        {
        }
        else if (currentBus == 2)
        {
            HideAllBuses();
            Bus5.SetActive(true);
			HideAllInfo();
			busInfo5.SetActive(true);
        }
        else if (currentBus == 3)
        {
            HideAllBuses();
            Bus6.SetActive(true);
			HideAllInfo();
			busInfo6.SetActive(true);
        }
        else if (currentBus == 4)
        {
            HideAllBuses();
            Bus7.SetActive(true);
			HideAllInfo();
			busInfo7.SetActive(true);
        }
        else if (currentBus == 5)
        {
            HideAllBuses();
            Bus8.SetActive(true);
			HideAllInfo();
			busInfo8.SetActive(true);
        }
        else if (currentBus == 6)
        {
            HideAllBuses();
            Bus9.SetActive(true);
			HideAllInfo();
			busInfo9.SetActive(true);
        }
        else if (currentBus == 7)
        {
            HideAllBuses();
            Bus10.SetActive(true);
			HideAllInfo();
			busInfo10.SetActive(true);
        }

        if (currentBus == 1)
        {
            currentBus = 7;
        }
        else
        {
            currentBus--;
        }

        // Refreshes the lock, buy button and price for the new index.
        BusStatus(currentBus);

    }

    void HideAllBuses()
    {
        Bus5.SetActive(false);
        Bus6.SetActive(false);
        Bus7.SetActive(false);
        Bus8.SetActive(false);
        Bus9.SetActive(false);
        Bus10.SetActive(false);
        Bus11.SetActive(false);
    }

    /// <summary>
    /// Mirror of LeftButtonClicked: from 6 it shows Bus11 and busInfo11 and sets the index to 7,
    /// while from 7 nothing new is shown and the index wraps to 1.
    /// </summary>
    public void RightButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        if (currentBus == 1)
        {
            HideAllBuses();
            Bus6.SetActive(true);
			HideAllInfo();
			busInfo6.SetActive (true);
        }
		 else if (currentBus == 2)
        {
            HideAllBuses();
            Bus7.SetActive(true);
			HideAllInfo();
			busInfo7.SetActive(true);
        }
        else if (currentBus == 3)
        {
            HideAllBuses();
            Bus8.SetActive(true);
			HideAllInfo();
			busInfo8.SetActive(true);
        }
        else if (currentBus == 4)
        {
            HideAllBuses();
            Bus9.SetActive(true);
			HideAllInfo();
			busInfo9.SetActive(true);
        }
        else if (currentBus == 5)
        {
            HideAllBuses();
            Bus10.SetActive(true);
			HideAllInfo();
			busInfo10.SetActive(true);
        }
        else if (currentBus == 6)
        {
            HideAllBuses();
            Bus11.SetActive(true);
			HideAllInfo();
			busInfo11.SetActive(true);
        }
        


        if (currentBus == 7)
        {
            currentBus = 1;
        }
        else
        {
            currentBus++;
        }

        BusStatus(currentBus);


    }
	public void HideAllInfo()
    {

		 busInfo5.SetActive(false);
		busInfo6.SetActive(false);
		busInfo7.SetActive(false);
		busInfo8.SetActive(false);
		busInfo9.SetActive(false);
		busInfo10.SetActive(false);
		 busInfo11.SetActive(false);
    }

    void Cheat()
    {
        for (int i = 1; i <= 6; i++)
        {
            PlayerPrefs.SetInt("Bus" + i + "Status", 1);
        }

    }

    /// <summary>
    /// Index 1 is always owned. For any other index, a saved status of 0, which is also the default
    /// when the key is missing, shows the lock, buy button, cash object and price; e.g. index 5
    /// with no key shows busPrices[3]. A status of 1 hides them, and any other value leaves the
    /// display as it was.
    /// </summary>
    void BusStatus(int busNumber)
    {

        if (busNumber != 1)
        {
            int busstatus = PlayerPrefs.GetInt("Bus" + busNumber + "Status");

            if (busstatus == 0)
            {
                Locked.SetActive(true);
                BuyButton.SetActive(true);
                carcash.SetActive(true);
                BusPriceText.text = busPrices[busNumber - 2] + " $";
            }
            else if (busstatus == 1)
            {
                HideLockAndResetPriceAfterInApp();
            }
        }
        else if (busNumber == 1)
        {
            HideLockAndResetPriceAfterInApp();
        }

    }

    /// <summary>
    /// Hides the lock, the buy button with its cash object, and the price; this runs for owned
    /// buses and for index 1.
    /// </summary>
    void HideLockAndResetPriceAfterInApp()
    {
        if (Locked)
        {
            Locked.SetActive(false);
        }
        else if (Locked != null)
        {
            GameObject.Find("locked").SetActive(false);
        }
        if (BuyButton)
        {
            BuyButton.SetActive(false);
            carcash.SetActive(false);
        }
        else if (BuyButton != null)
        {
            GameObject.Find("Buy").SetActive(false);
        }

        if (BusPriceText)
        {
            BusPriceText.text = string.Empty;
        }
        else if (BusPriceText != null)
        {
            GameObject.Find("BusPrice").GetComponent<Text>().text = string.Empty;
        }
    }


    /// <summary>
    /// The current index must be 2 or more, since index 1 would read busPrices[-1], and
    /// SelectButtonClicked only calls this for locked buses, which excludes index 1. Either dialog
    /// opens with the arrows and lock controls hidden, so the index cannot change while it is up.
    /// </summary>
    public void BuyButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        int cash = PlayerPrefs.GetInt("UserCash");
        if (cash >= busPrices[currentBus - 2])
        {
            BuyDialog.SetActive(true);
            HideLockedButtons();
        }
        else
        {
            NotEnoughCashDialog.SetActive(true);
            HideLockedButtons();
        }
    }

    void HideLockedButtons()
    {
        BuyButton.SetActive(false);
        Locked.SetActive(false);
        leftButton.SetActive(false);
        rightButton.SetActive(false);
    }
    void ShowLockedButtons()
    {
        BuyButton.SetActive(true);
        Locked.SetActive(true);
        leftButton.SetActive(true);
        rightButton.SetActive(true);
    }

    public void OkButtonNotEnoughCash()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        NotEnoughCashDialog.SetActive(false);
        ShowLockedButtons();

    }

    public void NoButtonClickedBuyDialog()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        BuyDialog.SetActive(false);
        ShowLockedButtons();
    }

    /// <summary>
    /// Reached only through the dialog that BuyButtonClicked opens when cash covers the price, so
    /// cash is not checked again here. Saves the owned status for this index and subtracts its
    /// price, e.g. 2000 cash minus a 1500 price leaves 500; the lock and buy button stay hidden
    /// from when the dialog opened.
    /// </summary>
    public void YesButtonClickedBuyDialog()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        BuyDialog.SetActive(false);
        leftButton.SetActive(true);
        rightButton.SetActive(true);

        PlayerPrefs.SetInt("Bus" + currentBus + "Status", 1);

        int cash = PlayerPrefs.GetInt("UserCash");
        cash -= busPrices[currentBus - 2];
        PlayerPrefs.SetInt("UserCash", cash);

        cashText.text = cash + string.Empty;
    }

    public void nextButtonClicked()
    {

        
    }

    /// <summary>
    /// An owned bus, or index 1, is saved as SelectedBus for gameplay, and the loading image is
    /// shown before the level selection scene loads; a locked bus opens the purchase flow instead.
    /// </summary>
    public void SelectButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        int busstatus = PlayerPrefs.GetInt("Bus" + currentBus + "Status");
        if (busstatus == 1 || currentBus==1)
        {
            //transferring the selected bus value to the gameplay
            PlayerPrefs.SetInt("SelectedBus", currentBus);

            GameObject.Find("Loading").GetComponent<Image>().enabled = true;
            Application.LoadLevel("LevelSelection");

        }
        else
        {
            BuyButtonClicked();
        }
    }

    /// <summary>
    /// The Unity Ads path credits 500 only after the ad finishes, in HandleShowResult, while the
    /// Google path credits 500 at once, before the ad is shown.
    /// </summary>
    public void VideoButtonClicked()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else if (FindObjectOfType<GoogleMobileAdsDemoScript>().IsRewardedVideoHasBeenLoaded())
        {
            int cash = PlayerPrefs.GetInt("UserCash");
            cash += 500;
            PlayerPrefs.SetInt("UserCash", cash);
            cashText.text = cash + string.Empty;
            FindObjectOfType<GoogleMobileAdsDemoScript>().ShowRewardedVideo();
        }
    }

    /// <summary>
    /// Only a finished ad pays; a skipped or failed result just logs.
    /// </summary>
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                int cash = PlayerPrefs.GetInt("UserCash");
                cash += 500;
                PlayerPrefs.SetInt("UserCash", cash);
                cashText.text = cash + string.Empty;
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

}
