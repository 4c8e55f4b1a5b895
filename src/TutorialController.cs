/*
 * Steps the player through the tutorial. StartTutorial spawns the animations and shows the control
 * stage. The player entering this trigger shows the collect stage and starts the map. The next
 * Update records the finished tutorial and shows the shoot stage. Once the player shoots, the
 * animations and this controller are destroyed. StartTutorial has to run before the player reaches
 * the trigger, or tutorialAnimations is still null.
 */
using UnityEngine;

public class TutorialController : MonoBehaviour {

	public GameObject tutorialAnimationsPrefab;

	private bool		controlPartCompleted;
	private bool		collectPartCompleted;
	private TutorialAnimations tutorialAnimations;

	void Awake(){
		transform.position = Vector3.zero;
	}

	void Update(){
		// The collect stage is completed on the frame after the control stage, since nothing else
		// checks it.
		if(controlPartCompleted && !collectPartCompleted){
			collectPartCompleted = true;
			FinishTutorial();
		}
		else if(collectPartCompleted && Overseer.overseer.player.pShooting.shooting){
			tutorialAnimations.FinishTutorial();
			Destroy(gameObject);
		}
	}

	public void StartTutorial(){
		tutorialAnimations = Instantiate(tutorialAnimationsPrefab).GetComponent<TutorialAnimations>();
		tutorialAnimations.ShowControlPart();
	}

	void FinishTutorial(){
		GameData.instance.FinishTutorial();
		tutorialAnimations.ShowShootPart();
	}
		
	void OnTriggerEnter2D(Collider2D obj){
		if(!controlPartCompleted){
			if(obj.CompareTag("Player")){
				tutorialAnimations.ShowCollectPart();
				controlPartCompleted = true;
				Overseer.overseer.map.StartGame();
			}
		}
	}
}
