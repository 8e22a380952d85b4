/*
 * Connects Unity IAP to a list of IAPItem handlers: Awake initializes purchasing from the default
 * product catalog, and OnInitialized keeps the store controller and Apple extensions and sets
 * IAPInitialized. Purchase results and failures go to each IAPItem whose productId matches the
 * product. InitiatePurchase and GetProductBy act only after initialization has succeeded.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class IAPManager : Singleton<IAPManager>, IStoreListener
{
    public bool IAPInitialized;

    public IAppleExtensions AppleExtensions;
    private IStoreController controller;

    public List<IAPItem> IAPItemList = new List<IAPItem>();

    private void Awake()
    {
        var module = StandardPurchasingModule.Instance();
        module.useFakeStoreUIMode = FakeStoreUIMode.StandardUser;
        var builder = ConfigurationBuilder.Instance(module);
        IAPConfigurationHelper.PopulateConfigurationBuilder(ref builder, ProductCatalog.LoadDefaultCatalog());
        UnityPurchasing.Initialize(this, builder);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        this.controller = controller;
        AppleExtensions = extensions.GetExtension<IAppleExtensions>();
        // Deferred purchases are routed to OnDeferred, which takes no action.
        AppleExtensions.RegisterPurchaseDeferredListener(OnDeferred);
        IAPInitialized = true;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        IAPInitialized = false;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        //被微信支付代扣服务影响，防止微信先出款后又因为付款失败退款的情况
        if (product.definition.type == ProductType.Consumable && reason == PurchaseFailureReason.DuplicateTransaction)
        {
            print(product.transactionID);
            // Confirming finishes the pending transaction so the store stops delivering it again.
            controller.ConfirmPendingPurchase(product);
        }
        //将购买结果告诉每个IAP服务对象
        foreach (var iap in IAPItemList)
        {
            if (iap.productId == product.definition.id)
            {
                iap.OnPurchaseFailed(product, reason);
            }
        }
        print($"Process product {product.definition.id} failly for {reason}");
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        // The matching items' results are intermediate: after IAPRestorer is notified, the
        // returned value depends only on the product type.
        PurchaseProcessingResult result = PurchaseProcessingResult.Complete;
        //将购买请求告诉每个IAP服务对象
        foreach (var iap in IAPItemList)
        {
            if (iap.productId == e.purchasedProduct.definition.id)
            {
                result = iap.ProcessPurchase(e);
            }
        }
        // Requires an IAPRestorer on the same GameObject; every processed purchase, consumable or
        // not, is passed to it.
        GetComponent<IAPRestorer>().OnRestore(e.purchasedProduct);
        if (e.purchasedProduct.definition.type == ProductType.Consumable)
        {
            result = PurchaseProcessingResult.Complete;
        }
        else
        {
            // Pending keeps the transaction open until ConfirmPendingPurchase is called for it, so
            // the store delivers it again at later launches.
            result = PurchaseProcessingResult.Pending;
        }
        return result;
    }

    public void InitiatePurchase(string productId)
    {
        if (IAPInitialized)
        {
            controller.InitiatePurchase(productId);
        }
        else
        {
            Debug.Log("IAP was not initialized correctly.");
        }
    }

    public Product GetProductBy(string id)
    {
        if (IAPInitialized)
        {
            // Returns null before successful initialization, and WithID also gives null for an
            // unknown id.
            return controller.products.WithID(id);
        }
        return null;
    }

    private void OnDeferred(Product product)
    {
    }
}
