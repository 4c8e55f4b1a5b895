/*
 * Counts money picked up during one game and shows it added to the saved balance. On game over it
 * shows the score and adds the session money to GameData's balance.
 */
using UnityEngine;

public class Session : MonoBehaviour {

	public static Session instance;
	public int currentSessionMoney;

	int money;

	public void Awake () {
		instance = this;
	}

	public void MoneyCollected(int amount){
		currentSessionMoney += amount;
		Overseer.overseer.inGameGui.debrisCountText.text = (money+currentSessionMoney).ToString();
	}

	public void GameOver(){
		Overseer.overseer.score.DisplayScore();
		// The balance change stays in memory until GameData.Save is called.
		GameData.instance.ChangeMoneyBalance(currentSessionMoney);
	}

	/// <summary>
	/// Call this at the start of each game, before any money is collected: MoneyCollected displays
	/// money plus the session sum, so money has to hold the balance read here.
	/// </summary>
	public void SetReferences(){
		money = GameData.instance.GetMoney();
		Overseer.overseer.inGameGui.debrisCountText.text = money.ToString();
	}
}
