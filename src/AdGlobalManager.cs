using UnityEngine;

// Вся реклама игры: AdMob первым, Unity Ads рядом
public static class AdGlobalManager
{
    private static AdPlatform[] platforms;
    private static System.Action onReward;

    public static void Init()
    {
        if (platforms != null && platforms[0] != null) { return; }

        GameObject go = new GameObject("AdGlobalManager");
        Object.DontDestroyOnLoad(go);
        platforms = new AdPlatform[] { go.AddComponent<AdMobPlatform>(), go.AddComponent<UnityAdPlatform>() };

        foreach (var platform in platforms)
        {
            platform.Init();
            platform.LoadAdReward();
            platform.LoadInterstitional();
        }
    }

    public static bool isLoadAdReward
    {
        get { return FindPlatform(platform => platform.isLoadAdReward) != null; }
    }

    // показываем видео за награду, reward выполнится после полного просмотра
    public static void ShowAdReward(System.Action reward)
    {
        AdPlatform platform = FindPlatform(p => p.isLoadAdReward);
        if (platform == null) { return; }
        onReward = reward;
        platform.ShowAdReward();
    }

    public static void RewardSuccessful()
    {
        System.Action reward = onReward;
        onReward = null;
        if (reward != null) { reward(); }
    }

    // настройки рекламы уровня
    public static void StartLevel(GenerationHandler level)
    {
        foreach (var platform in platforms)
        {
            if (level.isDontShowAdBanner) { platform.HideBaner(); }
            else { platform.ShowBaner(); }
        }

        AdPlatform interstitial = FindPlatform(p => p.isLoadAdInterstitional);
        if (level.isShowInterstitialOnStartLevel && interstitial != null) { interstitial.ShowIntertitional(); }

        AdPlatform promo = FindPlatform(p => p.isLoadPromoInterstitional);
        if (level.isShowOffer && promo != null) { promo.ShowPromoInterstitional(); }
    }

    private static AdPlatform FindPlatform(System.Predicate<AdPlatform> match)
    {
        return System.Array.Find(platforms, match);
    }
}
