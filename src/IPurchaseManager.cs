/// <summary>
/// The contract for a purchase backend: initialise it, then buy premium.
/// </summary>
public interface IPurchaseManager
{
    void Init();
    void PurchasePremium();
}
