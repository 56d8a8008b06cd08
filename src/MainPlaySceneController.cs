/*
 * Runs the main gameplay scene. Awake gives the game controller the power-up table and a reference
 * back to this scene, then starts one of two gameplay tracks at random. Start then starts the
 * player. During play, UpdateCombo reads the controller's combo count to drive the combo label,
 * the combo animation and the praise banner, and tracks the highest combo of the session.
 * OnDestroy stores that highest combo in the daily max-combo progress value. QuickGoToScreen opens
 * the shared item-shop canvas on the tab for each shop type, and many empty virtual methods are
 * left for subclasses to override.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

/// <summary>
/// A concrete, non-generic subclass of the generic dictionary base, marked Serializable, that maps
/// each PowerUpType to an int.
/// </summary>
[Serializable]
public class WeightedPowerUp : SerializableDictionaryBase<PowerUpType,int>{}

public class MainPlaySceneController : SceneController, IGameFlow
{
    public GameController gameController;
    public WeightedPowerUp powerUps;
    public UIController praiseText;
    public Animator comboAnim;
    public Text comboText;
    public DisplayScore scoreDisplay;
    public UIController allItemShopCanvas;
    public AllItemShopController allItemShopController;

    /// <summary>
    /// The largest combo count UpdateCombo has seen in this scene, saved to player progress in
    /// OnDestroy.
    /// </summary>
    int highestCombo;

    protected override void Awake()
    {
        base.Awake();
        // Unity runs every Awake before any Start, so the controller has the table and scene
        // reference before StartGame is called in Start.
        gameController.powerUps = powerUps;
        // The integer overload of Random.Range excludes its upper bound, so i is 0 or 1 and each
        // track has an even chance.
        int i = UnityEngine.Random.Range(0,2);
        SoundManager.instance.PlayMusic(DataManager.Instance.defaultSounds[i==0?SoundId.ST_1_GAMPLAY:SoundId.ST_2_GAMEPLAY], true);
        gameController.sceneController = this;
    }

    protected virtual void Start()
    {
        gameController.playerController.StartGame();
    }

    public virtual void OnRoundStarted(){}

    protected override void OnDestroy()
    {
        base.OnDestroy();       
        // Time.timeScale is global and outlives this scene, so it is set back to 1 here.
        Time.timeScale = 1f;
        int i = UnityEngine.Random.Range(0,2);
        SoundManager.instance.PlayMusic(DataManager.Instance.defaultSounds[i==0?SoundId.MN_2_LOBBY:SoundId.MSC_ARTIC_FLASH_DELAY], true);
        // The stored value only ever rises: with 40 stored and a session best of 25, it stays 40.
        PlayerProgress.SetIntValue(DailyTaskType.DailyMaxCombo.ToString(), Mathf.Max(PlayerProgress.GetIntValue(DailyTaskType.DailyMaxCombo.ToString(), 0),highestCombo));
    }

    public virtual void OnPlayerDefeated(){}
    public virtual void OnShopOpened(){}
    public virtual void OnFocusChanged(bool state){}

    protected override void OnEscapeWithoutPopups()
    {
        base.OnEscapeWithoutPopups();
        // Escape with no popups open goes through the same check as the app losing focus.
        OnApplicationPause(true);
    }

    public virtual void OnComboReset(){}
    public virtual void OnPowerUpUsed(){}
    public virtual void OnPauseStateChanged(bool state){}
    public virtual void OnLevelCleared(){}
    public virtual void OnBossDefeated(){}

    public virtual void StartGame(){}

    /// <summary>
    /// Every multiple of 10 fires the animation trigger. Praise goes to 10, 20, 30 and 50, then to
    /// every multiple of 50 from 100 on. For example, combo 40 fires only the trigger, and 150
    /// shows AWESOME.
    /// </summary>
    public virtual void UpdateCombo(){
        int combo = gameController.ComboCount;
        if (comboText != null){
            comboText.text = 'x' + combo.ToString();
        }

        if (comboAnim != null){
            // The combo animation object is hidden whenever the combo is 0.
            comboAnim.gameObject.SetActive(combo > 0);
            if (combo > 0 && combo % 10 == 0){
                comboAnim.SetTrigger("activate");
            }
        }

        if (praiseText != null ){
            // This check comes before the 50 case, but both can't be true at once, because this
            // one needs at least 100.
            if (combo >=100 && combo %50 == 0){
                praiseText.gameObject.GetComponentInChildren<Text>().text = "AWESOME";
                praiseText.Show();
            }else if (combo == 50){
                praiseText.gameObject.GetComponentInChildren<Text>().text = "FANTASTIC";
                praiseText.Show();
            }else if (combo == 30){
                praiseText.gameObject.GetComponentInChildren<Text>().text = "WONDERFUL";
                praiseText.Show();
            }else if (combo == 20){
                praiseText.gameObject.GetComponentInChildren<Text>().text = "GREAT";
                praiseText.Show();
            }else if (combo == 10){
                praiseText.gameObject.GetComponentInChildren<Text>().text = "GOOD";
                praiseText.Show();
            }
        }
        highestCombo = Mathf.Max(highestCombo, combo);
    }

    /// <summary>
    /// Unity calls this with true when the app goes to the background; pausing is skipped if the
    /// game is already stopped.
    /// </summary>
    void OnApplicationPause(bool pausedState)
    {
        if(pausedState && !gameController.IsStopped)
        {
            PauseGame();
        }
    }

    public virtual void PauseGame(){}
    public virtual void OnMuteChanged(bool state){}
    
    public virtual void FinishGame(bool giveup){}
    public virtual void OnTutorialShown(){}
    public virtual void OnGameResumed(){}
    public virtual void OnReviveAccepted(){}
    public virtual void OnTimeLimitReached(){}
    public virtual void OnEnergyEmpty(){}
    public virtual void OnComboBroken(){}
    public virtual void OnRewardGranted(){}
    public virtual void OnSoundToggled(bool state){}
    public virtual void OnCoinsCollected(){}

    public override void QuickGoToScreen(ScreenType screenType, bool push)
    {
        switch (screenType)
        {
            // The three shop types share one canvas and differ only in the tab selected: Gold 0,
            // Diamond 1, Energy 2.
            case ScreenType.GoldShop:
                {
                    // With push false the canvas is switched on and its OnShow event raised
                    // directly instead of calling Show.
                    if (push) allItemShopCanvas.Show();
                    else
                    {
                        allItemShopCanvas.gameObject.SetActive(true);
                        allItemShopCanvas.OnShow.Invoke();
                    }
                    allItemShopController.SelectTab(0);
                }

                break;
             case ScreenType.DiamondShop:
                {
                    if (push) allItemShopCanvas.Show();
                    else
                    {
                        allItemShopCanvas.gameObject.SetActive(true);
                        allItemShopCanvas.OnShow.Invoke();
                    }
                    allItemShopController.SelectTab(1);
                }
                break;
             case ScreenType.EnergyShop:
                {
                    if (push) allItemShopCanvas.Show();
                    else
                    {
                        allItemShopCanvas.gameObject.SetActive(true);
                        allItemShopCanvas.OnShow.Invoke();
                    }
                   
                    allItemShopController.SelectTab(2);
                }
                break;
            default:
                // Any other screen type goes to the base scene controller.
                base.QuickGoToScreen(screenType, push);
                break;
        }
    }

    public void UpdateScore()
    {
        // Score display is optional; without it the score is simply not shown.
        if (scoreDisplay != null) scoreDisplay.ShowScore(gameController.Score);
    }
    
    
}
