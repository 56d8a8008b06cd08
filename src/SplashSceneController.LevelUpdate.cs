/*
 * Applies a server response of updated level data, then moves on to the menu scene. Each known
 * campaign id is looked up as a key in the parsed JSON. Its "level" number picks the bundled
 * StageData to load, the "data" string is saved through it, and the id is stored as that level's
 * version. Endless ids follow the same path but leave the in-memory level list alone. Both
 * handlers end by loading "Menu".
 */
using System.Linq;
using SimpleJSON;
using UnityEngine;

public partial class SplashSceneController : SceneController {
    private sealed partial class CallbackState {
        /// <summary>
        /// Failure of the level update request: logs it and goes on to the menu with the levels as
        /// they are.
        /// </summary>
        internal void HandleMenuError(long code, string error) {
            Debug.LogError(error);
            Owner.LoadScene("Menu");
        }

        /// <summary>
        /// Success handler that applies every level the response names and then opens the menu.
        /// </summary>
        internal void ApplyCampaignThenMenu(string response) {
            var campaignVersions = PlayerProgress.CampaignVersions;
            var json = JSON.Parse(response);

            // Only the first EntryCount ids are read, and ids missing from the response are
            // skipped.
            for (var i = 0; i < EntryCount; i++) {
                var id = EntryIds[i];
                var node = json[id.ToString()];
                if (node == null)
                    continue;

                var level = node["level"].AsInt;
                // Levels are numbered from one, so level 3 maps to index 2.
                var index = level - 1;

                var stageData = Resources.Load<StageData>("LevelData/Campaign/Campaign" + level);
                if (StageValidator.IsNull(stageData))
                    continue;

                string serializedStageData = node["data"];
                if (serializedStageData == null)
                    continue;

                stageData.SaveCampaignFile(serializedStageData);

                // An index at or past the end appends one element; with length 5, level 6 gives
                // index 5 and is appended.
                if (index < DataManager.Instance.gameLevels.Length)
                    DataManager.Instance.gameLevels[index] = stageData;
                else
                    DataManager.Instance.gameLevels =
                        DataManager.Instance.gameLevels.Concat(new[] {stageData}).ToArray();

                if (index < campaignVersions.Length)
                    campaignVersions[index] = id;
                else
                    campaignVersions = campaignVersions.Concat(new[] {id}).ToArray();
            }

            // Concat builds a new array, so the result must be written back to keep any appended
            // versions.
            PlayerProgress.CampaignVersions = campaignVersions;

            var endlessVersions = PlayerProgress.EndlessVersions;

            // Endless levels only update their version numbers, not DataManager's level list.
            for (var i = 0; i < EndlessCount; i++) {
                var id = EndlessIds[i];
                var node = json[id.ToString()];
                if (node == null)
                    continue;

                var level = node["level"].AsInt;
                var index = level - 1;

                var stageData = Resources.Load<StageData>("LevelData/Endless/Endless" + level);
                if (StageValidator.IsNull(stageData))
                    continue;

                string serializedStageData = node["data"];
                if (serializedStageData == null)
                    continue;

                stageData.SaveCampaignFile(serializedStageData);

                if (index < endlessVersions.Length)
                    endlessVersions[index] = id;
                else
                    endlessVersions = endlessVersions.Concat(new[] {id}).ToArray();
            }

            PlayerProgress.EndlessVersions = endlessVersions;
            // The menu is loaded only after both version arrays have been stored.
            Owner.LoadScene("Menu");
        }
    }
}
