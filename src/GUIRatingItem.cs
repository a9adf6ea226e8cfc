/*
 * Writes a rating item's user name and score into two text fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIRatingItem : MonoBehaviour {

    public Text name;
    public Text score;

    public void SetData(Rating.UserRatingItem rating){
        name.text = rating.userName;
        score.text = rating.score.ToString();
    }
}
