using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;


// Deriving the Purchaser class from IStoreListener enables it to receive messages from Unity Purchasing.
public class Purchaser : MonoBehaviour, IStoreListener
{
    // ★ 상품등록 String 변수들
    public static string star100 = "google_colorpop_star100";
    public static string star500 = "google_colorpop_star500";
    public static string star1500 = "google_colorpop_star1500";
    public static string star4500 = "google_colorpop_star4500";
    public static string noAds = "google_colorpop_noads";
    public static string getX2 = "google_colorpop_getx2";
    public static string noAds_getX2 = "google_colorpop_noads_getx2";
    public static string hintfree = "google_colorpop_hintfree";
    public static string SpecialColor_01 = "google_colorpop_specialcolor_01";
    public static string SpecialColor_02 = "google_colorpop_specialcolor_02";
    public static string SpecialColor_03 = "google_colorpop_specialcolor_03";
    public static string SpecialColor_04 = "google_colorpop_specialcolor_04";
    public static string SpecialColor_05 = "google_colorpop_specialcolor_05";
    public static string SpecialColor_06 = "google_colorpop_specialcolor_06";
    public static string SpecialColor_07 = "google_colorpop_specialcolor_07";
    public static string SpecialColor_08 = "google_colorpop_specialcolor_08";
    // 아이폰
    public static string istar100 = "colorpop_star100";
    public static string istar500 = "colorpop_star500";
    public static string istar1500 = "colorpop_star1500";
    public static string istar4500 = "colorpop_star4500";
    public static string inoAds = "colorpop_noads";
    public static string igetX2 = "colorpop_getx2";
    public static string inoAds_getX2 = "colorpop_noads_getx2";
    public static string ihintfree = "colorpop_hintfree";

    /// <summary>
    /// These are static, so a later Purchaser instance sees an existing connection and does not
    /// initialize again.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.
    

    private IAppleExtensions appleExtensions;

    public SystemManager systemMgr;
    public GamePlay gameplay;
    public SpecialPackageManager specialColorMgr;
    public Text testText;

    private void Start()
    {     
        
    }

    /// <summary>
    /// Does nothing once the controller exists. The result arrives asynchronously through
    /// OnInitialized or OnInitializeFailed.
    /// </summary>
    public void InAppPurchaserInit()
    {
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }          
    }


    // 테스트 함수
    public void TestInitializePurchasing()
    {
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
    }


    // 인앱 스토어 구매 ★
    public void InitializePurchasing()  
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        var module = StandardPurchasingModule.Instance();
        // Each product uses its Google ID both as the generic ID and as the GooglePlay store ID,
        // so WithID takes the same strings as the static fields.
        var builder = ConfigurationBuilder.Instance(module);
        // Star packs are consumable, so they can be bought repeatedly. Each purchase starts a
        // reward in ProcessPurchase.
        builder.AddProduct(star100, ProductType.Consumable,
        new IDs
        {
            { star100,"GooglePlay" }
        });

        builder.AddProduct(star500, ProductType.Consumable,
            new IDs
            {
                { star500,"GooglePlay" }
            });

        builder.AddProduct(star1500, ProductType.Consumable,
            new IDs
            {
                { star1500,"GooglePlay" }
            });

        builder.AddProduct(star4500, ProductType.Consumable,
            new IDs
            {
                { star4500,"GooglePlay" }
            });


        // From here on every product is non-consumable. ProcessPurchase may see these IDs again on
        // restore; their handlers set flags or call BuyButton rather than adding amounts.
        builder.AddProduct(noAds, ProductType.NonConsumable,
            new IDs
            {
                { noAds,"GooglePlay" }
            });

        builder.AddProduct(getX2, ProductType.NonConsumable,
            new IDs
            {
                { getX2,"GooglePlay" }
            });

        builder.AddProduct(noAds_getX2, ProductType.NonConsumable,
            new IDs
            {
                { noAds_getX2,"GooglePlay" }
            });

        builder.AddProduct(hintfree, ProductType.NonConsumable,
            new IDs
            {
                { hintfree,"GooglePlay" }
            });

        // SpecialColor_01 to 08 each map to one title string passed to specialColorMgr.BuyButton
        // in ProcessPurchase.
        builder.AddProduct(SpecialColor_01, ProductType.NonConsumable,
            new IDs
            {
                { SpecialColor_01,"GooglePlay" }
            });

        builder.AddProduct(SpecialColor_02, ProductType.NonConsumable,
            new IDs
            {
                { SpecialColor_02,"GooglePlay" }
            });

        builder.AddProduct(SpecialColor_03, ProductType.NonConsumable,
        new IDs
        {
            { SpecialColor_03,"GooglePlay" }
        });

        builder.AddProduct(SpecialColor_04, ProductType.NonConsumable,
        new IDs
        {
            { SpecialColor_04,"GooglePlay" }
        });

        builder.AddProduct(SpecialColor_05, ProductType.NonConsumable,
        new IDs
        {
            { SpecialColor_05,"GooglePlay" }
        });

        builder.AddProduct(SpecialColor_06, ProductType.NonConsumable,
        new IDs
        {
            { SpecialColor_06,"GooglePlay" }
        });

        builder.AddProduct(SpecialColor_07, ProductType.NonConsumable,
        new IDs
        {
            { SpecialColor_07,"GooglePlay" }
        });

        builder.AddProduct(SpecialColor_08, ProductType.NonConsumable,
        new IDs
        {
            { SpecialColor_08,"GooglePlay" }
        });

        // The product set is fixed here. A new product also needs its own branch in
        // ProcessPurchase, or it falls into the unrecognized case.
        UnityPurchasing.Initialize(this, builder);    
    }

    /// <summary>
    /// Both references are assigned together in OnInitialized, so either one being null means setup
    /// has not succeeded.
    /// </summary>
    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    // ★인앱 구매 시작
    public void InAppBuy(string id)
    {
        // id should be one of the Google IDs above. BuyProductID logs any other value and does
        // nothing.
        BuyProductID(id);
    }

    // ★productId 체크
    void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                // Success comes back later through ProcessPurchase and failure through
                // OnPurchaseFailed.
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initialization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }


    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }
    

    //  
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // At this point, Unity Purchasing has succeeded initializing. 
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;


        // AppleStoreExtsion
        appleExtensions = extensions.GetExtension<IAppleExtensions>();
    }

    /// <summary>
    /// Only logs. m_StoreController stays null, so calling InAppPurchaserInit again retries the
    /// setup.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
        // Reasons not listed here get only the first log line.
        switch (error)
        {
            case InitializationFailureReason.AppNotKnown:
                Debug.Log("AppNotKnown");
                break;
            case InitializationFailureReason.PurchasingUnavailable:
                Debug.Log("PurchasingUnavailable");
                break;
            case InitializationFailureReason.NoProductsAvailable:
                Debug.Log("NoProductsAvailable");
                break;
        }
    }

    /// <summary>
    /// Handles new, restored and previously unfinished purchases alike. IDs are compared ordinally,
    /// so case must match exactly.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (String.Equals(args.purchasedProduct.definition.id, star100, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            Debug.Log("STAR 100");
            // The reward runs as a coroutine owned by this component, so it stops if this object
            // is deactivated or destroyed.
            StartCoroutine(systemMgr.GetComponent<RewardStarManager>().RewardPanelStart(100));
        }
        else if (String.Equals(args.purchasedProduct.definition.id, star500, StringComparison.Ordinal))
        {
            Debug.Log("STAR 500");
            StartCoroutine(systemMgr.GetComponent<RewardStarManager>().RewardPanelStart(500));
        }
        else if (String.Equals(args.purchasedProduct.definition.id, star1500, StringComparison.Ordinal))
        {
            Debug.Log("STAR 1500");
            StartCoroutine(systemMgr.GetComponent<RewardStarManager>().RewardPanelStart(1500));
        }
        else if (String.Equals(args.purchasedProduct.definition.id, star4500, StringComparison.Ordinal))
        {
            Debug.Log("STAR 4500");
            StartCoroutine(systemMgr.GetComponent<RewardStarManager>().RewardPanelStart(4500));
        }
        else if (String.Equals(args.purchasedProduct.definition.id, noAds, StringComparison.Ordinal))
        {
            Debug.Log("NoAds 구매완료");
            // The flag is saved before the store UI refresh and the ads notice.
            UserData.SetIsAds(true);
            systemMgr.InAppStoreSetting();
            AdsManager.Instance.NoAdsBuy();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, getX2, StringComparison.Ordinal))
        {
            Debug.Log("x2Get");
            UserData.Setx2_Get(true);
            systemMgr.InAppStoreSetting();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, noAds_getX2, StringComparison.Ordinal))
        {
            Debug.Log("NoAds + x2Get");
            // The bundle sets its own combined flag, not the two single ones, but still calls
            // NoAdsBuy as noAds does.
            UserData.SetNoAds_x2Get(true);
            systemMgr.InAppStoreSetting();
            AdsManager.Instance.NoAdsBuy();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, hintfree, StringComparison.Ordinal))
        {
            Debug.Log("HintFree");
            UserData.SetHintFree(true);
            // The hint button is only updated during map play; otherwise only the flag is saved.
            if (MainState.Instance.state == MainState.State.MapPlay)
            {
                gameplay.HintButton(false);
            }
        }
        else if (String.Equals(args.purchasedProduct.definition.id, SpecialColor_01, StringComparison.Ordinal))
        {
            Debug.Log("SpecialColor_01 : Autoportrait");
            // Each title is passed verbatim, so it has to stay in step with what specialColorMgr
            // expects.
            specialColorMgr.BuyButton("Autoportrait");
        }
        else if (String.Equals(args.purchasedProduct.definition.id, SpecialColor_02, StringComparison.Ordinal))
        {
            Debug.Log("SpecialColor_02 : The Starry Night");
            specialColorMgr.BuyButton("The Starry Night");
        }
        else if (String.Equals(args.purchasedProduct.definition.id, SpecialColor_03, StringComparison.Ordinal))
        {
            Debug.Log("SpecialColor_03 : Cafe Terrace, Place du Forum, Arles");
            specialColorMgr.BuyButton("Cafe Terrace, Place du Forum, Arles");
        }
        else if (String.Equals(args.purchasedProduct.definition.id, SpecialColor_04, StringComparison.Ordinal))
        {
            Debug.Log("SpecialColor_04 : Sunflowers");
            specialColorMgr.BuyButton("Sunflowers");
        }
        else if (String.Equals(args.purchasedProduct.definition.id, SpecialColor_05, StringComparison.Ordinal))
        {
            Debug.Log("SpecialColor_05 : Les Joueurs de cartes");
            specialColorMgr.BuyButton("Les Joueurs de cartes");
        }
        else if (String.Equals(args.purchasedProduct.definition.id, SpecialColor_06, StringComparison.Ordinal))
        {
            Debug.Log("SpecialColor_06 : Napoleon Crossing the Alps");
            specialColorMgr.BuyButton("Napoleon Crossing the Alps");
        }
        else if (String.Equals(args.purchasedProduct.definition.id, SpecialColor_07, StringComparison.Ordinal))
        {
            Debug.Log("SpecialColor_07 : Lamplight");
            specialColorMgr.BuyButton("Lamplight");
        }
        else if (String.Equals(args.purchasedProduct.definition.id, SpecialColor_08, StringComparison.Ordinal))
        {
            Debug.Log("SpecialColor_08 : Le fifre");
            specialColorMgr.BuyButton("Le fifre");
        }
        else
        {
            // Requires testText to be assigned. OnPurchaseFailed writes to it as well.
            testText.text = string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id);
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));

        }

        // Complete is returned for every ID, including unrecognized ones, so the store will not
        // deliver any of them again.
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));

        // This message shows storeSpecificId while the others show definition.id. Since each
        // product was registered with the same string for both, they match.
        testText.text = string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason);
    }
}
