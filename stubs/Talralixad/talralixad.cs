// Stands in for the "talralixad" insert-ad plugin (an interstitial shown when leaving the splash).
// A plain stand-in, not the real SDK: showing the insert is a log line and a count.
#pragma warning disable CS8981
using UnityEngine;

public static class talralixad
{
    public static int shownCount { get; private set; }

    public static void showOtherInsert1()
    {
        shownCount++;
        Debug.Log("talralixad: showed insert ad (showOtherInsert1)");
    }
}
