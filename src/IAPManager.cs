/*
 * Wraps Unity IAP for seven products: four consumable gold packs and three non-consumables for two
 * story unlocks and ad removal. Awake publishes the component as the static instance, and Start
 * initializes purchasing unless a controller already exists. OnInitialized stores the controller
 * and extension provider in static fields that outlive the component. The Buy methods route
 * through BuyProductID, which starts an asynchronous purchase that ends in ProcessPurchase or
 * OnPurchaseFailed. Results are written to the PlayerPrefs keys Gold, LockLevels and ShowAds, then
 * reported to whichever selection screen matches the active build index, 2 or 3, found by tag.
 */
using UnityEngine;
using System;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;

public class IAPManager : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Set in Awake, so the most recently awakened IAPManager is the one the selection screens
    /// call.
    /// </summary>
    public static IAPManager instance { get; set; }
    /// <summary>
    /// ProcessPurchase matches purchased products against these ids with an ordinal, case-sensitive
    /// comparison.
    /// </summary>
    public static string product100Gold = "buy100gold";
    public static string product200Gold = "buy200gold";
    public static string product300Gold = "buy300gold";
    public static string product400Gold = "buy400gold";
    public static string productNoAds = "buynoads";
    public static string productUnlockFirstStory = "buyfirststory";
    public static string productUnlockThirdStory = "buythirdstory";

    /// <summary>
    /// Static, so a store initialized once stays usable by later IAPManager instances after scene
    /// changes.
    /// </summary>
    private static IStoreController m_StoreController;   // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider;


    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // Skips initialization when a controller from an earlier instance already exists.
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        // Gold packs are consumable and can be bought repeatedly; the story unlocks and ad removal
        // are non-consumable.
        builder.AddProduct(product100Gold, ProductType.Consumable);
        builder.AddProduct(product200Gold, ProductType.Consumable);
        builder.AddProduct(product300Gold, ProductType.Consumable);
        builder.AddProduct(product400Gold, ProductType.Consumable);
        builder.AddProduct(productUnlockFirstStory, ProductType.NonConsumable);
        builder.AddProduct(productUnlockThirdStory, ProductType.NonConsumable);
        builder.AddProduct(productNoAds, ProductType.NonConsumable);

        // Initialization is asynchronous and ends in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        // True only after OnInitialized has stored both objects.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void Buy100Golds()
    {
        BuyProductID(product100Gold);
    }
    public void Buy200Golds()
    {
        BuyProductID(product200Gold);
    }
    public void Buy300Golds()
    {
        BuyProductID(product300Gold);
    }
    public void Buy400Golds()
    {
        BuyProductID(product400Gold);
    }
    public void BuyFirstStory()
    {
        BuyProductID(productUnlockFirstStory);
    }

    public void BuyThirdStory()
    {
        BuyProductID(productUnlockThirdStory);
    }

    public void BuyNoAd()
    {
        BuyProductID(productNoAds);
    }

    void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            // A product that is unknown or not available to purchase is ignored, with no log entry
            // and no dialog.
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                m_StoreController.InitiatePurchase(product);
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
            // Reports the failure to the active selection screen: build index 2 uses the
            // LevelSelection tagged StorySelection, and 3 uses the GunSelection tagged
            // GunSelection. Any other scene only logs.
            if (SceneManager.GetActiveScene().buildIndex == 2)
                GameObject.FindGameObjectWithTag("StorySelection").GetComponent<LevelSelection>().PurchasesNotInitialized();
            else if (SceneManager.GetActiveScene().buildIndex == 3)
                GameObject.FindGameObjectWithTag("GunSelection").GetComponent<GunSelection>().PurchasesNotInitialized();
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");

        // Stored statically; from here on IsInitialized returns true and BuyProductID can start
        // purchases.
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;

    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Only logs, so the controller stays null and later purchases take the not-initialized
        // path in BuyProductID.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)   // CALLED ON successfully product PURCHASED
    {
        // Each branch first grants its reward in PlayerPrefs, then notifies the active selection
        // screen with the code that PurchasesSuccessfull turns into a message: 1 to 4 for the gold
        // packs, 5 for either story unlock, 6 for ad removal.
        if (String.Equals(args.purchasedProduct.definition.id, product100Gold, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("Gold", (PlayerPrefs.GetInt("Gold") + 100));
            if (SceneManager.GetActiveScene().buildIndex == 2)
                GameObject.FindGameObjectWithTag("StorySelection").GetComponent<LevelSelection>().PurchasesSuccessfull(1);
            else if (SceneManager.GetActiveScene().buildIndex == 3)
                GameObject.FindGameObjectWithTag("GunSelection").GetComponent<GunSelection>().PurchasesSuccessfull(1);
	    }
        else if (String.Equals(args.purchasedProduct.definition.id, product200Gold, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("Gold", (PlayerPrefs.GetInt("Gold") + 200));
            if (SceneManager.GetActiveScene().buildIndex == 2)
                GameObject.FindGameObjectWithTag("StorySelection").GetComponent<LevelSelection>().PurchasesSuccessfull(2);
            else if (SceneManager.GetActiveScene().buildIndex == 3)
                GameObject.FindGameObjectWithTag("GunSelection").GetComponent<GunSelection>().PurchasesSuccessfull(2);
	    }
        else if (String.Equals(args.purchasedProduct.definition.id, product300Gold, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("Gold", (PlayerPrefs.GetInt("Gold") + 300));
            if (SceneManager.GetActiveScene().buildIndex == 2)
                GameObject.FindGameObjectWithTag("StorySelection").GetComponent<LevelSelection>().PurchasesSuccessfull(3);
            else if (SceneManager.GetActiveScene().buildIndex == 3)
                GameObject.FindGameObjectWithTag("GunSelection").GetComponent<GunSelection>().PurchasesSuccessfull(3);
	    }
        else if (String.Equals(args.purchasedProduct.definition.id, product400Gold, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("Gold", (PlayerPrefs.GetInt("Gold") + 400));
            if (SceneManager.GetActiveScene().buildIndex == 2)
                GameObject.FindGameObjectWithTag("StorySelection").GetComponent<LevelSelection>().PurchasesSuccessfull(4);
            else if (SceneManager.GetActiveScene().buildIndex == 3)
                GameObject.FindGameObjectWithTag("GunSelection").GetComponent<GunSelection>().PurchasesSuccessfull(4);
	    }
        else if (String.Equals(args.purchasedProduct.definition.id, productUnlockFirstStory, StringComparison.Ordinal))
        {
            // Sets LockLevels to 10 outright instead of adding to it, so GunSelection then shows
            // Lvl 11.
            PlayerPrefs.SetInt("LockLevels", 10);
            if (SceneManager.GetActiveScene().buildIndex == 2)
                GameObject.FindGameObjectWithTag("StorySelection").GetComponent<LevelSelection>().PurchasesSuccessfull(5);
            else if (SceneManager.GetActiveScene().buildIndex == 3)
                GameObject.FindGameObjectWithTag("GunSelection").GetComponent<GunSelection>().PurchasesSuccessfull(5);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, productUnlockThirdStory, StringComparison.Ordinal))
        {
            // The third story sets LockLevels to 20 but reports code 5, so it shows the same
            // message as the first story.
            PlayerPrefs.SetInt("LockLevels", 20);
            if (SceneManager.GetActiveScene().buildIndex == 2)
                GameObject.FindGameObjectWithTag("StorySelection").GetComponent<LevelSelection>().PurchasesSuccessfull(5);
            else if (SceneManager.GetActiveScene().buildIndex == 3)
                GameObject.FindGameObjectWithTag("GunSelection").GetComponent<GunSelection>().PurchasesSuccessfull(5);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, productNoAds, StringComparison.Ordinal))
        {
            // AdsPurchased reads this flag and hides its object whenever the value is above 0.
            PlayerPrefs.SetInt("ShowAds", 1);
            if (SceneManager.GetActiveScene().buildIndex == 2)
                GameObject.FindGameObjectWithTag("StorySelection").GetComponent<LevelSelection>().PurchasesSuccessfull(6);
            else if (SceneManager.GetActiveScene().buildIndex == 3)
                GameObject.FindGameObjectWithTag("GunSelection").GetComponent<GunSelection>().PurchasesSuccessfull(6);
        }
        else
        {
            // Unmatched ids grant nothing, yet the method still returns Complete below.
            Debug.Log("Any think Purchased Gold Purchased");
        }

        // Return a flag indicating wether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(String.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));

        // A failed purchase reuses the not-initialized failure dialog on the active selection
        // screen.
        if (SceneManager.GetActiveScene().buildIndex == 2)
            GameObject.FindGameObjectWithTag("StorySelection").GetComponent<LevelSelection>().PurchasesNotInitialized();
        else if (SceneManager.GetActiveScene().buildIndex == 3)
            GameObject.FindGameObjectWithTag("GunSelection").GetComponent<GunSelection>().PurchasesNotInitialized();

    }
}
