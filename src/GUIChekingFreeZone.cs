/*
 * On each enable, picks the free-zone or base layout by whether the current level is named
 * "FreeZone", setting the grid spacing and activating one object group while deactivating the
 * other.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIChekingFreeZone : MonoBehaviour
{

    public GameObject[] baseGoArray;
    public GameObject[] freeZoneGoArray;

    public Vector2 baseSpacingGrid;
    public Vector2 freeZoneSpacingGrid;

    public GridLayoutGroup grid;

    private void OnEnable()
    {
        CheckActiveFreeZone();
    }

    private void CheckActiveFreeZone()
    {

        if (LevelsController.Inst.currentLevel.levelName == "FreeZone") {
            grid.spacing = freeZoneSpacingGrid;
            SetActiveGo(baseGoArray, false);
            SetActiveGo(freeZoneGoArray, true);
        }
        else
        {
            grid.spacing = baseSpacingGrid;
            SetActiveGo(baseGoArray, true);
            SetActiveGo(freeZoneGoArray, false);
        }

    }

    /// <summary>
    /// Sets each listed object to the same state; an empty array changes nothing.
    /// </summary>
    private void SetActiveGo(GameObject[] goArray, bool isActive){
        for (int i = 0; i < goArray.Length; i++)
        {
            goArray[i].SetActive(isActive);
        }
    }

}
