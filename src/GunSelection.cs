/*
 * Drives the gun selection screen: it shows one gun at a time, unlocks guns with gold, trades
 * in-game cash for gold, grants gold for watched ads and opens store dialogs. Progress lives in
 * PlayerPrefs keys such as Gold, Cash, Unlocked plus an index, and LockLevels. Update rereads them
 * every frame to refresh the labels and the unlock or select buttons. ActiveCras sets currentGun
 * and shows its model, specs and highlight; the dialog openers hide the gun models, and Ok brings
 * the current one back. Real-money purchases go to IAPManager, which later calls
 * PurchasesSuccessfull or PurchasesNotInitialized on this component.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class GunSelection : MonoBehaviour {

    public Vector3 offset;

	public Transform[] guns;
    public GameObject[] gunsSpecs;
    public GameObject[] selectedImages;
    /// <summary>
    /// Index into guns, gunsSpecs, selectedImages and prices; set by ActiveCras and wrapped back
    /// into range by Update.
    /// </summary>
    int currentGun;
    /// <summary>
    /// Gold cost per gun, indexed like guns; a price of 0 means the gun needs no unlock.
    /// </summary>
    public int[] prices;

	public GameObject unlockbtn,lockBtn;
	/// <summary>
	/// Copy of prices[currentGun], refreshed in Update and read by Unlock as the amount to charge.
	/// </summary>
	private int currGunPrice;

	public Text price,price2,gold,cash,playerLvl;

    //LEVEL BY DIFFICULTY LEVEL
	public Image lvlImage;
	private float lvlImageFill;

	public GameObject selectbtn;

    public GameObject cashDialog, storeDialog, inAppDialog, noAdsDia, yesAdsDia, purchasesFailedDia ,purchasesSuccessDia, adsRemoverDia;
    public Text purchasesSuccText;

    // SCENE LOADING WITH PROGRESS
    public GameObject loadingScreenBG;
    public Image fillImage;

    private int resumeGunIndex;

    public GameObject storeGOB, inappGOB, removeAdButton;
    public Text gunName;


    void Awake(){
        // Requires a live object tagged Admob that carries AdmobAds; if none exists, this chained
        // lookup throws.
        GameObject.FindGameObjectWithTag("Admob").GetComponent<AdmobAds>().HideBanner();
    }

	void Start () {
        // Restores normal time scale, because the delayed ShowStoreTut call below runs on scaled
        // time and would never fire at a scale of zero.
        Time.timeScale = 1;
        cashDialog.SetActive(false);
        noAdsDia.SetActive(false);
        yesAdsDia.SetActive(false);
        storeDialog.SetActive(false);
        inAppDialog.SetActive(false);
        purchasesSuccessDia.SetActive(false);
        gunName.text = "Pistol";
        purchasesFailedDia.SetActive(false);
        adsRemoverDia.SetActive(false);

        PlayerPrefs.SetInt("FirstTime", 1);
        // Starts on gun 0, which also sets currentGun.
        ActiveCras (0);
        // The fill is (LockLevels + 1) / 10 in float math, so LockLevels 4 fills the bar halfway,
        // and the label below shows the same value as Lvl 5.
        lvlImageFill = (PlayerPrefs.GetInt ("LockLevels")+1);
		lvlImageFill = lvlImageFill/10;
		lvlImage.fillAmount = lvlImageFill;
        playerLvl.text = "Lvl "+(PlayerPrefs.GetInt("LockLevels")+1).ToString();

        Invoke("ShowStoreTut", 1);
    }

    private void ShowStoreTut()
    {
        // A missing key reads as 0, so the store tutorial appears only once; storing 2 blocks it
        // on later visits.
        if (PlayerPrefs.GetInt("ShowStoreTut") == 0)
        {
            PlayerPrefs.SetInt("ShowStoreTut", 2);
            storeGOB.SetActive(true);
        }
    }

    public void ShowInappTut()
    {
        // Same one-time rule as ShowStoreTut, applied to the in-app tutorial.
        if (PlayerPrefs.GetInt("ShowInappTut") == 0)
        {
            PlayerPrefs.SetInt("ShowInappTut", 2);
            inappGOB.SetActive(true);
        }
    }


	public float speed =2.5f;

	void Update () {

        // Balances are reread from PlayerPrefs every frame, so purchases and ad rewards appear
        // without any explicit refresh call.
        gold.text = PlayerPrefs.GetInt("Gold").ToString();
        cash.text = PlayerPrefs.GetInt("Cash").ToString();


        // Wraps an index one step past either end, for example -1 to the last gun and guns.Length
        // to 0.
        if (currentGun < 0) {
			currentGun = guns.Length - 1;
		}
		if (currentGun == guns.Length) {
			currentGun = 0;
		}
		// Here currGunPrice still holds the value from the previous frame, because it is refreshed
		// from prices just below.
		if(currGunPrice == 0 || PlayerPrefs.GetInt("Unlocked"+currentGun)== currentGun)  {
			price.text = " ";
			price2.text = " ";
		}
		else{
			price2.text = "Unlock At";
			price.text = currGunPrice.ToString()+" GOLD";
		}
		currGunPrice = prices[currentGun];
		// A gun counts as owned when its Unlocked key equals its own index, which is exactly what
		// Unlock stores. Because a missing key reads as 0, gun 0 always passes.
		if(currGunPrice == 0 || PlayerPrefs.GetInt("Unlocked"+currentGun)== currentGun ){
			unlockbtn.SetActive(false);
			lockBtn.SetActive(false);
			selectbtn.SetActive(true);
		}
		else {
			lockBtn.SetActive(true);
			unlockbtn.SetActive(true);
			selectbtn.SetActive (false);
		}
	}

    /// <summary>
    /// Loads scene a asynchronously and copies its progress into fillImage each frame until it is
    /// done; it stores the operation in the shared ao field.
    /// </summary>
    IEnumerator LoadLevelWithRealProgressBar(int a)
    {
        ao = SceneManager.LoadSceneAsync(a);
        ao.allowSceneActivation = true;

        while (!ao.isDone)
        {
            fillImage.fillAmount = ao.progress;
            // Progress of exactly 0.9 is shown as a full bar.
            if(ao.progress == 0.9f)
            {
                fillImage.fillAmount = 1;
            }
            yield return null;
        }
    }


    /// <summary>
    /// Hides the guns and plays a Unity ad if one is ready. The 20 gold reward is added only when
    /// the callback reports Finished, but yesAdsDia opens right after Show, without waiting for
    /// that callback.
    /// </summary>
    public void FreeGold(){
        HideAllGuns();
        if (Advertisement.IsReady())
        {
            Advertisement.Show(new ShowOptions { resultCallback = result =>
            {
                if (result == ShowResult.Finished)
                    PlayerPrefs.SetInt("Gold", (PlayerPrefs.GetInt("Gold") + 20));
            }});
            yesAdsDia.SetActive(true);
        }
        else 
            noAdsDia.SetActive(true);
    }

	public void Unlock()
    {
        // Charges currGunPrice, stores the gun index under its Unlocked key so that Update treats
        // the gun as owned, and sets unlockedLevels to 0. Without enough gold it opens the store
        // dialog instead.
        if (PlayerPrefs.GetInt("Gold") >= currGunPrice)
        {
            PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") - currGunPrice);
            PlayerPrefs.SetInt("Unlocked" + currentGun, currentGun);
            PlayerPrefs.SetInt("unlockedLevels", 0);
        }
        else
        {
            HideAllGuns();
            storeDialog.SetActive(true);
        }
    }

    /// <summary>
    /// Closes every dialog and shows the current gun again, since the dialog openers hid its model
    /// through HideAllGuns.
    /// </summary>
    public void Ok(){
        ActiveCras(currentGun);
        storeDialog.SetActive(false);
        inAppDialog.SetActive(false);
        noAdsDia.SetActive(false);
        adsRemoverDia.SetActive(false);
        purchasesSuccessDia.SetActive(false);
        yesAdsDia.SetActive(false);
        purchasesFailedDia.SetActive(false);
        cashDialog.SetActive(false);
    }

    public void Select()
    {
        HideAllGuns();
        // Saves the chosen index under the SelectedCar key.
        PlayerPrefs.SetInt("SelectedCar",currentGun);
    }

    public void PreviousLevel() {
        HideAllGuns();
        // Loads the scene one build index below the current one.
        LoadTheLevel(SceneManager.GetActiveScene().buildIndex - 1);
    }

    AsyncOperation ao;

    public void LoadTheLevel(int a)
    {
        // Shows the loading screen before starting the coroutine that drives fillImage.
        loadingScreenBG.SetActive(true);
        fillImage.gameObject.SetActive(true);
        StartCoroutine(LoadLevelWithRealProgressBar(a));
    }

   
    /// ///////////////
    ///           //// HIDE OTHER GUNS AND SHOW SELECT ONE
    /// ////////////
    public void ActiveCras(int j)
    {
        currentGun = j; //ASSIGN IT AS A CURRENT IND IN THE ARRAY
        // Shows the model, specs and highlight only for index j and hides them for every other
        // index; gunsSpecs and selectedImages must be at least as long as guns.
        for (int a = 0; a < guns.Length; a++)
        {
            if (a == j)
            {
                guns[a].gameObject.SetActive(true);
                gunsSpecs[a].SetActive(true);
                selectedImages[a].SetActive(true);
            }
            else
            {
                guns[a].gameObject.SetActive(false);
                gunsSpecs[a].SetActive(false);
                selectedImages[a].SetActive(false);
            }
        }
    }

    public void ShowGunName(int j)
    {
        // Maps indices 0 to 4 onto fixed names; any other index shows Unknown.
        if (j == 0)
            gunName.text = "Pistol";
        else if (j == 1)
            gunName.text = "MP5";
        else if (j == 2)
            gunName.text = "M4";
        else if (j == 3)
            gunName.text = "AK 47";
        else if (j == 4)
            gunName.text = "ShotGun";
        else
            gunName.text = "Unknown";
    }


    //IN APP PURCHASES
    /// <summary>
    /// BUY 100 GOLD TOKENS USING IN-GAME CASH 
    /// </summary>
    public void Buy100GoldOffer()
    {
        // 500 cash buys 100 gold. With less cash, the store and in-app dialogs close and the cash
        // dialog opens.
        if (PlayerPrefs.GetInt("Cash") >= 500)
        {
            PlayerPrefs.SetInt("Cash", (PlayerPrefs.GetInt("Cash") - 500));
            PlayerPrefs.SetInt("Gold", (PlayerPrefs.GetInt("Gold") + 100));
        }
        else
        {
            storeDialog.SetActive(false);
            inAppDialog.SetActive(false);
            cashDialog.SetActive(true);
        }
    }

    /// <summary>
    /// BUY 200 GOLD TOKENS USING IN-GAME CASH 
    /// </summary>
    public void Buy200GoldOffer()
    {
        // 800 cash for 200 gold, with the same fallback as Buy100GoldOffer.
        if (PlayerPrefs.GetInt("Cash") >= 800)
        {
            PlayerPrefs.SetInt("Cash", (PlayerPrefs.GetInt("Cash") - 800));   // DETUCT COST FROM BANK
            PlayerPrefs.SetInt("Gold", (PlayerPrefs.GetInt("Gold") + 200));   // ADD REWARD TO BANK
        }
        else
        {
            storeDialog.SetActive(false);
            inAppDialog.SetActive(false);
            cashDialog.SetActive(true);
        }
    }

    /// <summary>
    /// BUY 300 GOLD TOKENS USING IN-GAME CASH 
    /// </summary>

    public void Buy300GoldOffer()
    {
        // 1500 cash for 300 gold, with the same fallback.
        if (PlayerPrefs.GetInt("Cash") >= 1500)
        {
            PlayerPrefs.SetInt("Cash", (PlayerPrefs.GetInt("Cash") - 1500));   // DETUCT COST FROM BANK
            PlayerPrefs.SetInt("Gold", (PlayerPrefs.GetInt("Gold") + 300));   // ADD REWARD TO BANK
        }
        else
        {
            storeDialog.SetActive(false);
            inAppDialog.SetActive(false);
            cashDialog.SetActive(true);
        }
    }

    /// <summary>
    /// BUY 400 GOLD TOKENS USING IN-GAME CASH 
    /// </summary>
    public void Buy400GoldOffer()
    {
        // 2500 cash for 400 gold, with the same fallback.
        if (PlayerPrefs.GetInt("Cash") >= 2500)
        {
            PlayerPrefs.SetInt("Cash", (PlayerPrefs.GetInt("Cash") - 2500));   // DETUCT COST FROM BANK
            PlayerPrefs.SetInt("Gold", (PlayerPrefs.GetInt("Gold") + 400));   // ADD REWARD TO BANK
        }
        else
        {
            storeDialog.SetActive(false);
            inAppDialog.SetActive(false);
            cashDialog.SetActive(true);
        }
    }


    /// <summary>
    /// Hides only the gun models; specs and highlights keep their state until ActiveCras runs
    /// again.
    /// </summary>
    private void HideAllGuns(){
        for (int a = 0; a < guns.Length; a++)   
        {
            guns[a].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Each dialog opener hides the guns and then switches which dialog is visible.
    /// </summary>
    public void ShowStore(){
        HideAllGuns();
        storeDialog.SetActive(true);
        inAppDialog.SetActive(false);
        cashDialog.SetActive(false);
    }

    public void ShowAdsRemover()
    {
        HideAllGuns();
        adsRemoverDia.SetActive(true);
        storeDialog.SetActive(false);
        inAppDialog.SetActive(false);
        cashDialog.SetActive(false);
    }

    public void ShowInApPurchases(){
        HideAllGuns();
        storeDialog.SetActive(false);
        inAppDialog.SetActive(true);
        cashDialog.SetActive(false);
    }

    public void Buy100GoldInApp()
    {
        // Starts a real-money purchase; the outcome comes back later when IAPManager calls
        // PurchasesSuccessfull or PurchasesNotInitialized here.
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

    public void BuyNoAdsInApp()
    {
        IAPManager.instance.BuyNoAd();
    }

    /// <summary>
    /// IAPManager calls this both when the store is not initialized and when a purchase fails, so
    /// it shows the failure dialog in either case.
    /// </summary>
    public void PurchasesNotInitialized()
    {
        storeDialog.SetActive(false);
        inAppDialog.SetActive(false);
        cashDialog.SetActive(false);
        purchasesFailedDia.SetActive(true);
        purchasesSuccessDia.SetActive(false);
    }

    public void PurchasesSuccessfull(int i)
    {
        // Codes 1 to 4 match the gold packs, 5 the story unlock and 6 ad removal. Any other code
        // keeps the previous text but still opens the success dialog.
        if (i == 1)
            purchasesSuccText.text = "Congratulations ! you have just purchased 100 Golds";
        else if (i == 2)
            purchasesSuccText.text = "Congratulations ! you have just purchased 200 Golds";
        else if (i == 3)
            purchasesSuccText.text = "Congratulations ! you have just purchased 300 Golds";
        else if (i == 4)
            purchasesSuccText.text = "Congratulations ! you have just purchased 400 Golds";
        else if (i == 5)
            purchasesSuccText.text = "Congratulations ! you have Unlocked the Story 2";
        else if (i == 6)
            purchasesSuccText.text = "Congratulations ! You wont be seeing any Ad now !";

        storeDialog.SetActive(false);
        inAppDialog.SetActive(false);
        cashDialog.SetActive(false);
        purchasesSuccessDia.SetActive(true);
        purchasesFailedDia.SetActive(false);
    }

    public void RemoveAds()
    {
        // The purchase finishes asynchronously, so the AdsPurchased check right after it hides the
        // button only if ShowAds was already set.
        IAPManager.instance.BuyNoAd();
        removeAdButton.GetComponent<AdsPurchased>().Start();
    }
}
