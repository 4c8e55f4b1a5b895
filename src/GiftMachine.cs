/*
 * Awards a random money gift chosen by weight, shows the amount, adds it to the balance and saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class GiftMachine : MonoBehaviour {

	[Header("Gifts: amount, chance")]
	public Vector2[] gifts;
	public Text moneyAmountText;

	public void GetGift () {
		float totalWeight = 0.0f;
		for (int i = 0; i < gifts.Length; i++) {
			totalWeight += gifts[i].y;
		}

		// Subtracts the weights in order until the roll is used up. With weights 1 and 3, a roll
		// of 2.5 leaves 1.5 after the first gift and -1.5 after the second, so the second gift
		// wins.
		float selected = Random.Range(0.0f,totalWeight);
		for (int i = 0; i < gifts.Length; i++) {
			selected -= gifts[i].y;
			if (selected <= 0.0f) {
				moneyAmountText.text = gifts[i].x.ToString();
                moneyAmountText.gameObject.SetActive(true);
                GameData.instance.ChangeMoneyBalance((int)gifts[i].x);
                GameData.instance.Save();
				break;
			}
		}
	}
}
