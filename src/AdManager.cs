/*
 * Keeps one persistent object that loads AdMob banner, two interstitial and rewarded ads, and
 * turns their SDK events into game callbacks. Start initializes the SDK and unit ids, then
 * requests every full-screen ad; the close handlers request a replacement as soon as an ad is
 * dismissed. Callers store a callback, and any data it needs, on Instance before showing an ad.
 * The SDK handlers only set HasGetRewarded or HasClosedInterstitialAd, and Update later runs the
 * stored callback once and clears it. Each IsRequesting flag stays true from its request until the
 * loaded or failed event, so callers can skip duplicate requests.
 */
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Events;

public class AdManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; an instance that wakes later replaces an earlier one.
    /// </summary>
    public static AdManager Instance;
    public UnityAction ActionCallback;
    public UnityAction<int> GachaCoinCallback;
    public UnityAction<int, List<GameObject>> CoinGiftCallback;
    public UnityAction<string, GameObject> UnlockItemCallback;
    public UnityAction InterstitialCloseCallback;
    public BannerView BannerView;
    public GoogleMobileAds.Api.RewardedAd RewardedAd;
    public InterstitialAd HighInterstitialAd, LowInterstitialAd;
    [HideInInspector]
    public GameObject BeDisabledObj;
    [HideInInspector]
    public List<GameObject> BeDisabledObjList;
    [HideInInspector]
    public string BeUnlockedId;
    [HideInInspector]
    public int RewardValue;
    [HideInInspector]
    public bool HasGetRewarded, HasClosedInterstitialAd;
    [HideInInspector]
    public bool IsRequesting, IsRequestingHighInterstitialAd, IsRequestingLowInterstitialAd;
    public const int MAX_REQUEST_NUM = 1;
    private string appId, bannerId, highInterstitialId, lowInterstitialId, rewardId;
    private int requestAdNum;

    private void Awake()
    {
        Instance = this;
        // Keeps the ad objects and pending callbacks alive across scene loads.
        DontDestroyOnLoad(this.gameObject);
    }

    void Start()
    {
        MobileAds.SetiOSAppPauseOnBackground(true);
        // InitAd must run first, because it fills the unit id fields that the three request
        // methods read and it creates BannerView.
        InitAd();
        RequestHighInterstitial();
        RequestLowInterstitial();
        RequestRewardAd();
    }

    private void Update()
    {
        // Only the interstitial close callback runs here. It is cleared after one call, so a
        // caller must set it again for its next ad.
        if (HasClosedInterstitialAd)
        {
            HasClosedInterstitialAd = false;
            if (InterstitialCloseCallback != null)
            {
                InterstitialCloseCallback();
                InterstitialCloseCallback = null;
            }
        }

        // At most one reward callback runs per reward, in the fixed order unlock, gacha coin, coin
        // gift, plain action. Any other callback that is also set stays stored for a later reward.
        // For example, with both UnlockItemCallback and ActionCallback set, the first reward
        // unlocks the item and the second reward runs the action.
        if (HasGetRewarded)
        {
            HasGetRewarded = false;
            if (UnlockItemCallback != null)
            {
                UnlockItemCallback(BeUnlockedId, BeDisabledObj);
                UnlockItemCallback = null;
            }
            else if (GachaCoinCallback != null)
            {
                GachaCoinCallback(RewardValue);
                GachaCoinCallback = null;
            }
            else if (CoinGiftCallback != null)
            {
                CoinGiftCallback(RewardValue, BeDisabledObjList);
                CoinGiftCallback = null;
            }
            else if (ActionCallback != null)
            {
                ActionCallback();
                ActionCallback = null;
            }
        }
    }

    #region Init Ad Methods
    /// <summary>
    /// Method to init admob SDK.
    /// Its' always at the first to be excuted.
    /// </summary>
    private void InitAd()
    {
        appId = "ADMOB_APP_ID";
        bannerId = "ADMOB_BANNER_UNIT_ID";
        rewardId = "ADMOB_REWARDED_UNIT_ID";
        highInterstitialId = "ADMOB_HIGH_INTERSTITIAL_UNIT_ID";
        lowInterstitialId = "ADMOB_LOW_INTERSTITIAL_UNIT_ID";
        // Initialize the Google Mobile Ads SDK.
        MobileAds.Initialize(appId);
        // The banner is only created here; it is loaded and shown when RequestBanner is called.
        BannerView = new BannerView(bannerId, AdSize.SmartBanner, AdPosition.Bottom);
    }
    #endregion

    #region Request Ad Methods
    /// <summary>
    /// Method to request adMob banner
    /// </summary>
    public void RequestBanner()
    {

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();


        // Load the banner with the request.
        BannerView.LoadAd(request);
        // Show follows LoadAd at once rather than waiting for a loaded event.
        BannerView.Show();
    }

    /// <summary>
    /// Method to request HighInterstitial
    /// </summary>
    public void RequestHighInterstitial()
    {
        IsRequestingHighInterstitialAd = true;

        // The previous interstitial is destroyed before its field is replaced, and the new object
        // gets fresh handler subscriptions.
        if (HighInterstitialAd != null)
        {
            HighInterstitialAd.Destroy();
        }

        HighInterstitialAd = new InterstitialAd(highInterstitialId);

        HighInterstitialAd.OnAdLoaded += HandleHighInterstitialLoaded;
        HighInterstitialAd.OnAdFailedToLoad += HandleHighInterstitialFailedToLoad;
        HighInterstitialAd.OnAdClosed += HandleHighInterstitialClosed;

        AdRequest request = new AdRequest.Builder().Build();

        HighInterstitialAd.LoadAd(request);
    }

    /// <summary>
    /// Method to request LowInterstitial
    /// </summary>
    public void RequestLowInterstitial()
    {
        // Same steps as RequestHighInterstitial, for the low unit and its own flag.
        IsRequestingLowInterstitialAd = true;

        if (LowInterstitialAd != null)
        {
            LowInterstitialAd.Destroy();
        }

        LowInterstitialAd = new InterstitialAd(lowInterstitialId);

        LowInterstitialAd.OnAdLoaded += HandleLowInterstitialLoaded;
        LowInterstitialAd.OnAdFailedToLoad += HandleLowInterstitialFailedToLoad;
        LowInterstitialAd.OnAdClosed += HandleLowInterstitialClosed;

        AdRequest request = new AdRequest.Builder().Build();

        LowInterstitialAd.LoadAd(request);
    }

    /// <summary>
    /// Method to request rewardAd
    /// </summary>
    public void RequestRewardAd()
    {
        IsRequesting = true;

        // A new RewardedAd is made for each request, since a shown rewarded ad cannot be shown
        // again. Handlers are attached before LoadAd so that its load events reach them.
        RewardedAd = new GoogleMobileAds.Api.RewardedAd(rewardId);

        // Called when an ad request has successfully loaded.
        RewardedAd.OnAdLoaded += HandleRewardBasedVideoLoaded;
        // Called when an ad request failed to load.
        RewardedAd.OnAdFailedToLoad += HandleRewardAdFailedToLoad;
        // Called when an ad is shown.
        RewardedAd.OnAdOpening += HandleRewardBasedVideoOpened;
        // Called when the user should be rewarded for interacting with the ad.
        RewardedAd.OnUserEarnedReward += HandleUserEarnedReward;
        // Called when the ad is closed.
        RewardedAd.OnAdClosed += HandleRewardBasedVideoClosed;

        AdRequest request = new AdRequest.Builder().Build();
        RewardedAd.LoadAd(request);
    }
    #endregion

    #region RewardAd CallBack Handler
    private void HandleHighInterstitialLoaded(object sender, System.EventArgs e)
    {
        IsRequestingHighInterstitialAd = false;
        print("High interstitial ad loaded.");
    }

    /// <summary>
    /// A failed load only clears the flag and makes no retry, so the next request must come from a
    /// caller.
    /// </summary>
    private void HandleHighInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
        IsRequestingHighInterstitialAd = false;
        print("High interstitial ad failed to loaded.");
    }

    private void HandleHighInterstitialClosed(object sender, System.EventArgs e)
    {
        // The replacement is requested before the flag is set, so a new ad is already loading by
        // the time Update runs the close callback.
        RequestHighInterstitial();
        HasClosedInterstitialAd = true;
        print("High interstitial ad closed.");
    }

    private void HandleLowInterstitialLoaded(object sender, System.EventArgs e)
    {
        IsRequestingLowInterstitialAd = false;
        print("Low interstitial ad loaded.");
    }

    private void HandleLowInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
        IsRequestingLowInterstitialAd = false;
        print("Low interstitial ad failed to loaded.");
    }

    private void HandleLowInterstitialClosed(object sender, System.EventArgs e)
    {
        RequestLowInterstitial();
        HasClosedInterstitialAd = true;
        print("Low interstitial ad closed.");
    }

    public void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
    {
        IsRequesting = false;
        print("HandleRewardBasedVideoLoaded event received");
    }

    public void HandleRewardAdFailedToLoad(object sender, AdErrorEventArgs args)
    {
        IsRequesting = false;
        print(
            "HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
    }

    public void HandleRewardBasedVideoOpened(object sender, System.EventArgs args)
    {
        print("HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
    {
        print("RewardBasedVideoClosed event received");
        // Closing the rewarded ad starts the next request at once. A close without an earned
        // reward runs no callback, so a stored reward callback stays set.
        requestAdNum = 0;
        RequestRewardAd();
    }

    public void HandleUserEarnedReward(object sender, Reward args)
    {
        // Only raises the flag; Update delivers the reward on a later frame.
        HasGetRewarded = true;
    }
    #endregion
}
