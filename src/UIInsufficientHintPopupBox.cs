/*
 * The confirm button opens the in-app purchase box with the coin tab brought to the front, then
 * destroys this hint.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


public class UIInsufficientHintPopupBox : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        transform.Find("BacBox/ConfirmBtn").GetComponent<Button>().onClick.AddListener(OnConfirmBtnClick);
    }

    public void OnConfirmBtnClick()
    {
        // The listener is added before SetActive because UIIAPPopupBox raises the event in
        // OnEnable and clears its listeners on disable. It moves "ItemCoin" last among the
        // siblings, so it draws on top.
        UnityAction<Transform> action = tran =>  tran.Find("ItemCoin").SetAsLastSibling(); 
        Singleton<ResourcesManager>.Instance.IapPopupBox.GetComponent<UIIAPPopupBox>().OnInitialize.AddListener(action);
        Singleton<ResourcesManager>.Instance.IapPopupBox.SetActive(true);
        Destroy(gameObject);
    }
}
