/*
 * Runs the level-selection scene. It unlocks level buttons from the saved "LockLevels" progress,
 * lets the player pick a story and then a mission, and loads the chosen scene behind a progress
 * bar. PlayerPrefs keys ("LockLevels", "StoryLevel", "SelectedCar", "Gold", "Cash", "ShowAds")
 * hold the shared state, and Update mirrors gold and cash every frame. Store dialogs either trade
 * Cash for Gold locally or pass real-money purchases to IAPManager, whose results are shown
 * through PurchasesSuccessfull or PurchasesNotInitialized. Gun models are hidden while a dialog or
 * the loading screen is open, and Ok or ActiveCras show one again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ChartboostSDK;
using UnityEngine.Advertisements;

public class LevelSelection : MonoBehaviour
{
    #region VARIABLES
    /// <summary>
    /// Highest unlocked button index, read from "LockLevels" and clamped to the last valid index of
    /// Buttons.
    /// </summary>
    int unlockLevels;
    public GameObject[] Buttons;
    public GameObject storyBoard;
    public GameObject storyBoardSprie;
    public GameObject[] storyLevels;
    Image storyBoardImg;
    public Sprite[] storyImages;
    public Sprite defaultSprite;
    public GameObject[] guns;
    public GameObject cashDialog, storeDialog, noAdsDia, yesAdsDia, inAppDialog, purchasesFailedDia, purchasesSuccessDia;
    public GameObject adsRemover, storyUnlocker, storyUnlocker3, storyUnlockerButton;
    public Text gold, cash, playerLvl, purchasesSuccText;
    public Image lvlImage;
    /// <summary>
    /// Fill fraction of the level bar, computed in float as (LockLevels + 1) / 5.
    /// </summary>
    float lvlImageFill;
    public Sprite Empty;
    public Text recomendedGunText, whatStoryText, levelRewardText;
    TextTyper textWriter;
    /// <summary>
    /// Build index of the mission last picked in LevelOfStory. LoadLevel loads the scene at this
    /// index.
    /// </summary>
    int levelCounter;

    public GameObject selectLevelBtn;
    float whatStoryToLoad;
    int currentGun;
    AsyncOperation ao;
    /// <summary>
    /// Static, so the value lasts across scene loads for the whole session. AdsManipulation cycles
    /// it 0 → 1 → 2 → 0 to rotate between ad networks.
    /// </summary>
    public static int adsCounter = 0;
    public GameObject loadingScreenBG;
    public Image fillImage;
    #endregion


    void Awake()
    {
        // Sets time scale back to 1, because a previous scene may have left it at another value.
        Time.timeScale = 1;

        // Needs an object tagged "Admob" carrying AdmobAds. If none exists, the lookup returns
        // null and this line throws.
        GameObject.FindGameObjectWithTag("Admob").GetComponent<AdmobAds>().HideBanner();
        // Called in Awake so the buttons are unlocked before any Start runs and before the first
        // frame is drawn.
        CheckForLevels();
    }

    /// <summary>
    /// Enables buttons 0 through unlockLevels inclusive and clears each one's first child sprite.
    /// For example, LockLevels = 2 enables buttons 0, 1 and 2. With 5 buttons, a stored value of 10
    /// is clamped to 4, so no index goes out of range. Buttons beyond that point are left in
    /// whatever state they already had.
    /// </summary>
    void CheckForLevels()
    {
        unlockLevels = PlayerPrefs.GetInt("LockLevels");
        if (unlockLevels >= Buttons.Length)
        {
            unlockLevels = Buttons.Length - 1;
        }
        // The condition uses <=, because unlockLevels is an index and not a count.
        for (int i = 0; i <= unlockLevels; i++)
        {
            // Replaces the sprite on the button's first child with Empty. This assumes every
            // button has an Image on its child 0.
            Buttons[i].transform.GetChild(0).GetComponent<Image>().sprite = Empty;
            Buttons[i].GetComponent<Button>().interactable = true;
        }
    }

    void Start()
    {
        storyBoard.SetActive(true);
        textWriter = whatStoryText.GetComponent<TextTyper>();
        storyBoardImg = storyBoardSprie.GetComponent<Image>();



        // BackToStorySelection uses textWriter and storyBoardImg, so both must be fetched first.
        // It also hides every story panel, which whatStoryShouldActive may reopen below.
        BackToStorySelection();
        GunsHandler();
        // For example, LockLevels = 2 gives 3 / 5 = 0.6 fill. Values of 4 and above give 1 or
        // more, and Unity's fillAmount clamps these to 1.
        lvlImageFill = PlayerPrefs.GetInt("LockLevels") + 1;

        lvlImageFill = lvlImageFill / 5;
        lvlImage.fillAmount = lvlImageFill;


        // Shows the player level as one more than the saved LockLevels index.
        playerLvl.text = "Lvl " + (PlayerPrefs.GetInt("LockLevels") + 1).ToString();
        recomendedGunText.text = string.Empty;
        levelRewardText.text = string.Empty;
        selectLevelBtn.SetActive(false);
        cashDialog.SetActive(false);
        purchasesSuccessDia.SetActive(false);
        noAdsDia.SetActive(false);
        adsRemover.SetActive(false);
        storyUnlocker.SetActive(false);
        yesAdsDia.SetActive(false);
        storeDialog.SetActive(false);
        inAppDialog.SetActive(false);
        purchasesFailedDia.SetActive(false);
        // Reopens the story the player last had open. A saved 0 leaves the story picker showing.
        whatStoryShouldActive(PlayerPrefs.GetInt("StoryLevel"));

        // A "ShowAds" value of 0, which is also the result when the key is missing, means ads are
        // on. Any value of 1 or more skips them.
        if (PlayerPrefs.GetInt("ShowAds") < 1)
        {
            AdsManipulation();
        }
    }

    /// <summary>
    /// Shows one interstitial per call and rotates networks in this order: AdMob first, then Unity
    /// Ads, then Chartboost, then back to AdMob.
    /// </summary>
    private void AdsManipulation()
    {
        if (adsCounter == 0)
        {
            adsCounter = 1;
            GameObject.FindGameObjectWithTag("Admob").GetComponent<AdmobAds>().ShowInterstitial();
        }
        else if (adsCounter == 1)
        {
            adsCounter = 2;
            Advertisement.Show();
        }
        else if (adsCounter == 2)
        {
            adsCounter = 0;
            // If Chartboost has nothing cached, this call only requests a cache, so no ad appears
            // this time, but a later turn can show one.
            if(Chartboost.hasInterstitial(CBLocation.Default))
                Chartboost.showInterstitial(CBLocation.Default);
            else
                Chartboost.cacheInterstitial(CBLocation.Default);
        }
    }

    /// <summary>
    /// Rereads Gold and Cash every frame, so changes from purchases or the gold offers appear
    /// without any explicit refresh.
    /// </summary>
    void Update()
    {
        gold.text = PlayerPrefs.GetInt("Gold").ToString();
        cash.text = PlayerPrefs.GetInt("Cash").ToString();

    }

    /// <summary>
    /// Loads the scene whose build index LevelOfStory stored. The select button stays hidden until
    /// LevelOfStory has run.
    /// </summary>
    public void LoadLevel()
    {
        LoadTheLevel(levelCounter);
    }

    /// <summary>
    /// `a` is a scene build index, not a position within a story. Indices 4–13 are story 1, 14–23
    /// story 2 and 24–33 story 3. Each branch sets the typed description, the recommended gun and
    /// reward texts, stores `a` in levelCounter and shows the select button.
    /// </summary>
    public void LevelOfStory(int a)
    {
        if (a == 4)
        {
            textWriter.SetTypeWriterText("First Level of Story 1");
            recomendedGunText.text = "Recomended Gun : Pistol";
            levelRewardText.text = "Reward : 100$";
            levelCounter = a;
            selectLevelBtn.SetActive(true);
        }
        else if (a == 5)
        {
            textWriter.SetTypeWriterText("2nd Level of Story 1");
            recomendedGunText.text = "Recomended Gun : Pistol";
            levelRewardText.text = "Reward : 130$";
            levelCounter = a;
            selectLevelBtn.SetActive(true);
        }
        else if (a == 6)
        {
            textWriter.SetTypeWriterText("3rd Level of Story 1");
            recomendedGunText.text = "Recomended Gun : Pistol";
            levelRewardText.text = "Reward : 150$";
            levelCounter = a;
            selectLevelBtn.SetActive(true);
        }
        else if (a == 7)
        {
            textWriter.SetTypeWriterText("4th Level of Story 1");
            recomendedGunText.text = "Recomended Gun : MP5";
            levelRewardText.text = "Reward : 200$";
            levelCounter = a;
            selectLevelBtn.SetActive(true);
        }
        else if (a == 8)
        {
            textWriter.SetTypeWriterText("5th Level of Story 1");
            recomendedGunText.text = "Recomended Gun : MP5";
            levelRewardText.text = "Reward : 200$";
            levelCounter = a;
            selectLevelBtn.SetActive(true);
        }
        else if (a == 9)
        {
            textWriter.SetTypeWriterText("6th Level of Story 1");
            recomendedGunText.text = "Recomended Gun : MP5";
            levelRewardText.text = "Reward : 200$";
            levelCounter = a;
            selectLevelBtn.SetActive(true);
        }
        else if (a == 10)
        {
            textWriter.SetTypeWriterText("7th Level of Story 1");
            recomendedGunText.text = "Recomended Gun : MP5";
            levelRewardText.text = "Reward : 200$";
            levelCounter = a;
            selectLevelBtn.SetActive(true);
        }
        else if (a == 11)
        {
            textWriter.SetTypeWriterText("8th Level of Story 1");
            recomendedGunText.text = "Recomended Gun : M4";
            levelRewardText.text = "Reward : 250$";
            levelCounter = a;
            selectLevelBtn.SetActive(true);
        }
        else if (a == 12)
        {
            textWriter.SetTypeWriterText("9th Level of Story 1");
            recomendedGunText.text = "Recomended Gun : M4";
            levelRewardText.text = "Reward : 250$";
            levelCounter = a;
            selectLevelBtn.SetActive(true);
        }
        else if (a == 13)
        {
            textWriter.SetTypeWriterText("10th Level of Story 1");
            recomendedGunText.text = "Recomended Gun : M4";
            levelRewardText.text = "Reward : 250$";
            levelCounter = a;
            selectLevelBtn.SetActive(true);
        }
        else if (a == 14)
        {
            textWriter.SetTypeWriterText("1st Level of Story 2");
            recomendedGunText.text = "Recomended Gun : M4";
            levelRewardText.text = "Reward : 250$";
            levelCounter = a;
            selectLevelBtn.SetActive(true);
        }
        else if (a == 15)
        {
            textWriter.SetTypeWriterText("2nd Level of Story 2");
            recomendedGunText.text = "Recomended Gun : M4";
            levelRewardText.text = "Reward : 250$";
            levelCounter = a;
            selectLevelBtn.SetActive(true);
        }
        else if (a == 16)
        {
            textWriter.SetTypeWriterText("3rd Level of Story 2");
            recomendedGunText.text = "Recomended Gun : AK47";
            levelRewardText.text = "Reward : 300$";
            levelCounter = a;
            selectLevelBtn.SetActive(true);
        }
        else if (a == 17)
        {
            textWriter.SetTypeWriterText("4th Level of Story 2");
            recomendedGunText.text = "Recomended Gun : AK47";
            levelRewardText.text = "Reward : 350$";
            levelCounter = a;
            selectLevelBtn.SetActive(true);
        }
        else if (a == 18)
        {
            textWriter.SetTypeWriterText("5th Level of Story 2");
            recomendedGunText.text = "Recomended Gun : AK47";
            levelRewardText.text = "Reward : 350$";
            levelCounter = a;
            selectLevelBtn.SetActive(true);
        }
        else if (a == 19)
        {
            textWriter.SetTypeWriterText("6th Level of Story 2");
            recomendedGunText.text = "Recomended Gun : AK47";
            levelRewardText.text = "Reward : 350$";
            levelCounter = a;
            selectLevelBtn.SetActive(true);
        }
        else if (a == 20)
        {
            textWriter.SetTypeWriterText("7th Level of Story 2");
            recomendedGunText.text = "Recomended Gun : AK47";
            levelRewardText.text = "Reward : 350$";
            levelCounter = a;
            selectLevelBtn.SetActive(true);
        }
        else if (a == 21)
        {
            textWriter.SetTypeWriterText("8th Level of Story 2");
            recomendedGunText.text = "Recomended Gun : Shotgun";
            levelRewardText.text = "Reward : 350$";
            levelCounter = a;
            selectLevelBtn.SetActive(true);
        }
        else if (a == 22)
        {
            textWriter.SetTypeWriterText("9th Level of Story 2");
            recomendedGunText.text = "Recomended Gun : Shotgun";
            levelRewardText.text = "Reward : 350$";
            levelCounter = a;
            selectLevelBtn.SetActive(true);
        }
        else if (a == 23)
        {
            textWriter.SetTypeWriterText("10th Level of Story 2");
            recomendedGunText.text = "Recomended Gun : Shotgun";
            levelRewardText.text = "Reward : 350$";
            levelCounter = a;
            selectLevelBtn.SetActive(true);
        }
        else if (a == 24)
        {
            textWriter.SetTypeWriterText("1st Level of Story 3");
            recomendedGunText.text = "Recomended Gun : Shotgun";
            levelRewardText.text = "Reward : 200$";
            levelCounter = a;
            selectLevelBtn.SetActive(true);
        }
        else if (a == 25)
        {
            textWriter.SetTypeWriterText("2nd Level of Story 3");
            recomendedGunText.text = "Recomended Gun : M4";
            levelRewardText.text = "Reward : 250$";
            levelCounter = a;
            selectLevelBtn.SetActive(true);
        }
        else if (a == 26)
        {
            textWriter.SetTypeWriterText("3rd Level of Story 3");
            recomendedGunText.text = "Recomended Gun : M4";
            levelRewardText.text = "Reward : 250$";
            levelCounter = a;
            selectLevelBtn.SetActive(true);
        }
        else if (a == 27)
        {
            textWriter.SetTypeWriterText("4th Level of Story 3");
            recomendedGunText.text = "Recomended Gun : M4";
            levelRewardText.text = "Reward : 250$";
            levelCounter = a;
            selectLevelBtn.SetActive(true);
        }
        else if (a == 28)
        {
            textWriter.SetTypeWriterText("5th Level of Story 3");
            recomendedGunText.text = "Recomended Gun : AK47";
            levelRewardText.text = "Reward : 300$";
            levelCounter = a;
            selectLevelBtn.SetActive(true);
        }
        else if (a == 29)
        {
            textWriter.SetTypeWriterText("6th Level of Story 3");
            recomendedGunText.text = "Recomended Gun : AK47";
            levelRewardText.text = "Reward : 350$";
            levelCounter = a;
            selectLevelBtn.SetActive(true);
        }
        else if (a == 30)
        {
            textWriter.SetTypeWriterText("7th Level of Story 3");
            recomendedGunText.text = "Recomended Gun : AK47";
            levelRewardText.text = "Reward : 350$";
            levelCounter = a;
            selectLevelBtn.SetActive(true);
        }
        else if (a == 31)
        {
            textWriter.SetTypeWriterText("8th Level of Story 3");
            recomendedGunText.text = "Recomended Gun : AK47";
            levelRewardText.text = "Reward : 350$";
            levelCounter = a;
            selectLevelBtn.SetActive(true);
        }
        else if (a == 32)
        {
            textWriter.SetTypeWriterText("9th Level of Story 3");
            recomendedGunText.text = "Recomended Gun : AK47";
            levelRewardText.text = "Reward : 350$";
            levelCounter = a;
            selectLevelBtn.SetActive(true);
        }
        else if (a == 33)
        {
            textWriter.SetTypeWriterText("10th Level of Story 3");
            recomendedGunText.text = "Recomended Gun : Shotgun";
            levelRewardText.text = "Reward : 350$";
            levelCounter = a;
            selectLevelBtn.SetActive(true);
        }
        else
        {
            textWriter.SetTypeWriterText("Unknown Level");
            recomendedGunText.text = "Recomended Gun : Pistol";
            levelRewardText.text = "Reward : 200$";
            levelCounter = a;
            selectLevelBtn.SetActive(true);
        }
    }

    /// <summary>
    /// Shows only the gun at the index saved under "SelectedCar". If the index is out of range,
    /// every gun is hidden.
    /// </summary>
    void GunsHandler()
    {
        currentGun = PlayerPrefs.GetInt("SelectedCar");
        for (int i = 0; i < guns.Length; i++)
        {
            if (i == currentGun)
            {
                guns[i].SetActive(true);
            }
            else
            {
                guns[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// When ads are on, tries Unity Ads first, then an AdMob interstitial, and falls back to
    /// Chartboost at the "LevelSelection" location. The scene load then starts right away, without
    /// waiting for the ad.
    /// </summary>
    public void BckBtn()
    {
        if (PlayerPrefs.GetInt("ShowAds") < 1)
        {
            if (Advertisement.IsReady())
            {
                Advertisement.Show();
            }
            else if (!Advertisement.IsReady())
            {
                if (GameObject.FindGameObjectWithTag("Admob").GetComponent<AdmobAds>().IsInterstitialAvailable())
                {
                    GameObject.FindGameObjectWithTag("Admob").GetComponent<AdmobAds>().ShowInterstitial();
                }
                else
                {
                    Chartboost.showInterstitial(CBLocation.locationFromName("LevelSelection"));
                }
            }
        }
        // Goes back to the scene one build index below this one.
        LoadTheLevel(SceneManager.GetActiveScene().buildIndex - 1);
    }

    /// <summary>
    /// Hides the gun models and shows the loading background and fill bar before the async load
    /// starts, so they cover the screen while the load runs.
    /// </summary>
    public void LoadTheLevel(int a)
    {
        HideAllGuns();
        loadingScreenBG.SetActive(true);
        fillImage.gameObject.SetActive(true);
        StartCoroutine(LoadLevelWithRealProgressBar(a));
    }

    /// <summary>
    /// `storyCounter` is a 0-based index into storyImages and storyLevels. Only the chosen panel is
    /// activated. Other panels are hidden only if BackToStorySelection or whatStoryShouldActive hid
    /// them earlier. Unlike whatStoryShouldActive, this method does not save "StoryLevel".
    /// </summary>
    public void UpdateStoryBoard(int storyCounter)
    {
        storyBoard.SetActive(false);
        storyBoardImg.sprite = storyImages[storyCounter];
        textWriter.SetTypeWriterText("Select the Mission.");
        recomendedGunText.text = string.Empty;
        levelRewardText.text = string.Empty;
        selectLevelBtn.SetActive(false);
        storyLevels[storyCounter].SetActive(true);
    }

    /// <summary>
    /// Trades 500 Cash for 50 Gold. For example, with Cash = 600 the result is Cash 100 and Gold +
    /// 50. If Cash is short, the store dialog is swapped for the cash dialog and nothing is spent.
    /// </summary>
    public void Buy50GoldOffer()
    {
        if (PlayerPrefs.GetInt("Cash") >= 500)
        {
            PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") - 500);
            PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") + 50);
        }
        else
        {
            storeDialog.SetActive(false);
            cashDialog.SetActive(true);
        }
    }

    /// <summary>
    /// Same pattern, at 800 Cash for 100 Gold.
    /// </summary>
    public void Buy100GoldOffer()
    {
        if (PlayerPrefs.GetInt("Cash") >= 800)
        {
            PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") - 800);
            PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") + 100);
        }
        else
        {
            storeDialog.SetActive(false);
            cashDialog.SetActive(true);
        }
    }

    /// <summary>
    /// Same pattern, at 1500 Cash for 200 Gold.
    /// </summary>
    public void Buy200GoldOffer()
    {
        if (PlayerPrefs.GetInt("Cash") >= 1500)
        {
            PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") - 1500);
            PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") + 200);
        }
        else
        {
            storeDialog.SetActive(false);
            cashDialog.SetActive(true);
        }
    }

    /// <summary>
    /// Same pattern, at 2500 Cash for 400 Gold.
    /// </summary>
    public void Buy400GoldOffer()
    {
        if (PlayerPrefs.GetInt("Cash") >= 2500)
        {
            PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") - 2500);
            PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") + 400);
        }
        else
        {
            storeDialog.SetActive(false);
            cashDialog.SetActive(true);
        }
    }


    /// <summary>
    /// Returns to the story picker. It restores the default image and prompt, clears the mission
    /// texts, hides the select button and closes every story panel.
    /// </summary>
    public void BackToStorySelection()
    {
        storyBoard.SetActive(true);
        storyBoardImg.sprite = defaultSprite;
        textWriter.SetTypeWriterText("Select the Story you want to play");
        recomendedGunText.text = string.Empty;
        levelRewardText.text = string.Empty;
        selectLevelBtn.SetActive(false);
        foreach (GameObject storyLevel in storyLevels)
        {
            storyLevel.SetActive(false);
        }

    }
    /// <summary>
    /// allowSceneActivation is true, so the scene switches in as soon as it has loaded. The loop
    /// updates the bar once per frame until then.
    /// </summary>
    IEnumerator LoadLevelWithRealProgressBar(int a)
    {
        ao = SceneManager.LoadSceneAsync(a);
        ao.allowSceneActivation = true;

        while (!ao.isDone)
        {
            fillImage.fillAmount = ao.progress;
            // Unity's load stage ends at a progress of 0.9, before activation. At that value the
            // bar is shown as full.
            if (ao.progress == 0.9f)
            {
                fillImage.fillAmount = 1;
            }
            // Waits one frame between updates.
            yield return null;
        }
    }

    /// <summary>
    /// Closes every dialog and shows the current gun again, which the dialog-opening methods had
    /// hidden.
    /// </summary>
    public void Ok()
    {
        ActiveCras(currentGun);
        storeDialog.SetActive(false);
        noAdsDia.SetActive(false);
        purchasesFailedDia.SetActive(false);
        purchasesSuccessDia.SetActive(false);
        adsRemover.SetActive(false);
        storyUnlocker.SetActive(false);
        storyUnlocker3.SetActive(false);
        inAppDialog.SetActive(false);
        yesAdsDia.SetActive(false);
        cashDialog.SetActive(false);
    }

    /// <summary>
    /// Makes `j` the current gun and shows only that model. The choice is not saved to
    /// "SelectedCar".
    /// </summary>
    public void ActiveCras(int j)
    {
        currentGun = j;
        for (int i = 0; i < guns.Length; i++)
        {
            if (i == j)
            {
                guns[i].SetActive(true);
            }
            else
            {
                guns[i].SetActive(false);
            }
        }
    }

    void HideAllGuns()
    {
        for (int i = 0; i < guns.Length; i++)
        {
            guns[i].SetActive(false);
        }
    }

    /// <summary>
    /// `a` is a 1-based story number, and 0 means the story picker. The value is saved under
    /// "StoryLevel" so Start can restore it. For example, a = 2 becomes index 1: storyImages[1] is
    /// shown and only storyLevels[1] is active. storyImages must have at least `a` entries.
    /// </summary>
    public void whatStoryShouldActive(int a)
    {
        PlayerPrefs.SetInt("StoryLevel", a);

        if (a == 0)
        {
        }
        else
        {
            a = a - 1;
            storyBoard.SetActive(false);
            storyBoardImg.sprite = storyImages[a];
            for (int i = 0; i < storyLevels.Length; i++)
            {
                if (a == i)
                {
                    storyLevels[i].SetActive(true);
                }
                else
                {
                    storyLevels[i].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Each Show… method hides the guns and opens one panel while closing the others it handles.
    /// </summary>
    public void ShowStore()
    {
        HideAllGuns();
        storeDialog.SetActive(true);
        cashDialog.SetActive(false);
        inAppDialog.SetActive(false);
        adsRemover.SetActive(false);
        storyUnlocker.SetActive(false);
    }

    public void ShowStoryRemover()
    {
        HideAllGuns();
        storeDialog.SetActive(false);
        cashDialog.SetActive(false);
        inAppDialog.SetActive(false);
        storyUnlocker.SetActive(true);
        adsRemover.SetActive(false);
    }

    /// <summary>
    /// Unlike ShowStoryRemover, this method leaves storyUnlocker in its current state.
    /// </summary>
    public void ShowStoryRemover3()
    {
        HideAllGuns();
        storeDialog.SetActive(false);
        cashDialog.SetActive(false);
        inAppDialog.SetActive(false);
        storyUnlocker3.SetActive(true);
        adsRemover.SetActive(false);
    }

    public void ShowInApPurchases()
    {
        HideAllGuns();
        storeDialog.SetActive(false);
        inAppDialog.SetActive(true);
        cashDialog.SetActive(false);
        storyUnlocker.SetActive(false);
        adsRemover.SetActive(false);
    }

    public void ShowAdsRemover()
    {
        HideAllGuns();
        storeDialog.SetActive(false);
        inAppDialog.SetActive(false);
        storyUnlocker.SetActive(false);
        cashDialog.SetActive(false);
        adsRemover.SetActive(true);
    }

    #region IN-APP-PURCHASES

    /// <summary>
    /// The purchase methods only forward the request to the IAPManager singleton. Results come back
    /// as calls to PurchasesSuccessfull or PurchasesNotInitialized.
    /// </summary>
    public void Buy100GoldInApp()
    {
        IAPManager.instance.Buy100Golds();
    }

    public void Buy200GoldInApp()
    {
        IAPManager.instance.Buy200Golds();
    }

    public void Buy300GoldInApp()
    {
        IAPManager.instance.Buy300Golds();
    }

    public void Buy400GoldInApp()
    {
        IAPManager.instance.Buy400Golds();
    }

    public void BuyFirstStory()
    {
        IAPManager.instance.BuyFirstStory();
    }

    public void BuyThirdStory()
    {
        IAPManager.instance.BuyThirdStory();
    }

    public void BuyNoAdsInApp()
    {
        IAPManager.instance.BuyNoAd();
    }

    /// <summary>
    /// Replaces any open store dialog with the purchase-failed dialog.
    /// </summary>
    public void PurchasesNotInitialized()
    {
        storeDialog.SetActive(false);
        inAppDialog.SetActive(false);
        cashDialog.SetActive(false);
        purchasesFailedDia.SetActive(true);
    }

    /// <summary>
    /// Codes 1–4 are gold packs of 100, 200, 300 and 400. Code 5 is a story unlock and code 6 is ad
    /// removal. Any other code leaves the previous message text in place, but the success dialog
    /// still opens.
    /// </summary>
    public void PurchasesSuccessfull(int i)
    {
        if (i == 1)
        {
            purchasesSuccText.text = "Congratulations ! you have just purchased 100 Golds";
        }
        else if (i == 2)
        {
            purchasesSuccText.text = "Congratulations ! you have just purchased 200 Golds";
        }
        else if (i == 3)
        {
            purchasesSuccText.text = "Congratulations ! you have just purchased 300 Golds";
        }
        else if (i == 4)
        {
            purchasesSuccText.text = "Congratulations ! you have just purchased 400 Golds";
        }
        else if (i == 5)
        {
            // Reruns the unlock pass so buttons covered by an updated "LockLevels" value become
            // usable at once.
            CheckForLevels();
            storyUnlockerButton.SetActive(false);
            purchasesSuccText.text = "Congratulations ! you have Unlocked this Story";
        }
        else if (i == 6)
        {
            purchasesSuccText.text = "Congratulations ! You wont be seeing any Ad now !";
        }
        storeDialog.SetActive(false);
        inAppDialog.SetActive(false);
        cashDialog.SetActive(false);
        storyUnlocker.SetActive(false);
        storyUnlocker3.SetActive(false);
        purchasesFailedDia.SetActive(false);
        purchasesSuccessDia.SetActive(true);
    }

    #endregion
}
