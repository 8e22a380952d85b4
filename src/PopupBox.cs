using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PopupBox : MonoBehaviour
{
    public Button TriggerBtn;

    private void OnEnable()
    {
        // The button starts disabled every time the popup opens, and is enabled a second later.
        TriggerBtn.interactable = false;
        StartCoroutine(DelayInteraction());

    }

    private IEnumerator DelayInteraction()
    {
        yield return new WaitForSeconds(1);
        TriggerBtn.interactable = true;
    }
}
