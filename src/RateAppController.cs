/*
 * Logs a rating request once: the first Init sets a PlayerPrefs flag, and every later Init returns
 * at once.
 */
using UnityEngine;

public static class RateAppController
{
    private const string RATE_ASKED_KEY = "RATE_APP_ASKED";

    public static void Init()
    {
        if (PlayerPrefs.GetInt(RATE_ASKED_KEY, 0) == 1) { return; }
        PlayerPrefs.SetInt(RATE_ASKED_KEY, 1);
        Debug.Log("Rate the game: please leave a review in the store");
    }
}
