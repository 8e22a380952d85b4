/*
 * Holds the prop packs in one list, created empty rather than null.
 */
using System.Collections.Generic;

public class PropPacks
{
    public List<PropPack> PropPackList = new List<PropPack>();
}
