/// <summary>
/// One second-menu entry: its toggle sprites and the dye swatches of its category (null when the
/// category does not dye).
/// </summary>
public class SecItem
{
    public string NormalSprite;
    public string PressSprite;
    public ColorRes[] ColorLump;
}
