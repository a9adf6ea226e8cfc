using UnityEngine;

// Страницы интерфейса - UIScreen среди дочерних объектов, показана одна
public class UIHandler : MonoBehaviour
{
    public static UIHandler GetUIHandler;

    public UIScreen currentWindow { get; private set; }
    private UIScreen[] pages;

    void Awake()
    {
        GetUIHandler = this;
        pages = GetComponentsInChildren<UIScreen>();
    }

    public void ShowPage(string pageName)
    {
        UIScreen page = System.Array.Find(pages, screen => screen.name == pageName);

        if (currentWindow != null && currentWindow != page)
        {
            currentWindow.HideScreen();
            // после деактивации окна событие обнуляется
            GUIShowPage.OnBack = null;
        }

        currentWindow = page;
        page.ShowScreen();
    }
}
