/// <summary>
/// One colour swatch. A sprite swatch (Lumps) has an Id that starts with its prop's Id and a ResPath
/// to a sprite; a dye swatch (SecItem.ColorLump) has a ResPath to a ColorLump or EyeColorLump asset.
/// </summary>
public class ColorRes
{
    public string Id;
    public string Name;
    public string IconPath;
    public string ResPath;
    public EUnlockType UnlockType;
    public int UnlockValue;
}
