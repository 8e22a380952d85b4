/*
 * Resolves a two-digit category code and an item Id to one prop, lists a category's obtainable
 * props, and finds colour lumps for a prop, all by reading DataManager.Instance, so DataManager
 * must have loaded DataProps, DataLumps and Category_ListDic before any call. Categories with
 * their own model type are read from their typed list on DataProps, while the plain UnitModel
 * categories go through Category_ListDic under the code string. Every result comes back as
 * BaseModel, so a caller needing the concrete model's fields must cast. Nothing is cached: each
 * call scans the list again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Maps two-digit category codes to item lists in DataManager. SelectProp and SelectPropArray must
/// list the same codes, or a category resolves in one and fails in the other.
/// </summary>
public class Strategy
{
    /// <summary>
    /// Returns the one item with this Id in the category. Single() throws if no item or more than
    /// one item has that Id. An unlisted category returns null.
    /// </summary>
    public static BaseModel SelectProp(string category, string id)
    {
        // Cases compare the whole string exactly, so "2", "02 " and a null category match no case
        // and fall through to the final return null.
        switch (category)
        {
            case "00":
                // Single, unlike First, keeps reading the list after a match so that it can detect
                // a second item with the same Id.
                return DataManager.Instance.DataProps.SkinList.Where((SkinModel prop) => prop.Id == id).Single();
            case "02":
                return DataManager.Instance.DataProps.EyeList.Where((EyeModel prop) => prop.Id == id).Single();
            case "20":
                return DataManager.Instance.DataProps.UpperList.Where((UpperModel prop) => prop.Id == id).Single();
            case "10":
                return DataManager.Instance.DataProps.BangsList.Where((HairModel prop) => prop.Id == id).Single();
            case "11":
                return DataManager.Instance.DataProps.BackList.Where((HairModel prop) => prop.Id == id).Single();
            case "12":
                return DataManager.Instance.DataProps.OtherList.Where((HairModel prop) => prop.Id == id).Single();
            case "21":
                return DataManager.Instance.DataProps.LowerList.Where((LowerModel prop) => prop.Id == id).Single();
            case "22":
                return DataManager.Instance.DataProps.PantsList.Where((PantsModel prop) => prop.Id == id).Single();
            case "23":
                return DataManager.Instance.DataProps.DressList.Where((DressModel prop) => prop.Id == id).Single();
            case "24":
                return DataManager.Instance.DataProps.OuterList.Where((OuterModel prop) => prop.Id == id).Single();
            // Only these thirteen codes consult Category_ListDic; the typed codes above never do,
            // so a dictionary entry for one of them has no effect here.
            case "01":
            case "03":
            case "04":
            case "05":
            case "06":
            case "25":
            case "26":
            case "30":
            case "31":
            case "32":
            case "33":
            case "34":
            case "35":
                // These codes share one dictionary keyed by the code itself; a code listed here
                // but missing from Category_ListDic throws KeyNotFoundException.
                return DataManager.Instance.Category_ListDic[category].Where((UnitModel prop) => prop.Id == id).Single();

            // Decoration
            case "40":
                // The result loses its DecorationModel type in the BaseModel return; a caller that
                // needs its fields must cast.
                return DataManager.Instance.DataProps.AnimalList.Where((DecorationModel prop) => prop.Id == id).Single();
            case "41":
                return DataManager.Instance.DataProps.GoodsList.Where((DecorationModel prop) => prop.Id == id).Single();
            case "42":
                return DataManager.Instance.DataProps.FoodList.Where((DecorationModel prop) => prop.Id == id).Single();
            case "43":
                return DataManager.Instance.DataProps.BoxList.Where((DecorationModel prop) => prop.Id == id).Single();
            case "44":
                return DataManager.Instance.DataProps.LetterList.Where((DecorationModel prop) => prop.Id == id).Single();

            // Background
            case "45":
                return DataManager.Instance.DataProps.BackgroundList.Where((BackgroundModel prop) => prop.Id == id).Single();
        }
        // An unknown code is reported only by this null: "46" returns null here, whereas a listed
        // code with no matching Id throws from Single.
        return null;
    }

    /// <summary>
    /// Returns only the items whose unlock type is Default or Coin, so items with any other unlock
    /// type never appear. An unlisted category returns null, not an empty array.
    /// </summary>
    public static BaseModel[] SelectPropArray(string category)
    {
        // The Default-or-Coin filter is repeated in seventeen branches, so changing which unlock
        // types are offered means editing each of them.
        switch (category)
        {
            case "00":
                // ToArray builds a new SkinModel[] each call, returned as BaseModel[] through
                // array covariance; it holds the same item objects as SkinList, and storing a
                // BaseModel of another type into it throws ArrayTypeMismatchException.
                return DataManager.Instance.DataProps.SkinList
                    .Where((SkinModel p) => p.UnlockType == EUnlockType.Default || p.UnlockType == EUnlockType.Coin)
                    .ToArray();
            case "02":
                return DataManager.Instance.DataProps.EyeList
                .Where((EyeModel p) => p.UnlockType == EUnlockType.Default || p.UnlockType == EUnlockType.Coin)
                .ToArray();
            case "20":
                return DataManager.Instance.DataProps.UpperList
                .Where((UpperModel p) => p.UnlockType == EUnlockType.Default || p.UnlockType == EUnlockType.Coin)
                .ToArray();
            case "10":
                return DataManager.Instance.DataProps.BangsList
                .Where((HairModel p) => p.UnlockType == EUnlockType.Default || p.UnlockType == EUnlockType.Coin)
                .ToArray();
            case "11":
                return DataManager.Instance.DataProps.BackList
                .Where((HairModel p) => p.UnlockType == EUnlockType.Default || p.UnlockType == EUnlockType.Coin)
                .ToArray();
            case "12":
                return DataManager.Instance.DataProps.OtherList
                .Where((HairModel p) => p.UnlockType == EUnlockType.Default || p.UnlockType == EUnlockType.Coin)
                .ToArray();
            case "21":
                return DataManager.Instance.DataProps.LowerList
                .Where((LowerModel p) => p.UnlockType == EUnlockType.Default || p.UnlockType == EUnlockType.Coin)
                .ToArray();
            case "22":
                return DataManager.Instance.DataProps.PantsList
                .Where((PantsModel p) => p.UnlockType == EUnlockType.Default || p.UnlockType == EUnlockType.Coin)
                .ToArray();
            case "23":
                return DataManager.Instance.DataProps.DressList
                .Where((DressModel p) => p.UnlockType == EUnlockType.Default || p.UnlockType == EUnlockType.Coin)
                .ToArray();
            case "24":
                return DataManager.Instance.DataProps.OuterList
                .Where((OuterModel p) => p.UnlockType == EUnlockType.Default || p.UnlockType == EUnlockType.Coin)
                .ToArray();
            // Filtered as UnitModel, so the array holds UnitModel items; as in SelectProp, every
            // code here must be a key of Category_ListDic.
            case "01":
            case "03":
            case "04":
            case "05":
            case "06":
            case "25":
            case "26":
            case "30":
            case "31":
            case "32":
            case "33":
            case "34":
            case "35":
                // Where keeps the list's order: items with unlock types Default, another type and
                // Coin, in that order, give a two-element array of the first and third.
                return DataManager.Instance.Category_ListDic[category]
                .Where((UnitModel p) => p.UnlockType == EUnlockType.Default || p.UnlockType == EUnlockType.Coin)
                .ToArray();

            case "40":
                return DataManager.Instance.DataProps.AnimalList
                .Where((DecorationModel p) => p.UnlockType == EUnlockType.Default || p.UnlockType == EUnlockType.Coin)
                .ToArray();
            case "41":
                return DataManager.Instance.DataProps.GoodsList
                .Where((DecorationModel p) => p.UnlockType == EUnlockType.Default || p.UnlockType == EUnlockType.Coin)
                .ToArray();
            case "42":
                return DataManager.Instance.DataProps.FoodList
                .Where((DecorationModel p) => p.UnlockType == EUnlockType.Default || p.UnlockType == EUnlockType.Coin)
                .ToArray();
            case "43":
                return DataManager.Instance.DataProps.BoxList
                .Where((DecorationModel p) => p.UnlockType == EUnlockType.Default || p.UnlockType == EUnlockType.Coin)
                .ToArray();
            case "44":
                return DataManager.Instance.DataProps.LetterList
                .Where((DecorationModel p) => p.UnlockType == EUnlockType.Default || p.UnlockType == EUnlockType.Coin)
                .ToArray();
            case "45":
                return DataManager.Instance.DataProps.BackgroundList
                .Where((BackgroundModel p) => p.UnlockType == EUnlockType.Default || p.UnlockType == EUnlockType.Coin)
                .ToArray();
        }
        // For example "46" returns null, while "45" with no Default or Coin backgrounds returns a
        // zero-length array, so callers can tell the two apart.
        return null;
    }

    /// <summary>
    /// Substring match, not equality: every lump whose Id contains propId anywhere is returned, so
    /// propId "12" also matches an Id such as "112". Gives an empty array when nothing matches.
    /// </summary>
    public static ColorRes[] SelectLumps(string propId)
    {
        // Where is lazy, so the scan runs only at ToArray below; a lump with a null Id throws
        // NullReferenceException there, and matches keep LumpList's order.
        IEnumerable<ColorRes> lumps = DataManager.Instance.DataLumps.LumpList.Where((ColorRes lump) => lump.Id.Contains(propId));
        // The array is a snapshot: lumps added to LumpList after this call are not in it.
        return lumps.ToArray();
    }

}
