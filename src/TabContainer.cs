/*
 * Makes each child tab except Other clickable: its TabBtn plays a sound and moves the tab to the
 * last sibling slot, so it draws above the others. Children named with iOS are destroyed.
 */
using UnityEngine;
using System.Linq;

public class TabContainer : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        foreach (Transform item in transform)
        {
            if (item.name == "Other") continue;

            if (item.name.Contains("iOS"))
            {
                Destroy(item.gameObject);
            }
            EventTriggerListener.Get(item.Find("TabBtn").gameObject).onClick = OnTabBtnClick;
        }
    }


    public void OnTabBtnClick(GameObject go)
    {
        AudioManager.Instance.PlayAudioEffect("effect_choose");
        go.transform.parent.SetAsLastSibling();
    }
}
