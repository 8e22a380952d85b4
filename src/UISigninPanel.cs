/*
 * Daily sign-in panel. Awake indexes StatusSprs by sprite name, so sprites named "has_signed",
 * "be_signing" and "will_be_signed" must exist. OnEnable sets each day's status by comparing its
 * child index with the user's SignDays. The current unsigned day gets a runtime Button whose tap
 * opens a coin or prop popup for that day's SignItem. That popup later calls SignIn, which
 * advances SignDays, saves, stores the date and marks the day as signed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class UISigninPanel : MonoBehaviour
{
    public GameObject GetItemPopupBoxPrefab;
    public GameObject GetCoinPopupBoxPrefab;

    public Transform SigninItemsContainer;

    public Dictionary<string, Sprite> StatusDic = new Dictionary<string, Sprite>();

    public Sprite[] StatusSprs;

    private Button tapBtn;


    // Use this for initialization
    void Awake()
    {
        foreach (var spr in StatusSprs)
        {
            // Dictionary.Add throws if two sprites share a name.
            StatusDic.Add(spr.name, spr);
        }
    }

    void OnEnable()
    {
        RefreshSigninItemsStatus(SigninItemsContainer, Singleton<GameManager>.Instance.HasSigned, Singleton<GameManager>.Instance.IsCompleteSign);
    }

    void OnDisable()
    {
        if (tapBtn != null)
        {
            // Destroying the Button component leaves the status object in place, so the next
            // OnEnable can add a fresh button.
            Destroy(tapBtn);
        }
    }

    public void SignIn(int day)
    {
        // After 15 days the count wraps into a new round. For example, 14 becomes 15, resets to 0
        // and raises SignRound, and the analytics event is skipped on that step.
        DataManager.Instance.DataUser.SignDays++;
        if (DataManager.Instance.DataUser.SignDays >= 15)
        {
            DataManager.Instance.DataUser.SignDays = 0;
            DataManager.Instance.DataUser.SignRound++;
        }
        else
        {
            AnalyticsEvent.Custom("sign_in", new Dictionary<string, object>
            {
                { "days",DataManager.Instance.DataUser.SignDays}
            });
        }
        DataManager.Instance.SaveObjectToCipherText(DataManager.Instance.DataUser, DataManager.Instance.UserDataPath);

        // Stores the local date as a short date string.
        PlayerPrefs.SetString("SignDate", DateTime.Now.ToShortDateString());

        // day is a child index of the container. Its button is removed so that the day cannot be
        // claimed again.
        Transform status = SigninItemsContainer.GetChild(day).Find("Status");
        status.GetComponent<Image>().sprite = StatusDic["has_signed"];
        Destroy(status.GetComponent<Button>());
    }

    public void RefreshSigninItemsStatus(Transform container, bool hasSigned, bool isCompleteSign)
    {
        int index = 0;
        //今天已签到 则索引-1 否则当前签到日期未签
        int signDays = hasSigned ? DataManager.Instance.DataUser.SignDays - 1 : DataManager.Instance.DataUser.SignDays;
        if (isCompleteSign)
        {
            // Once sign-in is complete, every day shows as signed and no button is added.
            foreach (Transform child in container)
            {
                Transform status = child.Find("Status");
                status.GetComponent<Image>().sprite = StatusDic["has_signed"];
            }
        }
        else
        {
            foreach (Transform child in container)
            {
                Transform status = child.Find("Status");
                if (index < signDays)
                {
                    status.GetComponent<Image>().sprite = StatusDic["has_signed"];
                }
                else if (index == signDays)
                {
                    if (hasSigned)
                    {
                        status.GetComponent<Image>().sprite = StatusDic["has_signed"];
                    }
                    else
                    {
                        status.GetComponent<Image>().sprite = StatusDic["be_signing"];
                        // The lambda captures signDays and status, so a tap claims SignItemList at
                        // that index.
                        status.gameObject.AddComponent<Button>().onClick.AddListener(() => TapHandler(DataManager.Instance.DataSignItems.SignItemList[signDays], status));
                        tapBtn = status.GetComponent<Button>();
                    }
                }
                else if (index > signDays)
                {
                    status.GetComponent<Image>().sprite = StatusDic["will_be_signed"];
                }
                index++;
            }
        }
    }

    /// <summary>
    /// Coin items open the coin popup and Prop items open the item popup, with SignItem assigned
    /// before the popup's Start runs. The tapped button is removed in every case, including other
    /// categories.
    /// </summary>
    public void TapHandler(SignItem signItem, Transform status)
    {
        if (signItem.Category == ESignItemCategory.Coin)
        {
            GameObject getCoinPopupBox = Instantiate(GetCoinPopupBoxPrefab, transform, false);
            getCoinPopupBox.GetComponent<UIGetCoinPopupBox>().SignItem = signItem;
        }
        else if (signItem.Category == ESignItemCategory.Prop)
        {
            GameObject getItemPopupBox = Instantiate(GetItemPopupBoxPrefab, transform, false);
            getItemPopupBox.GetComponent<UIGetItemPopupBox>().SignItem = signItem;
        }
        Destroy(status.GetComponent<Button>());
    }

    public void OnCloseBtnClick()
    {
        AudioManager.Instance.PlayAudioEffect("effect_button");
    }
}
