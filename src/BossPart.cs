/*
 * An airplane part that fires its skill once when health drops below a fraction of its maximum,
 * raises Damaged on every hit, and is deactivated instead of pooled.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class BossPart : Airplane
{
    public delegate void DamagedHandler(BossPart bp);
    public event DamagedHandler Damaged;

    [Range(0,1)] public float activeSkill = 0.5f;

    public AirplaneSkill skill;

    public bool usedSkill;

    public override void Hit(float damage)
    {
        base.Hit(damage);
        // With activeSkill 0.5 and maxHealthPoint 200, the skill fires once health falls below
        // 100.
        if (skill != null && HealthPoint < maxHealthPoint * activeSkill && !usedSkill)
        {
            usedSkill = true;
            skill.Activate();
        }

        if (Damaged != null) Damaged(this);

    }

    public override void ReturnToPool()
    {
        gameObject.SetActive(false);
    }

    public override void OnEnable()
    {
        base.OnEnable();
        // Re-arms the one-shot skill each time the part is re-enabled.
        usedSkill = false;
    }

}
