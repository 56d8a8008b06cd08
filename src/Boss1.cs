/*
 * Runs a multi-part boss whose parts report damage through their Damaged event. Awake subscribes
 * AfterPartKilled to each part and OnDestroy unsubscribes, while OnEnable clears both tracking
 * dictionaries. When every part has died the boss takes a lethal hit; when every part has used its
 * skill during the first sequence, a second stage begins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Boss1 : Boss {
    public BossPart[] parts;

    /// <summary>
    /// Keyed by part, so repeated reports for one part count once; only the key count is read.
    /// </summary>
    Dictionary<BossPart, bool> allPartKilledDict = new Dictionary<BossPart, bool>();
    Dictionary<BossPart, bool> allSkillUsedDict = new Dictionary<BossPart, bool>();


    private IEnumerator Boss8Skill1() {
        yield return new WaitForSeconds(3);
        // Tweens to the mirrored height and back forever: a part at local y 2 swings between 2 and
        // -2 every 2.5 seconds.
        parts[1].transform.DOLocalMoveY(-parts[1].transform.localPosition.y, 2.5f).SetLoops(-1, LoopType.Yoyo).Restart();
        parts[2].transform.DOLocalMoveY(-parts[2].transform.localPosition.y, 2.5f).SetLoops(-1, LoopType.Yoyo).Restart();
    }
    public override void OnEnable()
    {
        base.OnEnable();
        allPartKilledDict = new Dictionary<BossPart, bool>();
        allSkillUsedDict = new Dictionary<BossPart, bool>();
    }
    public override void Awake() {
        base.Awake();

        foreach (var part in parts)
        {
            part.gameObject.SetActive(true);
            part.Damaged += AfterPartKilled;
        }
    }
    void OnDestroy()
    {
        foreach (var part in parts)
            part.Damaged -= AfterPartKilled;
    }
    void AfterPartKilled(BossPart part)
    {
        if (part.HealthPoint <= 0)
            allPartKilledDict[part] = true;

        if (allPartKilledDict.Keys.Count >= parts.Length)
        {
            Hit(float.MaxValue);
            return;
        }

        if (part.usedSkill)
            allSkillUsedDict[part] = true;

        // The second stage can start only while the sequence index is still below 1.
        if (currentSequenceIndex >= 1)
            return;
        if (allSkillUsedDict.Keys.Count >= parts.Length) Stage2Begin();
    }
    private void Stage2Begin()
    {
        foreach (var part in parts)
        {
            part.skill.Deactivate();
            if (!StageValidator.IsNull(part.animator)) part.animator.SetTrigger("switch");
        }
        HealthPoint = 0.4f * maxHealthPoint;
        StartCoroutine(ActiveNextSequence());
        StartCoroutine(Boss8Skill1());
    }

    public override void SetupAirplane(float hp, float dmg)
    {
        base.SetupAirplane(hp, dmg);
        // setup part
        foreach (var part in parts)
        {
            // Splits the boss health evenly: 900 over three parts gives each part 300.
            part.SetupAirplane(maxHealthPoint / parts.Length, bulletDamage);
        }
    }
}
