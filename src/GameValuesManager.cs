/*
 * Holds the per-level tail count, score, resurrection count and a timed double-score bonus as a
 * scene-wide instance. Setting any of the three counters through its property fires UpdatesValue
 * so listeners can refresh. Update counts unpaused time and ends the x2 bonus after the duration
 * passed to StartScoreBonus. Starting and stopping the bonus toggles the panel effect when a panel
 * is assigned.
 */
using UnityEngine;

public class GameValuesManager : MonoBehaviour {

	public static GameValuesManager GetSingltone;
	public delegate void UpdateGameValue();
	public UpdateGameValue UpdatesValue;
	private GameStateManager gameState;
	private int amountTail;
	public int AmountTail{get{return amountTail;}set{ amountTail = value; if(UpdatesValue!=null){UpdatesValue();}}}
	private int score;
	public int Score{
		get{return score;} 
		// Values of zero or below are ignored, so the setter cannot reset the score.
		// StartLevelGame writes the field directly instead, without raising UpdatesValue.
		set{ if(value>0){score = value; if(UpdatesValue!=null){UpdatesValue();}}}
	}
	[HideInInspector]
	public bool isBonusActiveX2 = false;
	private float timeCountBonusWorck;
	private float worckTimeBonus = 10f;
	private int resurrectionAmount;
	public int AmountResurrection{get{return resurrectionAmount;}set{ resurrectionAmount = value; if(UpdatesValue!=null){UpdatesValue();}}}

	[HideInInspector]
	public GUIInGamePanel gamePanelScreen;


	void Awake(){
		GetSingltone = this;
	}

	// Use this for initialization
	void Start () {
		gameState = GameStateManager.GetSingltone;
	}
	
	//start level 
	public void StartLevelGame(){
		amountTail = 0;
		score = 0;
		resurrectionAmount = 0;
		isBonusActiveX2 = false;
	}

	void Update(){

		if(isBonusActiveX2 && !gameState.isPause){
			timeCountBonusWorck += Time.deltaTime;
			if(timeCountBonusWorck>worckTimeBonus){
				StopScoreBonus();
			}
		}
	}

#region BonusX2
	//start score bonus
	public void StartScoreBonus (float second) {
		isBonusActiveX2 = true;
		worckTimeBonus = second;
		timeCountBonusWorck = 0;
		Debug.Log("Start bonus x2");
		if(gamePanelScreen != null){gamePanelScreen.ShowBonus2XEffect(true);}

	}

	//stop score bonus
	public void StopScoreBonus (){
		isBonusActiveX2 = false;
		Debug.Log("Stop! bonus x2");
		if(gamePanelScreen != null){gamePanelScreen.ShowBonus2XEffect(false);}

	}

	//add score player amount
	public void AddScore(int valueAdd){
		if(isBonusActiveX2){
			// With the bonus on, AddScore(5) adds 10.
			Score += valueAdd*2;
		}else{
			Score += valueAdd;
		}
	}

#endregion BonusX2

#region Resurrection 

	public void AddLife(){
		AmountResurrection = AmountResurrection + 1;
	}

	public void DecreaseLife(){
		// Keeps the count from going below zero.
		if(AmountResurrection>=1){
			AmountResurrection = AmountResurrection - 1;
		}
	}

#endregion Resurrection 



}
