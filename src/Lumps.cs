using System.Collections.Generic;

/// <summary>
/// All sprite swatches of all props.
/// </summary>
public class Lumps
{
    public List<ColorRes> LumpList = new List<ColorRes>();
}
