/*
 * Drives the main menu UI and publishes itself through a static Instance. Start gathers the
 * Character's children into BodyList, shows the guide panel on first run or the sign panel when
 * sign-in is pending, and hooks the "Collect" toggle. The collect toggle, the arrow button and
 * SecThirdStretch play DOTween animations of the second and third menus, the collection menu and
 * the lower button groups. They share UIArrow.Instance.IsUp as the flag for whether the menus are
 * collapsed. ResetBody swaps the body that BodyController points at for a fresh prefab copy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class UIController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so that other scripts' Start methods can reach it. If several instances exist,
    /// the last one to wake wins.
    /// </summary>
    public static UIController Instance;

    
    public GameObject GuidePanel;
    public GameObject SignPanel;

    public DOTweenAnimation CollectionMenuTween;
    public DOTweenAnimation ThirMenuTween;
    public DOTweenAnimation SecMenuTween;
    public DOTweenAnimation LeftDownBtnsTween;
    public DOTweenAnimation RightDownBtnsTween;
    public FirMenu FirMenu;
    public SecMenu SecMenu;
    public int FirIndex;
    public int SecIndex;

    public Identity PropIdentity;
    public GameObject BodyPrefab;
    public Transform Character;
    /// <summary>
    /// Mirrors the bodies under Character; ResetBody swaps entries so the list stays in step with
    /// the objects.
    /// </summary>
    public List<Transform> BodyList = new List<Transform>();
    public bool SecThirdMenuIsExpanding;
    public bool IsFullScreenMode;
    public int InteractorId;
    public GameObject IOSLoadShadow;

    public Transform ThirContentDup;
    public RectTransform Menus;
    public RectTransform DeleteTrigger;
    public RectTransform GachaReturnBtn;
    public RectTransform GachaCoinBox;

    private void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // Only takes children that exist when Start runs.
        for (int i = 0; i < Character.childCount; i++)
        {
            BodyList.Add(Character.GetChild(i));
        }

        if (Singleton<GameManager>.Instance.IsFirstRun)
        {
            GuidePanel.SetActive(true);
        }

        // The sign panel is skipped on first run, when the user has already signed, and when
        // sign-in is complete.
        if (!Singleton<GameManager>.Instance.IsFirstRun && !Singleton<GameManager>.Instance.HasSigned && !Singleton<GameManager>.Instance.IsCompleteSign)
        {
            SignPanel.SetActive(true);
        }
        
        FirMenu.transform.Find("Collect").GetComponent<Toggle>().onValueChanged.AddListener(OnCollectBtnClick);
    }

    /// <summary>
    /// The toggle also fires when it turns off; that change is ignored.
    /// </summary>
    public void OnCollectBtnClick(bool isOn)
    {
        if (!isOn)
        {
            return;
        }
        // When the menus are collapsed, the arrow flips down and the lower buttons slide forward.
        // Otherwise the current first and second menu selections are cleared and the second and
        // third menus shrink while the lower buttons stay in place.
        if (UIArrow.Instance.IsUp)
        {
            UIArrow.Instance.IsUp = false;
            UIArrow.Instance.ChangeSpriteTo("down");

            RightDownBtnsTween.DOPlayForward();
            LeftDownBtnsTween.DOPlayForward();
        }
        else
        {
            // While allowSwitchOff is false, a ToggleGroup forces its only active toggle back on,
            // so switch-off is enabled just long enough to clear the selection.
            FirMenu.Group.allowSwitchOff = true;
            SecMenu.Group.allowSwitchOff = true;
            FirMenu.Toggles[FirIndex].isOn = false;
            SecMenu.Toggles[SecIndex].isOn = false;
            FirMenu.Group.allowSwitchOff = false;
            SecMenu.Group.allowSwitchOff = false;
            SecThirdStretch("shrink", false);
        }
        CollectionMenuTween.DOPlayForward();
    }

    public void OnArrowBtnClick()
    {
        if (UIArrow.Instance.IsUp)
        {
            FirMenu.Group.allowSwitchOff = false;
            SecMenu.Group.allowSwitchOff = false;
            UIArrow.Instance.IsUp = false;
            // Expands the second and third menus together with the lower buttons.
            SecThirdStretch("extend",true);

            // Each group must keep a selection, so the first toggle becomes the default when none
            // is on.
            if (!FirMenu.Group.AnyTogglesOn())
            {
                FirMenu.Toggles[0].isOn = true;
            }
            if (!SecMenu.Group.AnyTogglesOn())
            {
                SecMenu.Toggles[0].isOn = true;
            }
            UIArrow.Instance.ChangeSpriteTo("down");
        }
        else
        {
            // Switch-off is enabled so that all toggles can be cleared. It is restored after they
            // are cleared, below.
            FirMenu.Group.allowSwitchOff = true;
            SecMenu.Group.allowSwitchOff = true;

            UIArrow.Instance.IsUp = true;
            SecThirdStretch("shrink",true);

            CollectionMenuTween.DOPlayBackwards();

            FirMenu.GetComponent<ToggleGroup>().SetAllTogglesOff();
            SecMenu.Toggles[SecIndex].isOn = false;

            FirMenu.Group.allowSwitchOff = false;
            SecMenu.Group.allowSwitchOff = false;
            UIArrow.Instance.ChangeSpriteTo("up");
            AudioManager.Instance.PlayAudioEffect("effect_button");
        }
    }

    /// <summary>
    /// dir must be "shrink" or "extend"; any other string does nothing. Playing a tween backwards
    /// collapses its panel, and playing it forwards extends it.
    /// </summary>
    public void SecThirdStretch(string dir,bool withDownBtns)
    {
        if (dir == "shrink")
        {
            ThirMenuTween.DOPlayBackwards();
            SecMenuTween.DOPlayBackwards();
            if (withDownBtns)
            {
                RightDownBtnsTween.DOPlayBackwards();
                LeftDownBtnsTween.DOPlayBackwards();
            }
            SecThirdMenuIsExpanding = false;
        }
        else if (dir == "extend")
        {
            ThirMenuTween.DOPlayForward();
            SecMenuTween.DOPlayForward();
            if (withDownBtns)
            {
                RightDownBtnsTween.DOPlayForward();
                LeftDownBtnsTween.DOPlayForward();
            }
            SecThirdMenuIsExpanding = true;
        }
    }

    /// <summary>
    /// 合身后重设body
    /// </summary>
    public void ResetBody()
    {
        // The copy is created under Character with worldPositionStays false, so the copied
        // localPosition places it exactly where the old body was. It also takes the old body's
        // sorting order.
        Transform oldBody = BodyController.Instance.Body;
        GameObject newBody = Instantiate(BodyPrefab, Character, false);
        newBody.transform.localPosition = oldBody.localPosition;
        newBody.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = BodyController.Instance.Body.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder;

        BodyList.Add(newBody.transform);
        BodyList.Remove(oldBody);

        // Destroy is deferred to the end of the frame, so the old body can still be read here
        // before the reference is swapped below.
        Destroy(BodyController.Instance.Body.gameObject);

        BodyController.Instance.Body = newBody.transform;
    }

    /// <summary>
    /// 延迟后显示对象
    /// </summary>
    public IEnumerator DelayShow(float span, GameObject gameObj)
    {
        // Runs as a coroutine, so the caller must start it with StartCoroutine.
        yield return new WaitForSeconds(span);
        gameObj.SetActive(true);
    }

    /// <summary>
    /// Each call adds 60 units to the sizes and positions. The changes are additive, so calling it
    /// twice shifts everything by 120.
    /// </summary>
    private void FitNotchScreen()
    {
        DeleteTrigger.sizeDelta += Vector2.up * 60f;
        GachaReturnBtn.anchoredPosition += Vector2.down * 60f;
        GachaCoinBox.anchoredPosition += Vector2.down * 60f;
        Menus.anchoredPosition += Vector2.up * 60f;

        RectTransform firMenuRect = Menus.Find("FirMenu") as RectTransform;
        firMenuRect.sizeDelta += Vector2.up * 60f;
    }
}
