/*
 * The death screen. Each Show counts one more death on the level and puts every orientation window
 * into one state: the revive offer if a revive was requested and a life or a loaded rewarded ad is
 * there, else the next-level window if the level is done, else the base window. Both revive
 * buttons end in Revive.
 */
using UnityEngine;

public class GUIDeadWindow : UIScreen
{
    public static bool isNeedShowedTimerRevive;
    public static int counterDeadOnOneLevel;

    // окна для портрета и ландшафта
    public UIDeadOrientatinWindow[] orientationWindows;

    protected override void Show()
    {
        counterDeadOnOneLevel++;

        foreach (var window in orientationWindows)
        {
            if (isNeedShowedTimerRevive && isReviveAvailable) { window.ShowRevive(); }
            else if (isLevelDone) { window.ShowNextLevelWindow(); }
            else { window.ShowBaseWindow(); }
        }
        // The request is cleared, so a later Show without a new request skips the revive offer.
        isNeedShowedTimerRevive = false;
    }

    private bool isReviveAvailable
    {
        get
        {
            if (GenerationHandler.Inst.isDontShowReviveButton) { return false; }
            return GameValuesManager.GetSingltone.AmountResurrection > 0 || AdGlobalManager.isLoadAdReward;
        }
    }

    private bool isLevelDone
    {
        get { return GameStateManager.GetSingltone.isDoneLevel || LevelHelper.isLevelDone(LevelsController.Inst.currentLevel.levelName); }
    }

    public void ReviveForLife()
    {
        // With no lives left the button does nothing.
        if (GameValuesManager.GetSingltone.AmountResurrection < 1) { return; }
        GameValuesManager.GetSingltone.DecreaseLife();
        Revive();
    }

    public void ReviveForAd()
    {
        AdGlobalManager.ShowAdReward(Revive);
    }

    private void Revive()
    {
        SoundElementColision.Inst.PlayAudioClip(ref SoundElementColision.Inst.deadResurection);
        GameStateManager.GetSingltone.PlayerMoveToRevive();
    }
}
