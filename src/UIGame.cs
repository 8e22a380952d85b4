/*
 * Drives the main screen: coin display, shop popups, edit and full-screen toggles, adding body
 * parts, screenshots and the gift box timer state. Start takes the body list from UIController,
 * registers with EconomyManager.CoinServers (undone in OnDestroy) and hooks the Menus and FadeBtns
 * tweens so that finishing them hides those objects. Entering full screen plays those tweens
 * forward. Leaving plays them backwards and reactivates the objects at once. The screenshot path
 * renders the main camera to a texture, saves it as a PNG and shows it in SharePanel.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;
using UnityEngine.Events;
using DG.Tweening;


/// <summary>
/// UI 主界面
/// </summary>
public partial class UIGame : MonoBehaviour, IRefreshCoin
{
    public string SharedImagFileName;
    [SerializeField]
    public DOTweenAnimation ClearBtnTween, HelpBtnTween, CommentBtnTween;
    [SerializeField]
    public GameObject BodyPrefab, GuidePanel, SharePanel, Menus, FadeBtns;
    [SerializeField]
    public Transform GiftBoxBtn;
    [SerializeField]
    public GameObject FullScreenBtns;
    [SerializeField]
    public Transform Character;
    [SerializeField] public Text CoinText;

    public string EncodedImg;

    /// <summary>
    /// True while the three edit tweens sit at their forward end; OnEditBtnClick flips it.
    /// </summary>
    private bool editSwitch;
    private List<Transform> bodyList;


    #region Start && Update && Awake && Destroy

    private void Start()
    {
        bodyList = UIController.Instance.BodyList;
        RefreshCoin();
        EconomyManager.CoinServers.Add(this);
        // Hiding Menus and showing FullScreenBtns waits for the forward tween to finish, so the
        // full-screen buttons appear only after the menu animation.
        Menus.GetComponent<DOTweenAnimation>().onComplete.AddListener(()=> {
            Menus.SetActive(false);
            FullScreenBtns.SetActive(true);
        });
        FadeBtns.GetComponent<DOTweenAnimation>().onComplete.AddListener(() => {
            FadeBtns.SetActive(false);
        });
    }

    private void OnDestroy()
    {
        EconomyManager.CoinServers.Remove(this);
    }

    #endregion

    #region 金币界面

    public void OnCoinBtnClick()
    {
        AudioManager.Instance.PlayAudioEffect("audio_coin");
        // A new listener is added on every click; the popup removes all its listeners when it
        // closes (UIIAPPopupBox.OnDisable).
        Singleton<ResourcesManager>.Instance.IapPopupBox.GetComponent<UIIAPPopupBox>().OnInitialize.AddListener(tran => {
            // SetAsLastSibling draws ItemCoin last, so its tab sits above the others, the same way
            // TabContainer raises a clicked tab.
            tran.Find("ItemCoin").SetAsLastSibling();
        });
        Singleton<ResourcesManager>.Instance.IapPopupBox.SetActive(true);

    }

    #endregion
    #region 内购界面

    public void OnIAPBtnClick()
    {
        AudioManager.Instance.PlayAudioEffect("effect_button");
        Singleton<ResourcesManager>.Instance.IapPopupBox.GetComponent<UIIAPPopupBox>().OnInitialize.AddListener(tran => {
            // Same as the coin button, but this raises the ItemPack tab.
            tran.Find("ItemPack").SetAsLastSibling();
        });
        Singleton<ResourcesManager>.Instance.IapPopupBox.SetActive(true);

    }

    #endregion

    #region 编辑模式开关

    public void OnEditBtnClick()
    {
        if (editSwitch)
        {
            ClearBtnTween.DOPlayBackwards();
            HelpBtnTween.DOPlayBackwards();
            CommentBtnTween.DOPlayBackwards();
            editSwitch = false;
        }
        else
        {
            ClearBtnTween.DOPlayForward();
            HelpBtnTween.DOPlayForward();
            CommentBtnTween.DOPlayForward();
            editSwitch = true;
        }
        AudioManager.Instance.PlayAudioEffect("effect_button");
        
    }

    #endregion


    #region 编辑模式按钮点击

    public void OnClearBodyBtnClick()
    {
        AudioManager.Instance.PlayAudioEffect("effect_button");
        UIController.Instance.ResetBody();
        DecorationController.Instance.ClearDecoration();
    
    }

    public void OnHelpBtnClick()
    {
        GuidePanel.SetActive(true);
        AudioManager.Instance.PlayAudioEffect("effect_button");
    }
    
    public void OnSetBtnClick()
    {
        AudioManager.Instance.PlayAudioEffect("effect_button");
    }

    #endregion
    #region 全屏模式开关

    public void OnEnterFullScreenBtnClick()
    {
        AudioManager.Instance.PlayAudioEffect("effect_button");
        UIController.Instance.IsFullScreenMode = true;
        Menus.GetComponent<DOTweenAnimation>().DOPlayForward();
        FadeBtns.GetComponent<DOTweenAnimation>().DOPlayForward();
    }

    #endregion

    #region 添加身体部分

    public void OnAddBtnClick()
    {
        // At most five bodies: with five in the list the click does nothing, not even the sound.
        if (bodyList.Count >= 5)
        {
            return;
        }
        if (bodyList.Count > 0)
        {
            Transform preBody = bodyList[bodyList.Count - 1];
            GameObject body = Instantiate(BodyPrefab, Character, false);

            // Each new body sits 0.3 from the previous one along x and steps left once the
            // previous x passes 1. From 0.6 the new one goes to 0.9; from 1.2 it also goes to 0.9.
            if (preBody.localPosition.x > 1f)
            {
                body.transform.localPosition = new Vector3(preBody.localPosition.x - 0.3f, preBody.localPosition.y, preBody.localPosition.z);
            }
            else
            {
                body.transform.localPosition = new Vector3(preBody.localPosition.x + 0.3f, preBody.localPosition.y, preBody.localPosition.z);
            }
            // sortingOrder equals the count before adding, so the newest body draws above earlier
            // ones. Only this branch, not the first body, becomes BodyController's current Body.
            body.GetComponent<SortingGroup>().sortingOrder = bodyList.Count;
            bodyList.Add(body.transform);
            BodyController.Instance.Body = body.transform;
        }
        else
        {
            GameObject body = Instantiate(BodyPrefab, Character, false);
            body.transform.localPosition = Vector3.zero;
            body.GetComponent<SortingGroup>().sortingOrder = 0;
            bodyList.Add(body.transform);
        }
        AudioManager.Instance.PlayAudioEffect("effect_add");
    }
    public void OnCoinGiftBtnClick()
    {
        Instantiate(Singleton<ResourcesManager>.Instance.AdPopupBoxPrefab, transform.root, false);
    }

    public void OnGachaBtnClick()
    {
        AudioManager.Instance.PlayAudioEffect("effect_add");
        Umeng.Analytics.Event("GachaTime");
    }

    #endregion

    #region 退出全屏模式

    public void OnExitFullScreenBtnClick()
    {
        AudioManager.Instance.PlayAudioEffect("effect_button");
        UIController.Instance.IsFullScreenMode = false;
        Menus.GetComponent<DOTweenAnimation>().DOPlayBackwards();
        FadeBtns.GetComponent<DOTweenAnimation>().DOPlayBackwards();
        Menus.SetActive(true);
        FadeBtns.SetActive(true);
        FullScreenBtns.SetActive(false);

    }

    #endregion
    #region 分享相关

    public void OnScreenshotBtnClick()
    {
        Texture2D texture2D = CaptureCamera(Camera.main, Camera.main.pixelRect);
        Transform image = SharePanel.transform.Find("ShareFrame/AvatarImage");
        RectTransform rectTransform = image.GetComponent<RectTransform>();
        Image imageCom = image.GetComponent<Image>();
        // Keeps the screen's aspect ratio at the image's current width: a 1080×1920 screen and a
        // 400-wide image give a height of 1920/1080 × 400 ≈ 711.
        float height = ((float)Screen.height / Screen.width) * rectTransform.rect.width;
        rectTransform.sizeDelta = new Vector2(rectTransform.rect.width, height);

        // The sprite uses the whole capture, with its pivot at the centre and 100 pixels per unit.
        imageCom.sprite = Sprite.Create(texture2D, new Rect(0, 0, texture2D.width, texture2D.height), new Vector2(0.5f, 0.5f), 100);
        SharePanel.SetActive(true);

        Umeng.Analytics.Event("PhotographTime", bodyList.Count + " avatar");
        AudioManager.Instance.PlayAudioEffect("effect_kaca");
    }

    private Texture2D CaptureCamera(Camera camera, Rect rect)
    {
        // The camera renders once into a RenderTexture the size of rect, and the result is read
        // back as RGB24. The camera target and the active render texture are then restored before
        // the temporary texture is destroyed. The PNG bytes are kept Base64-encoded in EncodedImg,
        // written to disk and handed to the native helpers on Android and iOS.
        RenderTexture rt = new RenderTexture((int) rect.width, (int) rect.height, 0);
        camera.targetTexture = rt;
        camera.Render();
        RenderTexture.active = rt;
        Texture2D screenShot = new Texture2D((int) rect.width, (int) rect.height, TextureFormat.RGB24, false);
        // ReadPixels reads from RenderTexture.active, which is why rt is made active first. Apply
        // uploads the pixels so the sprite can display them.
        screenShot.ReadPixels(rect, 0, 0);
        screenShot.Apply();

        // Clearing targetTexture returns the camera to drawing on screen; left set, it would keep
        // rendering into the destroyed texture.
        camera.targetTexture = null;
        RenderTexture.active = null;
        GameObject.Destroy(rt);

        byte[] bytes = screenShot.EncodeToPNG();

        EncodedImg = Convert.ToBase64String(bytes);
        DateTime now = DateTime.Now;
        // Date parts are zero-padded, so different times never give the same name.
        SharedImagFileName = string.Format("CuteGirl{0}{1:00}{2:00}{3:00}{4:00}{5:00}.png", now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second);

        string filename;
        // Mobile builds write to persistentDataPath; elsewhere the file goes into the data folder.
        if (Application.isMobilePlatform)
        {
            filename = Path.Combine(Application.persistentDataPath, SharedImagFileName);
        }
        else
        {
            filename = Application.dataPath + "/" + SharedImagFileName;
        }

        File.WriteAllBytes(filename, bytes);

        if (Application.platform == RuntimePlatform.Android)
        {
            JcManager.Instance.JcUtils.CallStatic<bool>("copyToScreenshots", JcManager.Instance.U3dActivity, filename, SharedImagFileName);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Singleton<OcManager>.Instance.SaveImgToAlbum(EncodedImg);
        }

        return screenShot;
    }

    public void RefreshCoin()
    {
        // Shows GachaCoin as plain digits. Start calls it once, and the IRefreshCoin role
        // registered in CoinServers exposes it to EconomyManager.
        CoinText.text = DataManager.Instance.DataUser.GachaCoin.ToString();

    }
    #endregion

    #region 扭蛋机按钮

    /// <summary>
    /// The three timer methods form one cycle. Starting the timer locks the gift button and hides
    /// its sparkle, RecoverOrStartTextTimer shows the clock, and timing out reverses both.
    /// </summary>
    public void OnTimerTextStartTime()
    {
        GiftBoxBtn.GetComponent<Button>().interactable = false;
        GiftBoxBtn.Find("GiftKira").gameObject.SetActive(false);
    }

    public void RecoverOrStartTextTimer()
    {
        GiftBoxBtn.Find("ClockBox").gameObject.SetActive(true);
    }

    public void OnTimerTextTimeOut()
    {
        GiftBoxBtn.GetComponent<Button>().interactable = true;
        GiftBoxBtn.Find("GiftKira").gameObject.SetActive(true);
        GiftBoxBtn.Find("ClockBox").gameObject.SetActive(false);
    }

    #endregion


}
