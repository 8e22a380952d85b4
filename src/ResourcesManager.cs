/*
 * Loads popup prefabs from Resources on first access and caches them in private fields, beside two
 * prefabs set in the Inspector.
 */
using UnityEngine;

public class ResourcesManager : Singleton<ResourcesManager>
{
    /// <summary>
    /// IapPopupBox is an Inspector field separate from the IAPPopupBoxPrefab loaded below.
    /// </summary>
    public GameObject IapPopupBox;
    public GameObject RedDotPrefab;

    private GameObject paymentConfirmPopupBox;
    public GameObject PaymentConfirmPopupBoxPrefab
    {
        get
        {
            // ?? tests plain reference null, so when Load finds nothing and returns null, the load
            // is retried on every access; once found, the cached prefab is returned.
            paymentConfirmPopupBox = paymentConfirmPopupBox ?? Resources.Load<GameObject>("Prefabs/PaymentConfirmPopupBox");
            return paymentConfirmPopupBox;
        }
    }

    private GameObject insufficientHintPopupBox;
    public GameObject InsufficientHintPopupBoxPrefab
    {
        get
        {
            insufficientHintPopupBox = insufficientHintPopupBox ?? Resources.Load<GameObject>("Prefabs/InsufficientHintPopupBox");
            return insufficientHintPopupBox;
        }
    }

    private GameObject adPopupBox;
    public GameObject AdPopupBoxPrefab
    {
        get
        {
            adPopupBox = adPopupBox ?? Resources.Load<GameObject>("Prefabs/AdPopupBox");
            return adPopupBox;
        }
    }

    private GameObject iapPopupBox;
    public GameObject IAPPopupBoxPrefab
    {
        get
        {
            iapPopupBox = iapPopupBox ?? Resources.Load<GameObject>("Prefabs/IAPPopupBox");
            return iapPopupBox;
        }
    }
}
