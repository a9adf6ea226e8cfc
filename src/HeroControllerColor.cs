using UnityEngine;

/// <summary>
/// Fades the sprite material and trail material together toward targetColor.
/// </summary>
public class HeroControllerColor : MonoBehaviour {

	public static HeroControllerColor GetSingltone; //локатор

	public enum Colors //в дальнейшем будем добавлят сюда цвета
	{
		Yellow, Pirple, Green, Blue
	}

	public Colors curentColorHero = Colors.Yellow;

	public Color yellowColor;
	public Color pirpleColor;//цвета
	public Color greenColor;
	public Color blueColor;
	public Color dieColor;

	SpriteRenderer spriteRenderer;
	public Material materialTrail;

	bool isChangedColor;//условие что цвет начал меняться кожно итерацию а не за 1 кадр перед этим что бы не перебирать цвета каждый кадр а только при смене
	Vector4 currentColor;
	Vector4 targetColor;
	public float speedChangeColor = 2;
	[HideInInspector]
	public float speedChangeColorBase;
	public float speedReviveFx = 6;
	public float speedDieFx;
	//fx
	public float cof_whiteBlink;
	public float cof_grayBlink;

	void Awake()
	{
		speedChangeColorBase = speedChangeColor;
		GetSingltone = this;
		spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
	}

	public Color  GetColorForType( Colors colorTemp)
    {
		// Any value missing from the switch falls back to white.
		Color colorTarget = Color.white;
		
		switch(colorTemp)
		{
			case Colors.Yellow:colorTarget =    yellowColor;break;
			case Colors.Pirple: colorTarget = pirpleColor; break;//цвета
			case Colors.Green: colorTarget = greenColor;break;
			case Colors.Blue: colorTarget = blueColor;break;
		}
		return colorTarget;
	}

	void Start ()
	{
		SetRandomColorSnake();
	}

	public void ChangeColor(Colors colorType, bool isIgnore = false)
    {
		if (curentColorHero != colorType || isIgnore) //смотрим если тек цвет отлич от присланного цвета
		{
			curentColorHero = colorType; //то делаем текущим присланный цвет
			targetColor = GetColorForType(colorType); //получаем цель что поменять цвет
			isChangedColor = true; //и начинаем смену цвета
		}
	}

	void Update()
	{
		if (isChangedColor)
		{
			// The trail material is read back as the current colour, so a blink's offset fades
			// back from there.
			currentColor = materialTrail.color; //то получаем текущий цвет

			if (currentColor != targetColor) //и меняем плавно цвет пока цвет не станет таким как надо
			{
				// MoveTowards lands exactly on the target, so the fade ends the frame after it
				// arrives.
				currentColor = Vector4.MoveTowards(currentColor, targetColor, speedChangeColor * Time.deltaTime);
				SetColorSnake(currentColor);
			}
			else
			{
				isChangedColor = false;
			}
		}
	}
	void SetColorSnake(Vector4 value)
	{
		spriteRenderer.material.color = value;
		materialTrail.color = value;
	}

	public void WhiteBlinck()
	{
		targetColor = GetColorForType(curentColorHero);
		SetColorSnake(targetColor);
		// Snaps to the hero colour, brightens it, then lets Update fade back.
		Color newColor = materialTrail.color + (Color.white*cof_whiteBlink);
		SetColorSnake(newColor);
		isChangedColor = true;
	}

	public void GrayBlinck ()
	{
		targetColor = GetColorForType(curentColorHero);
		SetColorSnake(targetColor);
		Color newColor = Color.white *cof_grayBlink ;
		// Alpha is zeroed so that only RGB darkens.
		newColor.a = 0;
		newColor = materialTrail.color - newColor;
		SetColorSnake(newColor);
		isChangedColor = true;
	}

	public void SetRandomColorSnake()
	{
		// The int Range excludes its upper bound, giving 0..3 for the four colours. isIgnore
		// forces a fade even when the colour is unchanged.
		ChangeColor((Colors)Random.Range(0, 4), true);
	}

	void OnDisable()
	{
		// The trail material is a shared asset, so it is reset when disabled.
		materialTrail.color = Color.white;
	}

	public void ActivateDieColor()
	{
		// The speed stays changed until it is set again; speedChangeColorBase keeps the original.
		speedChangeColor = speedDieFx;
		targetColor = dieColor;
		isChangedColor = true;
	}

	public void ActivateReviveColor()
	{
		speedChangeColor = speedReviveFx;
		targetColor = GetColorForType(curentColorHero);
		isChangedColor = true;
	}
}
