/*
 * Binds a UI Button to one store product. A click starts a purchase through IAPManager, which
 * reports the result back through ProcessPurchase or OnPurchaseFailed, and these raise the
 * inspector events. Each enabled item is listed in IAPManager's IAPItemList and removed when
 * disabled.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using DG.Tweening;

[RequireComponent(typeof(Button))]
public class IAPItem : MonoBehaviour
{

        [Serializable]
        public class OnPurchaseCompletedEvent : UnityEvent<Product> { }

        [Serializable]
        public class OnPurchaseFailedEvent : UnityEvent<Product, PurchaseFailureReason> { }

        public string productId;
        public OnPurchaseCompletedEvent onPurchaseComplete;
        public OnPurchaseFailedEvent onPurchaseFailed;
        public bool consumePurchase = true;

        /// <summary>
        /// Blocks repeated clicks while a purchase is in progress; either result method clears it.
        /// </summary>
        private bool hasPurchased;

        private void OnEnable()
        {
                // Registering in OnEnable rather than Awake keeps hidden items out of IAPManager's
                // list.
                Singleton<IAPManager>.Instance.IAPItemList.Add(this);
        }

        private void Start()
        {
                Button btn = GetComponent<Button>();
                btn.onClick.AddListener(PurchaseProduct);
        }

        private void OnDisable()
        {
                Singleton<IAPManager>.Instance.IAPItemList.Remove(this);
        }

        void PurchaseProduct()
        {
                if (!hasPurchased)
                {
                        hasPurchased = true;
                        Debug.Log("Start purchase product ID: " + productId);
                        Singleton<IAPManager>.Instance.InitiatePurchase(productId);
                }
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
                hasPurchased = false;
                Debug.Log($"ProcessPurchase {e.purchasedProduct.definition.id}");
                onPurchaseComplete.Invoke(e.purchasedProduct);
                // Pending leaves the transaction unfinished, so Unity IAP delivers it again later;
                // Complete finishes it.
                return consumePurchase ? PurchaseProcessingResult.Complete : PurchaseProcessingResult.Pending;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
        {
                hasPurchased = false;
                onPurchaseFailed.Invoke(product, reason);
        }

        public void LocalizePriceText()
        {
                        Text priceText = transform.Find("PriceLabel/PriceText").GetComponent<Text>();
                        // The price is only replaced when IAPManager knows the product; otherwise
                        // the label keeps its existing text.
                        if (priceText)
                        {
                                Product productInfo = Singleton<IAPManager>.Instance.GetProductBy(productId);
                                if (productInfo != null)
                                {
                                        priceText.text = productInfo.metadata.localizedPriceString;
                                }
                        }
        }
}
