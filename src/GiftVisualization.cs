/*
 * Drives one gift object on screen. In Awake it creates its own canvas, then it plays an appear
 * phase. When the player presses the canvas button it switches to the collect visuals. When the
 * collect time ends it awards money through GiftMachine or an item through RewardMachine,
 * depending on isItMoney, and opens the matching window. animationTimer is a single deadline
 * reused by each phase.
 */
using UnityEngine;

public class GiftVisualization : MonoBehaviour {

	public GameObject giftVisualizationCanvasPrefab;
	private GiftVisualizationCanvas giftVisualizationCanvas;
	public Transform giftAppear, giftCollect;
	public float appearAnimationDuration, collectAnimationDuration, timeUntilCollectingGift;
	private float animationTimer;
	private bool collectingGift;
    public bool showEndgamePanel;

	public bool isItMoney{get; set;}
	
	void Awake(){
		// The canvas gets a back-reference so its button can call ButtonPressed.
		giftVisualizationCanvas = Instantiate(giftVisualizationCanvasPrefab).GetComponent<GiftVisualizationCanvas>();
		giftVisualizationCanvas.giftVisualization = this;
	}

	void Start () {
		// Rotates around Z to the angle of the direction from the object to the world origin, plus
		// 90 degrees. At (3, 0) that direction is 180 degrees, which gives 270.
		transform.localEulerAngles = new Vector3(0.0f,0.0f,Mathf.Atan2(-transform.position.y,-transform.position.x)*Mathf.Rad2Deg+90);
		animationTimer = Time.time+appearAnimationDuration;
	}

	void Update () {
        // This branch runs only once: showEndgamePanel is set after awarding, so later frames
        // never enter it.
        if (!showEndgamePanel && collectingGift && Time.time > animationTimer)
        {
            if (isItMoney) {
                Overseer.overseer.inGameGui.collectGiftWindow.GetComponent<GiftMachine>().GetGift();
				Overseer.overseer.inGameGui.ShowCollectGiftPanel();
            }
            else {
                Overseer.overseer.inGameGui.collectRewardWindow.GetComponent<RewardMachine>().GetReward();
				Overseer.overseer.inGameGui.ShowCollectRewardPanel();
            }
				
			showEndgamePanel = true;
			collectingGift = false;
			// Reuses the timer as a delay after collection.
			animationTimer = Time.time+timeUntilCollectingGift;
		}else if(Overseer.overseer.inGameGui.endGamePanel.activeSelf && Time.time < animationTimer){
            enabled = false;
        }
	}

	public bool ButtonPressed(){
		// A press is accepted only after the current phase's deadline has passed; an early press
		// returns false and changes nothing.
		if(animationTimer < Time.time){
			giftCollect.gameObject.SetActive(true);
			giftAppear.gameObject.SetActive(false);
			animationTimer = Time.time+collectAnimationDuration;
			collectingGift = true;
			return true;
		}
		return false;
	}
}
