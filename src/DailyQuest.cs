using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

/// <summary>
/// One asset per daily quest. The rewarded flag persists through PlayerProgress, not in the asset.
/// </summary>
[CreateAssetMenu(menuName = "Custom/Daily Quest")]
public class DailyQuest : ScriptableObject
{
    /// <summary>
    /// 퀘스트 제목
    /// </summary>
    public string title;
    public DailyTaskType type;
    public Giftable[] giftBox;
    public ActivationOperator activationRule;
    public int activationValue;

    #region properties
    /// <summary>
    /// 퀘스트 진행 정도
    /// </summary>
    public int value
    {
        get
        {
            // Progress is keyed by the enum name, so quests sharing a DailyTaskType read the same
            // counter. Renaming an enum member orphans saved progress.
            return PlayerProgress.GetIntValue(type.ToString(), 0);
        }
    }

    /// <summary>
    /// 퀘스트 보상을 이미 받음
    /// </summary>
    public bool rewarded
    {
        // Keyed by the asset name, so renaming the asset resets its claimed state. Two assets with
        // the same name share one flag.
        get { return PlayerProgress.GetBoolValue(name, false); }
        set { PlayerProgress.SetBoolValue(name, value); }
    }

    /// <summary>
    /// 퀘스트의 확률 계산
    /// </summary>
    public int weight
    {
        get
        {
            // 이미 보상을 획득한 퀘스트에 대하여
            if (rewarded)
            {
                // 음수를 반환함으로써 다음부터 당첨될 가능성을 없앰
                return -100;
            }

            // 조건에 부합하면
            if (MeetsActivationThreshold())
            {
                // 확률을 100으로 고정
                return 100;
            }
            else
            {
                // Not rewarded and not yet meeting the threshold gives 0, below a met quest's 100
                // but above a claimed quest's -100.
                return 0;
            }
        }
    }
    #endregion

    private Dictionary<string, object> parameters = new Dictionary<string, object>();

    private void OnEnable()
    {
        // Filled once when the asset loads, so an activationValue edited at runtime shows up in
        // description only after the next OnEnable.
        parameters["ACHIVE_VALUE"] = activationValue.ToString();
    }

    public string description
    {
        get
        {
            var text = string.Empty;
            switch (type)
            {
                case DailyTaskType.DailyKilledEnemy:
                    text = I2.Loc.ScriptLocalization.achievement_kill;
                    break;
                case DailyTaskType.DailyKilledBoss:
                    text = I2.Loc.ScriptLocalization.achievement_kill_boss;
                    break;
                case DailyTaskType.DailyCollectedGold:
                    text = I2.Loc.ScriptLocalization.achievement_collect_coin;
                    break;
                case DailyTaskType.DailyMaxCombo:
                    text = I2.Loc.ScriptLocalization.achievement_combo;
                    break;
                case DailyTaskType.DailyPassedEasyStage:
                    text = I2.Loc.ScriptLocalization.achievement_pass_easy;
                    break;
                case DailyTaskType.DailyPassedNormalStage:
                    text = I2.Loc.ScriptLocalization.achievement_pass_normal;
                    break;
                case DailyTaskType.DailyPassedHardStage:
                    text = I2.Loc.ScriptLocalization.achievement_pass_hard;
                    break;
            }

            // Replaces the ACHIVE_VALUE placeholder in the localized text. A type not listed above
            // leaves text empty and returns an empty string.
            I2.Loc.LocalizationManager.ApplyLocalizationParams(ref text, parameters);

            return text;
        }
    }

    /// <summary>
    /// 활성화 조건 충족 여부
    /// </summary>
    public bool MeetsActivationThreshold()
    {
        if (rewarded)
        {
            return false;
        }

        // An unlisted operator falls to default and is never met.
        switch (activationRule)
        {
            case ActivationOperator.Greater:
                // value has to be > activationValue
                if (value > activationValue)
                    return true;
                break;
            case ActivationOperator.GreaterOrEqual:
                // value has to be >= activationValue
                if (value >= activationValue)
                    return true;
                break;
            case ActivationOperator.Less:
                // value has to be < activationValue
                if (value < activationValue)
                    return true;
                break;
            case ActivationOperator.LessOrEqual:
                // value has to be <= activationValue
                if (value <= activationValue)
                    return true;
                break;
            case ActivationOperator.Equal:
                // value has to be == activationValue
                if (value == activationValue)
                    return true;
                break;
            default:
                return false;
        }

        return false;
    }

    public void ClaimAndGrantAll()
    {
        // Marked rewarded before granting gifts, so weight drops to -100 and
        // MeetsActivationThreshold returns false even if a Claim call throws partway through.
        // Gifts already granted stay granted, and the rest are not retried.
        rewarded = true;

        foreach (var gift in giftBox)
        {
            gift.Claim();
        }
    }

    /// <summary>
    /// Run for every quest in the pool on a new day: clears the claimed flag and the daily counter.
    /// </summary>
    public void ClearRewardedRecordReset()
    {
        rewarded = false;
        PlayerProgress.SetIntValue(type.ToString(), 0);
    }
}
