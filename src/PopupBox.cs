using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PopupBox : MonoBehaviour
{
    public Button TriggerBtn;

    private void OnEnable()
    {
        // The button starts disabled every time the popup opens.
        TriggerBtn.interactable = false;

    }

    private IEnumerator DelayInteraction()
    {
        yield return new WaitForSeconds(1);
        TriggerBtn.interactable = true;
    }
}
