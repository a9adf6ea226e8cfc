using UnityEngine;

public class GUIShowPage : MonoBehaviour {

    // Entity

    // событие которое дастпно только для не-постоянный окон.

    // после диактивации какого либо окна событие обнуляется
    public static System.Action OnBack;

    public string pageName;

    /// <summary>
    /// OnBack runs once in place of the usual page switch and is then nulled, even if it set a new
    /// one.
    /// </summary>
    public void ShowPage(){
        // выполняем изначально поставленное событие
        if (OnBack != null) { OnBack(); OnBack = null;} 
        else {

            // если его нету то работаем по стандарту
            UIHandler.GetUIHandler.ShowPage(pageName);
        }
    }
}
