/*
 * Purchase handler whose premium purchase reports success at once, with no store call.
 */
using UnityEngine;

public class PurchaseEditorPlatform : IPurchaseManager {

    public void Init(){
    }

    public void PurchasePremium(){
        PurchaseController.PurchaseSuccessful();
    }
}
