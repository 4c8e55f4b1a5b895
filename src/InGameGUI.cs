/*
 * Runs the in-game and end-of-game interface: money and score texts, the prize button, the
 * free-gift countdown, gift and item unlock sequences, ads, and screenshot sharing on Android. A
 * death goes through CaptureScreenShot first. Its coroutine grabs the frame into tex and only then
 * calls ProperDeath on the player status, and PlayerDeath uses that texture to build the end-game
 * preview. The gift panel is driven by a small state machine shared by Update, PlayerDeath and
 * StartGiftSequence, with GiftController supplying the timing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.IO;

[System.Serializable]
public class ShareSet{
	public string preffix;
	public string suffix;

}

public class InGameGUI : MonoBehaviour{

	public Text debrisCountText;

	[Header("Score")]
	public Text score;
	public Text topScore;

	[Header("Weapon")]
	public Text weaponName;
	public Image[] weaponStars;

	[Header("Takietam")]
	public GameObject disabledOnDeathPanel;
	public GameObject endGamePanel, giftMachinePrefab;
    public RewardMachine rewardMachine;

    [Header("Button Panels")]
	public GameObject adsPanel;
	public GameObject rateUsPanel, collectGiftPanel, unlockNewStuffPanel;
    public Button tempUnlockStuffButton;
	public GameObject sharePanel;
    public GameObject giftCountdownPanel;
    public Text giftCountdownClock;

    [Header("moar things")]
    public GameObject collectGiftWindow;
	public GameObject collectRewardWindow;

	[Header("End Game")]
	public Text endGameScore;
	public Image newHighScoreImage;

	[Header("Share")]
	public Image screenShotImage;
	public Text shareWallOfText;
    /// <summary>
    /// Templates for the share text, one picked at random on each death.
    /// </summary>
    public ShareSet[] goobies;

    const string screenShotName = "scrShot.png";

    /// <summary>
    /// Absolute path of the PNG that Share writes, built once in Awake.
    /// </summary>
    string screenShotDestination;
    string shareMessage;
    byte[] screenShot;
    /// <summary>
    /// The frame captured by TakeScreenshot. PlayerDeath and Share both read it, so a capture has
    /// to happen first.
    /// </summary>
    Texture2D tex;
    public CanvasGroup watchAdsCanvasGroup;
    public CanvasGroup prizeCanvasGroup;

    /// <summary>
    /// checkState chooses between ready and waiting, and waiting refreshes the clock every frame.
    /// ready and collected do nothing until another method changes the state.
    /// </summary>
    enum GiftState { checkState, ready , collected, waiting };
    /// <summary>
    /// Starts as checkState, the enum's first value.
    /// </summary>
    GiftState giftState;

    void Awake ()
    {
        // Registers the child GiftMachine with the Overseer.
        Overseer.overseer.giftMachine = GetComponentInChildren<GiftMachine>();
        screenShotDestination = Path.Combine(Application.persistentDataPath, screenShotName);
    }

    void Start () {
        topScore.text = "TOP: "+GameData.instance.GetHighscore();
        rewardMachine.FindChosenOne();
	}

    public void Update()
    {
        // The prize button is shown only when the balance exceeds 250: at 250 it is hidden, at 251
        // it is shown. The alpha checks avoid reassigning the group on every frame.
        if (GameData.instance.GetMoney() <= 250)
        {
            if (prizeCanvasGroup.alpha != 0.0f)
            {
                prizeCanvasGroup.alpha = 0.0f;
                prizeCanvasGroup.interactable = false;
            }
        }
        else
        {
            if (prizeCanvasGroup.alpha != 1.0f)
            {
                prizeCanvasGroup.alpha = 1.0f;
                prizeCanvasGroup.interactable = true;
            }
        }
        // Only the waiting state needs work every frame, to tick the countdown.
        if (giftState == GiftState.waiting)
            UpdateGift();
    }

    public void PlayerDeath(){
		// Wraps the captured frame in a sprite for the end-game preview; tex must already be
		// filled.
		Sprite sprite = Sprite.Create(tex, new Rect (0, 0, tex.width, tex.height), Vector2.zero);
		screenShotImage.sprite = sprite;

        // Resolves the gift state now, so the end-game panel opens with either the collect button
        // or the countdown.
        UpdateGift();
		
		disabledOnDeathPanel.SetActive(false);
		endGamePanel.SetActive(true);

        // With no ad ready, the watch-ads button is made invisible and non-interactive.
        if (!UnityAds.instance.isAdReady) {
            watchAdsCanvasGroup.alpha = 0.0f;
            watchAdsCanvasGroup.interactable = false;
        }

        int wallRand = Random.Range (0,goobies.Length);
        shareMessage = goobies[wallRand].preffix + Overseer.overseer.score.score + goobies[wallRand].suffix;
        shareWallOfText.text = shareMessage;
	}

	public void TempGameReset(){
        Overseer.overseer.ResetGame();
	}

	public void PlayAgain(){
        // The flag is set before the reset so that GameEvents.PlayAgainCheck can start a new game
        // afterwards.
        GameEvents.instance.playAgain = true;
        Overseer.overseer.ResetGame();
	}

	public void BackToMenu(){
        Overseer.overseer.ResetGame();
	}

    internal void ShowCollectRewardPanel()
    {
        collectRewardWindow.SetActive(true);
    }

    public void WatchAds(){
		UnityAds.instance.ShowRewardedAd();
	}

    void UpdateGift()
    {
        // A state may switch to another state and call itself again, so the panel shows the right
        // content within the same call. The recursion ends: waiting goes back to checkState only
        // when the time left is negative, and at that point the gift is available, so the next
        // state is ready.
        switch (giftState)
        {
            //sprawdzanko, czy gift dostepny
            case GiftState.checkState:
                bool isGiftAvailable = GiftController.instance.isGiftAvailable;
                collectGiftPanel.SetActive(isGiftAvailable);
                giftCountdownPanel.SetActive(!isGiftAvailable);
                if (isGiftAvailable)
                    giftState = GiftState.ready;
                else
                {
                    giftState = GiftState.waiting;
                    UpdateGift();
                }
                break;
            //wypisanie pozostalego timeru
            case GiftState.waiting:
                System.TimeSpan timeSpan = GiftController.instance.timeToNextGift;
                if (timeSpan.TotalSeconds >= 0)
                {
                    string giftText = "Next gift in ";
                    string timerText = 
                        timeSpan.Hours.ToString() +"h " 
                        + timeSpan.Minutes.ToString() + "m " 
                        + timeSpan.Seconds.ToString() + "s";
                    // A remaining time of 1 hour, 2 minutes and 3 seconds shows as "Next gift in
                    // 1h 2m 3s".
                    giftCountdownClock.text = giftText+timerText;
                }
                else
                {
                    giftState = GiftState.checkState;
                    UpdateGift();
                }
                break;
            case GiftState.ready:
                break;
            case GiftState.collected:
                break;
        }
    }

	/// <summary>
	/// Marks the gift collected so the countdown stops updating. It then starts the next delay,
	/// logs the event, hides the end-game panel and spawns a money gift at the screen center.
	/// </summary>
	public void StartGiftSequence(){
		giftState = GiftState.collected;
        GiftController.instance.CollectGift();
        Overseer.overseer.googleAnalytics.LogEvent("User", "Gift Collected", string.Empty, 0);
		endGamePanel.SetActive(false);

		GameObject giftMachineInstance = Instantiate(giftMachinePrefab,Overseer.overseer.player.screenCenter.position,Quaternion.identity) as GameObject;
		giftMachineInstance.GetComponent<GiftVisualization>().isItMoney = true;
		SfxManager.instance.giftAppearing.Play();
	}

	public void ShowCollectGiftPanel(){
		collectGiftWindow.SetActive(true);
	}

	/// <summary>
	/// Works like StartGiftSequence but spawns an item reward and leaves the gift timer untouched.
	/// </summary>
	public void UnlockNewStuff(){
        Overseer.overseer.googleAnalytics.LogEvent("User", "Random Item", string.Empty, 0);
		endGamePanel.SetActive(false);
		GameObject giftMachineInstance = Instantiate(giftMachinePrefab,Overseer.overseer.player.screenCenter.position,Quaternion.identity) as GameObject;
		giftMachineInstance.GetComponent<GiftVisualization>().isItMoney = false;
		SfxManager.instance.giftAppearing.Play();
	}

	/// <summary>
	/// Writes the captured frame as a PNG. Outside the editor, it then starts an Android
	/// ACTION_SEND intent carrying that file, the share message and a subject.
	/// </summary>
	public void Share(){
		screenShot = tex.EncodeToPNG();

		File.WriteAllBytes(screenShotDestination, screenShot);

		if(!Application.isEditor) {

			//create new Android Intent
			AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent");

			//call setAction method of the Android Intent
			intentObject.Call<AndroidJavaObject> ("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

			//create a Java String and Android Uri object
			AndroidJavaClass uriClass = new AndroidJavaClass ("android.net.Uri");
			// Path.Combine returns its second argument when that argument is already rooted, so
			// the URI points at screenShotDestination itself.
			AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject> ("parse", "file://"+Path.Combine(Application.persistentDataPath, screenShotDestination));

			//call putExtra with the uri object of the screenshot image
			intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_STREAM"), uriObject);

			//set the type of file to be shared
			intentObject.Call<AndroidJavaObject> ("setType", "text/plain");

			//add text to the sharing Intent
			intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_TEXT"), string.Empty + shareMessage);

			intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_SUBJECT"), "SUBJECT");

			//set the type of file to be shared
			intentObject.Call<AndroidJavaObject> ("setType", "image/jpeg");

			//get the current activity
			AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			// currentActivity is the Android activity that hosts the Unity player; the intent is
			// started from it.
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");

			//start the activity by sending the intent data
			currentActivity.Call ("startActivity", intentObject);
		}
	}
	
	public void CaptureScreenShot(){
        Debug.Log("TakeScreenshot 0");
        // Started by name as a coroutine on this component, so it runs over more than one frame.
        StartCoroutine("TakeScreenshot");
	}

	IEnumerator TakeScreenshot(){
        Debug.Log("TakeScreenshot 1");

        // Reading pixels before rendering finishes would capture an incomplete frame; waiting for
        // the end of the frame gets the whole screen.
        yield return new WaitForEndOfFrame();
        int width = Screen.width;
        int height = Screen.height;
        // Screen-sized RGB24 texture with no mipmaps.
        tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        Debug.Log("TakeScreenshot 2");

        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        Debug.Log("TakeScreenshot 3");

        // Apply uploads the pixels that were read, so the texture can be displayed as a sprite.
        tex.Apply();
        Debug.Log("TakeScreenshot 4");

        // The death sequence continues only once the frame is captured.
        Overseer.overseer.playerStatus.ProperDeath();
        Debug.Log("TakeScreenshot 5 - done");


    }

	public void NewHighScore(){
		newHighScoreImage.enabled = true;
	}
}
