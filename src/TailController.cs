/*
 * Manages the snake's tail as an ordered list of pooled segments, where each segment follows the
 * one before it and the first follows the head. Adding a segment places it at the previous
 * segment's target, while removing one always takes the last segment. Either change adjusts the
 * snake's target speed, the camera size, the stage values and GameValuesManager.AmountTail. Each
 * unpaused frame, Update steps the head and segments toward their targets and redraws each
 * segment's line. Timed bulk additions queued by AddMoreTail are drained one at a time.
 * StartLevelGame seeds the starting tail through that same queue.
 */
using UnityEngine;
using System.Collections.Generic;

public class TailController : MonoBehaviour {

	public MoveSnake snake;
	public GameObject tailPrefab;
	public List<GameObject> tailList;
	public float addSpeedForTail;

	private GameObject tempGo;
	private GameStateManager GameState;

	public static TailController GetSingltone;
	private bool isAddMoreTail;
	private float tymeDelayAddTail;
	private float lastAddTailTime;
	private int lastedAmountAddTail;

	/// <summary>
	/// Other classes reach this instance through GetSingltone, which is only valid after Awake has
	/// run.
	/// </summary>
	void Awake(){
		GetSingltone = this;
	}

	void Start(){
		GameState = GameStateManager.GetSingltone;
	}

	public void StartLevelGame(){
		isAddMoreTail = false;

		SoundHandler.Inst.CheckVolumeOfSnakeSpeed (snake.speedMove);

		AddTailOnStart ();
	}

	void Update(){
		if (!GameState.isPause && GameState.isMoveSnake) {
			UpdateAllPositionSnake ();
			UpdateTailLineRenderer ();
		}

		CheckAddMoreTail ();
	}

	//Tail
	public void AddTail_old(){
		Vector3 tempVector;
		if(tailList.Count != 0) {
			// With no segments, the new segment is placed one unit behind the head, opposite its
			// up direction. Otherwise it goes one unit behind the last segment. It is marked
			// active and moving at once.
			tempVector = tailList [tailList.Count - 1].transform.position - tailList [tailList.Count - 1].transform.up;
		}
		else {
			tempVector = snake.transform.position - snake.gameObject.transform.up;
		}

		tempGo = PoolHandler.GetSingltone.GetObjectForType (Element.TypeAObject.Tail);
		tempGo.transform.parent = GenerationHandler.Inst.transformMap;
		tempGo.transform.position = tempVector;
		if(tailList.Count == 0) {
			tempGo.GetComponent<ITailPropherty> ().master = snake.gameObject;
		}
		else {
			tempGo.GetComponent<ITailPropherty> ().master = tailList [tailList.Count - 1];
		}
		tempGo.GetComponent<Tail> ().hero = snake;
		tempGo.GetComponent<ITailPropherty> ().UpdateTarget ();
		tempGo.GetComponent<ITailPropherty> ().isActive = true;
		tempGo.GetComponent<ITailPropherty> ().isMove = true;
		tempGo.transform.eulerAngles = tempGo.GetComponent<ITailPropherty> ().master.transform.eulerAngles;
		tailList.Add (tempGo);

		CameraController.GetSinglton.IncreaseSizeCamera ();

		UpdateStagesOfTail();

		snake.targetSpeedSnake += addSpeedForTail;

		GameValuesManager.GetSingltone.AmountTail = tailList.Count;
	}

	public void AddTail(){
		if(tailList.Count != 0) {
			// The new segment starts at the last segment's current target, and its lastPosition
			// and targetVector are set to that same point. Unlike AddTail_old, isActive and isMove
			// are not set here, so the staged activation in UpdateAllPositionSnake brings it into
			// motion.
			Vector3 tempVector = tailList [tailList.Count - 1].GetComponent<Tail>().targetVector;

			tempGo = PoolHandler.GetSingltone.GetObjectForType (Element.TypeAObject.Tail);
			tempGo.transform.parent = GenerationHandler.Inst.transformMap;
			tempGo.transform.position = tempVector;
			if(tailList.Count == 0) {
				tempGo.GetComponent<ITailPropherty> ().master = snake.gameObject;
			}
			else {
				tempGo.GetComponent<ITailPropherty> ().master = tailList [tailList.Count - 1];
			}
			tempGo.GetComponent<Tail> ().hero = snake;
			tempGo.GetComponent<ITailPropherty> ().lastPosition = tempGo.transform.position;
			tempGo.GetComponent<Tail>().targetVector = tempGo.transform.position;
			tempGo.transform.eulerAngles = tempGo.GetComponent<ITailPropherty> ().master.transform.eulerAngles;
			tailList.Add (tempGo);

			CameraController.GetSinglton.IncreaseSizeCamera ();

			// This runs after the segment is added, so addSpeedForTail is the stage value for the
			// new count, and that is the amount added to the speed.
			UpdateStagesOfTail();

			snake.targetSpeedSnake += addSpeedForTail;

			GameValuesManager.GetSingltone.AmountTail = tailList.Count;
		}
		else {
			AddTail_old ();
		}
	}

	public void DecreaseTail(){
		if (tailList.Count > 0) {
			// This runs before removal, so the stage value matches the current count. With 5
			// segments, f(5) is subtracted, the same amount that was added when the fifth segment
			// arrived.
			UpdateStagesOfTail ();

			snake.targetSpeedSnake -= addSpeedForTail;
			GameObject _go = tailList [tailList.Count - 1];
			_go.GetComponent<Tail> ().DestroyTail ();
			tailList.Remove (tailList [tailList.Count - 1]);
			PoolHandler.GetSingltone.DestroyTailObject (_go);

			CameraController.GetSinglton.DecreaseSizeCamera ();

			GameValuesManager.GetSingltone.AmountTail = tailList.Count;
		}
	}

	public void DecreaseBonusTail(){
		// The integer division rounds down, so 5 segments lose 2 and 3 remain, while 1 segment
		// loses none.
		int resultTailAmount = tailList.Count / 2;
		
		for (int i = 0; i < resultTailAmount; i++) {
			DecreaseTail();
		}
	}

	void UpdateAllPositionSnake(){
		float _speedMove = snake.speedMove * Time.deltaTime;
		bool isTailActived = false;

		// Every target is advanced only when the head reaches its own target, so the head and tail
		// step together from point to point.
		if (snake.gameObject.transform.position == snake.targetPosition) {
			//Snake
			snake.gameObject.GetComponent<ITailPropherty> ().UpdateTarget ();

			for (int i = 0; i <= tailList.Count - 1; i++) {
				if(tailList[i].GetComponent<ITailPropherty>().isActive) {
					if(tailList[i].GetComponent<ITailPropherty>().isMove) {
						tailList [i].GetComponent<ITailPropherty> ().UpdateTarget ();
					}
					else {
						// Along the tail, the first segment that is active but not yet moving
						// starts moving, and the first inactive one becomes active but stays
						// still. This spreads new segments out over several steps.
						if(!isTailActived) {
							tailList [i].GetComponent<ITailPropherty> ().isMove = true;
							tailList [i].GetComponent<ITailPropherty> ().UpdateTarget ();
							isTailActived = true;
						}
					}
				}
				else {
					if(!isTailActived) {
						tailList[i].GetComponent<ITailPropherty>().isActive = true;
						isTailActived = true;
					}
					else {
						tailList [i].GetComponent<ITailPropherty> ().isActive = true;
						tailList [i].GetComponent<ITailPropherty> ().isMove = true;
					}
				}
			}
		}
		else {
			//Snake
			snake.gameObject.GetComponent<ITailPropherty> ().MoveToTarget (_speedMove);

			// Between steps, the head and every moving segment advance by the same distance,
			// speedMove × deltaTime, so their spacing is kept.
			for (int i = 0; i <= tailList.Count - 1; i++) {
				if (tailList[i].GetComponent<ITailPropherty>().isMove ) {
					tailList[i].GetComponent<ITailPropherty>().MoveToTarget (_speedMove);
				}
			}
		}
	}

	public void UpdateTailLineRenderer(){
		for (int i = 0; i <= tailList.Count - 1; i++) {
			// Each segment's line runs from its own target to its master's current position, which
			// joins it to the piece ahead.
			tailList[i].GetComponent<Tail> ().UpdateLineRenderBase (tailList [i].GetComponent<Tail> ().targetVector);
			tailList[i].GetComponent<Tail> ().UpdateLineRenderTarget (tailList [i].GetComponent<Tail> ().master.transform.position);

			if(!tailList[i].activeSelf) {
				tailList[i].SetActive(true);
			}
		}
	}

	void UpdateStagesOfTail() {
		addSpeedForTail = StageManager.GetSingltone.GetValueSpeedSnake (tailList.Count);
		CameraController.GetSinglton.zoomStep = StageManager.GetSingltone.GetValueZoomCamera (tailList.Count);

		SoundHandler.Inst.CheckVolumeOfSnakeSpeed (snake.speedMove);
	}
	//END

	public void DecreaseAllTail(){
		// The count is read once because each DecreaseTail call shrinks the list.
		int curentTailListCount = tailList.Count;
		
		for (int i = 0; i < curentTailListCount; i++) {
			DecreaseTail();
		}
	}

	//Bonus
	public void AddMoreTail(int amount, float timeDelay){
		lastedAmountAddTail = amount;
		tymeDelayAddTail = timeDelay;
		isAddMoreTail = true;
	}

	void CheckAddMoreTail(){
		if (isAddMoreTail) {
			if(lastedAmountAddTail > 0) {
				// The first addition happens as soon as Time.time passes lastAddTailTime.
				// AddMoreTail(3, 0.5) then adds at t, just after t + 0.5 and just after t + 1, and
				// a delay of 0 adds one per frame.
				if(Time.time > lastAddTailTime) {
					AddTail();
					lastAddTailTime = Time.time + tymeDelayAddTail;
					lastedAmountAddTail--;
				}
			}
			else {
				isAddMoreTail = false;
			}
		}
	}
	//END

	void AddTailOnStart(){
		// At least one segment is always added at level start, and a value of zero or less is
		// written back as 1.
		if (GenerationHandler.Inst.amountSpawnTailOnStart <= 0) {
			GenerationHandler.Inst.amountSpawnTailOnStart = 1;
		}
		AddMoreTail (GenerationHandler.Inst.amountSpawnTailOnStart, 0);
	}


}
