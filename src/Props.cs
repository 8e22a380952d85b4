/*
 * Holds every prop in one list per category, each created empty so a category without data reads
 * as an empty list, not null. The trailing codes group the lists by first digit: 0x faces, 1x
 * hair, 2x clothes, 3x ornament, 4x decoration, with background at 45. Lists typed with their own
 * model are read by Strategy through these fields, while the plain UnitModel lists are reached
 * through Category_ListDic.
 */
using System.Collections.Generic;

/// <summary>
/// Every prop, one list per category; Strategy picks the list by the category code, and
/// DataManager.CreateDic keys the plain lists by theirs.
/// </summary>
public class Props
{
    // Faces
    public List<SkinModel> SkinList = new List<SkinModel>();               //00
    /// <summary>
    /// Brow, Mouth, FDecoration, Cheek and Glasses (01, 03-06) are plain UnitModel lists; Strategy
    /// reads these codes only from Category_ListDic.
    /// </summary>
    public List<UnitModel> BrowList = new List<UnitModel>();               //01
    /// <summary>
    /// EyeModel carries separate left and right paths and colours, so eyes need their own typed
    /// list.
    /// </summary>
    public List<EyeModel> EyeList = new List<EyeModel>();                  //02
    public List<UnitModel> MouthList = new List<UnitModel>();              //03
    public List<UnitModel> FDecorationList = new List<UnitModel>();        //04
    public List<UnitModel> CheekList = new List<UnitModel>();              //05
    public List<UnitModel> GlassesList = new List<UnitModel>();            //06

    // Hair
    public List<HairModel> BangsList = new List<HairModel>();              //10
    /// <summary>
    /// Back and Other share HairModel with Bangs; only the code tells the three hair categories
    /// apart.
    /// </summary>
    public List<HairModel> BackList = new List<HairModel>();               //11
    public List<HairModel> OtherList = new List<HairModel>();              //12

    // Clothes
    public List<UpperModel> UpperList = new List<UpperModel>();            //20
    public List<LowerModel> LowerList = new List<LowerModel>();            //21
    public List<PantsModel> PantsList = new List<PantsModel>();            //22
    public List<DressModel> DressList = new List<DressModel>();            //23
    public List<OuterModel> OuterList = new List<OuterModel>();            //24
    /// <summary>
    /// Socks and Shoes (25, 26) are the clothes group's plain lists and go through Category_ListDic
    /// like the ornament lists.
    /// </summary>
    public List<UnitModel> SocksList = new List<UnitModel>();              //25
    public List<UnitModel> ShoesList = new List<UnitModel>();              //26

    // Ornament
    public List<UnitModel> EarList = new List<UnitModel>();                //30
    public List<UnitModel> HeadList = new List<UnitModel>();               //31
    public List<UnitModel> NeckList = new List<UnitModel>();               //32
    public List<UnitModel> HandList = new List<UnitModel>();               //33
    public List<UnitModel> MonsterList = new List<UnitModel>();            //34
    public List<UnitModel> TailList = new List<UnitModel>();               //35

    // Decoration
    public List<DecorationModel> AnimalList = new List<DecorationModel>(); //40
    public List<DecorationModel> GoodsList = new List<DecorationModel>();  //41
    public List<DecorationModel> FoodList = new List<DecorationModel>();   //42
    public List<DecorationModel> BoxList = new List<DecorationModel>();    //43
    public List<DecorationModel> LetterList = new List<DecorationModel>(); //44

    // Background
    public List<BackgroundModel> BackgroundList = new List<BackgroundModel>(); //45
}
