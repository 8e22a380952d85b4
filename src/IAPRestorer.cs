/*
 * Handles a restored purchase. Consumables and products without a payout are skipped, the product
 * id is recorded through AddPurchasedItem, and for a Resource payout each prop in its pack is
 * added to OwnedPropList if missing. The user data is then saved, and the matching shop entry is
 * destroyed from whichever container is open: IAPItemContainer for Other payouts,
 * IAPItemPackContainer for Resource ones.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Events;

public class IAPRestorer : MonoBehaviour
{
    public void OnRestore(Product product)
    {
        print(product.definition.id + " enter restorer");
        if (product.definition.type == ProductType.Consumable)
        {
            return;
        }

        if (product.definition.payout == null)
        {
            return;
        }

        print("restoring :" + product.definition.id);
        DataManager.Instance.AddPurchasedItem(product.definition.id);

        if (product.definition.payout.type == PayoutType.Resource)
        {
            var packList = DataHandler.HandlePropPack(product.definition.id);
            foreach (var pack in packList)
            {
                // Only ids not yet owned are added, with Count 1, so restoring twice never
                // duplicates a prop or raises its count. A prop already unlocked another way keeps
                // its existing UnlockType.
                if (DataManager.Instance.DataUser.OwnedPropList.Where(l => l.Id == pack.Id).Count() <= 0)  //若没有此编号物品则添加
                {
                    print("Add prop of pack: " + pack.Id);
                    DataManager.Instance.DataUser.OwnedPropList.Add(new PropRecord()
                    {
                        Id = pack.Id,
                        UnlockType = EUnlockType.IAP,
                        Count = 1
                    });
                }
            }
        }

        DataManager.Instance.SaveObjectToCipherText(DataManager.Instance.DataUser, DataManager.Instance.UserDataPath);

        // Currency payouts fall through both branches, so no shop entry is removed for them.
        if (product.definition.payout.type == PayoutType.Other)
        {
            DestroyPurchasedNonconsumeItem(product.definition.id);
        }
        else if (product.definition.payout.type == PayoutType.Resource)
        {
            DestroyPurchasedPackItem(product.definition.id);
        }
    }

    private void DestroyPurchasedNonconsumeItem(string id)
    {
        // FindObjectOfType returns only an active container, so nothing is destroyed here while
        // the shop is closed. The containers' own Start filters by TransactionHistory instead.
        var container = FindObjectOfType<IAPItemContainer>();
        if (container)
        {
            foreach (Transform item in container.transform)
            {
                var iap = item.GetComponent<IAPItem>();
                if (iap && iap.productId == id)
                {
                    Destroy(item.gameObject);
                    break;
                }
            }
        }
    }

    private void DestroyPurchasedPackItem(string id)
    {
        var container = FindObjectOfType<IAPItemPackContainer>();
        if (container)
        {
            foreach (Transform item in container.transform)
            {
                var iap = item.GetComponent<IAPItem>();
                if (iap && iap.productId == id)
                {
                    Destroy(item.gameObject);
                    break;
                }
            }
        }
    }


}
