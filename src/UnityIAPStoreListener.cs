using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Starts Unity IAP with the three ticket packs and hands each purchase's outcome to the open shop.
/// </summary>
public class UnityIAPStoreListener : Singleton<UnityIAPStoreListener>, IStoreListener
{
    private IStoreController _storeController;

    // Use this for initialization
    void Start()
    {
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct("StarterEnergyPack", ProductType.Consumable);
        builder.AddProduct("VeteranEnergyPack", ProductType.Consumable);
        builder.AddProduct("InfiniteEnergyPack", ProductType.NonConsumable);
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// None until the store has started.
    /// </summary>
    public Product[] GetProducts()
    {
        return _storeController == null ? new Product[0] : _storeController.products.all;
    }

    public void Purchase(string productId)
    {
        if (_storeController == null)
        {
            PurchaseFailed(productId, PurchaseFailureReason.PurchasingUnavailable);
            return;
        }
        _storeController.InitiatePurchase(productId);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        _storeController = controller;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        EventManager.Instance.SendShopInitializationFailedEvent(error.ToString());
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        var product = e.purchasedProduct;
        StoreManager.Instance.AwardPurchase(product.definition.id);
        EventManager.Instance.SendPurchaseSuccessEvent(product.definition.id, product.transactionID, product.receipt);
        FindObjectOfType<StoreController>().ShowConfirmation(product.definition.id);
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        PurchaseFailed(product.definition.id, reason);
    }

    private void PurchaseFailed(string productId, PurchaseFailureReason reason)
    {
        EventManager.Instance.SendPurchaseFailedEvent(productId, reason.ToString());
        FindObjectOfType<StoreController>().ShowFailedPopup();
    }
}
