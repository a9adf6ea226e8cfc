// Stands in for the "talralixad" insert-ad plugin (an interstitial shown when leaving the splash).
// A plain stand-in, not the real SDK: showing the insert is a log line.
#pragma warning disable CS8981
using UnityEngine;

public static class talralixad
{
    public static void showOtherInsert1()
    {
        Debug.Log("talralixad: showed insert ad (showOtherInsert1)");
    }
}
