/*
 * On enable, fetches the leaderboard entry for the current level's name and fills three rating
 * rows for the first, second and local user.
 */
using UnityEngine;

public class GUIFreeZoneRating : MonoBehaviour {

    public GUIRatingItem topUser;
    public GUIRatingItem secondUser;
    public GUIRatingItem your;

    private void OnEnable()
    {
        SetRatings();        
    }

    private void SetRatings()
    {
        Rating.LiderBoardItem lb = LiderBoardManager.Inst.GetLiderBoard(LevelsController.Inst.currentLevel.levelName);

        // первый
        if (lb.firstUser.score > 0)
        {
            topUser.gameObject.SetActive(true);
            topUser.SetData(lb.firstUser);
        }
        else { topUser.gameObject.SetActive(false); }

        // второй
        if(lb.secondUser.score > 0)
        {
            secondUser.gameObject.SetActive(true);
            secondUser.SetData(lb.secondUser);
        }
        else { secondUser.gameObject.SetActive(false); }

        // вы
        if(lb.localUser.score > 0)
        {
            your.gameObject.SetActive(true);
            your.SetData(lb.localUser);
        }
        else { your.gameObject.SetActive(false); }
    }
}
