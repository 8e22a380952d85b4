using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The second item menu list.
/// </summary>
public class SecMenu : MonoBehaviour
{

    public Transform ChildMenu;
    public Toggle[] Toggles;
    [HideInInspector]
    public ToggleGroup Group;
    /// <summary>
    /// Set by FirMenu before it turns Toggles[0] on by code; that change plays no click.
    /// </summary>
    [HideInInspector]
    public bool IsSimulative;

    void Start()
    {
        Initialize();
    }

    public void Initialize()
    {
        Group = GetComponent<ToggleGroup>();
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
            // The sibling position is the index into the category's SecItems, as in FirMenu.
            UIController.Instance.SecIndex = activeToggle.transform.GetSiblingIndex();
            ChildMenu.GetComponent<ThirMenu>().SpawnItems();

            if (IsSimulative)
                IsSimulative = false;
            else
                AudioManager.Instance.PlayAudioEffect("effect_button");
        }
    }
}
