using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class TestAdMob : MonoBehaviour
{
    private string keyVideo
    {
        get
        {
            return "YOUR_ADMOB_ANDROID_REWARDED_AD_UNIT_ID";
        }
    }

    private string keyInterstitial
    {
        get
        {
            return "YOUR_ADMOB_ANDROID_INTERSTITIAL_AD_UNIT_ID";
        }
    }

    InterstitialAd interstitial;                    //Интерстишиал
    private RewardBasedVideoAd rewardVideo;      //Видео
    AdRequest requestInterstitial;                  //затычка для интерстишиала
    AdRequest requestRewardVideo;                //затычка для видео

		bool statusShowBaner = false,isStartLoad = false, banerIsLoad = false;
		string banerAndroidId = "ca-app-pub-3940256099942544/6300978111";
		
		BannerView banerView;
		AdRequest banerRequest;

    public void Init()
    {
        InitIntrstitial();
        InitVideoReward();
    }

    public void Load()
    {
        MobileAds.Initialize("YOUR_ADMOB_ANDROID_APP_ID"); //Android


        LoadInterstitional();
        LoadAdReward();
    }

    void InitIntrstitial()
    {

        interstitial = new InterstitialAd(keyInterstitial);
        //Инициализация обьекта для загрузкина аккаунт

        requestInterstitial = new AdRequest.Builder().Build();
        //Инициализация обьекта для загрузки рекламы с аккаунта

        interstitial.OnAdClosed += HandleIntertitialClosed;
        //При закрытии интерстишиала вешаем делегат для закрытия интирстишиалла

        interstitial.OnAdLoaded += IntertittialLoaded;
        //вещаем делегат на загрузку первой рекламы
        //делегат срабаытвает при загрузки первойрекламы при загрузки обычной рекламы не срабаытавает
        // переменная показывает первую загрузку апи с аккаунта загрузилась
    }
    private void InitVideoReward()
    {

        rewardVideo = RewardBasedVideoAd.Instance;
        //Инициализация обьекта для загрузки на аккаунт видос рекламы
        //даем ссылку на синглтон и инициалишиируем его

        requestRewardVideo = new AdRequest.Builder().Build();
        //та же самая логика между видео как и с Интерстишиалом

        rewardVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        //делегат который выполняется после полного просмотра видос рекламы

        rewardVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        //делегат который выполняется закрытия видос рекламы

        rewardVideo.OnAdFailedToLoad += HandleFailLoadVideoRewarded;

        rewardVideo.OnAdLoaded += VideoLoaded;
    }

    public void HandleIntertitialClosed(object sender, EventArgs args)
    {

        //заново загружаем приложения после того как закрыли прошлое
        interstitial.LoadAd(requestInterstitial);
    }
    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {

        //заново загружаем приложения после того как закрыли прошлое
        rewardVideo.LoadAd(requestRewardVideo, keyVideo);
    }
    public void HandleRewardBasedVideoRewarded(object sender, EventArgs args)
    {
    }
    public void HandleFailLoadVideoRewarded(object sender, EventArgs args)
    {
        AdFailedToLoadEventArgs arg = args as AdFailedToLoadEventArgs;
        print("Video load failed");
        if (arg == null) return;
        print(arg.Message);
    }

    public void VideoLoaded(object sender, EventArgs args)
    {

    }
    public void IntertittialLoaded(object sender, EventArgs args)
    {

    }
    //-------------------------------

    /// <summary>
    /// Показываем рекламу
    /// </summary>
    public void ShowAdReward()
    {
        if (rewardVideo.IsLoaded())
        {
            print("Show ad reward adMob");
            rewardVideo.Show();
        }
    }
    public void ShowIntertitional()
    {
        print("Show Intertitial adMob");
        interstitial.Show();

    }
    //---------------------
    /// <summary>
    /// Загружаем рекламу
    /// </summary>
    public void LoadAdReward()
    {
        rewardVideo.LoadAd(requestRewardVideo, keyVideo);
    }
    public void LoadInterstitional()
    {
        interstitial.LoadAd(requestInterstitial);
    }
		//баннер
		public void ShowBaner()
		{
			
			 LoadBaner();
		}
	
	void LoadBaner()
	{
		banerView = new BannerView(banerAndroidId, AdSize.Banner, AdPosition.Bottom);
		banerRequest = new AdRequest.Builder().Build();
		banerView.LoadAd(banerRequest);
		banerView.OnAdFailedToLoad += HandleOnAdFailedToLoad;
		
	}

	public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
		print("Load baneer failed - "+args.Message);
	}
		
}
