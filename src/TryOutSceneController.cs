/*
 * Runs a try-out of the plane being viewed in the shop, then returns the player to the plane shop.
 * Awake sets the player to PlayerProgress.ViewedPlane with fixed level and skill values and
 * applies the first stage's background. StartGame then launches that stage's waves. Each prompt
 * sets Time.timeScale to 0 and opens a popup: confirming goes to the shop, cancelling sets the
 * scale back to 1. The finish handlers start a coroutine that ends by hiding the player and then
 * going to the shop.
 */
using I2.Loc;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TryOutSceneController : MainPlaySceneController
{
    /// <summary>
    /// Awake, StartGame and BeginTryOutLevel read diffs[0], and the second and final setups read
    /// diffs[1], so any of those calls throws if the array is shorter.
    /// </summary>
    public StageData levelData;

    public override void StartGame()
    {
        base.StartGame();
        
        StageDiff stageDiff0 = levelData.diffs[0];
        // The environment comes from DataManager.enviroments, indexed by the stage's background
        // value. Awake uses the same lookup, so the waves run over the background it applied.
        gameController.StartGame
            (25,
            stageDiff0.waves,
            DataManager.Instance.enviroments[stageDiff0.background],
            stageDiff0.enemies);
    }

    public void ShowExitPrompt()
    {
        base.OnCoinsCollected();

        // The scale is zeroed before the popup is created, so scaled-time gameplay is frozen for
        // the whole time the popup is open. Only the cancel callback sets it back to 1.
        Time.timeScale = 0f;

        InfoPopup newInfoPop = Instantiate(DataManager.Instance.infoPopupPrefab);
        newInfoPop.Show(string.Empty, ScriptLocalization.quit_confirm, ConfirmQuit,
        ScriptLocalization.yes.ToUpper(), () => { 
            Time.timeScale = 1f;
        }, false);
    }

    public void ShowRetryPrompt()
    {
        base.OnEnergyEmpty();

        Time.timeScale = 0f;

        InfoPopup newInfoPop = Instantiate(DataManager.Instance.infoPopupPrefab);
        newInfoPop.Show(string.Empty, ScriptLocalization.quit_confirm, ConfirmQuit,
        ScriptLocalization.yes.ToUpper(), () => { 
            Time.timeScale = 1f;
        }, false);
    }

    public void ShowPausePrompt()
    {
        base.PauseGame();

        Time.timeScale = 0f;

        // Unlike the other prompts, this one passes true as the popup's last argument.
        InfoPopup newInfoPop = Instantiate(DataManager.Instance.infoPopupPrefab);
        newInfoPop.Show(string.Empty, ScriptLocalization.quit_confirm, ConfirmQuit,
        ScriptLocalization.yes.ToUpper(), () => { 
            Time.timeScale = 1f;
        }, true);
    }

    public override void PauseGame()
    {
        base.PauseGame();
        Time.timeScale = 0f;

        InfoPopup newInfoPop = Instantiate(DataManager.Instance.infoPopupPrefab);
        newInfoPop.Show(string.Empty, ScriptLocalization.quit_confirm, ConfirmQuit,
        ScriptLocalization.yes.ToUpper(), () => {
            Time.timeScale = 1f;
        }, false);
    }

    private IEnumerator FinishTryOutRoutine()
    {
        // The realtime wait still counts down when Time.timeScale is 0. A scaled WaitForSeconds
        // would never finish if a prompt had frozen time.
        yield return new WaitForSecondsRealtime(2f);
        gameController.playerController.OnGameFinish();
        yield return new WaitForSecondsRealtime(2f);
        // Time is frozen before the hide starts, and the shop is opened only from HidePlayer's
        // completion callback.
        Time.timeScale = 0f;
        gameController.playerController.HidePlayer(() => GoToPlaneShop());
    }

    public override void FinishGame(bool giveup)
    {
        base.FinishGame(giveup);
        // The base finish runs first; the try-out then always ends by going to the plane shop,
        // whether the plane was lost or the waves ran out.
        StartCoroutine(FinishTryOutRoutine());
    }

    protected override void Awake()
    {
        base.Awake();

        StageDiff stageDiff0 = levelData.diffs[0];
        PlayerProgress.AppliedPreItemSupport = 0f;
        // The plane shown in the shop becomes the plane played. GoToPlaneShop writes the index
        // back so the shop returns to the same plane.
        gameController.playerController.playerIndex = PlayerProgress.ViewedPlane;
        gameController.playerController.playerLevel = 9;
        gameController.playerController.unlockSkill = 1;
        gameController.canCount = false;
        var enviroment0 = DataManager.Instance.enviroments[stageDiff0.background];

        gameController.background.MainTexture = enviroment0.background;
        gameController.cloudEff.SetActive(enviroment0.hasCloud);
    }

    public override void OnSoundToggled(bool success)
    {
        base.OnSoundToggled(success);
        // EndTryOutRoutine has the same timing as FinishTryOutRoutine: wait 2 s, finish, wait 2 s,
        // freeze time, hide the player, then open the shop.
        StartCoroutine(EndTryOutRoutine());
    }

    private IEnumerator EndTryOutRoutine()
    {
        yield return new WaitForSecondsRealtime(2f);
        gameController.playerController.OnGameFinish();
        yield return new WaitForSecondsRealtime(2f);
        Time.timeScale = 0f;
        gameController.playerController.HidePlayer(() => GoToPlaneShop());
    }
    
    private void ConfirmQuit()
    {
        GoToPlaneShop();
    }

    private void GoToPlaneShop()
    {
        // Storing the index before the screen change keeps ViewedPlane in step with the plane that
        // was tried.
        PlayerProgress.ViewedPlane = gameController.playerController.playerIndex;
        QuickGoToScreen(ScreenType.PlaneShop, false);
    }

    protected void ApplyFinalStageSetup()
    {
        base.OnRoundStarted();

        // Both this setup and ApplySecondStageSetup use diffs[1]. They differ only in the support
        // value (808 here, 1517 there) and the player level (125 here, 53 there).
        StageDiff stageDiff0 = levelData.diffs[1];

        PlayerProgress.AppliedPreItemSupport = 808f;
        gameController.playerController.playerIndex = PlayerProgress.ViewedPlane;
        gameController.playerController.playerLevel = 125;
        gameController.playerController.unlockSkill = 0;
        gameController.canCount = false;
        
        var enviroment0 = DataManager.Instance.enviroments[stageDiff0.background];

        gameController.background.MainTexture = enviroment0.background;
        gameController.cloudEff.SetActive(enviroment0.hasCloud);
    }

    protected void ApplySecondStageSetup()
    {
        base.OnRoundStarted();

        StageDiff stageDiff0 = levelData.diffs[1];

        PlayerProgress.AppliedPreItemSupport = 1517f;
        gameController.playerController.playerIndex = PlayerProgress.ViewedPlane;
        gameController.playerController.playerLevel = 53;
        gameController.playerController.unlockSkill = 0;
        gameController.canCount = false;
        
        var enviroment0 = DataManager.Instance.enviroments[stageDiff0.background];

        gameController.background.MainTexture = enviroment0.background;
        gameController.cloudEff.SetActive(enviroment0.hasCloud);
    }

    public void BeginTryOutLevel()
    {
        base.OnRoundStarted();

        StageDiff stageDiff0 = levelData.diffs[0];

        // This passes -110 as the first argument, where StartGame passes 25. The waves,
        // environment and enemies are the same diffs[0] data.
        gameController.StartGame(-110, stageDiff0.waves, 
            DataManager.Instance.enviroments[stageDiff0.background],
            stageDiff0.enemies);
    }

    public void OnGameStateChanged(bool success)
    {
        base.OnFocusChanged(success);
        StartCoroutine(FinishTryOutRoutine());
    }

    /// <summary>
    /// This override is empty, so no combo is updated during a try-out.
    /// </summary>
    public override void UpdateCombo()
    {
    }

    /// <summary>
    /// Left empty: a try-out has no reset.
    /// </summary>
    public void OnGameReset()
    {
    }

    /// <summary>
    /// Left empty: a try-out can only end in the plane shop.
    /// </summary>
    public void OnRetryRequested()
    {
    }

    public override void OnPauseStateChanged(bool success)
    {
        // This calls the base OnSoundToggled handler and then the same finish routine. If several
        // end handlers fire, each starts its own coroutine, and each one ends in GoToPlaneShop.
        base.OnSoundToggled(success);
        StartCoroutine(FinishTryOutRoutine());
    }

    public void ShowQuitPrompt()
    {
        // This runs the base defeat handler and then shows the same quit popup as the other
        // prompts.
        base.OnPlayerDefeated();

        Time.timeScale = 0f;

        InfoPopup newInfoPop = Instantiate(DataManager.Instance.infoPopupPrefab);
        newInfoPop.Show(string.Empty, ScriptLocalization.quit_confirm, ConfirmQuit,
        ScriptLocalization.yes.ToUpper(), () => { 
            Time.timeScale = 1f;
        }, false);
    }
}
