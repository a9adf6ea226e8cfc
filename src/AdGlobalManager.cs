/*
 * Holds the ad platforms, AdMob first and Unity second, on one GameObject that survives scene
 * loads. Init builds them once and starts their loads. StartLevel reloads them and applies a
 * level's banner, interstitial and offer flags. ShowAdReward parks a callback that
 * RewardSuccessful runs once. Init has to run before the other members, which all walk the
 * platforms array.
 */
using UnityEngine;

public static class AdGlobalManager
{
    private static AdPlatform[] platforms;
    private static System.Action onReward;

    public static void Init()
    {
        // Also rebuilds when the first component compares equal to null, as a destroyed Unity
        // object does.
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
        get { return RewardPlatform != null; }
    }

    // показываем видео за награду, reward выполнится после полного просмотра
    public static void ShowAdReward(System.Action reward)
    {
        AdPlatform platform = RewardPlatform;
        if (platform == null) { return; }
        // Only one reward can be pending: a second call before success replaces the first.
        onReward = reward;
        platform.ShowAdReward();
    }

    public static void RewardSuccessful()
    {
        System.Action reward = onReward;
        // Cleared before the call, so a repeated success does nothing and the reward may start
        // another ad.
        onReward = null;
        if (reward != null) { reward(); }
    }

    // настройки рекламы уровня
    public static void StartLevel(GenerationHandler level)
    {
        foreach (var platform in platforms)
        {
            // загрузка, что не удалась, запрашивается снова
            platform.LoadAdReward();
            platform.LoadInterstitional();
            if (level.isDontShowAdBanner) { platform.HideBaner(); }
            else { platform.ShowBaner(); }
        }

        // межстраничная и промо - с первой площадки, где они загружены
        foreach (var platform in platforms)
        {
            if (level.isShowInterstitialOnStartLevel && platform.isLoadAdInterstitional)
            {
                platform.ShowIntertitional();
                break;
            }
        }

        foreach (var platform in platforms)
        {
            if (level.isShowOffer && platform.isLoadPromoInterstitional)
            {
                platform.ShowPromoInterstitional();
                break;
            }
        }
    }

    // первая площадка, у которой загружено видео за награду
    private static AdPlatform RewardPlatform
    {
        get
        {
            foreach (var platform in platforms)
            {
                // Array order makes AdMob preferred whenever both platforms have a reward video
                // loaded.
                if (platform.isLoadAdReward) { return platform; }
            }
            return null;
        }
    }
}
