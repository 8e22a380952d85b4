/*
 * Drives the gacha panel through free, coin and ad draws, checking coins, the free-draw timer, the
 * charge bar, the repeat-rate text and the prize box. Draw and CloseBox wrap the timing every draw
 * needs: a wait before the prize box shows, then a delay before the box accepts a tap. The second
 * test seeds PlayerPrefs and the saved user, then restarts, so the panel opens in a chosen timer,
 * charge and coin state.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GachaTests : UiTest
{
    private const string Box = Gacha + "GachaItemPopupBox";

    private static float Charge => Get<UnityEngine.UI.Image>(Gacha + "ChargeBar/Fill").fillAmount;

    /// <summary>Presses a draw button and waits out the machine's two clips; returns the prize shown.</summary>
    private PropRecord Draw(string button)
    {
        Click(Gacha + button);
        // A shorter wait would find the prize box still hidden.
        Host.Wait(2.5f);
        Assert.True(On(Box));
        return Get<UIGacha>("Canvas/GachaPanel").RandomProp;
    }

    /// <summary>The prize box takes any key only after two seconds.</summary>
    private void CloseBox()
    {
        // This first tap falls inside the delay and must be ignored.
        Click(Box);
        Assert.True(On(Box));
        Host.Wait(2);
        Click(Box);
        Assert.False(On(Box));
    }

    [Fact]
    public void DrawsForFreeForCoinsAndForAnAdShowThePrizeAndReturnShowsAnInterstitial()
    {
        WaitForAds();
        Click(Btns + "RightUpBtns/GachaBtn");
        Assert.Equal("touch_free", Spr(Gacha + "TouchBtn"));
        Assert.Equal("20", Txt(Gacha + "CoinBox/GachaCoinText"));
        Assert.Equal("0/292", Txt(Gacha + "RepeateRate"));

        // The first draw is free, so coins stay at 20 and the countdown starts just below ten
        // minutes.
        var prize = Draw("TouchBtn");
        Assert.Equal(20, Coins);
        Assert.StartsWith("09:5", Txt(Gacha + "TouchBtn/TouchTimer"));
        Assert.Contains(DataManager.Instance.jsonPropData.PropDataList, p => p.Id == prize.Id.Substring(0, 6) && p.UnlockType == EUnlockType.Gacha);
        Assert.Contains(User.OwnedPropList, p => p.Id == prize.Id.Substring(0, 6));
        Assert.NotNull(Get<UnityEngine.UI.Image>(Box + "/PropImage").sprite);
        Assert.True(On(Box + "/NewPropImage"));
        Assert.Equal("1/292", Txt(Gacha + "RepeateRate"));
        // Each draw adds 0.1 to the charge bar: one draw gives 0.1, three give 0.3.
        Assert.Equal(0.1f, Charge, 3);
        CloseBox();
        Assert.False(On(Box + "/NewPropImage"));

        Draw("TouchBtn");
        // A coin draw costs 3, so 20 becomes 17. The ad draw below costs nothing.
        Assert.Equal(17, Coins);
        Assert.Equal("17", Txt(Gacha + "CoinBox/GachaCoinText"));
        CloseBox();
        Draw("TouchAdBtn");
        Assert.Equal(17, Coins);
        Assert.Equal(0.3f, Charge, 3);
        CloseBox();

        WaitForAds();
        // Returning from the gacha shows an interstitial and hides the banner, which can only be
        // seen in the printed ad log.
        var output = Out(() => Click(Gacha + "ReturnBtn"));
        Assert.Contains("interstitial show", output);
        Assert.Contains("banner hide", output);
        Assert.False(On(Gacha));
    }

    [Fact]
    public void FullChargeBarGivesAnExtraDrawFreeDrawReturnsWhenTheTimerRunsOutAndTooFewCoinsOpenTheShop()
    {
        PlayerPrefs.SetInt("NextGachaTime", 1);
        // The free-draw countdown started 598 seconds ago, so about two seconds remain. The waits
        // in the draws below outlast them.
        PlayerPrefs.SetString("TouchTimerSpawnTime", DateTime.UtcNow.AddSeconds(-598).ToString());
        // 0.95 plus one draw's 0.1 fills the bar to 1, which triggers the extra draw.
        PlayerPrefs.SetFloat("ChargeProgress", 0.95f);
        User.GachaCoin = 3;
        SaveUser();
        Start();
        Click(Btns + "RightUpBtns/GachaBtn");
        Assert.NotEqual("touch_free", Spr(Gacha + "TouchBtn"));
        Assert.True(On(Gacha + "TouchBtn/TouchTimer"));

        Draw("TouchBtn");
        Assert.Equal(0, Coins);
        Assert.Equal(1f, Charge);
        CloseBox();
        // Closing the box starts the extra draw and resets the charge both in the bar and in
        // PlayerPrefs.
        Assert.True(Find(Gacha + "ExtraBox").activeInHierarchy);
        Assert.Equal(0f, Charge);
        Assert.Equal(0f, PlayerPrefs.GetFloat("ChargeProgress"));
        Host.Wait(2.5f);
        Assert.True(On(Box));
        Assert.False(On(Gacha + "ExtraBox"));
        CloseBox();

        // By now the countdown has run out, so the button shows free again and the timer is
        // hidden.
        Assert.Equal("touch_free", Spr(Gacha + "TouchBtn"));
        Assert.False(On(Gacha + "TouchBtn/TouchTimer"));
        Draw("TouchBtn");
        Assert.Equal(0, Coins);
        CloseBox();
        // With no coins and no free draw, the click starts no animation and opens the shop
        // instead.
        Click(Gacha + "TouchBtn");
        Assert.False(Get<UIGacha>("Canvas/GachaPanel").IsAniming);
        Assert.True(On("Canvas/IAPPopupBox"));
        Assert.Equal("ItemCoin", Find(Shop + "#2").name);
    }
}
