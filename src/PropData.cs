/*
 * 内存中道具数据对象 
 * 
 */

using System;
using UnityEngine;

/// <summary>
/// Prop definition record; Id is what DataHandler joins on against owned props, and what
/// GachaLibrary matches lump Ids against.
/// </summary>
public class PropData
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
}
