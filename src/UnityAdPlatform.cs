/*
 * Adapts Unity Ads to the AdPlatform base for rewarded video. Init starts the service with a game
 * id chosen per platform. Readiness and display both query the "rewardedVideo" placement, and a
 * finished view reports success through ShowAdSuccessful. The interstitial flags always report
 * false.
 */
using UnityEngine.Purchasing;
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdPlatform : AdPlatform
{ 
	string gameId {
        get
        {
            // Only iPhone players get the iOS id, and every other platform gets the Android id.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
                return "YOUR_UNITY_ADS_IOS_GAME_ID"; // Ios
            else
                return "YOUR_UNITY_ADS_ANDROID_GAME_ID"; // Android
        }
    }
	const string playcement = "rewardedVideo";

	public override void Init()
    {
		Advertisement.Initialize (gameId);
	}

	public override void LoadAdReward()
    {
		
	}

	public override bool isLoadAdReward { get { return Advertisement.IsReady (playcement); } }

	public override void ShowAdReward()
    {
		// Showing while not ready does nothing, so no callback fires.
		if(Advertisement.IsReady(playcement))
        {
			ShowOptions opt = new ShowOptions();

			opt.resultCallback = AdCallbackhandler;
			Advertisement.Show (playcement, opt);
		}
	}

	void AdCallbackhandler( ShowResult result )
    {
		switch (result)
        {
			case ShowResult.Skipped:
				print ("Skip reward ad");
				break;
			// Only a fully watched ad grants success. Skipped and failed views only log.
			case ShowResult.Finished:
				ShowAdSuccessful();
				break;
			case ShowResult.Failed:
				print ("Fail show reward ad");
				break;
		}
	}
	public override void LoadInterstitional()
    {
		
	}

	public override void ShowIntertitional()
    {	
	}

	public override bool isLoadAdInterstitional => false;
	public override bool isLoadPromoInterstitional { get { return false; } }

	public override void ShowPromoInterstitional()
	{
		base.ShowPromoInterstitional();
	}
}
