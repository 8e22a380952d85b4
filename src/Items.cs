/// <summary>
/// The menu tree: FirItems follow the first menu's toggles, their SecItems the second menu's.
/// </summary>
public class Items
{
    public FirItem[] FirItems;
}
