using UnityEngine;
///<summary> 
/// A tiny tag component that enable/disable the CheckUIObject script automaticly.
///</summary>
public class ColorboxTrigger : MonoBehaviour
{
    private CheckUIObject checkUIObject;

    private void Awake()
    {
        checkUIObject = GameObject.Find("Canvas").GetComponent<CheckUIObject>();
    }

    private void OnEnable()
    {
        // Only one target at a time: the last enabled box wins, and disabling any box turns the
        // checker off.
        checkUIObject.TargetObj = gameObject;
        checkUIObject.enabled = true;
    }
    private void OnDisable()
    {
        checkUIObject.enabled = false;
    }
}
