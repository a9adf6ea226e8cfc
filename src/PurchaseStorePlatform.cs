/*
 * Buys the premium product through Unity IAP. Init registers this object as the store listener,
 * and OnInitialized keeps the controller. PurchasePremium starts a purchase of the premium
 * product, and ProcessPurchase records success through PurchaseController.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class PurchaseStorePlatform : IPurchaseManager, IStoreListener
{
    private const string PREMIUM_ID = "premium";
    private IStoreController storeController;

    public void Init()
    {
        UnityPurchasing.Initialize(this, PREMIUM_ID);
    }

    public void PurchasePremium()
    {
        // Until OnInitialized has run, a purchase request is silently ignored.
        if (storeController != null) { storeController.InitiatePurchase(PREMIUM_ID); }
    }

    public void OnInitialized(IStoreController controller)
    {
        storeController = controller;
    }

    public void ProcessPurchase(string productId)
    {
        if (productId == PREMIUM_ID) { PurchaseController.PurchaseSuccessful(); }
    }

    public void OnPurchaseFailed(string productId, PurchaseFailureReason reason)
    {
        Debug.Log("Purchase " + productId + " failed: " + reason);
    }
}
