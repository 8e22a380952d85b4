/*
 * Shows the rewarded ad for an item unlock. On a reward, AdManager unlocks the item through
 * DataManager and hides the given object. If no ad is loaded, it shows a loading toast on Android
 * and starts a new request unless one is already in flight.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Events;

public class Handler
{

    static UnityAction<string, GameObject> action;

    public Handler()
    {

    }

    /// <summary>
    /// Method to handle click event of video ad button
    /// </summary>
    public void HandleVideoAdBtnClick(GameObject beUnlockedObj, string beUnlockedName)
    {
        RewardedAd rewardAd = AdManager.Instance.RewardedAd;
        if (rewardAd.IsLoaded())
        {
            AdManager.Instance.BeDisabledObj = beUnlockedObj;
            AdManager.Instance.BeUnlockedId = beUnlockedName;
            rewardAd.Show();
            // Setting the callback after Show still works, because AdManager runs it from Update
            // on a later frame.
            AdManager.Instance.UnlockItemCallback = ((name, gameObj) =>
            {
                if (name != null && gameObj != null)
                {
                    DataManager.Instance.UnlockItem(name, () => { gameObj.SetActive(false); });
                }
            });
        }
        else
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                JcManager.Instance.JcUtils.CallStatic("showToast", JcManager.Instance.U3dActivity, "Loading . . .", 0);
            }
            if (!AdManager.Instance.IsRequesting)
            {
                AdManager.Instance.RequestRewardAd();
            }
        }
    }

}
