/// <summary>
/// One prop of an in-app pack; IapId is the store product that gives it.
/// </summary>
public class PropPack
{
    public string Id;
    public string IapId;
}
