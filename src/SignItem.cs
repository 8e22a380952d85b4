/// <summary>
/// One sign-in day: Value coins, or the prop whose Id is given.
/// </summary>
public class SignItem
{
    public string Id;
    public int Value;
    public ESignItemCategory Category;
}
