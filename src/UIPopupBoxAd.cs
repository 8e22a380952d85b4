/*
 * A coin-gift popup whose Price is set to 5 at Start. The ad button requests a rewarded ad and
 * adds the reward to GachaCoin; if BeDisabledObjs has entries, it also destroys them. The get and
 * double-reward buttons fly coins through the root CoinGroup. Once all coins land, they add Price,
 * or twice Price after an ad, and restart the TextTimer countdown by storing the current UTC time
 * as its start. The popup then destroys itself. Close invokes OnCloseBox, then destroys the popup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIPopupBoxAd : MonoBehaviour
{
    //UI
    public Text PriceText;
    [HideInInspector]
    public int Price;

    [HideInInspector]
    public List<GameObject> BeDisabledObjs = new List<GameObject>();
    public UnityAction OnCloseBox;

    void Start()
    {
        // This overrides any value set elsewhere before Start.
        Price = 5;
        ShowData();
    }

    public void ShowData()
    {
        PriceText.text = Price.ToString();
    }

    public void OnAdBtnClick()
    {
        // The reward amount comes from the value passed to the callback, which Misc.RequestAd is
        // given as Price.
        if (BeDisabledObjs.Count <= 0)
        {
            UnityAction<int> action = value =>
            {
                DataManager.Instance.DataUser.GachaCoin += value;
                EconomyManager.RefreshAllCoin();
                DataManager.Instance.SaveObjectToCipherText(DataManager.Instance.DataUser, DataManager.Instance.UserDataPath);
                // Reports the granted coins as a game reward to Umeng analytics.
                Umeng.GA.Bonus(value, Umeng.GA.BonusSource.GameReward);
            };
            Misc.RequestAd(action, Price);
        }
        else
        {
            UnityAction<int> action = value =>
            {
                DataManager.Instance.DataUser.GachaCoin += value;
                foreach (GameObject go in BeDisabledObjs)
                {
                    Destroy(go);
                }
                // After clearing, later ads take the first branch instead of iterating over
                // objects that are already destroyed.
                BeDisabledObjs.Clear(); // IMPORTANT !!!
                EconomyManager.RefreshAllCoin();
                DataManager.Instance.SaveObjectToCipherText(DataManager.Instance.DataUser, DataManager.Instance.UserDataPath);
                Umeng.GA.Bonus(value, Umeng.GA.BonusSource.GameReward);
            };
            Misc.RequestAd(action, Price);
        }
    }

    public void OnCloseBtnClick()
    {
        if (OnCloseBox != null)
        {
            OnCloseBox.Invoke();
        }
        Destroy(gameObject);
    }

    public void OnGetBtnClick()
    {
        CoinGroup coinGroup = transform.root.GetComponent<CoinGroup>();
        // This assignment replaces any earlier handler and must be made before SpawnFlyingCoin so
        // that the landing triggers it.
        coinGroup.OnGetAllCoin = () =>
        {
            // Destroy is deferred to the end of the frame, so transform.parent is still usable in
            // the lines below.
            Destroy(gameObject);
            DataManager.Instance.DataUser.GachaCoin += Price;
            EconomyManager.RefreshAllCoin();
            // TextTimer parses this value and subtracts it from UtcNow, so the countdown restarts
            // at 59:00.
            PlayerPrefs.SetString("CoinGiftTimerSpawnTime", System.DateTime.UtcNow.ToString());
            transform.parent.Find("GamePanel").GetComponent<UIGame>().RecoverOrStartTextTimer();
            DataManager.Instance.SaveObjectToCipherText(DataManager.Instance.DataUser, DataManager.Instance.UserDataPath);
        };
        coinGroup.SpawnFlyingCoin();
    }

    public void OnDoubleRewardBtnClick()
    {
        UnityAction<int> action = value =>
        {
            CoinGroup coinGroup = transform.root.GetComponent<CoinGroup>();
            coinGroup.OnGetAllCoin = () =>
            {
                Destroy(gameObject);
                DataManager.Instance.DataUser.GachaCoin += Price * 2;
                EconomyManager.RefreshAllCoin();
                PlayerPrefs.SetString("CoinGiftTimerSpawnTime", System.DateTime.UtcNow.ToString());
                transform.parent.Find("GamePanel").GetComponent<UIGame>().RecoverOrStartTextTimer();
                DataManager.Instance.SaveObjectToCipherText(DataManager.Instance.DataUser, DataManager.Instance.UserDataPath);
            };
            coinGroup.SpawnFlyingCoin();
        };
        // The callback ignores its value and adds Price * 2 directly once the coins land.
        Misc.RequestAd(action, Price * 2);
    }
}
