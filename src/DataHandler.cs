/*
 * Static queries over the data held by DataManager. HandleUserData joins the prop definitions with
 * the user's owned props on Id, keeps one category and returns the matches in reverse order.
 * HandlePropPack returns every prop pack whose IapId equals the given id.
 */
using UnityEngine;
using System.Linq;

public class DataHandler
{
    public static PropData[] HandleUserData(string category)
    {
        var data = from p in DataManager.Instance.jsonPropData.PropDataList
                   join op in DataManager.Instance.DataUser.OwnedPropList on p.Id equals op.Id
                   select new { p, op };

        //求交集并进行分类筛选
        var result = data.Where(a => a.p.Category == category).Select(a => a.p);
        // Reverse flips the join's result order before it becomes an array.
        return result.Reverse().ToArray();
    }

    public static PropPack[] HandlePropPack(string iapId)
    {
        var result = DataManager.Instance.DataPropPacks.PropPackList.Where(p => p.IapId == iapId);
        return result.ToArray();
    }
}
