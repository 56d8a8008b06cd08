/*
 * On Start, looks up the selected level's stage data and writes the mission text for the selected
 * difficulty into the attached Text component.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class MissionText : MonoBehaviour
{
    private void Start()
    {
        int levelIndex = PlayerProgress.SelectedLevel;
        StageData stageData = SingletonScriptableObject<DataManager>.Instance.gameLevels[levelIndex];
        GetComponent<Text>().text = stageData.diffs[PlayerProgress.SelectedLevelDifficulty].mission.GetMissionText();
    }
}
