/*
 * Maps tail count to snake speed and camera zoom through two threshold tables, reached through a
 * static instance set in Awake. Start sets the camera zoom step for zero tails and passes its
 * speed settings on to MoveSnake.
 */
using UnityEngine;

public class StageManager : MonoBehaviour {

    public float baseSpeedMove;
    public float speedLimit;
    public float decreaseSpeedBonusEffect;
    public static StageManager GetSingltone;

    [System.Serializable] public class StageValueOfTail 
    {
        public string name;
        public int minAmountTail;
        public float value;
    }

    public StageValueOfTail[] speedSnakeOfTailArray;
    public StageValueOfTail[] zoomCameraOfTailArray;

    private void Awake()
    {
        GetSingltone = this;
    }

    private void Start()
    {
        CameraController.GetSinglton.zoomStep = GetValueZoomCamera(0);
        SetSpeedHero();
    }

    public float GetValueSpeedSnake(int countTail)
    {
        return GetValueOfStage(countTail, speedSnakeOfTailArray);
    }

    public float GetValueZoomCamera(int countTail)
    {
        return GetValueOfStage(countTail, zoomCameraOfTailArray);
    }

    /// <summary>
    /// Each entry claims counts from its own minAmountTail through the next one, and later entries
    /// win. With thresholds 0, 10, 20, a count of 10 gets the second value and 25 gets the last.
    /// Counts below the first threshold keep the first value, and an empty array throws.
    /// </summary>
    private float GetValueOfStage(int countTail, StageValueOfTail[] _array)
    {
        float value = _array[0].value;

        for (int i = 0; i <= _array.Length-1; i++)
        {
            if(i != _array.Length - 1)
            {
                if ((countTail >= _array[i].minAmountTail) && (countTail <= _array[i + 1].minAmountTail))
                {
                    value = _array[i].value;
                }
            }
            else
            {
                // если это последний элемент массива
                if(countTail >= _array[i].minAmountTail)
                {
                    value = _array[i].value;
                }
            }
        }

        return value;
    }

    private void SetSpeedHero()
    {
        // A base speed of zero or less leaves MoveSnake's own speed settings unchanged.
        if (baseSpeedMove > 0)
        {
            MoveSnake.GetSinglton.baseSpeedMove = baseSpeedMove;
            MoveSnake.GetSinglton.speedLimit = speedLimit;
            MoveSnake.GetSinglton.decreaseSpeedBonusEffect = decreaseSpeedBonusEffect;
        }
    }
}
