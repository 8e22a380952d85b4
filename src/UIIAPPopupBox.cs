/*
 * Raises OnInitialize with the "TabContainer" child each time the box is enabled, then drops all
 * runtime listeners on disable. Callers therefore add a one-shot listener before each activation.
 */
using UnityEngine;
using UnityEngine.Events;

public class UIIAPPopupBox : MonoBehaviour
{
    public InitialEvent OnInitialize;

    void OnEnable()
    {
        if (OnInitialize != null)
        {
            OnInitialize.Invoke(transform.Find("TabContainer"));
        }
    }

    void OnDisable()
    {
        OnInitialize.RemoveAllListeners();
    }

    public void OnCloseBtnClick()
    {
        AudioManager.Instance.PlayAudioEffect("effect_choose");
    }

    [System.Serializable]
    public class InitialEvent : UnityEvent<Transform> { }
}
