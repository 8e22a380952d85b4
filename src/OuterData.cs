/*
 * Data record for an outer garment, with the same fields as a prop plus a pose path.
 */
using System;

public class OuterData
{
    public string Id;
    public string Name;
    public int Index;
    public string Category;
    public string IconPath;
    public string ResType;
    public EUnlockType UnlockType;
    public int UnlockValue;
    public string ResPath;
    public string PosePath;
}
