/// <summary>
/// How a prop or a swatch is unlocked; the data files write it as a number (Default is 0).
/// </summary>
public enum EUnlockType
{
    Default,
    Coin,
    Video,
    Gacha,
    IAP,
    Sign
}
