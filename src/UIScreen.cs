using UnityEngine;

public abstract class UIScreen : MonoBehaviour {

    protected Canvas canvas;
    public bool isShowBluerEffect; // тут активируем если на этой странице включается блюр камеры
    public Canvas portret;
    public Canvas lansdcape;

    public void ShowScreen()
    {
        if (canvas == null){ canvas = this.gameObject.GetComponent<Canvas>(); }

        // если канвас уже открыт то нам его закрывать не нужно
        if (canvas.enabled) return;

        ShowBluerEffect(true);

        // открываем канвас
        canvas.enabled = true;

        // метод который будет выполнятся только на этих окнах
        Show();

        // проверяем нужное окно по ротации
        CheckRotation();

        // запускаем подиску на event OnChangeOrentation
        Subscribe();

    }
    protected virtual void Show(){}

    public void HideScreen()
    {
        if (canvas == null){ canvas = this.gameObject.GetComponent<Canvas>(); }

        // если канвас уже закрыт то нам не нужно его закрывать
        if (!canvas.enabled) return;
        
        // закрываем канвас 
        canvas.enabled = false;

        ShowBluerEffect(false);

        // отписываесся от OnChangeOrentation
        Unscribe();

        // в продолжение предыдущего коммента
        Hide();
    }

    protected virtual void Hide(){ }

	// этот метод освобожден от лишней логики что бы пользоватся при любом удобном случае
    private void SetOrentationPanel(bool isPortret)
    {
        // portret
        if (isPortret)
        {
            // если в этом окне нету переключения по ориентации - выходим
            if (portret == null) { return; }

            portret.enabled = true;
            lansdcape.enabled = false;

            // вызываем все роти переходы
            CallsElementsInScreen(portret.transform, true);
            CallsElementsInScreen(lansdcape.transform, false);
        }
        // lansdcape
        else
        {
            // если в этом окне нету переключения по ориентации - выходим
            if (lansdcape == null) { return; }

            portret.enabled = false;
            lansdcape.enabled = true;

            // вызываем все роти переходы
            CallsElementsInScreen(portret.transform, false);
            CallsElementsInScreen(lansdcape.transform, true);
        }
    }

    private void Subscribe()
    {
        ScreenOrientationEvents.LandscapeEvent += Landscape;
        ScreenOrientationEvents.PortretEvent += Portret;
    }

    private void Unscribe(){
        ScreenOrientationEvents.LandscapeEvent -= Landscape;
        ScreenOrientationEvents.PortretEvent -= Portret;

        if(lansdcape != null)
            lansdcape.enabled = false;
        
        if(portret != null)
            portret.enabled = false;
    }

    public void CheckRotation(){
        if(ScreenOrientationEvents.isPortret)
            Portret();

        if(ScreenOrientationEvents.isLandscape)
            Landscape();
    }

    public void Landscape(){
        SetOrentationPanel(false);
    }

    public void Portret(){
        SetOrentationPanel(true);
    }

    #region Others

    private void ShowBluerEffect(bool isActive)
    {
        // только если мы выводим с блюром камеру
        if (!this.isShowBluerEffect) { return; }
        CameraController.GetSinglton.SetActiveBluerPostEffect(isActive);
    }

    private void CallsElementsInScreen(Transform screen, bool isActive){
        // не ебать это адская хуйня
        IUIScreenBehaviour[] sbArray = screen.GetComponentsInChildren<IUIScreenBehaviour>();

        foreach (var item in sbArray)
        {
            if(isActive) { item.Enable(); }
            else item.Disable();
        }
    }
    #endregion
}
