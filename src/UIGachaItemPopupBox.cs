/*
 * Shows the prop just drawn each time the box is enabled, taking UIGacha.RandomProp from the
 * parent. It adds the prop to the user's props, saves, loads its sprite at native size, refreshes
 * the gacha UI and, after two seconds, closes on any key. On disable it clears the parent's
 * animation flag. If the charge bar is full, it also shows the extra box, resets the bar and asks
 * UIGacha for an extra-reward draw.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class UIGachaItemPopupBox : MonoBehaviour
{
    public Image PropImage;
    public Image NewPropImage;
    public GameObject ExtraBox;

    private UIGacha uiGacha;
    private Coroutine coroutine;

    private void Awake()
    {
        // The parent must carry a UIGacha.
        uiGacha = transform.parent.GetComponent<UIGacha>();
    }

    private void OnEnable()
    {
        var randomProp = uiGacha.RandomProp;

        ExtraBox.SetActive(false);

        // AddUserProp returns whether the prop is new, which decides whether the "new" badge is
        // shown.
        var isNew = DataManager.Instance.AddUserProp(randomProp);
        DataManager.Instance.SaveObjectToCipherText(DataManager.Instance.DataUser, 
            DataManager.Instance.UserDataPath);

        
        string path;
        
        // Ids longer than six characters are looked up in the lump list, and all others in the
        // prop data. Single throws unless exactly one entry matches.
        if (randomProp.Id.Length > 6)
        {
            path = (from l in DataManager.Instance.DataLumps.LumpList
                    where l.Id == randomProp.Id
                    select l).Single().ResPath;
        }
        else
        {
            path = (from p in DataManager.Instance.jsonPropData.PropDataList
                    where p.Id == randomProp.Id
                    select p).Single().ResPath;
        }

        Sprite sprite = Resources.Load<Sprite>(path);
        // Sizing the image to the sprite's pixel rect shows it at native size.
        PropImage.GetComponent<RectTransform>().sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        PropImage.sprite = sprite;
        
        if (AudioManager.Instance.EffectEnabled)
        {
            transform.Find("Background/Kira").GetComponent<AudioSource>().Play();
        }

        uiGacha.RefreshData();

        // The handle is kept so that the coroutine can stop itself.
        coroutine = StartCoroutine(DelayInteraction());

        if(isNew)
        {            
            NewPropImage.gameObject.SetActive(true);
        }
    }

    private void OnDisable()
    {
        uiGacha.IsAniming = false;
        PropImage.sprite= null;
        ChargeBar chargeBar = uiGacha.ChargeBar;
        if (chargeBar.ChargeFull)
        {
            ExtraBox.SetActive(true);
            ExtraBox.GetComponent<AudioSource>().Play();
            chargeBar.ResetChargeBar();
            chargeBar.ChargeFull = false;
            transform.parent.GetComponent<UIGacha>().DrawOptionally(EDrawOption.ExtraReward);
        }
        if (NewPropImage.gameObject.activeSelf)
        {
            NewPropImage.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 新物品背板显示后，任意按键关闭背板
    /// </summary>
    private IEnumerator DelayInteraction()
    {
        // Input is ignored for the first two seconds.
        yield return new WaitForSeconds(2f);
        while (true)
        {
            if (Input.anyKey)
            {
                // Deactivating the box runs OnDisable, which handles the charge-bar reward.
                gameObject.SetActive(false);
                StopCoroutine(coroutine);
            }
            yield return null;
        }
    }
}
