/*
 * Runs the coin shop list. At Start it removes each child whose product is already in the user's
 * TransactionHistory, hooks the remaining IAPItems to OnPurchaseComplete, and turns any child
 * without an IAPItem into an ad-for-coins button. Purchases and ad rewards both go through the
 * root CoinGroup: its OnGetAllCoin callback adds the coins, refreshes every coin display and saves
 * the user data.
 */
using UnityEngine;
using System;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Events;

public class IAPItemContainer : MonoBehaviour
{
    private void Start()
    {
        // Item0 is looked up beside this container, under the same parent, so its purchases also
        // credit coins here even though it is not one of the looped children.
        transform.parent.Find("Item0").GetComponent<IAPItem>().onPurchaseComplete.AddListener(OnPurchaseComplete);
        foreach (Transform item in transform)
        {
            IAPItem iapItem = item.GetComponent<IAPItem>();
            if (iapItem)
            {
                if (DataManager.Instance.DataUser.TransactionHistory.Contains(iapItem.productId))
                {
                    Destroy(item.gameObject);
                    continue;
                }
                iapItem.onPurchaseComplete.AddListener(OnPurchaseComplete);
            }
            else
            {
                // A child with no IAPItem must carry a Button, or GetComponent returns null and
                // this line throws.
                item.GetComponent<Button>().onClick.AddListener(OnClickAdExchangeCoin);
            }
        }
    }

    private void OnPurchaseComplete(Product product)
    {
        if (product.definition.payout.type == PayoutType.Currency)
        {
            print("Get coin: " + product.definition.payout.quantity);

            Umeng.GA.Pay(
                (double)product.metadata.localizedPrice,
                Umeng.GA.PaySource.GooglePay,
                product.definition.payout.quantity
            );

            var coinGroup = transform.root.GetComponent<CoinGroup>();
            // This is assignment, not +=, so a second reward started before the coins land
            // replaces the first callback. The cast truncates the double quantity, so 2.5 becomes
            // 2.
            coinGroup.OnGetAllCoin = () =>
            {
                DataManager.Instance.DataUser.GachaCoin += (int)product.definition.payout.quantity;
                EconomyManager.RefreshAllCoin();
                DataManager.Instance.SaveObjectToCipherText(DataManager.Instance.DataUser, DataManager.Instance.UserDataPath);
            };
            coinGroup.SpawnFlyingCoin();
        }
    }

    public void OnClickAdExchangeCoin()
    {
        Misc.RequestAd(value =>
        {
            var coinGroup = transform.root.GetComponent<CoinGroup>();
            coinGroup.OnGetAllCoin = () =>
            {
                DataManager.Instance.DataUser.GachaCoin += value;
                EconomyManager.RefreshAllCoin();
                DataManager.Instance.SaveObjectToCipherText(DataManager.Instance.DataUser, DataManager.Instance.UserDataPath);

                Umeng.GA.Bonus(value, Umeng.GA.BonusSource.GameReward);
            };
            coinGroup.SpawnFlyingCoin();
        }, 3);
    }

    public void OnCloseBtnClick()
    {
        Destroy(transform.parent.parent.gameObject);
    }
}
