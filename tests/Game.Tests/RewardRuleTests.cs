/*
 * Checks the reward rules: daily sign-in across a fifteen-day cycle, the gacha repeat-rate count,
 * and store purchases. Sign-in state is read from GameManager, while the days and round are set on
 * the saved user and the date is set in PlayerPrefs. NextDay restarts the game as on the following
 * day. Purchases take effect only once UnityPurchasing.ApprovePurchases is set, and their results
 * are checked again after a restart.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class RewardRuleTests : UiTest
{
    [Fact]
    public void SignInIsOncePerDayAndDayFifteenCompletesTheCycle()
    {
        Assert.False(GameManager.Instance.HasSigned);
        Assert.False(GameManager.Instance.IsCompleteSign);
        User.SignDays = 14;
        SaveUser();
        // Today's date in SignDate is what makes HasSigned true.
        PlayerPrefs.SetString("SignDate", DateTime.Now.ToShortDateString());
        Assert.True(GameManager.Instance.HasSigned);
        PlayerPrefs.SetInt("NextRun", 1);
        NextDay();
        Assert.False(GameManager.Instance.HasSigned);
        Assert.True(On(Sign));
        Assert.Equal("has_signed", Spr(Day(13)));
        Assert.Equal("be_signing", Spr(Day(14)));

        // Day 14 is the fifteenth day. Collecting it awards 450004, resets SignDays to 0 and
        // raises SignRound to 1, which completes the cycle.
        Click(Day(14));
        Host.Wait(1);
        Click(Sign + "GetItemPopupBox(Clone)");
        Assert.Contains(User.OwnedPropList, p => p.Id == "450004");
        Assert.Equal(0, User.SignDays);
        Assert.Equal(1, User.SignRound);
        Assert.True(GameManager.Instance.IsCompleteSign);
        Click(Sign + "CloseBtn");
        Click(Btns + "LeftUpBtns/SigninBtn");
        for (int i = 0; i < 15; i++)
        {
            Assert.Equal("has_signed", Spr(Day(i)));
            // Signed days lose their Button, so they can't be signed again.
            Assert.Null(Get<UnityEngine.UI.Button>(Day(i)));
        }
        NextDay();
        // Once the cycle is complete, the sign-in panel no longer opens on a new day.
        Assert.False(On(Sign));

        User.SignDays = 15;
        User.SignRound = 0;
        // Reading IsCompleteSign rolls a full cycle over by itself: 15 days in round 0 become 0
        // days in round 1.
        Assert.True(GameManager.Instance.IsCompleteSign);
        Assert.Equal(0, User.SignDays);
        Assert.Equal(1, User.SignRound);
    }

    [Fact]
    public void RepeatRateCountsOwnedGachaPropsWithAColouredPropCountedByItsSwatches()
    {
        User.OwnedPropList.AddRange(new[] { "010003", "200003", "230003" }.Select(id => new PropRecord(id, EUnlockType.Gacha)));
        User.OwnedPropList.Add(new PropRecord("020003", EUnlockType.Sign));
        User.OwnedLumpList.AddRange(new[] { "20000301", "20000302", "23000301" }.Select(id => new PropRecord(id, EUnlockType.Gacha)));
        User.OwnedLumpList.Add(new PropRecord("10000102", EUnlockType.Video));
        Click(Btns + "RightUpBtns/GachaBtn");
        // Only gacha records count. 010003 counts 1, 200003 counts its two lumps and 230003 its
        // one, giving 4. The Sign prop and the Video lump are left out.
        Assert.Equal("4/292", Txt(Gacha + "RepeateRate"));
    }

    [Fact]
    public void ApprovedPurchasesPayCoinsGivePackPropsAndBlockAdsWhereDeclinedOnesDoNothing()
    {
        Click(Btns + "LeftUpBtns/CoinBtn");
        foreach (var item in new[] { "ItemCoin/Item0", "ItemPack/Container/Pack1", "ItemCoin/Container/AdBlock" })
            Click(Shop + item);
        // Without approval the purchases do nothing, even after the wait.
        Host.Wait(1.2f);
        Assert.Equal(20, Coins);
        Assert.Empty(User.TransactionHistory);
        Assert.Empty(User.OwnedPropList);

        UnityPurchasing.ApprovePurchases = true;
        for (int i = 1; i <= 2; i++)
        {
            Click(Shop + "ItemCoin/Item0");
            Host.Wait(1.2f);
            // Each coin pack adds 30, so 20 becomes 50, then 80.
            Assert.Equal(20 + 30 * i, Coins);
        }
        Click(Shop + "ItemPack/Container/Pack1");
        Assert.Contains(User.OwnedPropList, p => p.Id == "030003" && p.UnlockType == EUnlockType.IAP);
        Assert.Contains(User.OwnedPropList, p => p.Id == "100004");
        Assert.False(Has(Shop + "ItemPack/Container", "Pack1"));
        Click(Shop + "ItemCoin/Container/AdBlock");
        Assert.False(Has(Shop + "ItemCoin/Container", "AdBlock"));
        // Only the pack and the ad block go into the history; coin packs don't. Bought items are
        // removed from the shop.
        Assert.Equal(new[] { "pack_01", "00000" }, User.TransactionHistory);

        Start();
        Assert.Equal(80, Coins);
        Click(Btns + "LeftUpBtns/CoinBtn");
        // After a restart the bought items stay hidden, while Pack2 is still offered.
        Assert.False(Has(Shop + "ItemPack/Container", "Pack1") || Has(Shop + "ItemCoin/Container", "AdBlock"));
        Assert.True(Has(Shop + "ItemPack/Container", "Pack2"));
        Click("Canvas/IAPPopupBox/CloseBtn");
        WaitForAds();
        var output = Out(() =>
        {
            Click(Btns + "RightUpBtns/GachaBtn");
            Click(Gacha + "ReturnBtn");
        });
        // With the ad block bought, neither the banner nor the interstitial is shown.
        Assert.DoesNotContain("banner show", output);
        Assert.DoesNotContain("interstitial show", output);
        Assert.False(On(Gacha));
    }
}
