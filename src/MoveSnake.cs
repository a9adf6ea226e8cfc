/*
 * Moves the snake head on a unit grid and implements ITailPropherty for the tail. UpdateTarget
 * applies any queued 90° turn, snaps the next cell ahead to whole numbers, and refreshes the
 * snake-occupancy marks in GenerationHandler. It then starts movement and checks collisions at the
 * end of the frame. Update eases speedMove toward targetSpeedSnake. StartLevelGame allocates the
 * array that SetSnakeStayHadForfard reads, so it must run before UpdateTarget.
 */
using UnityEngine;
using System.Collections;

public class MoveSnake : MonoBehaviour, ITailPropherty{
	
	private float _speedMove;
	public float baseSpeedMove;
	public Vector3 targetPosition;
	[HideInInspector]
	public bool isLeft;
	[HideInInspector]
	public bool isRight;
	private bool isActiveLastVector;
	
	//ITailPropherty
	private GameObject master_;
	public Vector3 lastPostion_;
	[HideInInspector]
	public Vector3 lastRotation_;
	public TailController tailC;

	public bool isActive_ = true;
	public bool isMove_ = true;
	//END
	
	public static MoveSnake GetSinglton;
	
	private GenerationPoint.IndexPoint currentIndexPoint;

	private Vector3[,] positionsStayHadSnake;
	private Vector3 tempResultVector;

	public Vector3 startPosition;

	private float _targetSpeedSnake;
	public float speedSchangeMoveSpeed;
	public float currentSpeedRead;

	public float decreaseSpeedBonusEffect;

	public float speedLimit = 2.0f;
	
	/// <summary>
	/// The setter clamps from below: with baseSpeedMove 1, setting 0.5 stores 1.
	/// </summary>
	public float speedMove{
		get {return _speedMove;}
		set {
			if(value < baseSpeedMove) {
				_speedMove = baseSpeedMove;
			}
			else _speedMove = value;
		}
	}
	
	//ITailPropherty
	public GameObject master {
		get{ return master_; }
		set{ master_ = value; }
	}
	
	public Vector3 lastPosition {
		get{ return lastPostion_; }
		set{ lastPostion_ = value; }
	}
	
	public Vector3 lastRotation {
		get{ return lastRotation_;}
		set{ lastRotation_ = value; }
	}
	
	public bool isActive {
		get{ return isActive_;}
		set{ isActive_ = value;}
	}

	public bool isMove {
		get {return isMove_;}
		set{isMove_ = value;}
	}
	
	[HideInInspector]
	public float targetSpeedSnake {
		get {return _targetSpeedSnake; }
		set {
			if(value < speedLimit) {
				_targetSpeedSnake = value;
			}
			else {
				_targetSpeedSnake = speedLimit;
			}
		}
	}
	//END
	
	void Awake() {
		GetSinglton = this;
		Application.targetFrameRate = 60;
		// Target starts one unit along the head's up direction.
		targetPosition = this.transform.position + this.transform.up;
		startPosition = this.transform.position;
	}
	
	// Use this for initialization
	void Start () {
		targetSpeedSnake = baseSpeedMove;
		MoveCamera ();
	}

	public void StartLevelGame(){
		this.transform.eulerAngles = Vector3.zero;
		this.transform.position = startPosition;
		targetPosition = this.transform.position + this.transform.up;
		lastPosition = this.transform.position;
		isLeft = false;
		isRight = false;
		targetSpeedSnake =  baseSpeedMove;
		speedMove = baseSpeedMove;

		InitHeadSnakeArray ();
		SetSnakeStayHadForfard ();
		SetSnakeStayOnStart ();

		MoveCamera ();
	}
	
	void MoveObject() {
		targetPosition = this.transform.position + this.transform.up;
		// Rounding snaps the target to whole grid cells so small float errors in transform.up
		// after rotations don't build up.
		targetPosition.x = Mathf.Round(targetPosition.x);
		targetPosition.y = Mathf.Round (targetPosition.y);
	}
	
	void CheckRotation() {
		// Left gives +1 and Right gives -1 before the flips below. For example, at z=90 a Left
		// becomes a -90° rotation, giving z=0.
		lastRotation_ = this.transform.eulerAngles;
		if (isLeft || isRight) {
			int _valueMove = 0;
			if(isLeft) {
				_valueMove = 1;
			}
			else if(isRight) {
				_valueMove = -1;
			}

			// Both ranges are exclusive and reverse the turn direction.
			if(isInRange(this.transform.eulerAngles.z, 78, 92)) {
				_valueMove *= -1;
			}

			if(isInRange(this.transform.eulerAngles.z, 178, 192)) {
				_valueMove *= -1;
			}

			this.transform.eulerAngles += (Vector3.forward * 90) * _valueMove;
		}	
	}
	
	public void MoveCamera() {
		CameraController.GetSinglton.SetPositionCamera (this.transform.position);
	}
	
	public void UpdateTarget() {
		CheckRotation();
		// Flags are cleared once applied, so one press turns the head only once.
		isLeft = false;
		isRight = false;
		MoveObject ();
		SetSnakeStayHadForfard ();
		// Clears the old cell before lastPostion_ is overwritten, then marks the new one;
		// reversing these steps would leave stale marks.
		GenerationHandler.Inst.SetSnakeStayOnPoint (false, lastPostion_, true);
		lastPostion_ = this.transform.position;
		GenerationHandler.Inst.SetSnakeStayOnPoint (true, lastPostion_, true);
		MoveToTarget(speedMove * Time.deltaTime);

		// Collision is checked only after WaitForEndOfFrame, once this frame's moves are done.
		StartCoroutine(CheckCollision());
	}

	IEnumerator CheckCollision() {
		yield return new WaitForEndOfFrame ();
		CollisionHandler.GetSingltone.CheckCollision ();
	}
	
	public void MoveToTarget(float speed) {
		// MoveTowards moves at most speed units and never overshoots the target.
		this.transform.position = Vector3.MoveTowards(this.transform.position, targetPosition, speed);
		
		CheckInput();
		MoveCamera ();
	}
	
	public void Left() {
		isLeft = true;
		isRight = false;
	}
	
	public void Right() {
		isLeft = false;
		isRight = true;
	}

	public void DecreaseBonusSpeedSnake(){
		// Goes through the property, so the upper clamp applies; speedMove itself still can't fall
		// below baseSpeedMove.
		targetSpeedSnake = targetSpeedSnake - decreaseSpeedBonusEffect;
		GameValuesManager.GetSingltone.UpdatesValue ();
	}

	void InitHeadSnakeArray(){
		// Three distances ahead by five lateral offsets; x=999 marks a slot as not yet placed.
		positionsStayHadSnake = new Vector3[3, 5];

		for (int h = 0; h <= 2; h++) {
			for (int i = 0; i <= 4; i++) {
				positionsStayHadSnake[h,i] = new Vector3(999, 0, 0);
			}
		}
	}

	public void SetSnakeStayHadForfard(){
		//Убрать старое положение головы змейки
		if (positionsStayHadSnake [0, 0].x != 999) {
			for (int h = 0; h <= 2; h++) {
				for (int i = 0; i <= 4; i++) {
					GenerationHandler.Inst.SetSnakeStayOnPoint (false, positionsStayHadSnake [h, i], true);
				}
			}
		}

		//Установить новое положение головы змейки
		for (int h = 0; h <= 2; h++) {
			for (int i = 0; i <= 4; i++) {
				// Head at (0,0) facing up: h=0, i=0 gives (-2,1), so the block covers x -2..2 and
				// y 1..3.
				positionsStayHadSnake[h,i] = this.transform.position + (this.transform.up * (h + 1)) + GetVectorForIndex(i);
				GenerationHandler.Inst.SetSnakeStayOnPoint (true, positionsStayHadSnake [h, i], true);
			}
		}
	}

	/// <summary>
	/// Indices 0..4 map to -2..2 times the right vector; any other index gives zero.
	/// </summary>
	Vector3 GetVectorForIndex(int index){
		tempResultVector = Vector3.zero;

		switch (index) {
			case 0:
				tempResultVector = this.transform.right * (-2);
				break;
			case 1:
				tempResultVector = this.transform.right * (-1);
				break;
			case 2:
				tempResultVector = Vector3.zero;
				break;
			case 3:
				tempResultVector = this.transform.right;
				break;
			case 4:
				tempResultVector = this.transform.right * (2);
				break;
		}

		return tempResultVector;
	}

	bool isInRange(float value, float minRange, float maxRange) {
		if (value > minRange && value < maxRange) {
			return true;
		}
		else {
			return false;
		}
	}

	public void SetSnakeStayOnStart(){
		GenerationHandler.Inst.SetSnakeStayOnPoint (true, gameObject.transform.position, true);
	}

	void Update() {
		if(targetSpeedSnake != speedMove) {
			// Moves by speedSchangeMoveSpeed per second; at 0.5 and 60 fps that is about 0.0083
			// per frame. currentSpeedRead mirrors the result.
			speedMove = Mathf.MoveTowards(speedMove, targetSpeedSnake, speedSchangeMoveSpeed * Time.deltaTime);
			currentSpeedRead = speedMove;
		}
	}
	
	void CheckInput() {
		// Keys are read only while GUIInputHandler is active; if both are pressed in the same
		// frame, Left wins.
		if (GUIInputHandler.isActive) {
			if (Input.GetKeyDown (KeyCode.LeftArrow)) {
				Left ();
			} else if (Input.GetKeyDown (KeyCode.RightArrow)) {
				Right ();
			}

			GUIInputHandler.Inst.UpdateInput ();
		}
	}

}
