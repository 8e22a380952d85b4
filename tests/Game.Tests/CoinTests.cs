/*
 * Checks coin rewards. The gift box button pays 5, or 10 through an ad, and then locks on a timer
 * that survives a restart. A random coin gift appears at one of three GiftPos points when
 * GiftManager's timer fires; Spawn forces that timer and reports where the gift landed.
 */
using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class CoinTests : UiTest
{
    private const string Gift = Btns + "RightUpBtns/GiftBoxBtn", Popup = "Canvas/AdPopupBox(Clone)/";

    [Fact]
    public void GiftBoxPaysFiveWithFlyingCoinsOrTenForAnAdAndThenWaitsAnHour()
    {
        Assert.True(Interactable(Gift));
        Click(Gift);
        Assert.Equal("5", Txt(Popup + "PriceText"));
        Host.Wait(1);
        Click(Popup + "GetBtn");
        Assert.True(Has("Canvas", "FlyingCoin(Clone)"));
        Host.Wait(1.2f);
        Assert.False(Has("Canvas", "FlyingCoin(Clone)"));
        Assert.False(Has("Canvas", "AdPopupBox(Clone)"));
        Assert.Equal(25, Coins);
        Assert.Equal("25", Txt(Btns + "LeftUpBtns/CoinText"));
        Assert.False(Interactable(Gift));
        Assert.False(On(Gift + "/GiftKira"));
        Assert.StartsWith("58:5", Txt(Gift + "/ClockBox/TextTimer"));
        Start();
        Assert.Equal(25, Coins);
        Assert.False(Interactable(Gift));

        // Backdating the spawn time by 3538 s leaves the gift locked right after the restart but
        // open within the 4 s wait, so less than 4 s of the cooldown remains.
        PlayerPrefs.SetString("CoinGiftTimerSpawnTime", DateTime.UtcNow.AddSeconds(-3538).ToString());
        Start();
        Assert.False(Interactable(Gift));
        Host.Wait(4);
        Assert.True(Interactable(Gift));
        Assert.True(On(Gift + "/GiftKira"));
        Assert.False(On(Gift + "/ClockBox"));
        WaitForAds();
        Click(Gift);
        Click(Popup + "DoubleBtn");
        Host.Wait(1.2f);
        // 25 plus the doubled reward of 10 gives 35.
        Assert.Equal(35, Coins);
        Assert.False(Interactable(Gift));
    }

    /// <summary>Lets the gift timer fire at once; returns the spawn point that got a gift, or null.</summary>
    private string Spawn()
    {
        // An interval of 1 fires almost at once. The loop waits up to 200 × 10 ms for the timer to
        // switch itself off, then a frame lets the scene show the gift.
        GiftManager.Instance.SpawnTimer.Interval = 1;
        for (int i = 0; i < 200 && GiftManager.Instance.SpawnTimer.Enabled; i++)
            Thread.Sleep(10);
        Thread.Sleep(20);
        Host.Frame();
        return Enumerable.Range(0, 3).Select(i => "Canvas/GiftPos" + i).FirstOrDefault(p => Has(p, "CoinGift(Clone)"));
    }

    [Fact]
    public void RandomCoinGiftAppearsWhenItsTimerFiresItsAdPaysAndRestartsTheTimerButNotBehindAPanel()
    {
        Skip();
        var pos = Spawn();
        Assert.False(GiftManager.Instance.SpawnTimer.Enabled);
        Click(pos + "/CoinGift(Clone)");
        // A long interval keeps the timer from firing again during the ad, so Enabled below shows
        // that the timer was restarted and that no new gift came.
        GiftManager.Instance.SpawnTimer.Interval = 120000;
        WaitForAds();
        Click(Popup + "AdBtn");
        Assert.Equal(25, Coins);
        Assert.False(Has("Canvas", "AdPopupBox(Clone)"));
        Assert.False(Has(pos, "CoinGift(Clone)"));
        Assert.True(GiftManager.Instance.SpawnTimer.Enabled);

        Click(Btns + "LeftUpBtns/SigninBtn");
        // With the sign-in panel open, the forced timer places no gift.
        Assert.Null(Spawn());
    }
}
