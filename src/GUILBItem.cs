/*
 * Fills one leaderboard row from a zero-based index and a rating item; index 2, for example, shows
 * as rank "3.".
 */
using UnityEngine;
using UnityEngine.UI;

public class GUILBItem : MonoBehaviour {

    public Text name;
    public Text score;
    public Text rank;

    public void SetData(int rang, Rating.UserRatingItem rItem){
        // место в рейтинге считается с единицы
        rang++;
        name.text = rItem.userName;
        score.text = rItem.score.ToString();
        rank.text = rang.ToString() + ".";
    }
}
