/*
 * Lists pack products. Start removes children already in TransactionHistory and hooks the rest to
 * a handler that only logs Resource payouts. OnEnable refreshes every item's price text once the
 * IAP manager reports it is initialized, so reopening the panel after initialization shows
 * localized prices.
 */
using UnityEngine;
using System;
using System.Linq;
using UnityEngine.Purchasing;
using UnityEngine.Events;

public class IAPItemPackContainer : MonoBehaviour
{
    void OnEnable()
    {
        if (Singleton<IAPManager>.Instance.IAPInitialized)
        {
            LocalizeItemsPrice();
        }
    }

    private void Start()
    {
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
        }
    }


    //当UI界面onEnable的时候调用，主要是解决在IAP未准备好就注册事件时无法获取的问题
    public void LocalizeItemsPrice()
    {
        foreach (Transform item in transform)
        {
            IAPItem iapItem = item.GetComponent<IAPItem>();
            if (iapItem)
            {
                iapItem.LocalizePriceText();
            }
        }
    }

    private void OnPurchaseComplete(Product product)
    {
        // Other payout types do nothing here.
        if (product.definition.payout.type == PayoutType.Resource)
        {
            print("Get pack: " + product.definition.id);
        }
    }

}
