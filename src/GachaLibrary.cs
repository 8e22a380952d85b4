/*
 * Gacha draws and progress. The constructor collects every prop definition unlocked by Gacha.
 * GetRandomly picks one of them at random and may swap it for a matching colour lump.
 * CalculateRepeatRate compares the user's owned gacha items with a fixed total.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class GachaLibrary
{
    public List<BaseModel> GachaProps = new List<BaseModel>();
    public PropData[] PropDataArray;

    public int PropsTotal;

    public GachaLibrary()
    {
        var data = from p in DataManager.Instance.jsonPropData.PropDataList
                   where p.UnlockType == EUnlockType.Gacha
                   select p;

        PropDataArray = data.ToArray();

        // The sum is 292, used as the denominator of the progress string.
        PropsTotal = 257 + 11 + 24;//Total number of gacha props.
    }

    public PropRecord GetRandomly()
    {
        // Random.Range with ints excludes the upper bound, so any index is valid; PropDataArray
        // must not be empty.
        var index = UnityEngine.Random.Range(0, PropDataArray.Length);
        var prop = PropDataArray[index];
        var result = from lump in DataManager.Instance.DataLumps.LumpList
                     where lump.Id.Contains(prop.Id)
                     select lump;
        // If any lump Id contains the prop Id, one of those lumps is returned instead of the prop
        // itself.
        if (result.Count() > 0)
        {
            var lumpIndex = UnityEngine.Random.Range(0, result.Count());

            var lumps = result.ToArray();
            return new PropRecord(lumps[lumpIndex].Id, lumps[lumpIndex].UnlockType);
        }
        return new PropRecord(prop.Id, prop.UnlockType);
    }

    /// <summary>
    /// Compare the amount of owned gacha item with total gacha item amount.
    /// </summary>
    public string CalculateRepeatRate()
    {
        var propCount = DataManager.Instance.DataUser.OwnedPropList.Where(p => p.UnlockType == EUnlockType.Gacha).Count();
        var lumpCount = DataManager.Instance.DataUser.OwnedLumpList.Where(p => p.UnlockType == EUnlockType.Gacha).Count();

        // Owned gacha lumps are grouped by the first six characters of their Id, so each Id needs
        // at least six characters.
        var groups = from l in DataManager.Instance.DataUser.OwnedLumpList
                     where l.UnlockType == EUnlockType.Gacha
                     group l by l.Id.Substring(0, 6) into g
                     select new { g.Key, Count = g.Count() };


        var groupCount = groups.Count();
        // Each group is counted as its lumps rather than as one prop; e.g. 10 props and 3 lumps in
        // 2 groups give 10 - 2 + 3 = 11, shown as "11/292".
        var own = propCount - groupCount + lumpCount;

        return own.ToString() + "/" + PropsTotal;
    }
}
