// Stand-in for the game's main Unity scene and its prefabs: builds every object that the scripts look up, under
// the names and paths they use, sets the components' inspector fields before they wake, and wires buttons and
// toggles to the public handlers as the inspector would. Prefabs stay inactive outside the scene.
using System;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

public static class Scene
{
    private static readonly string[][] Slots =
    {
        new[] { "Skin", "Brow", "Eye", "Mouth", "FDecoration", "Cheek", "Glasses" },
        new[] { "Hair", "Bangs", "Back", "Other" },
        new[] { "Clothes", "Upper", "Lower", "Pants", "Dress", "Outer", "Socks", "Shoes" },
        new[] { "Ornament", "Ear", "Head", "Neck", "Hand", "Monster", "Tail" }
    };

    private static readonly string[] AudioEffects = { "effect_button", "effect_add", "effect_choose", "effect_delete", "effect_kaca", "audio_coin", "again" };

    /// <summary>An object made inactive, so that its components wake only when its root is activated.</summary>
    private static GameObject Node(string name, Transform parent, params Type[] types)
    {
        var go = new GameObject(name, typeof(RectTransform));
        go.SetActive(false);
        go.transform.SetParent(parent);
        foreach (var type in types)
            go.AddComponent(type);
        if (parent != null)
            go.SetActive(true);
        return go;
    }

    private static GameObject Root(string name, params Type[] types)
    {
        return Node(name, (Transform)null, types);
    }

    private static GameObject Node(string name, GameObject parent, params Type[] types)
    {
        return Node(name, parent.transform, types);
    }

    private static T Get<T>(this GameObject go, string path = null)
    {
        return (path == null ? go : go.transform.Find(path).gameObject).GetComponent<T>();
    }

    private static Button Btn(GameObject parent, string name, UnityEngine.Events.UnityAction onClick)
    {
        var button = Node(name, parent, typeof(Image), typeof(Button)).Get<Button>();
        if (onClick != null)
            button.onClick.AddListener(onClick);
        return button;
    }

    private static Text Label(GameObject parent, string name, string langKey = null)
    {
        var go = Node(name, parent, typeof(Text));
        if (langKey != null)
            go.AddComponent<Locializer>().LangKey = langKey;
        return go.Get<Text>();
    }

    private static Toggle Tog(GameObject parent, string name, ToggleGroup group)
    {
        var toggle = Node(name, parent, typeof(Toggle)).Get<Toggle>();
        Node("Checkmark", Node("Background", toggle.gameObject, typeof(Image)), typeof(Image));
        toggle.group = group;
        return toggle;
    }

    /// <summary>Prefabs are active under an inactive holder, so they never wake and their copies start active.</summary>
    private static GameObject prefabs;

    private static GameObject Prefab(string name, string resourcesPath, params Type[] types)
    {
        var go = Node(name, prefabs, types);
        // Unity's Resources class has no Register method; there, Resources.Load finds only assets
        // placed in a Resources folder at build time. In this stub, the prefab object itself is
        // what a later Resources.Load of this path returns.
        if (resourcesPath != null)
            Resources.Register(resourcesPath, go);
        return go;
    }

    private static Sprite Spr(string path)
    {
        return Resources.Load<Sprite>(path);
    }

    /// <summary>The body: four slot groups (a slot's art is its own sprite or its children's) and the selected box.</summary>
    private static GameObject Body(string name, bool interactive)
    {
        var body = interactive
            ? Prefab(name, null, typeof(SortingGroup), typeof(BodyDecorator), typeof(Recorder), typeof(InteractionController))
            : Prefab(name, null);
        foreach (var group in Slots)
        {
            var groupGo = Node(group[0] == "Skin" ? "Faces" : group[0], body);
            foreach (var slotName in group.Where(s => s != group[0] || s == "Skin"))
            {
                var slot = Node(slotName, groupGo, typeof(SpriteRenderer));
                if (slotName == "Eye")
                {
                    foreach (var side in new[] { "LeftEye", "RightEye" })
                    {
                        var sideGo = Node(side, slot);
                        foreach (var part in new[] { "Base1", "Base2", "Subline1", "Subline2" })
                            Node(part, sideGo, typeof(SpriteRenderer));
                    }
                    continue;
                }
                foreach (var part in new[] { "Base", "Subline", "Line" })
                    Node(part, slot, typeof(SpriteRenderer));
                if (slotName == "Outer")
                {
                    var pose = Node("Pose", slot, typeof(SpriteRenderer));
                    foreach (var part in new[] { "Base", "Subline", "Line" })
                        Node(part, pose, typeof(SpriteRenderer));
                }
            }
        }
        Node("SelectedBox", body).SetActive(false);
        return body;
    }

    /// <summary>Builds the scene on a fresh engine and wakes it, DataManager first.</summary>
    public static void Build()
    {
        // Prefabs
        prefabs = Root("Prefabs");
        var bodyPrefab = Body("Body", true);
        var redDot = Prefab("RedDot", null, typeof(Image));
        var flyingCoin = Prefab("FlyingCoin", null, typeof(Image), typeof(CoinFly));
        var giftPrefab = Prefab("CoinGift", null, typeof(Image), typeof(Button), typeof(CoinGift));
        var thirItem = Prefab("ThirItem", null, typeof(Image), typeof(Button));
        Node("Icon", thirItem, typeof(Image));
        Node("LockedMask", thirItem, typeof(Image)).SetActive(false);
        var lump = Prefab("Lump", null);
        Btn(lump, "LockedMask", null).gameObject.SetActive(false);
        var lumpToggle = Node("Toggle", lump, typeof(Toggle));
        Node("Background", lumpToggle, typeof(Image));
        var decorations = Enumerable.Range(0, 5)
            .Select(i => Prefab("Decoration" + i, null, typeof(SpriteRenderer), typeof(DecorationInteractionController)))
            .ToArray();

        var adPopup = Prefab("AdPopupBox", "Prefabs/AdPopupBox", typeof(UIPopupBoxAd), typeof(PopupBox));
        var ad = adPopup.Get<UIPopupBoxAd>();
        ad.PriceText = Label(adPopup, "PriceText");
        Btn(adPopup, "AdBtn", ad.OnAdBtnClick);
        Btn(adPopup, "CloseBtn", ad.OnCloseBtnClick);
        adPopup.Get<PopupBox>().TriggerBtn = Btn(adPopup, "GetBtn", ad.OnGetBtnClick);
        Btn(adPopup, "DoubleBtn", ad.OnDoubleRewardBtnClick);

        var payment = Prefab("PaymentConfirmPopupBox", "Prefabs/PaymentConfirmPopupBox", typeof(UIPaymentConfirmPopupBox), typeof(PopupBox));
        var bacBox = Node("BacBox", payment);
        Node("IconImg", bacBox, typeof(Image));
        Label(bacBox, "UnlockValueText");
        Btn(bacBox, "CancelBtn", null);
        payment.Get<PopupBox>().TriggerBtn = Btn(bacBox, "ConfirmBtn", null);

        var hint = Prefab("InsufficientHintPopupBox", "Prefabs/InsufficientHintPopupBox", typeof(UIInsufficientHintPopupBox), typeof(ObscurInteractor));
        hint.Get<ObscurInteractor>().DelayInteractSpan = 1;
        hint.Get<ObscurInteractor>().FadeType = EFadeType.Destory;
        Btn(Node("BacBox", hint), "ConfirmBtn", null);

        var getCoin = Prefab("GetCoinPopupBox", null, typeof(UIGetCoinPopupBox));
        var option = Node("OptionBackBox", getCoin);
        Btn(option, "GetCoinBtn", null);
        Btn(option, "GetDoubleCoinBtn", null);
        var extra = Node("ExtraBackBox", getCoin);
        Btn(extra, "GetExtraCoinBtn", null);
        Btn(extra, "CloseBtn", null);
        Label(Node("ExtraCoin", extra), "ExtraText");
        extra.SetActive(false);

        var getItem = Prefab("GetItemPopupBox", null, typeof(UIGetItemPopupBox), typeof(ObscurInteractor));
        getItem.Get<ObscurInteractor>().DelayInteractSpan = 1;
        getItem.Get<ObscurInteractor>().FadeType = EFadeType.Destory;
        Node("ItemImage", Node("BackBox", getItem), typeof(Image));

        // Managers, DataManager first
        var dataManager = Root("DataManager", typeof(DataManager));
        var audio = Root("AudioManager", typeof(AudioManager));
        var audioManager = audio.Get<AudioManager>();
        // Unity's AudioClip has no public constructor that takes a name; real clips come from
        // imported assets or AudioClip.Create. Here each clip is made from its name alone, so it
        // holds no sound data.
        audioManager.AudioEffects = AudioEffects.Select(n => new AudioClip(n)).ToArray();
        audioManager.EffectSource = Node("Effect", audio, typeof(AudioSource)).Get<AudioSource>();
        audioManager.BgmSource = Node("Bgm", audio, typeof(AudioSource)).Get<AudioSource>();
        audioManager.BgmSource.clip = new AudioClip("bgm");
        audioManager.BgmSource.loop = true;
        var ads = Root("AdManager", typeof(AdManager));
        var umeng = Root("UmengManager", typeof(UmengManager));
        var jc = Root("JcManager", typeof(JcManager));
        var iap = Root("IAPManager", typeof(IAPManager), typeof(IAPRestorer));
        var gift = Root("GiftManager", typeof(GiftManager));
        var resources = Root("ResourcesManager", typeof(ResourcesManager));
        var locial = Root("LocialManager", typeof(LocialManager));
        var gameManager = Root("GameManager", typeof(GameManager));
        var decoration = Root("DecorationController", typeof(DecorationController));
        locial.Get<LocialManager>().Language = SystemLanguage.English;
        var decorationController = decoration.Get<DecorationController>();
        decorationController.DecorationPrefabs = decorations;
        decorationController.ParentTrans = new[] { "Animal", "Goods", "Food", "Box", "Letter" }
            .Select(n => Node(n, decoration).transform).ToArray();

        var camera = Root("Main Camera", typeof(Camera));
        var background = Root("Background", typeof(SpriteRenderer));
        var character = Root("Character", typeof(BodyController));
        var bodyController = character.Get<BodyController>();
        bodyController.BackgroundTran = background.transform;
        var firstBody = UnityEngine.Object.Instantiate(bodyPrefab, character.transform, false);
        firstBody.name = "Body";
        firstBody.Get<BodyDecorator>().IsInitial = true;
        bodyController.Body = firstBody.transform;

        var templates = Root("TemplateController", typeof(TemplateController));
        var templateCamera = Node("Camera", templates, typeof(Camera), typeof(TemplateCamera));
        templateCamera.Get<Camera>().pixelRect = new Rect(0, 0, 156, 297);
        var templateBody = Body("TemplateBody", false);
        templateBody.transform.SetParent(templates.transform);
        templateBody.SetActive(true);
        templates.Get<TemplateController>().BackgroundTran = Node("Background", templates, typeof(SpriteRenderer)).transform;

        // Canvas
        var canvas = Root("Canvas", typeof(GraphicRaycaster), typeof(CheckUIObject), typeof(CoinGroup), typeof(UIController));
        var ui = canvas.Get<UIController>();
        var check = canvas.Get<CheckUIObject>();
        check.CanvasUI = canvas.Get<GraphicRaycaster>();
        check.CheckStr = "ColorBox";
        check.enabled = false;
        canvas.Get<CoinGroup>().FlyingCoinPrefab = flyingCoin;
        gift.Get<GiftManager>().GiftPrefab = giftPrefab;
        gift.Get<GiftManager>().SpawnPos = Enumerable.Range(0, 3).Select(i => Node("GiftPos" + i, canvas).transform).ToArray();
        ui.BodyPrefab = bodyPrefab;
        ui.Character = character.transform;

        var gamePanel = Node("GamePanel", canvas, typeof(UIGame));
        var game = gamePanel.Get<UIGame>();
        game.BodyPrefab = bodyPrefab;
        game.Character = character.transform;
        Node("Logo", gamePanel, typeof(Image), typeof(Locializer)).Get<Locializer>().LangKey = "img_logo";

        // Menus
        var menus = Node("Menus", gamePanel, typeof(DOTweenAnimation));
        game.Menus = menus;
        ui.Menus = (RectTransform)menus.transform;
        var firMenuGo = Node("FirMenu", menus, typeof(ToggleGroup), typeof(FirMenu));
        var firGroup = firMenuGo.Get<ToggleGroup>();
        var firMenu = firMenuGo.Get<FirMenu>();
        firMenu.Toggles = new[] { "Face", "Hair", "Clothes", "Ornament", "Decoration" }.Select(n => Tog(firMenuGo, n, firGroup)).ToArray();
        Label(Tog(firMenuGo, "Collect", firGroup).gameObject, "Label", "txt_collect");
        ui.FirMenu = firMenu;

        var secMenuGo = Node("SecMenu", menus, typeof(ToggleGroup), typeof(SecMenu), typeof(DOTweenAnimation));
        var secMenu = secMenuGo.Get<SecMenu>();
        secMenu.Toggles = Enumerable.Range(0, 7).Select(i => Tog(secMenuGo, "Item" + i, secMenuGo.Get<ToggleGroup>())).ToArray();
        firMenu.ChildMenu = secMenuGo.transform;
        ui.SecMenu = secMenu;
        ui.SecMenuTween = secMenuGo.Get<DOTweenAnimation>();

        var thirMenuGo = Node("ThirMenu", menus, typeof(ThirMenu), typeof(UIScroll), typeof(DOTweenAnimation));
        ui.ThirMenuTween = thirMenuGo.Get<DOTweenAnimation>();
        secMenu.ChildMenu = thirMenuGo.transform;
        var scrollView = Node("Scroll View", thirMenuGo, typeof(ScrollRect));
        var content = Node("Content", Node("Viewport", scrollView), typeof(GridLayoutGroup));
        var thirMenu = thirMenuGo.Get<ThirMenu>();
        thirMenu.Content = content.transform;
        thirMenu.ItemPrefab = thirItem;
        var scroll = thirMenuGo.Get<UIScroll>();
        scroll.ScrollRect = scrollView.Get<ScrollRect>();
        scroll.ScrollRect.content = (RectTransform)content.transform;
        scroll.Content = (RectTransform)content.transform;
        scroll.Grid = content.Get<GridLayoutGroup>();
        scroll.ScrollRect.onValueChanged.AddListener(scroll.OnScrollThirContent);

        var dup = Node("ThirContentDup", menus);
        ui.ThirContentDup = dup.transform;
        scroll.ThirContentDup = (RectTransform)dup.transform;
        var eyeBoxes = Node("EyeColorBox", dup, typeof(ColorboxTrigger));
        foreach (var (boxName, dir, parent) in new[] { ("ColorBox", "", dup), ("LeftEyeColorBox", "LeftEye", eyeBoxes), ("RightEyeColorBox", "RightEye", eyeBoxes) })
        {
            var box = Node(boxName, parent, typeof(ToggleGroup), typeof(ColorBox));
            box.Get<ToggleGroup>().allowSwitchOff = true;
            box.Get<ColorBox>().LumpPrefab = lump;
            box.Get<ColorBox>().dir = dir;
            box.Get<ColorBox>().Toggles = new Toggle[0];
            Node("Content", Node("Viewport", Node("Scroll View", box)));
        }
        dup.transform.Find("ColorBox").gameObject.AddComponent<ColorboxTrigger>();
        dup.transform.Find("ColorBox").gameObject.SetActive(false);
        eyeBoxes.SetActive(false);

        var collection = Node("CollectionMenu", menus, typeof(CollectionMenu), typeof(DOTweenAnimation));
        var collectionMenu = collection.Get<CollectionMenu>();
        ui.CollectionMenuTween = collection.Get<DOTweenAnimation>();
        var masks = Node("Content", Node("Viewport", Node("Scroll View", collection)));
        collectionMenu.TemplateImag = Enumerable.Range(0, 10).Select(i =>
        {
            var mask = Btn(masks, "TemplateMask" + i, null);
            mask.onClick.AddListener(() => collectionMenu.OnTemplateBtnClick(mask.transform));
            return Node("TemplateBody", mask.gameObject, typeof(Image)).Get<Image>();
        }).ToArray();
        var templatePanel = Node("TemplatePanel", collection);
        Btn(templatePanel, "SaveBtn", collectionMenu.OnSaveTemplateBtnClick);
        Btn(templatePanel, "LoadBtn", collectionMenu.OnLoadTemplateBtnClick);
        Btn(templatePanel, "CloseBtn", () => templatePanel.SetActive(false));
        templatePanel.SetActive(false);
        collectionMenu.TemplatePanel = templatePanel;
        templates.Get<TemplateController>().CollectionMenu = collectionMenu;

        var arrow = Btn(menus, "Arrow", ui.OnArrowBtnClick).gameObject;
        arrow.AddComponent<UIArrow>();
        arrow.Get<UIArrow>().UpSprite = Spr("UI/arrow_up");
        arrow.Get<UIArrow>().DownSprite = Spr("UI/arrow_down");
        arrow.Get<Image>().sprite = Spr("UI/arrow_up");

        // Buttons
        var fadeBtns = Node("FadeBtns", gamePanel, typeof(DOTweenAnimation));
        game.FadeBtns = fadeBtns;
        var leftUp = Node("LeftUpBtns", fadeBtns);
        Btn(leftUp, "CoinBtn", game.OnCoinBtnClick);
        game.CoinText = Label(leftUp, "CoinText");
        Btn(leftUp, "IAPBtn", game.OnIAPBtnClick);
        var rightUp = Node("RightUpBtns", fadeBtns);
        var giftBox = Btn(rightUp, "GiftBoxBtn", game.OnCoinGiftBtnClick).gameObject;
        game.GiftBoxBtn = giftBox.transform;
        Node("GiftKira", giftBox, typeof(Image));
        var timer = Node("TextTimer", Node("ClockBox", giftBox), typeof(Text), typeof(TextTimer)).Get<TextTimer>();
        timer.OnStartTime.AddListener(game.OnTimerTextStartTime);
        timer.OnTimeOut.AddListener(game.OnTimerTextTimeOut);
        Btn(rightUp, "ScreenshotBtn", game.OnScreenshotBtnClick);
        Btn(rightUp, "FullScreenBtn", game.OnEnterFullScreenBtnClick);
        var leftDown = Node("LeftDownBtns", fadeBtns, typeof(DOTweenAnimation));
        ui.LeftDownBtnsTween = leftDown.Get<DOTweenAnimation>();
        Btn(leftDown, "EditBtn", game.OnEditBtnClick);
        game.ClearBtnTween = Btn(leftDown, "ClearBtn", game.OnClearBodyBtnClick).gameObject.AddComponent<DOTweenAnimation>();
        game.HelpBtnTween = Btn(leftDown, "HelpBtn", game.OnHelpBtnClick).gameObject.AddComponent<DOTweenAnimation>();
        var commentBtn = Btn(leftDown, "CommentBtn", null);
        game.CommentBtnTween = commentBtn.gameObject.AddComponent<DOTweenAnimation>();
        var rightDown = Node("RightDownBtns", fadeBtns, typeof(DOTweenAnimation));
        ui.RightDownBtnsTween = rightDown.Get<DOTweenAnimation>();
        Btn(rightDown, "AddBtn", game.OnAddBtnClick);
        Btn(rightDown, "UpBtn", () => bodyController.MoveBody(1));
        Btn(rightDown, "DownBtn", () => bodyController.MoveBody(-1));
        var fullScreen = Node("FullScreenBtns", gamePanel);
        Btn(fullScreen, "ExitFullScreenBtn", game.OnExitFullScreenBtnClick);
        fullScreen.SetActive(false);
        game.FullScreenBtns = fullScreen;

        // Sign-in panel
        var signin = Node("SigninPanel", gamePanel, typeof(UISigninPanel));
        var signinPanel = signin.Get<UISigninPanel>();
        signinPanel.GetCoinPopupBoxPrefab = getCoin;
        signinPanel.GetItemPopupBoxPrefab = getItem;
        signinPanel.StatusSprs = new[] { "has_signed", "be_signing", "will_be_signed" }.Select(n => Spr("UI/" + n)).ToArray();
        Label(signin, "Title", "txt_sign_title");
        var days = Node("Days", signin);
        for (int i = 0; i < 15; i++)
            Node("Status", Node("Day" + i, days), typeof(Image));
        signinPanel.SigninItemsContainer = days.transform;
        Btn(signin, "CloseBtn", () => { signinPanel.OnCloseBtnClick(); signin.SetActive(false); });
        signin.SetActive(false);
        ui.SignPanel = signin;
        Btn(leftUp, "SigninBtn", () => signin.SetActive(true));

        // Guide
        var guide = Node("GuidePanel", gamePanel);
        var pages = Node("Pages", guide, typeof(UIHelpInfo));
        for (int i = 1; i <= 5; i++)
            Label(pages, "Page" + i, "txt_guide_" + i).transform.localPosition = new Vector3((i - 1) * 720, 0, 0);
        var help = pages.Get<UIHelpInfo>();
        help.GuidePanel = guide;
        help.LeftArrowBtn = Btn(guide, "LeftArrowBtn", () => help.OnDirArrowBtnClick(1));
        help.RightArrowBtn = Btn(guide, "RightArrowBtn", () => help.OnDirArrowBtnClick(-1));
        help.EndGuideBtn = Btn(guide, "EndGuideBtn", help.OnEndGuideBtnClick);
        guide.SetActive(false);
        ui.GuidePanel = guide;
        game.GuidePanel = guide;

        // Share and comment
        var comment = Node("CommentPanel", gamePanel, typeof(UIStarBox));
        var starBox = comment.Get<UIStarBox>();
        Label(comment, "Title", "txt_comment_title");
        var stars = Node("Stars", comment);
        starBox.StarBtns = Enumerable.Range(0, 5).Select(i =>
        {
            var star = Btn(stars, "Star" + i, null);
            star.gameObject.AddComponent<UIStarBtn>();
            return star;
        }).ToArray();
        starBox.NormalSprite = Spr("UI/star_normal");
        starBox.HighlightSprite = Spr("UI/star_highlight");
        starBox.OKCommentBtn = Btn(comment, "OKBtn", starBox.OnOKCommentBtnClick);
        Btn(comment, "LeaveCommentBtn", starBox.OnLeaveCommentBtnClick);
        Btn(comment, "CloseBtn", () => comment.SetActive(false));
        starBox.CommentPanel = comment;
        comment.SetActive(false);
        commentBtn.onClick.AddListener(() => comment.SetActive(true));

        var share = Node("SharePanel", gamePanel, typeof(UIShare));
        var uiShare = share.Get<UIShare>();
        Label(share, "Title", "txt_share_title");
        ((RectTransform)Node("AvatarImage", Node("ShareFrame", share), typeof(Image)).transform).sizeDelta = new Vector2(600, 600);
        Btn(share, "ShareBtn", uiShare.OnShareBtnClick);
        Btn(share, "CancelBtn", uiShare.OnCancelBtnClick);
        uiShare.CommentPanel = comment;
        uiShare.uiGame = game;
        share.SetActive(false);
        game.SharePanel = share;

        // Settings
        var setting = Node("SettingPanel", gamePanel, typeof(UISetting));
        var uiSetting = setting.Get<UISetting>();
        Label(setting, "Title", "txt_setting_title");
        uiSetting.BgmToggle = Tog(setting, "BgmToggle", null);
        uiSetting.EffectToggle = Tog(setting, "EffectToggle", null);
        uiSetting.BgmToggle.isOn = true;
        uiSetting.EffectToggle.isOn = true;
        Btn(setting, "FbBtn", uiSetting.OnFbBtnClick);
        Btn(setting, "TwitterBtn", uiSetting.OnTwitterBtnClick);
        Btn(setting, "PrivacyBtn", uiSetting.OnPrivacyPolicyBtnClick);
        Btn(setting, "RestoreBtn", uiSetting.OnIAPRecoverBtnClick);
        Btn(setting, "CloseBtn", () => { uiSetting.OnCloseBtnClick(); setting.SetActive(false); });
        setting.SetActive(false);
        Btn(leftUp, "SetBtn", () => { game.OnSetBtnClick(); setting.SetActive(true); });

        var trash = Node("DeleteTrigger", gamePanel, typeof(DeleteTrigger), typeof(DOTweenAnimation));
        trash.Get<DeleteTrigger>().CanvasUI = canvas.Get<GraphicRaycaster>();
        Node("TrashImage", trash, typeof(Image));
        ui.DeleteTrigger = (RectTransform)trash.transform;

        // Gacha
        var gacha = Node("GachaPanel", canvas, typeof(UIGacha));
        var uiGacha = gacha.Get<UIGacha>();
        Label(gacha, "Title", "txt_gacha_title");
        uiGacha.ReturnBtn = Btn(gacha, "ReturnBtn", uiGacha.OnReturnBtnClick);
        ui.GachaReturnBtn = (RectTransform)uiGacha.ReturnBtn.transform;
        var coinBox = Node("CoinBox", gacha);
        ui.GachaCoinBox = (RectTransform)coinBox.transform;
        uiGacha.GachaCoin = Label(coinBox, "GachaCoinText");
        Btn(coinBox, "AddCoinBtn", uiGacha.OnGachaCoinBtnClick);
        uiGacha.RepeateRate = Label(gacha, "RepeateRate");
        var machine = Node("Machine", gacha);
        Animator Anim(string name)
        {
            var go = Node(name, machine, typeof(Animator), typeof(AudioSource), typeof(AnimController));
            go.Get<AudioSource>().clip = new AudioClip(name.ToLower());
            return go.Get<Animator>();
        }
        uiGacha.KnobAnimator = Anim("Knob");
        uiGacha.GachaPoolAnimator = Anim("Pool");
        uiGacha.GachaAnimator = Anim("Gacha");
        uiGacha.GachaAnimator.gameObject.SetActive(false);
        uiGacha.TouchButton = Btn(gacha, "TouchBtn", uiGacha.OnTouchBtnClick);
        var touchTimer = Node("TouchTimer", uiGacha.TouchButton.gameObject, typeof(Text), typeof(TouchTimer)).Get<TouchTimer>();
        touchTimer.FreeTouchSpr = Spr("UI/touch_free");
        uiGacha.TouchTimerCom = touchTimer;
        uiGacha.TouchAdButton = Btn(gacha, "TouchAdBtn", uiGacha.OnTouchAdBtnClick);
        var chargeBar = Node("ChargeBar", gacha, typeof(ChargeBar));
        uiGacha.ChargeBar = chargeBar.Get<ChargeBar>();
        uiGacha.ChargeBar.ChargeFill = Node("Fill", chargeBar, typeof(Image)).Get<Image>();
        uiGacha.ChargeBar.ChargeFill.fillAmount = 0;
        var prize = Node("GachaItemPopupBox", gacha, typeof(UIGachaItemPopupBox));
        var prizeBox = prize.Get<UIGachaItemPopupBox>();
        prizeBox.PropImage = Node("PropImage", prize, typeof(Image)).Get<Image>();
        prizeBox.NewPropImage = Node("NewPropImage", prize, typeof(Image)).Get<Image>();
        prizeBox.NewPropImage.gameObject.SetActive(false);
        prizeBox.ExtraBox = Node("ExtraBox", gacha, typeof(AudioSource));
        prizeBox.ExtraBox.Get<AudioSource>().clip = new AudioClip("extra");
        prizeBox.ExtraBox.SetActive(false);
        Node("Kira", Node("Background", prize), typeof(AudioSource)).Get<AudioSource>().clip = new AudioClip("kira");
        prize.SetActive(false);
        gacha.SetActive(false);
        Btn(rightUp, "GachaBtn", () => { game.OnGachaBtnClick(); gacha.SetActive(true); });

        // Shop
        var shop = Node("IAPPopupBox", canvas, typeof(UIIAPPopupBox));
        resources.Get<ResourcesManager>().IapPopupBox = shop;
        resources.Get<ResourcesManager>().RedDotPrefab = redDot;
        Label(shop, "Title", "txt_shop_title");
        var tabs = Node("TabContainer", shop, typeof(TabContainer));
        GameObject Item(GameObject parent, string name, string productId)
        {
            var item = Btn(parent, name, null).gameObject;
            item.AddComponent<IAPItem>().productId = productId;
            Label(Node("PriceLabel", item), "PriceText");
            return item;
        }
        var itemCoin = Node("ItemCoin", tabs);
        Btn(itemCoin, "TabBtn", null);
        Item(itemCoin, "Item0", "coin_30");
        var coinContainer = Node("Container", itemCoin, typeof(IAPItemContainer));
        Item(coinContainer, "Item1", "coin_100");
        Item(coinContainer, "Item2", "coin_300");
        Item(coinContainer, "AdBlock", "00000");
        Btn(coinContainer, "AdCoinBtn", null);
        var itemPack = Node("ItemPack", tabs);
        Btn(itemPack, "TabBtn", null);
        var packContainer = Node("Container", itemPack, typeof(IAPItemPackContainer));
        Item(packContainer, "Pack1", "pack_01");
        Item(packContainer, "Pack2", "pack_02");
        Node("Other", tabs);
        var uiShop = shop.Get<UIIAPPopupBox>();
        Btn(shop, "CloseBtn", () => { uiShop.OnCloseBtnClick(); shop.SetActive(false); });
        shop.SetActive(false);

        // The roots wake one after another in the order of this list, so DataManager's Awake runs
        // before every other script's. Unity itself gives no fixed Awake order between objects of
        // a loaded scene unless a script execution order is set.
        foreach (var root in new[] { dataManager, audio, ads, umeng, jc, iap, gift, resources, locial, gameManager, decoration, camera, background, character, templates, canvas })
            root.SetActive(true);
        audioManager.BgmSource.Play();
    }
}
