using System;
using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// AdPlatform over Google Mobile Ads with four units: interstitial, rewarded video, banner and a
/// promo interstitial. Interstitial, rewarded video and promo reload themselves after being closed.
/// </summary>
public class AdMobPlatform : AdPlatform
{
    InterstitialAd interstitial;                    //Интерстишиал
    private RewardBasedVideoAd rewardVideo;      //Видео
    AdRequest requestInterstitial;                  //затычка для интерстишиала
    AdRequest requestRewardVideo;                //затычка для видео
    //интигрированные ключи для рекламы
    private string keyVideo
    {
        get
        {
            // Every platform other than the iPhone player, the editor included, gets the Android
            // id. The same rule holds for all unit ids and the app id.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
                return "YOUR_ADMOB_IOS_REWARDED_AD_UNIT_ID"; // Ios
            else
                return "YOUR_ADMOB_ANDROID_REWARDED_AD_UNIT_ID"; // Android
        }
    }

    private string keyInterstitial
    {
        get
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
                return "YOUR_ADMOB_IOS_INTERSTITIAL_AD_UNIT_ID"; // Ios
            else
                return "YOUR_ADMOB_ANDROID_INTERSTITIAL_AD_UNIT_ID"; // Android
        }
    }



    ///флаг для того, чтобы убедится что загружена первая реклама во время игры

    bool isLoadFirstInterstitial = false;
    /// <summary>
    /// Set on the first successful video load. LoadAdReward then stops requesting, and later
    /// reloads come from the close handler.
    /// </summary>
    bool isLoadFirstAdReward = false;
    /// <summary>
    /// Set on any video load failure and not reset in this class. After one failure, every
    /// LoadAdReward call sends a new request.
    /// </summary>
    bool isFailLoad = false;

    //-------------------
    public override void Init()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            MobileAds.Initialize("YOUR_ADMOB_IOS_APP_ID"); //Ios
        else
            MobileAds.Initialize("YOUR_ADMOB_ANDROID_APP_ID");//Android
        // The SDK is initialized before any ad object is built. Interstitial and video wait for
        // LoadInterstitional/LoadAdReward, but the promo one starts loading inside
        // InitPromoIntrstitial.
        InitIntrstitial();
        InitVideoReward();
        InitPromoIntrstitial();
    }
    void InitIntrstitial()
    {

        interstitial = new InterstitialAd(keyInterstitial);
        //Инициализация обьекта для загрузки на аккаунт

        requestInterstitial = new AdRequest.Builder().Build();
        //Инициализация обьекта для загрузки рекламы с аккаунта

        interstitial.OnAdClosed += HandleIntertitialClosed;
        //При закрытии интерстишиала вешаем делегат для закрытия интирстишиалла

        interstitial.OnAdLoaded += IntertittialLoaded;
        //вещаем делегат на загрузку первой рекламы
        //делегат срабаытвает при загрузки первой рекламы при загрузки обычной рекламы не срабаытавает
        // переменная показывает первую загрузку апи с аккаунта загрузилась

        interstitial.OnAdFailedToLoad += HandleFailLoadInterttional;

    }
    private void InitVideoReward()
    {


        // The rewarded object is a shared singleton. Each Init call adds another set of handlers
        // to it, so its events would then run every handler more than once.
        rewardVideo = RewardBasedVideoAd.Instance;
        //Инициализация обьекта для загрузки на аккаунт видос рекламы
        //даем ссылку на синглтон и инициализирова емего

        requestRewardVideo = new AdRequest.Builder().Build();
        //та же самая логика между видео как и с Интерстишиалом
        rewardVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        //делегат который выполняется после полного просмотра видос рекламы

        rewardVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        //делегат который выполняется закрытия видос рекламы

        rewardVideo.OnAdFailedToLoad += HandleFailLoadVideoRewarded;

        rewardVideo.OnAdLoaded += VideoLoaded;
    }


    /// <summary>
    /// Reloading on close keeps an ad ready for the next show. isLoadFirstInterstitial stays true,
    /// so LoadInterstitional sends no second request.
    /// </summary>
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
    /// <summary>
    /// This is the only place the reward is granted; closing the video raises only OnAdClosed.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, EventArgs args)
    {
        //здесь добавляем логику за полный обзор рекламы
        ShowAdSuccessful();
    }
    public void HandleFailLoadVideoRewarded(object sender, EventArgs args)
    {
        // If args is not the typed class, only the log line is skipped; the failure flag is still
        // set.
        AdFailedToLoadEventArgs arg = args as AdFailedToLoadEventArgs;

        isFailLoad = true;
        if (arg != null) print("Failed load video - " + arg.Message);
    }
    public void HandleFailLoadInterttional(object sender, EventArgs args)
    {
        AdFailedToLoadEventArgs arg = args as AdFailedToLoadEventArgs;

        isLoadFirstInterstitial = false; // загрузка упала - следующий LoadInterstitional загрузит заново
        if (arg != null) print("Failed load Interttional - " + arg.Message);
    }

    public void VideoLoaded(object sender, EventArgs args)
    {
        isLoadFirstAdReward = true;
    }
    public void IntertittialLoaded(object sender, EventArgs args)
    {
        isLoadFirstInterstitial = true;
    }
    //----------------------------
    public override bool isLoadAdReward
    { get { return rewardVideo.IsLoaded(); } }
    public override bool isLoadAdInterstitional { get { return interstitial.IsLoaded(); } }

    //-------------------------------
    /// <summary>
    /// Показываем рекламу
    /// </summary>
    public override void ShowAdReward()
    {
        if (rewardVideo.IsLoaded())
        {
            print("Show ad reward adMob");
            rewardVideo.Show();
        }
    }
    public override void ShowIntertitional()
    {
        print("Show Intertitial adMob");
        // No IsLoaded check here, unlike ShowAdReward; isLoadAdInterstitional exposes that state.
        interstitial.Show();

    }
    //---------------------
    /// <summary>
    /// Загружаем рекламу
    /// </summary>
    public override void LoadAdReward()
    {
        // Requests only before the first successful load or after a failure.
        if (!isLoadFirstAdReward || isFailLoad)
            rewardVideo.LoadAd(requestRewardVideo, keyVideo);
    }
    public override void LoadInterstitional()
    {
        if (!isLoadFirstInterstitial)
            interstitial.LoadAd(requestInterstitial);
    }
	
	/// <summary>
	/// statusShowBaner is the wanted visibility, isStartLoad means a BannerView was requested, and
	/// banerIsLoad means it has loaded.
	/// </summary>
	bool statusShowBaner = false,isStartLoad = false, banerIsLoad = false;
	string banerId => Application.platform == RuntimePlatform.IPhonePlayer ? "YOUR_ADMOB_IOS_BANNER_AD_UNIT_ID": "YOUR_ADMOB_ANDROID_BANNER_AD_UNIT_ID";
	
	BannerView banerView;
	AdRequest banerRequest;
	
	
	public override void ShowBaner()
    {
		// The wanted state is stored first so that a banner which finishes loading later can apply
		// it.
		statusShowBaner = true;
		base.ShowBaner ();
		if(!isStartLoad)
		{
			isStartLoad = true;
			LoadBaner();
		}
		// Until the load completes, showing is left to HandleOnAdLoaded.
		if(banerIsLoad)banerView.Show();
	}
	public override void HideBaner()
    {
		statusShowBaner = false;
		base.HideBaner ();
		if(banerIsLoad)banerView.Hide();
	}
	
	void LoadBaner()
	{
		banerView = new BannerView(banerId, AdSize.Banner, AdPosition.Bottom);
		banerRequest = new AdRequest.Builder().Build();
		banerView.LoadAd(banerRequest);
		banerView.OnAdLoaded += HandleOnAdLoaded;
		banerView.OnAdFailedToLoad += HandleOnAdFailedToLoad;
		
	}
	
	public void HandleOnAdLoaded(object sender, EventArgs args)
    {
		banerIsLoad = true;
		// A banner that loads after HideBaner is hidden at once, so it follows the latest request.
		if(statusShowBaner)banerView.Show();
		else banerView.Hide();
		print("Load banner successful");
		
	}

	public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
		// следующий показ баннера запросит его заново
		isStartLoad = false;
		print("Load banner failed - "+args.Message);
	}
	
		string PromoInterstitionalKey => Application.platform == RuntimePlatform.IPhonePlayer ? "YOUR_ADMOB_IOS_PROMO_INTERSTITIAL_AD_UNIT_ID": "YOUR_ADMOB_ANDROID_PROMO_INTERSTITIAL_AD_UNIT_ID";

	InterstitialAd promoInterstitial; //Интерстишиал для промо
	AdRequest requestPromoInterstitial; //затычка для промо интерстишиала
		
	void InitPromoIntrstitial()
    {
		promoInterstitial = new InterstitialAd(PromoInterstitionalKey);
		//Инициализация обьекта для загрузки на аккаунт

		requestPromoInterstitial = new AdRequest.Builder().Build();
		//Инициализация обьекта для загрузки рекламы с аккаунта

		//делегат срабатывает при загрузке рекламы
		promoInterstitial.OnAdLoaded += PromoIntertittialLoaded;

		//при закрытии промо загружаем следующее
		promoInterstitial.OnAdClosed += HandlePromoIntertitialClosed;

		//если возникнет ошибка при загрузки рекламы
		promoInterstitial.OnAdFailedToLoad += HandleFailLoadPromoInterttional;
		
		Debug.Log("Start Load promo intertitonal");
		// The promo unit loads during Init; its failure handler only logs.
		promoInterstitial.LoadAd(requestPromoInterstitial);
		
	}

	public void HandleFailLoadPromoInterttional(object sender, EventArgs args)
	{
		AdFailedToLoadEventArgs arg = args as AdFailedToLoadEventArgs;
		if (arg != null) print("Failed load Interttional - " + arg.Message);
	}
	
	public void HandlePromoIntertitialClosed(object sender, EventArgs args)
	{
		promoInterstitial.LoadAd(requestPromoInterstitial);
	}

	public void PromoIntertittialLoaded(object sender, EventArgs args)
    {
		Debug.Log("Ad is loaded");
	}
	//----------------------------------
	
	public override bool isLoadPromoInterstitional { get { return promoInterstitial.IsLoaded(); } }

    public override void ShowPromoInterstitional()
    {
		promoInterstitial.Show();
	}

}
