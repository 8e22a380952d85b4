/// <summary>
/// What a sign-in day gives: coins (SignItem.Value) or a prop (SignItem.Id).
/// </summary>
public enum ESignItemCategory
{
    Coin,
    Prop
}
