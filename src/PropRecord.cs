/// <summary>
/// One owned prop or lump of the player; Count goes up each time it is got again.
/// </summary>
public class PropRecord
{
    public string Id;
    public EUnlockType UnlockType;
    public int Count;

    public PropRecord() { }

    public PropRecord(string id, EUnlockType type)
    {
        Id = id;
        UnlockType = type;
        Count = 1;
    }
}
