/*
 * Drives a two-step gacha sequence chosen by GameObject name. When the "Knob" animation ends, it
 * clears its own "Anim" flag, then shows the UIGacha's GachaAnimator, plays its sound and starts
 * it. The "Gacha" object shows the grandparent's "GachaItemPopupBox" and then deactivates itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AnimController : MonoBehaviour
{
    private Animator animator;

    
    private void Start()
    {
        // Cached in Start, so OnAnimEnd needs Start to have run first.
        animator = GetComponent<Animator>();
    }

    public void OnAnimEnding()
    {
        if (gameObject.name == "Gacha")
        {
            // Find searches only the grandparent's direct children, by exact name.
            transform.parent.parent.Find("GachaItemPopupBox").gameObject.SetActive(true);
        }
    }

    // Anim End
    public void OnAnimEnd()
    {
        animator.SetBool("Anim", false);
        if (gameObject.name == "Knob")
        {
            transform.parent.parent.GetComponent<UIGacha>().GachaAnimator.gameObject.SetActive(true);
            transform.parent.parent.GetComponent<UIGacha>().GachaAnimator.GetComponent<AudioSource>().Play();
            transform.parent.parent.GetComponent<UIGacha>().GachaAnimator.SetBool("Anim", true);
        }
        else if (gameObject.name == "Gacha")
        {
            gameObject.SetActive(false);
        }
    }

    private IEnumerator DelayPopup()
    {
        yield return new WaitForSeconds(0.1f);
        transform.parent.parent.Find("GachaItemPopupBox").gameObject.SetActive(true);
    }
}
