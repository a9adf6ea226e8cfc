/*
 * Keeps one visible UIScreen at a time, chosen by object name among the screens found under this
 * object at Awake.
 */
using UnityEngine;

public class UIHandler : MonoBehaviour
{
    public static UIHandler GetUIHandler;

    public UIScreen currentWindow { get; private set; }
    private UIScreen[] pages;

    void Awake()
    {
        GetUIHandler = this;
        // Without includeInactive, screens that are inactive at this point are never found.
        pages = GetComponentsInChildren<UIScreen>();
    }

    public void ShowPage(string pageName)
    {
        UIScreen page = null;
        foreach (var screen in pages)
        {
            if (screen.name == pageName)
            {
                page = screen;
                break;
            }
        }

        // Showing the page that is already current calls ShowScreen again without hiding it first.
        if (currentWindow != null && currentWindow != page)
        {
            currentWindow.HideScreen();
            // после деактивации окна событие обнуляется
            GUIShowPage.OnBack = null;
        }

        currentWindow = page;
        // For an unknown name, page is null: the old window is already hidden and cleared, and
        // this line throws.
        page.ShowScreen();
    }
}
