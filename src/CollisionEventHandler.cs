/*
 * Routes each collided element by its type to the snake's outcome. Blocks and tail hits end the
 * run. Color and color-change elements are compared with the hero's current color to grow or
 * shrink the tail and change the score. Bonuses apply an effect chosen by index. The handler
 * publishes itself as a static instance in Awake and caches the tail and move singletons in Start,
 * so CollisionElement relies on Start having run. Every non-block path removes the element from
 * its parent point at the current snake speed.
 */
using UnityEngine;

public class CollisionEventHandler : MonoBehaviour
{
	public static CollisionEventHandler GetSingltone;

    TailController tailController;
    MoveSnake moveSnake;
    void Awake()
	{
		GetSingltone = this;
	}

	void Start()
	{
        tailController = TailController.GetSingltone;
        moveSnake = MoveSnake.GetSinglton;
    }

	public void CollisionElement(Element element)
	{
		switch (element.typeObject)
		{
			case Element.TypeAObject.Block:
				PlayerDead ();
				break;
			case Element.TypeAObject.ChangeColor:
				ChangeColor(element);
				break;
			case Element.TypeAObject.Color:
				AddPoint(element);
				break;
            case Element.TypeAObject.Bonus:
                PlayBonusEffect(element);
                // Bonus removal passes true, while color and color-change removals pass false.
                element.parentPoint.DestroyInPointElement(true, moveSnake.currentSpeedRead);
                // Spends one use of this bonus's take limit each time it is collected.
                element.currentBonus.takeLimit--;
                HeroControllerColor.GetSingltone.WhiteBlinck();
                break;
        }
	}

	public void PlayerDead()
	{
		GameStateManager.GetSingltone.PlayerDead(); //передаем то что умерла змейка
	}

	void ChangeColor(Element element)
	{
			if (element.color == HeroControllerColor.GetSingltone.curentColorHero)
			{
                GameValuesManager.GetSingltone.AddScore(3);
                 AddTail();
				HeroControllerColor.GetSingltone.WhiteBlinck();
				SoundElementColision.Inst.PlayAudioClip(ref SoundElementColision.Inst.changeColorSucessful);
                GridHandler.Inst.SetColor();
            } else
            {
				SoundElementColision.Inst.PlayAudioClip(ref SoundElementColision.Inst.changeColorcolorFail);
                GameValuesManager.GetSingltone.AddScore(1);
            }
            // Runs on both branches, so the hero always takes the element's color.
            HeroControllerColor.GetSingltone.ChangeColor(element.color);
			element.parentPoint.DestroyInPointElement(false, moveSnake.currentSpeedRead);
	}

	void AddPoint(Element element)
	{
		if (element.color == HeroControllerColor.GetSingltone.curentColorHero) //если совпадает то кормим змейку
		{
            GameValuesManager.GetSingltone.AddScore(1);
            AddTail();
			HeroControllerColor.GetSingltone.WhiteBlinck();
			SoundElementColision.Inst.PlayAudioClip(ref SoundElementColision.Inst.colorSucessful);
            GridHandler.Inst.SetColor();
        }
		else //если не совпадает цвет то мы удаеояем нашу змейку
		{
			// A wrong color only shrinks a tail longer than one. For example, AmountTail 2 loses a
			// point and drops to one segment, and a further miss at 1 kills the snake.
			if (GameValuesManager.GetSingltone.AmountTail >1)
			{
				GameValuesManager.GetSingltone.AddScore(-1);
				TailController.GetSingltone.DecreaseTail();
				HeroControllerColor.GetSingltone.GrayBlinck();
				SoundElementColision.Inst.PlayAudioClip(ref SoundElementColision.Inst.colorFail);
			}
			else
			{
				GameStateManager.GetSingltone.PlayerDead();
		
			}
		}
		// Runs after PlayerDead too, so the element is removed even on a fatal hit.
		element.parentPoint.DestroyInPointElement(false, moveSnake.currentSpeedRead);
	}

    void PlayBonusEffect (Element element )
    {
        switch (element.currentBonus.indexEffect)
        {
            case 1: tailController.DecreaseBonusTail(); break; //play bonus
            case 2: GameValuesManager.GetSingltone.AddLife();break; //play bonus
            case 3: ColorElementManager.GetColorManager.StartColorBonus(element.currentBonus.secondWorkBonus); break; //play bonus
			case 4: MoveSnake.GetSinglton.DecreaseBonusSpeedSnake(); break; //play bonus
            case 5: GameValuesManager.GetSingltone.StartScoreBonus(element.currentBonus.secondWorkBonus);break; //play bonus
        }
		SoundElementColision.Inst.PlaySoundForBonus(element.currentBonus.indexEffect);
    }

	public void CollisionTail()
	{
		PlayerDead();
	}

    void AddTail()
    {
        // With the x2 bonus active, a feed grows the tail by two segments, while the score gain
        // stays the same.
        if (GameValuesManager.GetSingltone.isBonusActiveX2) //если есть бонус на 2*
        {
            TailController.GetSingltone.AddTail (); //то дополнительный хвост
            TailController.GetSingltone.AddTail();
        }
        else TailController.GetSingltone.AddTail(); //если нету то 1 хвост
    }

	void Update()
	{
		// The debug keys below work only in the editor. P uses GetKey, so it adds one point every
		// frame while held.
		if (!Application.isEditor) return;
		
		if (Input.GetKeyDown (KeyCode.O)) AddTail();
		if (Input.GetKey (KeyCode.P)) GameValuesManager.GetSingltone.AddScore (1); 
		if (Input.GetKeyDown (KeyCode.D)) tailController.DecreaseBonusTail ();
	}
}
