/*
 * Decides on each generation tick which bonuses to place. Init must run first: it caches the
 * GenerationHandler on the same object and resets every rest counter to 0. CheckSpawnedBonus skips
 * a bonus that is on the field (-1) or out of takes. It counts down a resting bonus, and otherwise
 * spawns it by chance once its tail or speed border is passed.
 */
using System.Collections.Generic;
using UnityEngine;

public class BonusManager : MonoBehaviour
{
    public List<Bonus> bonusList;

    private GenerationHandler generationHandler;

    public void Init()
    {
        generationHandler = gameObject.GetComponent<GenerationHandler>();
        foreach (var bonus in bonusList)
        {
            bonus._reductionRest = 0;
        }
    }

    // на каждом тике генерации
    public void CheckSpawnedBonus()
    {
        foreach (var bonus in bonusList)
        {
            // уже на поле или лимит взятий исчерпан
            if (bonus._reductionRest == -1 || bonus.takeLimit <= 0) { continue; }

            // отдыхает после взятия или исчезновения
            if (bonus._reductionRest > 0)
            {
                bonus._reductionRest--;
                continue;
            }

            // Random.Range with ints returns 0 to 9 here. With chanceSpawn 2, only 0 and 1 pass,
            // which is 2 chances in 10.
            if (isBorderPassed(bonus) && Random.Range(0, 10) < bonus.chanceSpawn)
            {
                generationHandler.RandomSpawnObjectToPoint(1, Element.TypeAObject.Bonus, bonus);
            }
        }
    }

    private bool isBorderPassed(Bonus bonus)
    {
        if (bonus.borderType == Bonus.BorderType.Tail)
        {
            return GameValuesManager.GetSingltone.AmountTail >= bonus.borderSpawn;
        }
        // Any border type other than Tail is compared against the snake's current speed.
        return MoveSnake.GetSinglton.speedMove >= bonus.borderSpawn;
    }
}
