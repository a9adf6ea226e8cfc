/*
 * Chooses an editor or store purchase manager on Init and forwards premium purchases to it. Owning
 * premium is a PlayerPrefs flag: PurchaseSuccessful sets it to 1 and getPurchaseSuccessful reads
 * it, so it lasts between runs.
 */
using UnityEngine;

public static class PurchaseController
{
    private const string PREMIUM_KEY = "PURCHASE_PREMIUM";
    private static IPurchaseManager purchaseManager;

    public static void Init()
    {
        if (Application.isEditor) { purchaseManager = new PurchaseEditorPlatform(); }
        else { purchaseManager = new PurchaseStorePlatform(); }
        purchaseManager.Init();
    }

    public static bool getPurchaseSuccessful
    {
        get { return PlayerPrefs.GetInt(PREMIUM_KEY, 0) == 1; }
    }

    public static void PurchaseSuccessful()
    {
        PlayerPrefs.SetInt(PREMIUM_KEY, 1);
        PlayerPrefs.Save();
    }

    // кнопка покупки премиума
    public static void BuyPremium()
    {
        // Before Init, purchaseManager is null and this throws.
        purchaseManager.PurchasePremium();
    }
}
