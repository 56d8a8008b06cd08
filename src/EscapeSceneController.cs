/*
 * Runs an escape-mode level. Awake hides the main canvas, sets the background from the first stage
 * entry and subscribes to speed-boost events. Start plays an intro flight with a pooled plane and
 * runs the base Start only after the canvas is shown. Once the game starts, a chase slider fills
 * with elapsed time and hits the player with maximum damage when it is full, while each boost
 * event pulls the slider back step by step. Pausing and finishing set the time scale to 0.
 */
using DG.Tweening;
using I2.Loc;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EscapeSceneController : MainPlaySceneController
{
	protected override void Awake()
	{
		base.Awake();
		this.mainCanvas.SetActive(false);
		PlayerProgress.AppliedPreItemSupport = 0f;
		this.gameController.canCount = false;
		LevelEnviroment levelEnviroment = SingletonScriptableObject<DataManager>.Instance.enviroments[this.levelData.diffs[0].background];
		this.gameController.background.MainTexture = levelEnviroment.background;
		LazySingleton<EventBus>.Instance.Subscribe(GameEvent.OnPlayerBoostSpeed, this.OnBoostSpeed);
	}

	protected override void Start()
	{
		// The intro moves a pooled plane from y -6 to the origin over 3 seconds, then boosts it to
		// y 6 in 0.5 seconds, returns it to the pool and starts the delayed canvas routine.
		Player component = SingletonScriptableObject<DataManager>.Instance.playerPlanes[PlayerProgress.SelectedAirplane].planePrefab.GetPooledInstance<Player>();
		component.tag = "Player";
		component.transform.position = new Vector3(0f, -6f, 0f);
		component.transform.DOMove(Vector3.zero, 3f, false).OnComplete(delegate
		{
			component.boostEff.SetActive(true);
			component.transform.DOMove(new Vector3(0f, 6f, 0f), 0.5f, false).OnComplete(delegate
			{
				component.boostEff.SetActive(false);
				component.ReturnToPool();
				this.StartCoroutine(this.ShowMainCanvasRoutine());
			}).Restart(true);
		}).Restart(true);
	}

	public override void StartGame()
	{
		base.StartGame();
		StageDiff stageDiff = this.levelData.diffs[0];
		this.gameController.StartGame(PlayerProgress.PlayerMaxLevel, stageDiff.waves, SingletonScriptableObject<DataManager>.Instance.enviroments[stageDiff.background], stageDiff.enemies);
		// The chase starts only with the game, so the intro never advances the slider.
		base.StartCoroutine(this.ChaseRoutine());
	}

	private IEnumerator ShowMainCanvasRoutine()
	{
		// Three one-second waits run after the plane leaves; then the warning is cleared, the
		// canvas appears and the base Start runs.
		yield return GameConstants.OneSecondWait;
		yield return GameConstants.OneSecondWait;
		yield return GameConstants.OneSecondWait;
		this.warnEnd.SetActive(false);
		this.mainCanvas.SetActive(true);
		base.Start();
	}

	private IEnumerator ChaseRoutine()
	{
		while (!this.gameController.IsStopped)
		{
			float delta = Time.deltaTime;
			// WaitForSeconds uses scaled time, so a time scale of 0 stalls the chase.
			yield return new WaitForSeconds(delta);
			this.chaseSlider.value += delta;
			// The warning shows within 5 of the end: with a maxValue of 60 it appears from 55.
			this.warnEnd.SetActive(this.chaseSlider.value >= this.chaseSlider.maxValue - 5f);
			// Slider clamps its value to maxValue, so exact equality is reached once the slider is
			// full.
			if (this.chaseSlider.value == this.chaseSlider.maxValue)
			{
				this.gameController.playerController.player.Hit(float.MaxValue);
				break;
			}
		}
		yield break;
	}

	private IEnumerator BoostRoutine()
	{
		// The knock-back is spread over the boost duration: a duration of 6 and a value of 3 give
		// one decrement every 2 seconds, three in total.
		WaitForSeconds waitInterval = new WaitForSeconds(SingletonScriptableObject<DataManager>.Instance.powerupBoostDuration / SingletonScriptableObject<DataManager>.Instance.powerupBoostValue);
		for (int i = 0; i < SingletonScriptableObject<DataManager>.Instance.powerupBoostValue; i++)
		{
			this.chaseSlider.value--;
			yield return waitInterval;
		}
		yield break;
	}

	private void OnBoostSpeed(object param)
	{
		this.StartCoroutine(this.BoostRoutine());
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		// Unsubscribing stops the event bus from calling into a destroyed controller.
		LazySingleton<EventBus>.Instance.Unsubscribe(GameEvent.OnPlayerBoostSpeed, this.OnBoostSpeed);
	}

	public override void PauseGame()
	{
		base.PauseGame();
		Time.timeScale = 0f;
		InfoPopup infoPopup = UnityEngine.Object.Instantiate<InfoPopup>(SingletonScriptableObject<DataManager>.Instance.infoPopupPrefab);
		string empty = string.Empty;
		string quit_confirm = ScriptLocalization.quit_confirm;
		Action onYes = delegate
		{
		};
		string yes = ScriptLocalization.yes.ToUpper();
		Action onNo = delegate
		{
			// Answering no restores normal time, so play resumes.
			Time.timeScale = 1f;
		};
		infoPopup.Show(empty, quit_confirm, onYes, yes, onNo, false);
	}

	public override void FinishGame(bool giveup)
	{
		base.FinishGame(giveup);
		this.gameController.playerController.OnGameFinish();
		Time.timeScale = 0f;
		this.gameController.playerController.HidePlayer(delegate
		{
		});
	}

	public GameObject mainCanvas;

	public GameObject warnEnd;

	public Slider chaseSlider;

	public StageData levelData;
}
