/*
 * Keeps one store object across scenes. It stores the coin balance in the PlayerPrefs key
 * totalCoins_Earned and holds the per-level reward and product price tables. initStore and
 * disableStore switch whether a finished rewarded video pays videoReward. Coin-pack purchases add
 * firstPack, secondPack or thirdPack to the saved balance.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyStoreHandler : MonoBehaviour
{

    /// <summary>
    /// Only mirrors the last value written by setTotalCoins; getTotalCoins reads PlayerPrefs
    /// instead.
    /// </summary>
    int totalCoins;

    [Header("######### Rewards per Level #########")]
    public int[] totalRewardsPerLevel;
    [Header("######### Cost of Product #########")]
    public int[] costOfProduct;
    [Header("######### Video Ads Rewards and Coins Packs #########")]
    [SerializeField] private bool inMyStoreRewardedAds;
    public int videoReward;
    public int firstPack;
    public int secondPack;
    public int thirdPack;

    [Header("######### Store Related Buttons #########")]
    public GameObject RemoveAdsButton;
    public GameObject unlockAllButton;

    public GameObject inAppSheet;

    [Header("######### GSS-INAPPS Script Reference #########")]
    public static MyStoreHandler myStoreInstance;

    void Awake()
    {
        // The first instance becomes myStoreInstance and survives scene loads; a later copy
        // destroys its own object.
        if (myStoreInstance == null)
        {
            myStoreInstance = this;
        }
        else if (myStoreInstance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }

    void OnEnable()
    {
        ConsoliAds.onRewardedVideoAdShownEvent += rewardedAdCompleted;
    }


    void OnDisable()
    {
        ConsoliAds.onRewardedVideoAdShownEvent -= rewardedAdCompleted;
    }

    void Start()
    {
        if (PlayerPrefs.GetInt("RemoveAds") == 1)
        {
            RemoveAdsButton.SetActive(false);
        }
        else
        {
            RemoveAdsButton.SetActive(true);
        }

    }

    public void initStore()
    {
        inMyStoreRewardedAds = true;
    }

    public int getTotalCoins()
    {
        // Returns 0 when no balance has been saved.
        return PlayerPrefs.GetInt("totalCoins_Earned");
    }

    public void disableStore()
    {
        inMyStoreRewardedAds = false;
    }

    public void setTotalCoins(int coins)
    {
        totalCoins = coins;
        PlayerPrefs.SetInt("totalCoins_Earned", totalCoins);
    }

    public int assignCoinsPerLevel(int levelNumber)
    {
        // levelNumber is used as the index unchanged, so the array needs an entry at that exact
        // position.
        return totalRewardsPerLevel[levelNumber];
    }

    bool returnCheckTotalCoinsForProduct(int productNumber)
    {
        if (getTotalCoins() >= costOfProduct[productNumber])
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Returns whether the saved balance covers the price, and deducts no coins. Example: a balance
    /// of 500 and a price of 300 give true, and the balance stays 500.
    /// </summary>
    public bool buyProduct(int productNumber)
    {
        if (returnCheckTotalCoinsForProduct(productNumber))
        {
            return true;
        }
        return false;
    }

    public int returnCostOfProduct(int productNumber)
    {
        return costOfProduct[productNumber];

    }

    public void showRewardedAd()
    {
        ConsoliGSSUtills.showRewardedVideo();
    }

    /// <summary>
    /// A rewarded video watched from the store pays videoReward coins.
    /// </summary>
    void rewardedAdCompleted()
    {
        if (inMyStoreRewardedAds)
        {
            setTotalCoins(getTotalCoins() + videoReward);
        }
    }


    public void buyInApp(int skuIndex)
    {
        handlerIAPItem(GSSInAppPurchases.instance.SKUS[skuIndex].ID);
    }


    public void handlerIAPItem(string id)
    {
        GSSInAppPurchases.PurchaseItem(id, this);
    }

    /// <summary>
    /// SKUS[2], SKUS[3] and SKUS[4] are the coin packs, after the menu's remove ads and unlock all.
    /// </summary>
    public void PurchaseSuccessful(string Id)
    {
        if (Id.Equals(GSSInAppPurchases.instance.SKUS[2].ID))
        {
            setTotalCoins(getTotalCoins() + firstPack);
        }
        if (Id.Equals(GSSInAppPurchases.instance.SKUS[3].ID))
        {
            setTotalCoins(getTotalCoins() + secondPack);
        }
        if (Id.Equals(GSSInAppPurchases.instance.SKUS[4].ID))
        {
            setTotalCoins(getTotalCoins() + thirdPack);
        }
        // The in-app sheet closes on every success callback, whichever SKU it was.
        inAppSheet.SetActive(false);
    }

    public void RestoreButtonClick()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        GSSInAppPurchases.restorePurchases(this);
    }

    public void PurchaseFailed(string Id)
    {
        inAppSheet.SetActive(false);
    }
}
