/*
 * Attaches one SignItem record, Info, to its GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class SignItemInfo : MonoBehaviour
{
    public SignItem Info;
}
