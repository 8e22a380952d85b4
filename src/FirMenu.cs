/*
 * Drives the first-level menu. When one of its toggles turns on, the sibling index is stored as
 * UIController.FirIndex, the second-level menu's slots are refilled with that category's sprites,
 * and the second menu is reset to its first entry. If the second and third menus are collapsed, it
 * also expands them, choosing how by the arrow's state. A click sound plays unless an effect is
 * already playing.
 */
using System.Linq;
using System.Text.RegularExpressions;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The first item menu list.
/// </summary>
public class FirMenu : MonoBehaviour
{

    public Transform ChildMenu;
    public Toggle[] Toggles;
    [HideInInspector]
    public ToggleGroup Group;

    private Items dataItems;
    private int index;

    void Start()
    {
        Initialize();
    }

    public void Initialize()
    {
        dataItems = DataManager.Instance.DataItem;
        Group = GetComponent<ToggleGroup>();
        // With switch-off disallowed, the group always keeps exactly one first-level toggle on.
        Group.allowSwitchOff = false;
        for (int i = 0; i < Toggles.Length; i++)
        {
            Toggles[i].onValueChanged.AddListener(ItemRespond);
        }
    }

    public void ItemRespond(bool isOn)
    {
        if (isOn)
        {
            Toggle activeToggle = Misc.GetActiveToggleFromGroup(Group);
            // The sibling index is used as the category index, so toggle order under the parent
            // must match the order of FirItems.
            index = activeToggle.transform.GetSiblingIndex();
            var childMenu = ChildMenu.GetComponent<SecMenu>();
            UIController.Instance.FirIndex = index;
            SpawnChildMenuFrom(index);
            // IsSimulative is set before the forced selection below fires the second menu's toggle
            // handlers.
            childMenu.IsSimulative = true;

            //Make the second menu list start from the first item in the list.
            childMenu.GetComponent<ToggleGroup>().SetAllTogglesOff();
            childMenu.GetComponent<ToggleGroup>().allowSwitchOff = false;
            // Every toggle was just turned off, so setting Toggles[0] on always raises its value
            // change, even if it was already the selected entry.
            childMenu.Toggles[0].isOn = true;

            if (!UIController.Instance.SecThirdMenuIsExpanding)
            {
                if (UIArrow.Instance.IsUp)
                {
                    UIArrow.Instance.IsUp = false;
                    UIArrow.Instance.ChangeSpriteTo("down");
                    UIController.Instance.SecThirdStretch("extend", true);
                }
                else
                {
                    UIController.Instance.CollectionMenuTween.DOPlayBackwards();
                    UIController.Instance.SecThirdStretch("extend", false);
                }
            }
            if(!AudioManager.Instance.EffectSource.isPlaying)
                AudioManager.Instance.PlayAudioEffect("effect_button");
        }
    }

    //Spawn second menu list from the resource if the toggle is turned on.
    public void SpawnChildMenuFrom(int index)
    {
        // Slots past the category's SecItems count are hidden; for example, with 6 slots and 4
        // items, slots 0 to 3 are shown and slots 4 and 5 are hidden.
        for (int i = 0; i < ChildMenu.childCount; i++)
        {
            Transform child = ChildMenu.GetChild(i);
            FirItem firItem = dataItems.FirItems[index];
            if (i < firItem.SecItems.Length)
            {
                Sprite normalSprite = Resources.Load<Sprite>(firItem.SecItems[i].NormalSprite);
                Sprite pressSprite = Resources.Load<Sprite>(firItem.SecItems[i].PressSprite);
                child.Find("Background").GetComponent<Image>().sprite = normalSprite;
                child.Find("Background/Checkmark").GetComponent<Image>().sprite = pressSprite;
                child.gameObject.SetActive(true);
            }
            else
            {
                child.gameObject.SetActive(false);
            }
        }
    }
}
