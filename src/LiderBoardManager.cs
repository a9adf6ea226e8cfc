/*
 * A front over Rating.RatingService. The FreeZone top list (countTopUsers, 5 by default) and the
 * local user's FreeZone entry are fetched again on each read. SetScore and GetLiderBoard pass the
 * level name straight through.
 */
using UnityEngine;

public class LiderBoardManager : MonoBehaviour
{
    public static LiderBoardManager Inst;

    private const string FREE_ZONE = "FreeZone";
    public int countTopUsers = 5;

    public Rating.UserRatingItem[] usersFreeZone
    {
        get { return Rating.RatingService.GetTop(FREE_ZONE, countTopUsers); }
    }

    public Rating.UserRatingItem localFreeZone
    {
        get { return Rating.RatingService.GetUser(FREE_ZONE, Rating.RatingService.localUser.id); }
    }

    void Awake()
    {
        Inst = this;
    }

    public void SetScore(string levelName, int score)
    {
        Rating.RatingService.SendScore(levelName, score);
    }

    public Rating.LiderBoardItem GetLiderBoard(string levelName)
    {
        return Rating.RatingService.GetLiderBoard(levelName);
    }
}
