/*
 * The base for an ad provider component. Subclasses report load state and load or show rewarded
 * and interstitial ads. Promo and banner calls do nothing unless overridden. A finished rewarded
 * ad is passed on through ShowAdSuccessful to AdGlobalManager.RewardSuccessful.
 */
using UnityEngine;

public abstract class AdPlatform : MonoBehaviour
{
    public abstract void Init();

    public abstract bool isLoadAdReward { get; }
    public abstract bool isLoadAdInterstitional { get; }
    public abstract bool isLoadPromoInterstitional { get; }

    public abstract void ShowAdReward();
    public abstract void ShowIntertitional();
    public abstract void LoadAdReward();
    public abstract void LoadInterstitional();

    public virtual void ShowPromoInterstitional() { }
    public virtual void ShowBaner() { }
    public virtual void HideBaner() { }

    // реклама досмотрена - отдаем награду
    protected void ShowAdSuccessful()
    {
        AdGlobalManager.RewardSuccessful();
    }
}
