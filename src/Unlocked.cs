using System.Collections.Generic;

/// <summary>
/// Ids of the swatches unlocked by a video and of the props unlocked with coins.
/// </summary>
public class Unlocked
{
    public List<string> UnlockedVideoItemList = new List<string>();
}
