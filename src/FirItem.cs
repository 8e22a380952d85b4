/// <summary>
/// One first-menu entry and its second-menu entries.
/// </summary>
public class FirItem
{
    public SecItem[] SecItems;
}
