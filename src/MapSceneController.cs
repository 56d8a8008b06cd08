/*
 * Builds a level-select map: on Awake it spawns a marker at every map position, joins each marker
 * to the one before it with a line, and reveals unlocked areas. OnView then centers the scroll
 * view on the current level, may spawn a gift, places the plane marker and shows the star total.
 * Clicking a marker runs SelectLevel, which either shows a locked popup or fills the level panel.
 * ShowTutorial and OnEndTutorial bracket a walkthrough step in which only the first level's button
 * stays interactive.
 */
using DG.Tweening;
using I2.Loc;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MapSceneController : MonoBehaviour
{
	public SceneController sceneController;
	public ScrollRectEnsureVisible scrollRect;
	public Level levelNormalPrefab;
	public Level levelBossPrefab;
	public Level levelSpecialPrefab;
	public RectTransform[] levelPositions;
	public RectTransform[] giftPositions;
	public LevelPanel levelPanel;
	public UIController levelCanvas;
	public PreItemShopPanel preItemShopPanel;
	public GameObject lineContainer;
	public RawImage linePrefab;
	public RectTransform planeThumb;
	public UnlockArea unlockAreaDict;
	public GameObject giftPrefab;
	public Text starTotal;

	/// <summary>
	/// Set by SetupLevel for index 0 and used by both tutorial methods.
	/// </summary>
	Button firstLevelButton;

	void Awake()
	{
		for (int i = 0; i < levelPositions.Length; i++)
		{
			// Indices 4, 9, 14 and so on (every fifth marker) use the boss prefab.
			if (i % 5 == 4)
			{
				Level level = Instantiate(levelBossPrefab);
				SetupLevel(level, i);
			}
			else
			{
				Level level = Instantiate(levelNormalPrefab);
				SetupLevel(level, i);
			}
		}
	}
	public void OpenPreItemShop(PreItem item) { preItemShopPanel.UpdateView(item); }

	void GoToMainPlay() { sceneController.LoadScene("MainPlay"); }
	void GoToPlaneShop() { sceneController.QuickGoToScreen(ScreenType.PlaneShop, true); }

	void DrawLine(Level levelRef, int id)
	{
		if (id >= levelPositions.Length) return;
		// Index 0 has no predecessor, so it gets no line.
		if (id <= 0) return;
		RawImage line = Instantiate(linePrefab);
		line.transform.SetParent(lineContainer.transform, false);
		RectTransform lineTransform = line.GetComponent<RectTransform>();

		RectTransform levelPos1 = levelPositions[id];
		RectTransform levelPos2 = levelPositions[id - 1];
		// The line starts at this marker and is stretched to the distance to the previous marker,
		// then rotated toward it.
		lineTransform.localPosition = levelPos1.localPosition;

		float distance = Vector3.Distance(levelPos1.localPosition, levelPos2.localPosition);
		lineTransform.sizeDelta = new Vector2(distance, lineTransform.sizeDelta.y);
		Rect uvRect = line.uvRect;
		// The UV width grows with length so the texture repeats every 20 units; a distance of 100
		// gives a width of 5.
		uvRect.width = distance / 20f;
		line.uvRect = uvRect;

		Vector3 direction = levelPos2.position - levelPos1.position;
		// Vector3.Angle is unsigned (0 to 180), so the sign is chosen here. For example, a
		// previous marker straight below gives 90 times -1, so a rotation of -90.
		float corner = levelPos1.position.y < levelPos2.position.y ? 1 : -1;
		line.transform.rotation = Quaternion.Euler(0, 0, Vector3.Angle(Vector3.right, direction) * corner);

		if (StageValidator.MeetsStarRequirement(id))
			line.color = new Color(0, 210 / 255f, 1);
		else line.color = new Color(0.3f, 0.3f, 0.3f);
	}

	void SetupLevel(Level levelRef, int id)
	{
		RectTransform levelPos = levelPositions[id];
		levelRef.GetComponent<RectTransform>().SetParent(levelPos, false);
		levelRef.SetLevelData(id);
		// The lambda captures this call's id parameter, so each button selects its own index.
		levelRef.button.onClick.AddListener(delegate { SelectLevel(id); });
		if (id == 0) firstLevelButton = levelRef.button;
		DrawLine(levelRef, id);

		// check Unlock Area.
		if (id <= PlayerProgress.PlayerMaxLevel)
		{
			if (unlockAreaDict.ContainsKey(id))
			{
				GameObject unlock = unlockAreaDict[id];
				if (unlock != null) unlock.SetActive(true);
			}
		}
	}

	void SpawnGift()
	{
		if (PlayerProgress.PlayerWinCount <= 0) return;
		if (giftPositions.Length <= 0) return;
		// The counter is reset, so the next view spawns no gift until another win.
		PlayerProgress.PlayerWinCount = 0;

		Transform point = giftPositions[0];
		float minDistance = Mathf.Infinity;
		// Viewport center; the loop keeps the gift position whose squared viewport distance to it
		// is smallest.
		Vector3 cameraPosition = new Vector3(0.5f, 0.5f, 0.0f);
		foreach (Transform gift in giftPositions)
		{
			float distance = (Camera.main.WorldToViewportPoint(gift.position) - cameraPosition).sqrMagnitude;
			if (distance < minDistance)
			{
				minDistance = distance;
				point = gift;
			}
		}
		Instantiate(giftPrefab, point, false);
	}

	public void SelectLevel(int id)
	{
		// Checks run in order: progress, configured level count, then stars. Only a level passing
		// all three moves the plane.
		if (id > PlayerProgress.PlayerMaxLevel)
		{
			InfoPopup popup = Instantiate(SingletonScriptableObject<DataManager>.Instance.infoPopupPrefab);
			popup.Show(ScriptLocalization.stage_locked, ScriptLocalization.stage_locked_order);
			return;
		}

		if (id >= SingletonScriptableObject<DataManager>.Instance.gameLevels.Length)
		{
			InfoPopup popup = Instantiate(SingletonScriptableObject<DataManager>.Instance.infoPopupPrefab);
			popup.Show(ScriptLocalization.stage_locked, ScriptLocalization.stage_locked_unavailable);
			return;
		}

		int starRequired;

		if (!StageValidator.MeetsStarRequirement(id, out starRequired))
		{
			InfoPopup popup = Instantiate(SingletonScriptableObject<DataManager>.Instance.infoPopupPrefab);
			var str = ScriptLocalization.stage_locked_star;
			var parameters = new Dictionary<string, object>
			{
				["STAR"] = starRequired.ToString()
			};
			LocalizationManager.ApplyLocalizationParams(ref str, parameters);
			popup.Show(ScriptLocalization.stage_locked, str);
			return;
		}

		RectTransform levelPos = levelPositions[id];
		planeThumb.transform.position = levelPos.position;

		PlayerProgress.SelectedLevel = id;
		StageData stageData = SingletonScriptableObject<DataManager>.Instance.gameLevels[id];
		List<StageData2> savedData = PlayerProgress.Levels;
		// A level with no saved entry gets empty stats.
		StageData2 stats = id < savedData.Count ? savedData[id] : new StageData2();
		// The panel shows the 1-based number.
		levelPanel.UpdateViewWithLevel(stats, stageData, id + 1, () => GoToMainPlay(), () => GoToPlaneShop());
		levelCanvas.Show();
	}

	public void OnView()
	{
		bool canGetNewLevel = PlayerProgress.UnlockNewLevel;
		// After a new unlock, focus goes to the max level; otherwise it goes to the last viewed
		// one.
		int id = canGetNewLevel ? PlayerProgress.PlayerMaxLevel : PlayerProgress.ViewedLevel;
		SnapToLevel(id);

		SpawnGift();
		MovePlaneToLevel(id, canGetNewLevel);
		// Each configured level is worth 3 stars, so 20 levels gives "n/60".
		starTotal.text = string.Format("{0}/{1}", PlayerProgress.GetTotalStars(), SingletonScriptableObject<DataManager>.Instance.gameLevels.Length * 3);
	}

	void MovePlaneToLevel(int id, bool getNew)
	{
		// Clamps to the last index valid for both the map positions and the configured levels.
		id = Mathf.Min(new int[] { id, levelPositions.Length - 1, SingletonScriptableObject<DataManager>.Instance.gameLevels.Length - 1 });
		// Steps back recursively to the nearest level that meets its star requirement; index 0
		// always stops the walk. The recursive call turns off the animation.
		if (id != 0 && !StageValidator.MeetsStarRequirement(id))
		{
			MovePlaneToLevel(id - 1, false);
		}
		else
		{
			// The plane glides from the previous marker over one second; the last map position
			// just jumps.
			if (getNew && id < levelPositions.Length - 1)
			{
				RectTransform prePos = levelPositions[id - 1];
				RectTransform curPos = levelPositions[id];
				planeThumb.position = prePos.position;
				planeThumb.DOPath(new[] { prePos.position, curPos.position }, 1.0f, PathType.CatmullRom, PathMode.TopDown2D).Restart();
			}
			else
			{
				RectTransform curPos = levelPositions[id];
				planeThumb.position = curPos.position;
			}
		}
	}

	public void SnapToLevel(int id)
	{
		id = Mathf.Min(new int[] { id, levelPositions.Length - 1, SingletonScriptableObject<DataManager>.Instance.gameLevels.Length - 1 });

		RectTransform object2focus = levelPositions[id];
		scrollRect.CenterToItem(object2focus);
	}

	public void ShowTutorial(Action<Vector3> callback)
	{
		StartCoroutine(WaitForTutorialButton(callback));
	}

	IEnumerator WaitForTutorialButton(Action<Vector3> callback)
	{
		// Waits one second once if the button is not set yet, then carries on.
		if (firstLevelButton == null)
		{
			yield return new WaitForSeconds(1);
		}

		// Every other button found is disabled, through its CanvasGroup when it has one. The first
		// level's button instead gets OnEndTutorial. The callback receives that button's world
		// position.
		UnityEngine.UI.Button[] buttonList = FindObjectsOfType<UnityEngine.UI.Button>();
		foreach (UnityEngine.UI.Button button in buttonList)
		{
			if (button.GetInstanceID() == firstLevelButton.GetInstanceID())
			{
				button.onClick.AddListener(OnEndTutorial);
			}
			else
			{
				CanvasGroup group = button.GetComponent<CanvasGroup>();
				if (group != null) group.interactable = false;
				else button.interactable = false;
			}
		}

		callback(firstLevelButton.transform.position);
	}

	public void OnEndTutorial()
	{
		// The listener is removed so the step ends once. Then every button found is re-enabled
		// before the walkthrough event is published.
		firstLevelButton.onClick.RemoveListener(OnEndTutorial);

		UnityEngine.UI.Button[] buttonList = FindObjectsOfType<UnityEngine.UI.Button>();
		foreach (UnityEngine.UI.Button button in buttonList)
		{
			CanvasGroup group = button.GetComponent<CanvasGroup>();
			if (group != null) group.interactable = true;
			else button.interactable = true;
		}

		LazySingleton<EventBus>.Instance.Publish(GameEvent.OnNextStepWalkthrough, null);
	}
}
