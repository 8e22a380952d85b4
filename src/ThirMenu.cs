using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The third item menu list: the props of the category chosen in the first and second menus.
/// </summary>
public class ThirMenu : MonoBehaviour
{
    public Transform Content;
    public GameObject ItemPrefab;

    private string category;

    /// <summary>
    /// Rebuilds the items: the player's own props first, newest first, then the default and coin
    /// props.
    /// </summary>
    public void SpawnItems()
    {
        // Category key is the two menu indices joined as text, as ColorBox builds it.
        category = string.Empty + UIController.Instance.FirIndex + UIController.Instance.SecIndex;
        // Destroy takes effect at frame end, so the indices stay valid during the loop.
        for (int i = 0; i < Content.childCount; i++)
        {
            Destroy(Content.GetChild(i).gameObject);
        }
        foreach (PropData propData in DataHandler.HandleUserData(category))
        {
            SpawnItem(Strategy.SelectProp(category, propData.Id));
        }
        foreach (BaseModel prop in Strategy.SelectPropArray(category))
        {
            SpawnItem(prop);
        }
    }

    private void SpawnItem(BaseModel prop)
    {
        GameObject item = Instantiate(ItemPrefab, Content, false);
        item.transform.Find("Icon").GetComponent<Image>().sprite = Resources.Load<Sprite>(prop.IconPath);
        item.AddComponent<IdentityTag>().IdentityInfo = new Identity() { Id = prop.Id, Category = category, UnlockType = prop.UnlockType };
        // A coin prop stays masked until its Id is in the unlocked list.
        if (prop.UnlockType == EUnlockType.Coin && !DataManager.Instance.DataUnlocked.UnlockedVideoItemList.Contains(prop.Id))
        {
            item.transform.Find("LockedMask").gameObject.SetActive(true);
        }
        // The red dot marks a prop newly got (DataManager.AddUserProp) and not chosen since.
        GameObject redDot = null;
        if (PlayerPrefs.GetInt("late_" + prop.Id, 0) == 1)
        {
            redDot = Instantiate(Singleton<ResourcesManager>.Instance.RedDotPrefab, item.transform, false);
        }
        item.GetComponent<Button>().onClick.AddListener(() => ItemRespond(item, prop, redDot));
    }

    private void ItemRespond(GameObject item, BaseModel prop, GameObject redDot)
    {
        if (item.transform.Find("LockedMask").gameObject.activeSelf)
        {
            OnCoinBtnClick(item, prop);
            return;
        }
        if (redDot != null)
        {
            PlayerPrefs.SetInt("late_" + prop.Id, 0);
            Destroy(redDot);
        }
        UIController.Instance.PropIdentity = item.GetComponent<IdentityTag>().IdentityInfo;
        Umeng.Analytics.Event(UmengManager.Instance.FirItemFrequencyEvent[UIController.Instance.FirIndex], UmengManager.Instance.AnalysisDataDic[category]);
        AudioManager.Instance.PlayAudioEffect("effect_button");

        if (prop is DecorationModel)
        {
            // Decoration codes 40 to 44: the second index picks the decoration layer.
            DecorationController.Instance.SpawnDecoration(UIController.Instance.SecIndex, Resources.Load<Sprite>((prop as DecorationModel).ResPath));
        }
        else if (prop is BackgroundModel)
        {
            BackgroundModel background = prop as BackgroundModel;
            background.Load(BodyController.Instance.BackgroundTran);
            background.AddToAllTemplate();
            BodyController.Instance.CurrentBackground = background;
        }
        else
        {
            WearProp(prop as UnitModel);
        }
    }

    /// <summary>
    /// Puts the prop on the current body, or takes it off when it is the one worn in its category.
    /// </summary>
    private void WearProp(UnitModel unit)
    {
        Transform body = BodyController.Instance.Body;
        Recorder recorder = body.GetComponent<Recorder>();
        string wornId;
        if (recorder.SelectedProps.TryGetValue(category, out wornId) && wornId == unit.Id)
        {
            // Unload also takes it out of the body's template.
            unit.Unload(body);
            recorder.SelectedProps.Remove(category);
            return;
        }
        unit.AddToTemplate(body.GetComponent<BodyDecorator>().BodyTemplate);
        // Loaded from the template, which empties every slot first, so no dye of the prop before
        // stays on screen that the template does not hold.
        body.GetComponent<BodyDecorator>().BodyTemplate.Load(body, null);
        recorder.SelectedProps[category] = unit.Id;

        // Sprite swatches come from the lumps, dye swatches from the second item, as ColorBox
        // shows them; with neither no box opens.
        ColorRes[] colorPath = Strategy.SelectLumps(unit.Id);
        ColorRes[] colorLump = DataManager.Instance.DataItem.FirItems[UIController.Instance.FirIndex].SecItems[UIController.Instance.SecIndex].ColorLump;
        if (unit is EyeModel)
        {
            // A newly worn eye starts uncoloured, so ColorBox colours this eye afresh.
            recorder.LastEye = unit.Clone() as EyeModel;
            if (colorLump != null)
            {
                // One box holds the LeftEye and RightEye boxes, so a tap outside closes both.
                UIController.Instance.ThirContentDup.Find("EyeColorBox").gameObject.SetActive(true);
            }
        }
        else if (colorPath.Length > 0 || colorLump != null)
        {
            UIController.Instance.ThirContentDup.Find("ColorBox").gameObject.SetActive(true);
        }
    }

    private void OnCoinBtnClick(GameObject beUnlockedObj, BaseModel prop)
    {
        // The confirm popup takes the mask and prop; coins are only checked here before it opens.
        if (DataManager.Instance.DataUser.GachaCoin >= prop.UnlockValue)
        {
            GameObject paymentConfirmPopupBox = Instantiate(Singleton<ResourcesManager>.Instance.PaymentConfirmPopupBoxPrefab, transform.root, false);
            paymentConfirmPopupBox.GetComponent<UIPaymentConfirmPopupBox>().LockedMaskObj = beUnlockedObj.transform.Find("LockedMask").gameObject;
            paymentConfirmPopupBox.GetComponent<UIPaymentConfirmPopupBox>().BaseProp = prop;
            paymentConfirmPopupBox.GetComponent<UIPaymentConfirmPopupBox>().ShowData(prop);
        }
        else
            Instantiate(Singleton<ResourcesManager>.Instance.InsufficientHintPopupBoxPrefab, transform.root, false);
    }
}
