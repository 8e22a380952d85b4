/*
 * Checks the dress-up rules behind the menus. It covers which props and colour lumps the data
 * strategy returns for a category or prop id, and how adding an owned prop or lump updates counts
 * and red-dot flags. It also covers when a locked item can be unlocked, how swatch clicks change a
 * body part's sprite or tint, how the collection toggle and the arrow interact, and that the
 * player file round-trips through AES. Each test drives the UI through the shared DressUpTest
 * paths, then reads the result from DataManager, PlayerPrefs and the character's renderers.
 */
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DressUpRuleTests : DressUpTest
{
    private static string[] Ids(BaseModel[] props) => props.Select(p => p.Id).ToArray();

    /// <summary>
    /// Reads the swatch ids in child order from the colour box content, so the arrays below also
    /// pin the order: sprite lumps first, then colour lumps. Box ends in a slash for building child
    /// paths, which is why it is trimmed before Find.
    /// </summary>
    private static string[] SwatchIds() =>
        Find(Box.TrimEnd('/')).transform.Cast<Transform>().Select(s => s.Find("Toggle").GetComponent<IdentityTag>().IdentityInfo.Id).ToArray();

    [Fact]
    public void StrategyGivesNullForUnknownCategoriesListsDefaultAndCoinPropsAndMatchesLumpsBySubstring()
    {
        Assert.Null(Strategy.SelectProp("46", "460001"));
        Assert.Null(Strategy.SelectPropArray("07"));
        Assert.Equal(new[] { "000001", "000002", "000003" }, Ids(Strategy.SelectPropArray("00")));
        Assert.Equal(new[] { "010001", "010002" }, Ids(Strategy.SelectPropArray("01")));
        Assert.Equal(new[] { "450001", "450002", "450003" }, Ids(Strategy.SelectPropArray("45")));
        Assert.IsType<EyeModel>(Strategy.SelectProp("02", "020003"));
        // Lumps are matched by substring, not by prefix. "000101" sits inside 10000101, 11000101
        // and 20000101, so lumps of three different props come back, while "200003" matches only
        // its own two.
        Assert.Equal(new[] { "20000301", "20000302" }, Strategy.SelectLumps("200003").Select(l => l.Id));
        Assert.Equal(new[] { "10000101", "11000101", "20000101" }, Strategy.SelectLumps("000101").Select(l => l.Id));
        Assert.Empty(Strategy.SelectLumps("210001"));
    }

    [Fact]
    public void AddUserPropGivesANewPropWithARedDotAWholePropWithItsFirstLumpAndCountsRepeats()
    {
        var data = DataManager.Instance;
        // A first add returns true. A repeat returns false but still raises Count, here to 2.
        Assert.True(data.AddUserProp(new PropRecord("010003", EUnlockType.Gacha)));
        Assert.False(data.AddUserProp(new PropRecord("010003", EUnlockType.Gacha)));
        Assert.Equal(2, data.DataUser.OwnedPropList.Single(p => p.Id == "010003").Count);

        // Adding a lump whose whole prop isn't owned yet creates that prop and returns true, and
        // later adds of any of its lumps return false. Every lump add also raises the whole prop's
        // count, so three adds give Count 3. Each lump keeps its own count, listed in insertion
        // order.
        Assert.True(data.AddUserProp(new PropRecord("20000302", EUnlockType.Gacha)));
        Assert.False(data.AddUserProp(new PropRecord("20000301", EUnlockType.Gacha)));
        Assert.False(data.AddUserProp(new PropRecord("20000302", EUnlockType.Gacha)));
        var whole = data.DataUser.OwnedPropList.Single(p => p.Id == "200003");
        Assert.Equal((EUnlockType.Gacha, 3), (whole.UnlockType, whole.Count));
        Assert.Equal(new[] { ("20000302", 2), ("20000301", 1) }, data.DataUser.OwnedLumpList.Select(l => (l.Id, l.Count)));
        // The red-dot flag goes on the new whole prop, not on the lump that brought it in.
        Assert.Equal((1, 0), (PlayerPrefs.GetInt("late_200003"), PlayerPrefs.GetInt("late_20000302")));

        // The owned gacha prop heads the list at index 0. Choosing it removes its red dot and
        // resets its late_ flag to 0.
        Open("Face", 1);
        Assert.Equal("010003", IdAt(0));
        Assert.NotNull(Find(Items + "#0").transform.Find("RedDot(Clone)"));
        Choose(0);
        Assert.Null(Find(Items + "#0").transform.Find("RedDot(Clone)"));
        Assert.Equal(0, PlayerPrefs.GetInt("late_010003"));
        Assert.Equal("010003", SpriteOf("Character/#0/Faces/Brow"));
    }

    [Fact]
    public void UnlocksNeedALoadedAdOrCoinsReachingThePriceAndCancelKeepsBoth()
    {
        WaitForAds();
        // An unloaded rewarded ad is put in place, so the locked swatch can't be paid for with a
        // video. The click leaves the mask on, and a different ad object replaces this one.
        var unloaded = AdManager.Instance.RewardedAd = new RewardedAd("unloaded");
        Open("Hair", 0);
        Choose(0);
        Click(Box + "#1/LockedMask");
        Assert.True(On(Box + "#1/LockedMask"));
        Assert.NotSame(unloaded, AdManager.Instance.RewardedAd);

        DataManager.Instance.DataUser.GachaCoin = 5;
        Open("Face", 0);
        Choose(2);
        // Cancelling the payment popup must leave the coins, the lock and the video-unlock list
        // unchanged.
        Click("Canvas/PaymentConfirmPopupBox(Clone)/BacBox/CancelBtn");
        Assert.False(On("Canvas/PaymentConfirmPopupBox(Clone)"));
        Assert.Equal(5, DataManager.Instance.DataUser.GachaCoin);
        Assert.True(On(Items + "#2/LockedMask"));
        Assert.Empty(DataManager.Instance.DataUnlocked.UnlockedVideoItemList);

        // Four coins fall short of this item's price, so the hint popup appears instead. The
        // earlier confirm popup stays the only one under the canvas.
        DataManager.Instance.DataUser.GachaCoin = 4;
        Open("Face", 6);
        Choose(1);
        Assert.NotNull(Find("Canvas").transform.Find("InsufficientHintPopupBox(Clone)"));
        Assert.Single(Find("Canvas").transform.Cast<Transform>(), t => t.name == "PaymentConfirmPopupBox(Clone)");
    }

    [Fact]
    public void SwatchesBeforeTheDyesChangeTheSpriteAndGachaSwatchesShowOnlyWhenOwned()
    {
        Open("Hair", 0);
        Choose(0);
        // With two sprite lumps, the colour lumps start at index 2, so index 3 is Hair02.
        Assert.Equal(new[] { "10000101", "10000102", "Hair01", "Hair02", "Hair03", "Hair04" }, SwatchIds());
        Click(Box + "#0/Toggle");
        Assert.Equal("10000101", SpriteOf("Character/#0/Hair/Bangs"));
        Assert.Equal(("Props/10000101", "Sprite"), (Look().Bangs.Color, Look().Bangs.ColorType));
        Click(Box + "#3/Toggle");
        // A colour-lump swatch drops the sprite and tints the Base child with the lump's Basic
        // colour. The template then records the resource path and a ColorLump type instead of
        // Props/ and Sprite.
        Assert.Null(SpriteOf("Character/#0/Hair/Bangs"));
        Assert.Equal((Color)Resources.Load<ColorLump>("ColorLumps/Hair02").Basic, Get<SpriteRenderer>("Character/#0/Hair/Bangs/Base").color);
        Assert.Equal(("ColorLumps/Hair02", "ColorLump"), (Look().Bangs.Color, Look().Bangs.ColorType));

        DataManager.Instance.AddUserProp(new PropRecord("20000302", EUnlockType.Gacha));
        Open("Clothes", 0);
        Choose(0);
        Assert.Equal("200003", Look().Upper.Id);
        // A gacha prop shows only its owned lumps as swatches, so 20000301 is missing.
        Assert.Equal(new[] { "20000302" }, SwatchIds());
        Click(Box + "#0/Toggle");
        Assert.Equal("20000302", SpriteOf("Character/#0/Clothes/Upper"));

        DataManager.Instance.AddUserProp(new PropRecord("10000302", EUnlockType.Gacha));
        Open("Hair", 0);
        Choose(0);
        // Owning 10000302 puts its prop first in the hair list. With one sprite lump, Hair01 moves
        // to index 1 and Hair04 to index 4.
        Assert.Equal(new[] { "10000302", "Hair01", "Hair02", "Hair03", "Hair04" }, SwatchIds());
        Click(Box + "#1/Toggle");
        Assert.Equal(("ColorLumps/Hair01", "ColorLump"), (Look().Bangs.Color, Look().Bangs.ColorType));
        Click(Box + "#4/Toggle");
        Assert.Equal((Color)Resources.Load<ColorLump>("ColorLumps/Hair04").Basic, Get<SpriteRenderer>("Character/#0/Hair/Bangs/Base").color);
    }

    [Fact]
    public void CollectionToggleClearsTheMenusAndTheArrowReselectsTheFirstItemsOnExpanding()
    {
        // Opening the collection turns the arrow down and slides the collection menu and the
        // lower-right buttons forward.
        Click(M + "FirMenu/Collect");
        Assert.Equal("arrow_down", Get<Image>(M + "Arrow").sprite.name);
        Assert.Equal(("forward", "forward"), (Tween(M + "CollectionMenu"), Tween(Btns + "RightDownBtns")));
        Click(M + "Arrow");
        Assert.Equal("backward", Tween(M + "CollectionMenu"));

        Click(M + "Arrow");
        // Turning on the collection clears the first and second menu toggles and collapses the
        // second and third menus.
        Open("Clothes", 2);
        Click(M + "FirMenu/Collect");
        Assert.False(IsOn(M + "FirMenu/Clothes") || IsOn(M + "SecMenu/Item2"));
        Assert.Equal(("backward", "backward"), (Tween(M + "SecMenu"), Tween(M + "ThirMenu")));
        Assert.Equal(("forward", "forward"), (Tween(M + "CollectionMenu"), Tween(Btns + "RightDownBtns")));

        // Collapse, then expand. Expanding reselects Face and its first sub menu, so the first
        // item is 000001 again.
        Click(M + "Arrow");
        Click(M + "Arrow");
        Assert.True(IsOn(M + "FirMenu/Face") && IsOn(M + "SecMenu/Item0"));
        Assert.Equal("000001", IdAt(0));
    }

    [Fact]
    public void PlayerFileIsAesCipherTextThatReadsBackWithItsRecords()
    {
        // A non-ASCII name and a long filler tail check that the text comes back unchanged.
        var text = "{\"Name\":\"アバター\"," + new string('x', 100) + "}";
        var cipher = Misc.AesEncrypt(text);
        Assert.DoesNotContain("Name", cipher);
        Assert.Equal(text, Misc.AesDecrypt(cipher));

        var user = DataManager.Instance.DataUser;
        user.GachaCoin = 77;
        DataManager.Instance.AddUserProp(new PropRecord("20000301", EUnlockType.Gacha));
        user.TransactionHistory.Add("t1");
        DataManager.Instance.SaveObjectToCipherText(user, DataManager.Instance.UserDataPath);
        // The saved file must not show field names in plain text.
        Assert.DoesNotContain("GachaCoin", File.ReadAllText(DataManager.Instance.UserDataPath));
        Start();
        // The user is read again after Start, so the checks look at what Start loaded rather than
        // at the object that was saved.
        user = DataManager.Instance.DataUser;
        Assert.Equal(77, user.GachaCoin);
        // The single lump add stored the whole prop 200003 as well as the lump, and both come
        // back.
        Assert.Equal(("200003", EUnlockType.Gacha), (user.OwnedPropList.Single().Id, user.OwnedPropList.Single().UnlockType));
        Assert.Equal("20000301", user.OwnedLumpList.Single().Id);
        Assert.Equal("t1", user.TransactionHistory.Single());
    }
}
