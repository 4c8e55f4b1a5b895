/*
 * Spends money on a random unlock. GetReward charges the cost and asks the database for skin and
 * weapon odds. If both are zero it refunds and shows the stored sprite; otherwise it upgrades a
 * random skin or weapon. It then saves. The DisplayRewardText overloads show the result, and
 * FindChosenOne stores the current image for the empty case.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardMachine : MonoBehaviour {

	public Text cash;
	public Text rewardName;
	public Image rewardImage;
	Sprite theSprite;

	public int rewardCost = 250;

	[System.Serializable]
	public class Reward
	{
		public int rewardID;
		public enum rewardType { weapon, skin };
		public rewardType type;
		public float rewardChance;
	}
	public Reward[] availableRewards; // What rewards are available from the reward box
	

	void Start ()
	{
		cash.text = GameData.instance.GetMoney().ToString();
	}	

	public void GetReward ()
	{
		// Spend CASH!
		GameData.instance.ChangeMoneyBalance(-rewardCost);
		// The cost is taken before the odds are checked and is refunded below if nothing can be
		// unlocked.
		cash.text = GameData.instance.GetMoney().ToString();
		
		int skinRewardChance = ObjectsDB.instance.GetSkinRewardChance();
		int weaponRewardChance = ObjectsDB.instance.GetWeaponRewardChance();

		// If noting to unlock!
		if (skinRewardChance == 0 && weaponRewardChance == 0) 
		{
			rewardName.text = "NO MOAR ITEMS TO UNLOCK! SRY :c";
			// This is the sprite stored by FindChosenOne; it stays null if that method was never
			// called.
			rewardImage.sprite = theSprite;
			GameData.instance.ChangeMoneyBalance(rewardCost);
			cash.text = GameData.instance.GetMoney().ToString();
		}
		// Unlock stuff
		else if (skinRewardChance > 0 && weaponRewardChance > 0 && Random.Range(0, (skinRewardChance+weaponRewardChance)) < skinRewardChance || weaponRewardChance == 0) 
		{
			// && binds tighter than ||, so a skin is chosen when both odds are positive and the
			// draw falls below the skin odds, or when the weapon odds are 0. For example, with
			// skin 30 and weapon 70 the draw is 0 to 99 and a skin wins on 0 to 29.
			ObjectsDB.instance.UpgradeRandomSkin();
		}
		else ObjectsDB.instance.UpgradeRandomWeapon();

		// The save also runs in the refund case.
		GameData.instance.Save();
	}

	public void DisplayRewardText (string weaponName, bool firstLevel, Sprite sprite)
	{
		// firstLevel selects the "New Weapon" text; any other unlock is shown as a level up.
		if (firstLevel) this.rewardName.text = "New Weapon: "+weaponName;
		else this.rewardName.text = "Level Up: "+weaponName;
		this.rewardImage.sprite = sprite;
	}

	public void DisplayRewardText (string skinName, Sprite sprite)
	{
		this.rewardName.text = "New Skin: "+skinName;
		this.rewardImage.sprite = sprite;
	}

	public void FindChosenOne ()
	{
		theSprite = rewardImage.sprite;
	}
}
