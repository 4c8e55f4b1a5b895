/*
 * Offers a rewarded video ad behind a cooldown kept on disk. Awake loads the saved AdState, or
 * else creates one whose nextGift is now, so the first ad is available at once. isAdReady needs
 * both a ready placement and an elapsed cooldown. ShowRewardedAd checks only the placement. It
 * starts the next 2.5-minute cooldown, saves it, and hides the watch-ads group. The result
 * callback pays rewardValue only when the ad finished.
 */
using UnityEngine;
using System;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class UnityAds : MonoBehaviour {

	private const string adsStateFileName = "adsfnf.hueue";
	
	public bool debugMode;
	public static UnityAds instance;

	public int rewardValue;

	private AdState adState;
	private float timeBetweenAds = 2.5f;

	public bool isAdReady{
		// nextGift holds a DateTime packed with ToBinary, and FromBinary turns it back for the
		// comparison.
		get{ return (Advertisement.IsReady("rewardedVideo") && DateTime.FromBinary(adState.nextGift) < DateTime.Now); }
	}

	private void Awake(){
		instance = this;

		if(ES2.Exists(adsStateFileName)){
			adState = ES2.Load<AdState>(adsStateFileName);
		}
		else{
			adState = new AdState();
		}
	}

	public void ShowRewardedAd(){
		if (Advertisement.IsReady("rewardedVideo")) {
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show("rewardedVideo", options);

			// The cooldown starts when the ad is shown, whatever the outcome, and ends 150 seconds
			// later.
			DateTime newAdTime = DateTime.Now.AddMinutes(timeBetweenAds);
			adState.nextGift = newAdTime.ToBinary();
			ES2.Save(adState, adsStateFileName);

			Overseer.overseer.inGameGui.watchAdsCanvasGroup.alpha = 0;
			Overseer.overseer.inGameGui.watchAdsCanvasGroup.interactable = false;
		}
	}

	private void HandleShowResult(ShowResult result){
		switch (result){
			case ShowResult.Finished:
				if(debugMode)
					Debug.Log ("The ad was successfully shown.");
								
				GameData.instance.ChangeMoneyBalance(rewardValue);
				GameData.instance.Save();
				break;

			case ShowResult.Skipped:
				if(debugMode)
					Debug.Log ("The ad was skipped before reaching the end.");
				break;

			case ShowResult.Failed:
				if(debugMode)
					Debug.LogError ("The ad failed to be shown.");
				break;
		}
	}
}

[Serializable]
public class AdState{
	public long nextGift;

	public AdState(){
		nextGift = DateTime.Now.ToBinary();
	}
}
