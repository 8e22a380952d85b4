/*
 * Shows the sign-in reward choices. The plain claim hides the options, flies coins, then adds
 * SignItem.Value, calls SignIn on the parent UISigninPanel and opens an extra box that offers a
 * further ad reward. The double claim, after an ad, adds twice the ad's value, signs in and
 * closes. Each path credits coins only inside CoinGroup's OnGetAllCoin callback.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 点击签到后的弹窗
/// </summary>
public class UIGetCoinPopupBox : MonoBehaviour
{
    [SerializeField]
    public SignItem SignItem;
    public GameObject CoinGroupPrefab;

    private Transform optionBackBox, extraBackBox;
    private int day;

    // Start is called before the first frame update
    void Start()
    {
        // day is read once at Start, so SignIn later gets the SignDays value from when the popup
        // opened.
        day = DataManager.Instance.DataUser.SignDays;
        optionBackBox = transform.Find("OptionBackBox");
        extraBackBox = transform.Find("ExtraBackBox");
        optionBackBox.Find("GetCoinBtn").GetComponent<Button>().onClick.AddListener(OnGetCoinBtnClick);
        optionBackBox.Find("GetDoubleCoinBtn").GetComponent<Button>().onClick.AddListener(OnGetDoubleCoinBtnClick);
        extraBackBox.Find("GetExtraCoinBtn").GetComponent<Button>().onClick.AddListener(OnGetExtraCoinBtnClick);
        extraBackBox.Find("CloseBtn").GetComponent<Button>().onClick.AddListener(OnCloseBtnClick);
    }

    public void OnGetCoinBtnClick()
    {
        optionBackBox.gameObject.SetActive(false);

        var coinGroup = transform.root.GetComponent<CoinGroup>();
        coinGroup.OnGetAllCoin =
            () =>
            {
                DataManager.Instance.DataUser.GachaCoin += SignItem.Value;
                EconomyManager.RefreshAllCoin();
                transform.parent.GetComponent<UISigninPanel>().SignIn(day);

                extraBackBox.gameObject.SetActive(true);
                // A SignItem.Value of 50 shows +50 here, the same amount the extra ad is requested
                // with.
                extraBackBox.Find("ExtraCoin/ExtraText").GetComponent<Text>().text = "+" + SignItem.Value;
            };

        coinGroup.SpawnFlyingCoin();
    }


    public void OnGetDoubleCoinBtnClick()
    {
        Misc.RequestAd(value =>
        {
            var coinGroup = transform.root.GetComponent<CoinGroup>();
            coinGroup.OnGetAllCoin =
                () =>
                {
                    // If the ad hands back 50, 100 coins are added, while the analytics bonus
                    // records the undoubled 50.
                    DataManager.Instance.DataUser.GachaCoin += (value * 2);
                    EconomyManager.RefreshAllCoin();
                    transform.parent.GetComponent<UISigninPanel>().SignIn(day);
                    Umeng.GA.Bonus(value, Umeng.GA.BonusSource.GameReward);
                    // The popup is destroyed only once the coins land, so the parent transform
                    // lookup above still works.
                    Destroy(gameObject);
                };

            coinGroup.SpawnFlyingCoin();
        }, SignItem.Value);

    }

    public void OnGetExtraCoinBtnClick()
    {
        Misc.RequestAd(value =>
        {
            var coinGroup = transform.root.GetComponent<CoinGroup>();
            coinGroup.OnGetAllCoin =
                () =>
                {
                    DataManager.Instance.DataUser.GachaCoin += value;
                    // This is the only path in this file that saves the user data.
                    DataManager.Instance.SaveObjectToCipherText(DataManager.Instance.DataUser, DataManager.Instance.UserDataPath);
                    EconomyManager.RefreshAllCoin();
                    Umeng.GA.Bonus(value, Umeng.GA.BonusSource.GameReward);
                    Destroy(gameObject);
                };
            coinGroup.SpawnFlyingCoin();
        }, SignItem.Value);
    }

    public void OnCloseBtnClick()
    {
        AudioManager.Instance.PlayAudioEffect("effect_button");
        Destroy(gameObject);
    }
}
