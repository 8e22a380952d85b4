/*
 * Walks the daily sign-in calendar over three days, checking slot sprites, the coins or prop each
 * slot grants, the sign-day count and that popups close. Coin days offer an ad for an extra or a
 * doubled amount, and a restart on the same day keeps the sign panel hidden until NextDay moves
 * on.
 */
using Xunit;

public class SignInTests : UiTest
{
    /// <summary>
    /// Paths of the popups cloned under the sign panel for a coin slot and for a prop slot.
    /// </summary>
    private const string CoinBox = Sign + "GetCoinPopupBox(Clone)/", ItemBox = Sign + "GetItemPopupBox(Clone)";

    [Fact]
    public void EachDayTheNextSlotGivesItsCoinsWithAnExtraOrDoubleByAdOrItsProp()
    {
        Click(Game + "GuidePanel/EndGuideBtn");
        Assert.Equal("be_signing", Spr(Day(0)));
        Assert.Equal("will_be_signed", Spr(Day(1)));
        // Day 0 adds 5 to the starting 20, and the ad-paid extra adds another 5 for 30.
        Click(Day(0));
        Click(CoinBox + "OptionBackBox/GetCoinBtn");
        Host.Wait(1.2f);
        Assert.Equal(25, Coins);
        Assert.Equal("25", Txt(Btns + "LeftUpBtns/CoinText"));
        Assert.Equal(1, User.SignDays);
        Assert.Equal("has_signed", Spr(Day(0)));
        Assert.Equal("+5", Txt(CoinBox + "ExtraBackBox/ExtraCoin/ExtraText"));
        WaitForAds();
        Click(CoinBox + "ExtraBackBox/GetExtraCoinBtn");
        Host.Wait(1.2f);
        Assert.Equal(30, Coins);
        Assert.False(Has(Sign, "GetCoinPopupBox(Clone)"));
        Start();
        Assert.Equal(30, Coins);
        Assert.False(On(Sign));

        NextDay();
        Assert.True(On(Sign));
        Assert.Equal("has_signed", Spr(Day(0)));
        Click(Day(1));
        Click(ItemBox);
        Host.Wait(1);
        Assert.NotNull(Get<UnityEngine.UI.Image>(ItemBox + "/BackBox/ItemImage").sprite);
        Click(ItemBox);
        Assert.False(Has(Sign, "GetItemPopupBox(Clone)"));
        Assert.Contains(User.OwnedPropList, p => p.Id == "020003" && p.UnlockType == EUnlockType.Sign);
        Assert.Equal(2, User.SignDays);
        Assert.Equal("has_signed", Spr(Day(1)));

        NextDay();
        Click(Day(2));
        WaitForAds();
        // Doubling by ad moves the balance from 30 to 40 and counts the third sign day.
        Click(CoinBox + "OptionBackBox/GetDoubleCoinBtn");
        Host.Wait(1.2f);
        Assert.Equal(40, Coins);
        Assert.Equal(3, User.SignDays);
        Assert.False(Has(Sign, "GetCoinPopupBox(Clone)"));
    }
}
