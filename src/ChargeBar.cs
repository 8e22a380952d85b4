/*
 * Keeps a fill Image in sync with a progress value stored in PlayerPrefs under "ChargeProgress".
 * Start restores the value, and each change writes it back.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChargeBar : MonoBehaviour
{
    public Image ChargeFill;
    public bool ChargeFull;
    // Start is called before the first frame update
    void Start()
    {
        if (PlayerPrefs.HasKey("ChargeProgress"))
        {
            ChargeFill.fillAmount = PlayerPrefs.GetFloat("ChargeProgress");
        }
        else
        {
            PlayerPrefs.SetFloat("ChargeProgress", 0f);
        }
    }

    public void Charging(float value)
    {
        ChargeFill.fillAmount += value;
        // Image clamps fillAmount to 0..1, so 0.9 + 0.2 becomes exactly 1 and sets ChargeFull.
        if (ChargeFill.fillAmount == 1f)
        {
           ChargeFull = true;
        }
        PlayerPrefs.SetFloat("ChargeProgress", ChargeFill.fillAmount);
    }

    public void ResetChargeBar()
    {
        ChargeFill.fillAmount = 0f;
        PlayerPrefs.SetFloat("ChargeProgress", ChargeFill.fillAmount);
    }
}
