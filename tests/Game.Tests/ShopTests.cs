/*
 * Drives the shop UI by clicks and checks which tab is in front, the prices shown and the coin
 * balance after purchases and rewarded ads. The second test approves purchases, wipes the data
 * folder, restarts and restores, so only the non-consumable pack comes back.
 */
using System.IO;
using UnityEngine.Purchasing;
using Xunit;

public class ShopTests : UiTest
{
    /// <summary>
    /// The name of what Find returns for the "#2" path under Shop; tests compare it with a tab name
    /// to tell which tab is in front.
    /// </summary>
    private static string Front => Find(Shop + "#2").name;

    [Fact]
    public void ShopOpensOnTheChosenTabShowsPricesDeclinesAPurchaseAndPaysCoinsForAnAd()
    {
        // The coin button opens the shop on the coin tab, and the IAP button at the end opens it
        // on the pack tab.
        Click(Btns + "LeftUpBtns/CoinBtn");
        Assert.Equal("ItemCoin", Front);
        Assert.Equal("$1.99", Txt(Shop + "ItemPack/Container/Pack1/PriceLabel/PriceText"));
        Assert.Equal("$2.99", Txt(Shop + "ItemPack/Container/Pack2/PriceLabel/PriceText"));
        Click(Shop + "ItemPack/TabBtn");
        Assert.Equal("ItemPack", Front);
        Click(Shop + "ItemCoin/TabBtn");
        Assert.Equal("ItemCoin", Front);

        // With purchases not approved, the store declines coin_30 and the balance stays at the
        // starting 20.
        Assert.Contains("declined coin_30", Out(() => Click(Shop + "ItemCoin/Item0")));
        Host.Wait(1.2f);
        Assert.Equal(20, Coins);
        WaitForAds();
        Click(Shop + "ItemCoin/Container/AdCoinBtn");
        Host.Wait(1.2f);
        Assert.Equal(23, Coins);
        Click("Canvas/IAPPopupBox/CloseBtn");
        Assert.False(On("Canvas/IAPPopupBox"));

        Click(Btns + "LeftUpBtns/IAPBtn");
        Assert.Equal("ItemPack", Front);
    }

    [Fact]
    public void RestoreAfterReinstallGivesBackABoughtPackButNoCoins()
    {
        // With approval, coin_30 lifts 20 to 50, and Pack2 is bought too.
        UnityPurchasing.ApprovePurchases = true;
        Click(Btns + "LeftUpBtns/IAPBtn");
        Click(Shop + "ItemPack/Container/Pack2");
        Click(Shop + "ItemCoin/Item0");
        Host.Wait(1.2f);
        Assert.Equal(50, Coins);
        Directory.Delete(Data, true);
        Start();
        Assert.Empty(User.TransactionHistory);

        Click(Btns + "LeftUpBtns/SetBtn");
        Click(Game + "SettingPanel/RestoreBtn");
        Assert.Contains("pack_02", User.TransactionHistory);
        Assert.Contains(User.OwnedPropList, p => p.Id == "200004" && p.UnlockType == EUnlockType.IAP);
        Assert.Contains(User.OwnedPropList, p => p.Id == "340003");
        // The restore brings back pack_02 and its props but not the coins, so the balance is the
        // seeded 20 and Item0 is still offered.
        Assert.Equal(20, Coins);
        Click(Btns + "LeftUpBtns/IAPBtn");
        Assert.False(Has(Shop + "ItemPack/Container", "Pack2"));
        Assert.True(Has(Shop + "ItemCoin", "Item0"));
    }
}
