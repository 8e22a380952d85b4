/*
 * Settings panel. The two toggles forward their state to AudioManager. The social buttons open an
 * app or web address through the Android Java helper or the iOS helper and do nothing on other
 * platforms. Once IAP is initialized, the restore button asks the store's Apple extensions to
 * restore transactions. Close only plays a sound.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

/// <summary>
/// UI 设置
/// </summary>
public class UISetting : MonoBehaviour
{
    [SerializeField]
    public Toggle BgmToggle;
    [SerializeField]
    public Toggle EffectToggle;
    #region Start && Update && Awake && Destroy

    // Use this for initialization
    void Start()
    {
        // Listeners are added in Start, so a toggle change before then does not reach
        // AudioManager.
        BgmToggle.onValueChanged.AddListener(OnBgmToggleValueChange);
        EffectToggle.onValueChanged.AddListener(OnEffectToggleValueChange);
    }
    #endregion
    #region Toggle


    public void OnBgmToggleValueChange(bool isOn)
    {
        AudioManager.Instance.SwitchBgm(isOn);
    }

    public void OnEffectToggleValueChange(bool isOn)
    {
        AudioManager.Instance.EffectEnabled = isOn;
    
    }
    #endregion

    #region 社交按钮
    public void OnFbBtnClick()
    {
        if(Application.platform == RuntimePlatform.Android)
        {
            // On Android, the activity and two addresses from DataManager are passed to the Java
            // helper.
            JcManager.Instance.JcUtils.CallStatic("openThirdApp", JcManager.Instance.U3dActivity, DataManager.FbClientUri, DataManager.FbBrowserUri);
        }
        else if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Singleton<OcManager>.Instance.OpenOtherApp("fb://", "fb://profile/100000000000001", DataManager.FbBrowserUri);
        }

    
    }

    public void OnTwitterBtnClick()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            JcManager.Instance.JcUtils.CallStatic("openThirdApp", JcManager.Instance.U3dActivity, "twitter://user?screen_name=SampleAvatarApp", "https://twitter.com/SampleAvatarApp");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Singleton<OcManager>.Instance.OpenOtherApp("twitter://", "twitter://user?screen_name=SampleAvatarApp", "https://twitter.com/SampleAvatarApp");
        }
    }

    #endregion

    #region 支付恢复
    public void OnIAPRecoverBtnClick()
    {
        // Before initialization the click does nothing and shows no message. The restore callback
        // only logs whether it succeeded.
        if (Singleton<IAPManager>.Instance.IAPInitialized)
        {
            print("Start restored.");
            Singleton<IAPManager>.Instance.AppleExtensions.RestoreTransactions(
                success =>
                {
                    print("Transaction restored: " + success);
                }
            );
        }
    }

    #endregion

    

    #region 取消按钮
    
    public void OnCloseBtnClick()
    {
        AudioManager.Instance.PlayAudioEffect("effect_choose");

    }

    public void OnPrivacyPolicyBtnClick()
    {
        // This goes through the iOS helper on every platform, unlike the social buttons.
        Singleton<OcManager>.Instance.OpenUri("http://www.studio.example/PrivacypolicyEN.htm");
    }

    #endregion



}
