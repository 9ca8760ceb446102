/*
 * Handles a single non-consumable no-ads purchase and remembers it in PlayerPrefs under
 * iap_purchased. Start initializes the IAP layer; when Google billing reports support, StartStep2
 * requests product data and applies any saved purchase to AdsManager and the first-screen
 * animator. A successful inventory query also turns ads off if any purchase exists, and
 * queryInventoryFinished becomes true on query success, on failure, or after a timeout, so callers
 * polling IsQueryInventoryFinished get an answer even if no query result arrives.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;

public class ReflectionStoreBilling : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; with more than one instance, the last to wake wins.
	/// </summary>
	public static ReflectionStoreBilling Instance;

	public GameObject firstScrNoAdsBtnGO;
	public Animator firstScreenAnim;

    /// <summary>
    /// Guards OnClick_NoAds against starting a second purchase before the first one's callback has
    /// run.
    /// </summary>
    bool _transactionInProgress;

    public string inAppIdIos;
    public string inAppIdAndroid;
    public string apiKey;

    bool queryInventoryFinished = false;

    void Awake()
    {
        Instance = this;

    }

    void OnEnable()
    {
        GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
    }

    void OnDisable()
    {
        GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
    }

    void billingSupportedEvent()
    {
        Debug.Log("product billingSupportedEvent");
        StartStep2();
    }


    void billingNotSupportedEvent(string error)
    {
        Debug.Log("product billingNotSupportedEvent: " + error);
    }


    void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        Debug.Log("product queryInventorySucceededEvent. total purchases: " + purchases.Count + ", total skus: " + skus.Count);
        Prime31.Utils.logObject(purchases);
        Prime31.Utils.logObject(skus);

        if (purchases.Count > 0)
        {
            // Any purchase at all, whatever its product ID, is taken as the no-ads item and saved,
            // so CheckNoAdsActivated sees it on later launches.
            PlayerPrefs.SetInt("iap_purchased", 1);
            AdsManager.Instance.HideBannerAd();
            AdsManager.Instance.showAds = false;
        }

        queryInventoryFinished = true;
    }


    void queryInventoryFailedEvent(string error)
    {
        Debug.Log("product queryInventoryFailedEvent: " + error);
        queryInventoryFinished = true;
    }

	// Use this for initialization
	void Start ()
    {
        IAP.init(apiKey);
        queryInventoryFinished = false;
        // Invoke counts scaled time, so multiplying by timeScale aims at about seven real seconds:
        // at timeScale 0.5 the delay is 3.5 scaled seconds, which pass in 7 real seconds.
        Invoke("ForceQueryInventoryFinishedReset", 7f * Time.timeScale);
	}

    void StartStep2()
    {
        var skus = new string[] { inAppIdAndroid };
        var iosProductIds = new string[] { inAppIdIos };
        // iOS IDs go first and Android SKUs second; the callback only logs what comes back.
        IAP.requestProductData(iosProductIds, skus, productList =>
        {
            Debug.Log("Product list received, productList = " + productList);
            Prime31.Utils.logObject(productList);
        });

        CheckNoAdsActivated();

        _transactionInProgress = false;
    }
    public bool IsQueryInventoryFinished()
    {
        return queryInventoryFinished;
    }

    public void CheckNoAdsActivated()
    {
        // GetInt returns 0 for a missing key, so a device with no saved purchase takes the else
        // branch and ads stay on.
        if (PlayerPrefs.GetInt("iap_purchased") == 1)
        {
            firstScreenAnim.SetTrigger("open_noAdsBtn");
            AdsManager.Instance.HideBannerAd();
            AdsManager.Instance.showAds = false;
        }
        else
        {
            AdsManager.Instance.showAds = true;
        }
    }

    public void OnClick_NoAds()
    {
        // flag a transaction in progress to avoid multiple transactions and return. This should be handled more gracefully.
        if (_transactionInProgress)
            return;
        _transactionInProgress = true;

        // The Android ID is used here on every platform; inAppIdIos is only used in the product
        // data request.
        var productId = inAppIdAndroid;
        IAP.purchaseNonconsumableProduct(productId, (didSucceed, error) =>
        {
            // Cleared first, so a failed or cancelled purchase allows another tap.
            _transactionInProgress = false;

            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
            {

                // Only the first recorded success fires the animator trigger and hides the banner;
                // later successes change nothing.
                if (PlayerPrefs.GetInt("iap_purchased") != 1)
                {
                    PlayerPrefs.SetInt("iap_purchased", 1);

                    firstScreenAnim.SetTrigger("open_noAdsBtn");
                    AdsManager.Instance.HideBannerAd();
                    AdsManager.Instance.showAds = false;
                }
            }
            else
            {
                Debug.Log("purchase error: " + error);
            }
        });
    }

    public void OnCLick_RestorePurchase()
    {
       
    }

    /// <summary>
    /// Timeout fallback scheduled in Start; it marks the query finished even if neither inventory
    /// event has arrived.
    /// </summary>
    void ForceQueryInventoryFinishedReset()
    {
        queryInventoryFinished = true;
    }

}
