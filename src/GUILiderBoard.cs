using UnityEngine;

public class GUILiderBoard : MonoBehaviour {

    public GUILBItem[] guiLbArray;

    private void Start()
    {
        Init();
    }

    public void Init()
    {
        string localId = Rating.RatingService.localUser.id;
        bool isLocalUserInConnectServer = false;

        // для того что бы запомнить кол-во под-нимеров что бы сделать правильный отступ локального юзера
        int countItemsInView = 0;

        // так как при вызове этого метода идет перебор всех айтемов, сначала их надо отключить, и перебирая загружать только актуальные данные
        HideItems();

        for (int i = 0; i < LiderBoardManager.Inst.usersFreeZone.Length; i++)
        {
            // если все впорядке и мы нашли нужный айтем то устнавниваем его значения
            guiLbArray[i].gameObject.SetActive(true);
            guiLbArray[i].SetData(i, LiderBoardManager.Inst.usersFreeZone[i]);

            // если локальный id равен id юзера в раетинге то помечаем это что бы не вывести его с низу
            if (LiderBoardManager.Inst.usersFreeZone[i].userId == localId)
            {
                isLocalUserInConnectServer = true;
            }

            countItemsInView++;
        }

        // если локального пользователя нет в топе рейтинга то помещаем его в конец, если он есть такой ебаняй
        if (!isLocalUserInConnectServer && LiderBoardManager.Inst.localFreeZone.score > 0)
        {
            guiLbArray[countItemsInView].gameObject.SetActive(true);
            guiLbArray[countItemsInView].SetData(countItemsInView, LiderBoardManager.Inst.localFreeZone);
        }
    }

    private void HideItems()
    {
        foreach (var lbitem in guiLbArray)
        {
            lbitem.gameObject.SetActive(false);
        }
    }

    public void Back(){
        UIHandler.GetUIHandler.ShowPage("StartGame");
    }
}
