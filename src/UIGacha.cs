/*
 * Runs the gacha screen. A draw picks a random prop from GachaLibrary and starts the pool
 * animation, the knob animation and the charge bar; it costs 3 gacha coins unless the draw is
 * free. A draw is free on the timer, on the first visit, or after a rewarded ad; with too few
 * coins the in-app purchase popup opens with the coin item moved last. IsAniming, reset on enable,
 * blocks the buttons while a draw animates. The screen stays in EconomyManager.CoinServers from
 * Awake until OnDestroy so its coin label can be refreshed. Leaving shows an interstitial ad first
 * unless the ad-block purchase is owned.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Spin the gacha to get random prop.
/// </summary>
public class UIGacha : MonoBehaviour,IRefreshCoin
{
    public Text RepeateRate;
    public Text GachaCoin;
    public Button TouchButton;
    public Button TouchAdButton;
    public Button ReturnBtn;
    public TouchTimer TouchTimerCom;
    public ChargeBar ChargeBar;
    public Animator KnobAnimator;
    public Animator GachaPoolAnimator;
    public Animator GachaAnimator;
    [HideInInspector]
    public PropRecord RandomProp;
    [HideInInspector]
    public bool IsAniming;
    [HideInInspector]
    public bool IsTimerFree;

    private GachaLibrary gachaLibrary;

    private void Awake()
    {
        EconomyManager.CoinServers.Add(this);
        gachaLibrary = new GachaLibrary();
    }

    private void OnEnable()
    {
        IsAniming = false;
        Input.multiTouchEnabled = false;
        // When the interstitial closes, InterstitialClosedCallback runs; it re-enables the buttons
        // and closes the screen.
        AdManager.Instance.InterstitialCloseCallback = InterstitialClosedCallback;
        if (!DataManager.Instance.DataUser.TransactionHistory.Contains("00000"))
            AdManager.Instance.RequestBanner();
        RefreshData();
        // On the first visit the touch button shows the free sprite, and the next touch costs
        // nothing.
        if (Singleton<GameManager>.Instance.IsFirstGachaTime)
        {
            IsTimerFree = true;
            TouchButton.GetComponent<Image>().sprite = TouchTimerCom.FreeTouchSpr;
        }
    }

    private void OnDisable()
    {
        Input.multiTouchEnabled = true;
        AdManager.Instance.BannerView.Hide();
    }

    private void OnDestroy()
    {
        EconomyManager.CoinServers.Remove(this);
    }

    public void OnReturnBtnClick()
    {
        if (IsAniming)
            return;
        AudioManager.Instance.PlayAudioEffect("effect_add");
        // Directly return if the AD_Block has been owned.
        if (DataManager.Instance.DataUser.TransactionHistory.Contains("00000"))
        {
            gameObject.SetActive(false);
            return;
        }
        if (Application.isMobilePlatform)
        {
            // Buttons stay locked while an ad plays. The high-tier interstitial is preferred; the
            // low-tier one is a fallback, and showing it also starts a high-tier request.
            ReturnBtn.interactable = false;
            TouchButton.interactable = false;
            TouchAdButton.interactable = false;

            if (AdManager.Instance.HighInterstitialAd.IsLoaded())
                AdManager.Instance.HighInterstitialAd.Show();
            else if (AdManager.Instance.LowInterstitialAd.IsLoaded())
            {
                AdManager.Instance.LowInterstitialAd.Show();
                if (!AdManager.Instance.IsRequestingHighInterstitialAd)
                    AdManager.Instance.RequestHighInterstitial();
            }
            else
            {
                // No ad is ready: the buttons are unlocked, each ad type is requested if it is not
                // already pending, and the screen closes at once.
                ReturnBtn.interactable = true;
                TouchButton.interactable = true;
                TouchAdButton.interactable = true;
                if (!AdManager.Instance.IsRequestingHighInterstitialAd)
                    AdManager.Instance.RequestHighInterstitial();
                if (!AdManager.Instance.IsRequestingLowInterstitialAd)
                    AdManager.Instance.RequestLowInterstitial();
                gameObject.SetActive(false);
            }
        }
        else if (Application.isEditor)
            gameObject.SetActive(false);
    }

    public void OnGachaCoinBtnClick()
    {
        if (IsAniming)
            return;
        AudioManager.Instance.PlayAudioEffect("audio_coin");

        // The listener moves the ItemCoin entry to the last sibling when the popup initializes,
        // before the popup is shown below.
        Singleton<ResourcesManager>.Instance.IapPopupBox.GetComponent<UIIAPPopupBox>().OnInitialize.AddListener(
             (Transform tran) =>
             {
                 tran.Find("ItemCoin").SetAsLastSibling();
             });
        Singleton<ResourcesManager>.Instance.IapPopupBox.SetActive(true);
    }

    public void OnTouchBtnClick()
    {
        if (IsAniming)
            return;
        if (Singleton<GameManager>.Instance.IsFirstGachaTime)
        {
            PlayerPrefs.SetInt("NextGachaTime", 1);
        }
        if (IsTimerFree)
        {
            IsTimerFree = false;
            DrawOptionally(EDrawOption.TimerFree);
            // The timer's start time is saved as UTC text in PlayerPrefs before the timer object
            // is enabled.
            PlayerPrefs.SetString("TouchTimerSpawnTime", System.DateTime.UtcNow.ToString());
            TouchTimerCom.gameObject.SetActive(true);
        }
        else if (DataManager.Instance.DataUser.GachaCoin >= 3)
        {
            DrawOptionally(EDrawOption.Consumption);
        }
        else if (DataManager.Instance.DataUser.GachaCoin < 3)
        {
            Singleton<ResourcesManager>.Instance.IapPopupBox.GetComponent<UIIAPPopupBox>().OnInitialize.AddListener(
                (Transform tran) =>
                {
                    tran.Find("ItemCoin").SetAsLastSibling();
                });
            Singleton<ResourcesManager>.Instance.IapPopupBox.SetActive(true);
        }
    }

    public void OnTouchAdBtnClick()
    {
        if (IsAniming)
            return;
        // The draw runs only inside the callback passed to Misc.RequestAd, as a timer-free draw
        // with no coin cost.
        Misc.RequestAd(() =>
        {
            DrawOptionally(EDrawOption.TimerFree);
        });
    }

    public void DrawOptionally(EDrawOption option)
    {
        // The prop is chosen before any animation starts, so RandomProp holds the result for the
        // rest of the sequence.
        RandomProp = gachaLibrary.GetRandomly();  //Gacha

        IsAniming = true;
        GachaPoolAnimator.SetBool("Anim", true);
        // Machine sounds play only when effects are enabled.
        if (AudioManager.Instance.EffectEnabled)
            GachaPoolAnimator.GetComponent<AudioSource>().Play();
        KnobAnimator.SetBool("Anim", true);
        if (AudioManager.Instance.EffectEnabled)
            KnobAnimator.GetComponent<AudioSource>().Play();

        if (option == EDrawOption.Consumption)
        {
            // A paid draw lowers the coins by 3, for example from 10 to 7; both kinds of draw
            // charge the bar by the same amount.
            ChargeBar.Charging(0.1f);
            DataManager.Instance.DataUser.GachaCoin -= 3;
            AudioManager.Instance.PlayAudioEffect("audio_coin");
        }
        else if (option == EDrawOption.TimerFree)
        {
            ChargeBar.Charging(0.1f);
        }
    }

    public void RefreshData()
    {
        // The repeat rate text comes from the library, and then every registered coin server, this
        // one included, refreshes its coin label.
        RepeateRate.text = gachaLibrary.CalculateRepeatRate();
        EconomyManager.RefreshAllCoin();
    }

    public void RefreshCoin()
    {
        GachaCoin.text = DataManager.Instance.DataUser.GachaCoin.ToString();
    }

    private IEnumerator WaitInterstitialAdLoaded()
    {
        int timer = 0;
        print("Start waiting");
        // Polls once per frame. After more than 80 frames without a high-tier ad, it shows the
        // low-tier ad if that is loaded; otherwise it unlocks the buttons and closes the screen.
        // In both cases it requests a high-tier ad if none is pending, then restarts the count.
        while (!AdManager.Instance.HighInterstitialAd.IsLoaded())
        {
            yield return null;
            timer++;
            if (timer > 80)
            {
                timer = 0;
                if (AdManager.Instance.LowInterstitialAd.IsLoaded())
                {
                    print("Low Interstitial ad loaded");
                    AdManager.Instance.LowInterstitialAd.Show();
                }
                else
                {
                    ReturnBtn.interactable = true;
                    TouchButton.interactable = true;
                    TouchAdButton.interactable = true;
                    gameObject.SetActive(false);
                    print("Stop waiting compulsively.");
                } 
                if (!AdManager.Instance.IsRequestingHighInterstitialAd)
                    AdManager.Instance.RequestHighInterstitial();
            }
        }
        print("High Interstitial ad loaded");
        AdManager.Instance.HighInterstitialAd.Show();
    }

    private void InterstitialClosedCallback()
    {
        ReturnBtn.interactable = true;
        TouchButton.interactable = true;
        TouchAdButton.interactable = true;
        gameObject.SetActive(false);
    }

}
