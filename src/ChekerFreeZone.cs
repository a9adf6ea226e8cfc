/*
 * Toggles between two grids by the current level's name, showing freeZoneGrid only on the
 * "FreeZone" level and baseGrid otherwise.
 */
using UnityEngine;

public class ChekerFreeZone : MonoBehaviour, IUIScreenBehaviour
{

    public GameObject baseGrid;
    public GameObject freeZoneGrid;
    public bool isNewUi;

    private void OnEnable()
    {
        // в новом интерфейсе проверка вызывается через Enable
        if (isNewUi) { return; }
        Check();
    }

    private void Check()
    {
        if (LevelsController.Inst.currentLevel.levelName == "FreeZone") {
            baseGrid.SetActive(false);
            freeZoneGrid.SetActive(true);
        }
        else
        {
            baseGrid.SetActive(true);
            freeZoneGrid.SetActive(false);
        }
    }

    public void Enable()
    {
        Check();
    }

    public void Disable()
    {
    }

}
