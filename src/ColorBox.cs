/*
 * Builds the swatch list for the currently selected prop when the panel opens, and applies the
 * picked swatch to the body. Two sources feed it: sprite swatches looked up by the prop's id, and
 * dye swatches from the item data at the current first and second menu indices. Gacha swatches the
 * user does not own are skipped. Video swatches not yet unlocked get a locked mask that starts a
 * rewarded ad. Each chosen swatch is written into the body template as a coloured clone of the
 * prop. Eye props go to a separate handler that colours the one eye named by dir.
 */
using GoogleMobileAds.Api;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ColorBox where the lump list displayed.
/// </summary>
public class ColorBox : MonoBehaviour {

    public Toggle[] Toggles;
    public GameObject LumpPrefab;
    public string dir;

    private Transform lumpContent;
    private Items dataItems;
    private ToggleGroup group;
    private ColorRes[] colorPath;     //ColorPath
    private ColorRes[] colorLump;     //ColorLump
    private int offset;
    private string category;
    private UnitModel unit;

    private void OnEnable()
    {
        // Multi-touch stays off while the panel is open and is turned back on in OnDisable.
        Input.multiTouchEnabled = false;

        // The category key joins the two indices as text; for example, FirIndex 2 and SecIndex 5
        // give "25".
        category = string.Empty + UIController.Instance.FirIndex + UIController.Instance.SecIndex ;
        unit=Strategy.SelectProp(category, UIController.Instance.PropIdentity.Id) as UnitModel;
        dataItems = DataManager.Instance.DataItem;
        group = GetComponent<ToggleGroup>();
        Initialize();
    }

    private void OnDisable()
    {
        Input.multiTouchEnabled = true;
        // Removes every spawned swatch so the next OnEnable builds a fresh list; Destroy is
        // deferred to the end of the frame, so childCount does not shrink while this loop runs.
        for (int i = 0; i < lumpContent.childCount; i++)
        {
            Destroy(lumpContent.GetChild(i).gameObject);
        }
    }

    public void Initialize()
    {
        lumpContent = transform.Find("Scroll View/Viewport/Content");
        colorPath = Strategy.SelectLumps(unit.Id);     //ColorPath
        // Sprite swatches come first and dye swatches follow; offset is the number of sprite
        // swatches.
        colorLump = dataItems.FirItems[UIController.Instance.FirIndex].SecItems[UIController.Instance.SecIndex].ColorLump;     //ColorLump
        if (colorLump != null&&colorPath!=null)
        {
            offset = colorPath.Length;
            SpawnLumps(colorPath);
            SpawnLumps(colorLump, offset);
        }
        else if(colorPath!=null)
        {
            SpawnLumps(colorPath);
        }
        else if(colorLump!=null)
        {
            offset = 0;
            SpawnLumps(colorLump);
        }
    }

    /// <summary>
    /// Adds one prefab per swatch under lumpContent, in array order. Each toggle joins the shared
    /// group and carries an IdentityTag with the swatch id and unlock type, which the respond
    /// handlers use later to find the swatch again.
    /// </summary>
    public void SpawnLumps(ColorRes[] colors,int offset=0)
    {
        for (int i = 0; i < colors.Length; i++)
        {
            // A gacha swatch is shown only if the user's owned lump list has an entry with the
            // same id.
            if (colors[i].UnlockType == EUnlockType.Gacha && DataManager.Instance.DataUser.OwnedLumpList.Where(p => p.Id == colors[i].Id).Count() <= 0)
                continue;

            GameObject lump = Instantiate(LumpPrefab, lumpContent, false);
            // A video swatch counts as unlocked if either its id or its name is in the unlocked
            // list. Otherwise the mask covers it, and the mask's button starts the ad flow for
            // this swatch.
            if (colors[i].UnlockType == EUnlockType.Video
                && !DataManager.Instance.DataUnlocked.UnlockedVideoItemList.Contains(colors[i].Id)
                && !DataManager.Instance.DataUnlocked.UnlockedVideoItemList.Contains(colors[i].Name))
            {
                lump.transform.Find("LockedMask").gameObject.SetActive(true);
                lump.transform.Find("LockedMask").GetComponent<Button>().onClick.AddListener(()=>OnAdBtnClick(lump));
            }
            Toggle toggle = lump.transform.Find("Toggle").GetComponent<Toggle>();
            toggle.group = group;
            toggle.transform.Find("Background").GetComponent<Image>().sprite = Resources.Load<Sprite>(colors[i].IconPath);     //ColorPath
            // Eye props get their own listener, so only one eye is dyed instead of the whole prop.
            if (unit is EyeModel)
            {
                toggle.onValueChanged.AddListener(EyeLumpRespond);
            }
            else
                toggle.onValueChanged.AddListener(LumpRespond);
            toggle.gameObject.AddComponent<IdentityTag>().IdentityInfo = new Identity() {Id = colors[i].Id, UnlockType = colors[i].UnlockType };         
        }
    }

    public void LumpRespond(bool isOn)
    {
        // The group also fires for the toggle turning off; only the toggle turning on acts, and
        // the active toggle is then read back from the group.
        if (!isOn) return;
        Toggle toggle = Misc.GetActiveToggleFromGroup(group);
        if (colorLump != null && colorPath != null)
        {
            // A swatch whose id is among the sprite swatches swaps the sprite; the others dye. The
            // id is used, not the sibling index, because unowned gacha swatches are left out.
            if (colorPath.Any(l => l.Id == toggle.GetComponent<IdentityTag>().IdentityInfo.Id))
            {
                ChangeColor(toggle);    //ColorPath
            }
            else
            {
                DyeColor(toggle);   //ColorLump
            }
        }
        else if(colorLump!=null)
        {
            DyeColor(toggle);   //ColorLump
        }
        else if(colorPath!=null)
        {
            ChangeColor(toggle);    //ColorPath
        }
        AudioManager.Instance.PlayAudioEffect("effect_button");
    }

    public void EyeLumpRespond(bool isOn)
    {
        if (!isOn) return;
        Toggle toggle = Misc.GetActiveToggleFromGroup(group);
        if (colorLump != null)
        {
            DyeEyeColor(toggle);
        }
        AudioManager.Instance.PlayAudioEffect("effect_button");
    }

    private void ChangeColor(Toggle toggle)
    {
        BodyController.Instance.ResetColor();

        // LumpRespond only sends toggles whose id came from colorPath, so this lookup finds a
        // matching entry.
        string path = colorPath.Where(l => l.Id == toggle.GetComponent<IdentityTag>().IdentityInfo.Id).SingleOrDefault().ResPath;     //ColorPath
        Sprite sprite = Resources.Load<Sprite>(path);
        BodyController.Instance.ChangeSprite(sprite);
        // The prop is cloned before it is recoloured, so the model returned by Strategy keeps its
        // own Color. The clone, tagged "Sprite" with the resource path, is what goes into the body
        // template.
        UnitModel unitColored = unit.Clone() as UnitModel;
        unitColored.Color = path;     //ColorPath
        unitColored.ColorType = "Sprite";
        unitColored.AddToTemplate(BodyController.Instance.Body.GetComponent<BodyDecorator>().BodyTemplate);
    }

    private void DyeColor(Toggle toggle)
    {
        // Found by the swatch's id, so a hidden gacha swatch before this one does not shift it.
        string path = dataItems.FirItems[UIController.Instance.FirIndex].SecItems[UIController.Instance.SecIndex]
                .ColorLump.Where(l => l.Id == toggle.GetComponent<IdentityTag>().IdentityInfo.Id).Single().ResPath;     //ColorLump
        // ResPath names a ColorLump asset, which is loaded from Resources and handed to
        // BodyController to dye the body.
        ColorLump colorLump = Resources.Load<ColorLump>(path);
        BodyController.Instance.Dye(colorLump);
        UnitModel unitColored = unit.Clone() as UnitModel;
        unitColored.Color = path;     //ColorLump
        unitColored.ColorType = "ColorLump";
        unitColored.AddToTemplate(BodyController.Instance.Body.GetComponent<BodyDecorator>().BodyTemplate);
    }

    private void DyeEyeColor(Toggle toggle)
    {
        // Eye swatches come from ColorLump only, found by the swatch's id.
        string path = dataItems.FirItems[UIController.Instance.FirIndex].SecItems[UIController.Instance.SecIndex]
                .ColorLump.Where(l => l.Id == toggle.GetComponent<IdentityTag>().IdentityInfo.Id).Single().ResPath;     //ColorLump
        EyeColorLump colorLump = Resources.Load<EyeColorLump>(path);
        BodyController.Instance.DyeEye(colorLump, dir);
        EyeModel eyeModel = unit as EyeModel;
        // If this eye prop is the one the Recorder recorded last, that record is updated in place
        // so the other eye's colour is kept. For example, dyeing LeftEye and then RightEye on the
        // same eye keeps both paths.
        if (eyeModel.Id == BodyController.Instance.Body.GetComponent<Recorder>().LastEye.Id)
        {
            // Any dir other than "LeftEye" is treated as the right eye.
            if (dir == "LeftEye")
                BodyController.Instance.Body.GetComponent<Recorder>().LastEye.LeftColor = path;
            else
                BodyController.Instance.Body.GetComponent<Recorder>().LastEye.RightColor = path;
            BodyController.Instance.Body.GetComponent<Recorder>().LastEye.AddToTemplate(BodyController.Instance.Body.GetComponent<BodyDecorator>().BodyTemplate);
        }
        else
        {
            // A different eye starts from a fresh clone, which becomes the new LastEye, so a later
            // dye of the other side builds on it.
            EyeModel eyeModelColored = eyeModel.Clone() as EyeModel;
            if (dir == "LeftEye")
                eyeModelColored.LeftColor = path;
            else
                eyeModelColored.RightColor = path;
            eyeModelColored.AddToTemplate(BodyController.Instance.Body.GetComponent<BodyDecorator>().BodyTemplate);
            BodyController.Instance.Body.GetComponent<Recorder>().LastEye = eyeModelColored;
        }
    }

    private void OnAdBtnClick(GameObject beUnlockedObj)
    {
        RewardedAd ad = AdManager.Instance.RewardedAd;

        if (ad.IsLoaded())
        {
            // AdManager is told which mask to hide and which id to unlock before the ad is shown.
            // The callback set afterwards unlocks the item by name and hides the mask, but only
            // when both values arrive non-null.
            AdManager.Instance.BeDisabledObj = beUnlockedObj.transform.Find("LockedMask").gameObject;
            AdManager.Instance.BeUnlockedId = beUnlockedObj.transform.Find("Toggle").GetComponent<IdentityTag>().IdentityInfo.Id;
            ad.Show();
            
            AdManager.Instance.UnlockItemCallback = (string beUnlockedName, GameObject gameObj) =>
             {
                 if (beUnlockedName != null && gameObj != null)
                     DataManager.Instance.UnlockItem(beUnlockedName, () => gameObj.SetActive(false));
             };
        }
        else
        {
            // Ad not loaded yet: on Android a toast is shown, and a new request starts only if
            // none is already running.
            if (Application.platform == RuntimePlatform.Android)
            {
                JcManager.Instance.JcUtils.CallStatic("showToast", JcManager.Instance.U3dActivity, "Loading . . .",0);
            }
            if (!AdManager.Instance.IsRequesting)
                AdManager.Instance.RequestRewardAd();
        }
    }

    private void OnCoinBtnClick(GameObject beUnlockedObj, ColorRes colorLump)
    {
        // Enough gacha coins opens a confirm popup bound to this swatch's mask and data; otherwise
        // an insufficient-coins popup is created under the root transform.
        if (DataManager.Instance.DataUser.GachaCoin >= colorLump.UnlockValue)
        {
            GameObject paymentConfirmPopupBox = Instantiate(Singleton<ResourcesManager>.Instance.PaymentConfirmPopupBoxPrefab, transform.root, false);
            paymentConfirmPopupBox.GetComponent<UIPaymentConfirmPopupBox>().LockedMaskObj=beUnlockedObj.transform.Find("LockedMask").gameObject;
            paymentConfirmPopupBox.GetComponent<UIPaymentConfirmPopupBox>().ColorLump = colorLump;      //ColorLump
            paymentConfirmPopupBox.GetComponent<UIPaymentConfirmPopupBox>().ShowData(colorLump);
        }
        else
            Instantiate(Singleton<ResourcesManager>.Instance.InsufficientHintPopupBoxPrefab, transform.root, false);
    }
}
