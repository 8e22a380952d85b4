/*
 * Confirms spending gacha coins to unlock an item. ShowData fills the icon and cost from a
 * BaseModel or a ColorRes, and Cancel simply hides the box. Confirm deducts BaseProp.UnlockValue
 * from GachaCoin, saves, refreshes the coin displays, hides LockedMaskObj, unlocks the item in
 * DataManager and hides the box.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPaymentConfirmPopupBox : MonoBehaviour
{
    public GameObject LockedMaskObj;
    public BaseModel BaseProp;
    public ColorRes ColorLump;

    private Image iconImg;
    private Text unlockValueText;

    /// <summary>
    /// The lazy lookup lets ShowData run before Start has cached the components.
    /// </summary>
    public Image IconImg
    {
        get
        {
            iconImg = iconImg ?? transform.Find("BacBox/IconImg").GetComponent<Image>();
            return iconImg;
        }
    }

    public Text UnlockValueText
    {
        get
        {
            unlockValueText = unlockValueText ?? transform.Find("BacBox/UnlockValueText").GetComponent<Text>();
            return unlockValueText;
        }
    }

    private void Start()
    {
        // Fills the same fields that the lazy getters would.
        iconImg = transform.Find("BacBox/IconImg").GetComponent<Image>();
        unlockValueText = transform.Find("BacBox/UnlockValueText").GetComponent<Text>();
        transform.Find("BacBox/CancelBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            gameObject.SetActive(false);
        });
        transform.Find("BacBox/ConfirmBtn").GetComponent<Button>().onClick.AddListener(OnConfirmBtnClick);
    }


    public void ShowData(BaseModel baseProp)
    {
        IconImg.sprite = Resources.Load<Sprite>(baseProp.IconPath);
        UnlockValueText.text = baseProp.UnlockValue.ToString();
    }

    public void ShowData(ColorRes colorRes)
    {
        IconImg.sprite = Resources.Load<Sprite>(colorRes.IconPath);
        UnlockValueText.text = colorRes.UnlockValue.ToString();
    }

    public void OnConfirmBtnClick()
    {
        // Without a mask or a prop, confirm does nothing and the box stays open.
        if (LockedMaskObj != null && BaseProp != null)
        {
            DataManager.Instance.DataUser.GachaCoin -= BaseProp.UnlockValue;
            DataManager.Instance.SaveObjectToCipherText(DataManager.Instance.DataUser, DataManager.Instance.UserDataPath);
            EconomyManager.RefreshAllCoin();

            LockedMaskObj.SetActive(false);
            // The mask is hidden here and again from the unlock callback.
            DataManager.Instance.UnlockItem(BaseProp.Id, () => LockedMaskObj.SetActive(false));

            gameObject.SetActive(false);
        }
    }
}
