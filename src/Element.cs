/*
 * Pooled board element that grows in when enabled, shrinks on request, and hands itself back to
 * PoolHandler once a destroy shrink finishes. Update moves the scale toward targetScale at
 * currentSpeed, holding still while the game is paused. It also polls ColorElementManager each
 * frame to switch the color bonus on or off. Only elements whose type is neither Block nor Bonus
 * pick a color and change sprite. Other types keep what they have.
 */
using UnityEngine;

public class Element : MonoBehaviour {

	public float distanceColision;

	public HeroControllerColor.Colors color;
	public HeroControllerColor.Colors baseColor;
	public TypeAObject typeObject;
	public enum TypeAObject{Block, Color, ChangeColor, Tail, Bonus};
	[HideInInspector]
	public GenerationPoint parentPoint;

	public Vector3 baseScale;
	public Vector3 minimumScale;
	private Vector3 targetScale;
	private bool isAnimate;
	private bool isDead;

	public float baseAnimationSpeed;
	public float destroyAnimationSpeed;
	public float decreaseSpeed;

	private const float speedSnakeCof = 0.1f;
	private float currentSpeed;

	private GameStateManager gameState;

	[HideInInspector]
	public Bonus currentBonus;

	private ColorElementManager colorManager;
	private bool isActivetedColorBonus;

	private GenerationHandler generationHandler;
	
	private SpriteRenderer _spriteRenderer;
	public Sprite[] sprites;

	public int gPIndex;

	// Use this for initialization
	void Start () {
		gameState = GameStateManager.GetSingltone;
		colorManager = ColorElementManager.GetColorManager;
		generationHandler = GenerationHandler.Inst;

		_spriteRenderer = gameObject.GetComponent<SpriteRenderer>();

		InstColor ();
	}
	
	// Update is called once per frame
	void Update () {
		if (isAnimate) {
			// MoveTowards never overshoots and lands exactly on targetScale, so this check
			// eventually fails and the animation ends.
			if (this.transform.localScale != targetScale) {
				if (!gameState.isPause) {
					this.transform.localScale = Vector3.MoveTowards (this.transform.localScale, targetScale, Time.deltaTime * currentSpeed);
				}
			} else {
				if(!isDead) {
					isAnimate = false;
				}
				else {
					isAnimate = false;
					EndDestroyElement();
				}
			}
		}

		// The isActivetedColorBonus flag makes this fire only when the manager's bonus state
		// differs from this element's, not on every frame.
		if (colorManager.isActiveBonus && !isActivetedColorBonus) {
			EnableColorBonus ();
		}
		else if (!colorManager.isActiveBonus && isActivetedColorBonus) {
			DisableColorBonus ();
		}
	}

	void OnEnable() {
		if (colorManager != null) {
			InstColor ();
		}

		isActivetedColorBonus = false;
		isDead = false;
		this.transform.localScale = minimumScale;
		StartAnimation (baseScale, baseAnimationSpeed);
	}

	public void StartAnimation(Vector3 _targetScale, float speed){
		targetScale = _targetScale;
		isAnimate = true;
		currentSpeed = speed;
	}
	
	void RandomColor(){
		if (generationHandler.isColorSnake) {
			color = HeroControllerColor.GetSingltone.curentColorHero;
			baseColor = color;
			SetspriteOfColor(color);
		}
		else {
			if(generationHandler.elementAttribute.amountColors == 1) { //Только для первого задания
				color = HeroControllerColor.GetSingltone.curentColorHero;
				baseColor = color;
			}
			else {
				// Random.Range with int arguments excludes the upper bound, so amountColors 3
				// yields 1, 2 or 3: Green, Blue or Yellow.
				switch(Random.Range(1, generationHandler.elementAttribute.amountColors + 1)){
					case 1:
					{
						color = HeroControllerColor.Colors.Green;
						baseColor = color;
						break;
					}
					case 2:
					{
						color = HeroControllerColor.Colors.Blue;
						baseColor = color;
						break;
					}
					case 3:
					{
						color = HeroControllerColor.Colors.Yellow;
						baseColor = color;
						break;
					}
					case 4:
					{
						color = HeroControllerColor.Colors.Pirple;
						baseColor = color;
						break;
					}
				}
			}
		}
	}

	public void StartDestroyElement(bool isBonusColision = false, float heroSpeed = 0){
		isDead = true;
		// With destroyAnimationSpeed 2 and heroSpeed 10 the shrink runs at 2 + 0.1 × 10 = 3, so a
		// faster hero clears elements faster.
		if (heroSpeed > 0) {
			StartAnimation (minimumScale, destroyAnimationSpeed + (speedSnakeCof * heroSpeed));
		}
		else {
			StartAnimation (minimumScale, destroyAnimationSpeed);
		}

		// A Bonus element sets its bonus's remaining reduction to the collision value when the
		// hero hit it, and to the respawn value otherwise.
		if (typeObject == TypeAObject.Bonus && isBonusColision) {
			currentBonus._reductionRest = currentBonus.reductionColision;
		}
		else if (typeObject == TypeAObject.Bonus) {
			currentBonus._reductionRest = currentBonus.reductionRespawn;
		}
	}
	
	public void EndDestroyElement(){
		// The color goes back to baseColor before the element returns to the pool.
		if (isActivetedColorBonus) {
			DisableColorBonus ();
		}
		PoolHandler.GetSingltone.DestroyObject (this);
	}
	
	public void DecreaseScale(int steps){
		// The shrink starts only when no animation is running, and isDead stays false, so this
		// shrink never returns the element to the pool.
		if (typeObject != TypeAObject.Block && !isAnimate && typeObject != TypeAObject.Bonus) {
			StartAnimation (minimumScale, decreaseSpeed);
		}
	}

	public void EnableColorBonus(){
		// For Block and Bonus the flag stays false, so Update calls this again each frame while
		// the bonus is active, with no effect.
		if (typeObject != TypeAObject.Block && typeObject != TypeAObject.Bonus) {
			isActivetedColorBonus = true;
			color = HeroControllerColor.GetSingltone.curentColorHero;
			SetspriteOfColor (color);
		}
	}

	public void DisableColorBonus(){
		if (typeObject != TypeAObject.Block && typeObject != TypeAObject.Bonus) {
			isActivetedColorBonus = false;
			color = baseColor;
			SetspriteOfColor (color);
		}
	}

	void InstColor(){
		if (typeObject != TypeAObject.Block && typeObject != TypeAObject.Bonus) {
			RandomColor ();
			SetspriteOfColor (color);
		}
	}

	void SetspriteOfColor(HeroControllerColor.Colors _colorType){
		// The sprites array needs at least four entries in the order Pirple, Yellow, Blue, Green.
		// Any other color falls back to index 0.
		int _index = 0;
		switch (_colorType) {
			case HeroControllerColor.Colors.Pirple: _index = 0; break;
			case HeroControllerColor.Colors.Yellow: _index = 1; break;
			case HeroControllerColor.Colors.Blue: _index = 2; break;
			case HeroControllerColor.Colors.Green: _index = 3; break;
		}

		_spriteRenderer.sprite = sprites [_index];
	}
}
