/*
 * A boss enemy that fires from a list of bullet-spawner groups and moves to the next group each
 * time its health drops below the current group's remaining-health fraction. Hit applies damage,
 * may activate a one-time skill, and, unless advancing is manual, starts the transition coroutine.
 * That coroutine pauses movement, stops the current group, waits for the matching animation, then
 * fires the next group.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boss : Airplane
{
	public IEnumerator ActiveNextSequence()
	{
		// With remainHp 0.6 and max health 1000, the boss advances once health falls below 600;
		// the last group never advances.
		if (this.currentSequenceIndex < this.bulletSpawnerSequences.Length - 1 && this.HealthPoint < this.maxHealthPoint * this.bulletSpawnerSequences[this.currentSequenceIndex].remainHp)
		{
			if (!StageValidator.IsNull(this.cachedBaseMove))
			{
				this.cachedBaseMove.Pause();
			}
			foreach (BulletSpawner bulletSpawner in this.bulletSpawnerSequences[this.currentSequenceIndex].bulletSpawners)
			{
				bulletSpawner.CeaseFire();
			}
			this.currentSequenceIndex++;
			if (!StageValidator.IsNull(this.animator))
			{
				this.animator.SetTrigger("switch");
				// The collider stays off during the switch animation, so hits cannot land
				// mid-transition.
				Collider2D component = base.gameObject.GetComponent<Collider2D>();
				if (!StageValidator.IsNull(component))
				{
					component.enabled = false;
				}
				// Stage names are one-based: after the index becomes 1, this waits for clip
				// "loop_stage2".
				yield return new WaitUntil(() => this.animator.GetCurrentAnimatorClipInfo(0)[0].clip.name.Equals("loop_stage" + (this.currentSequenceIndex + 1)));
				if (!StageValidator.IsNull(component))
				{
					component.enabled = true;
				}
			}
			this.Fire(false);
			if (!StageValidator.IsNull(this.cachedBaseMove))
			{
				this.cachedBaseMove.UnPause();
			}
		}
		yield break;
	}

	protected virtual void Start()
	{
		this.cachedBaseMove = base.gameObject.GetComponent<BaseMove>();
	}

	public override void Hit(float damage)
	{
		base.Hit(damage);
		// Because usedSkill is set before Activate, the skill fires at most once, whether from Hit
		// or Fire.
		if (!StageValidator.IsNull(this.skill) && this.HealthPoint < this.maxHealthPoint * this.activeSkill && !this.usedSkill)
		{
			this.usedSkill = true;
			this.skill.Activate();
		}
		if (!this.manualActiveSquence)
		{
			base.StartCoroutine(this.ActiveNextSequence());
		}
	}

	public override void CeaseFire()
	{
		base.CeaseFire();
		// Clamping keeps the index inside the array before it is used below.
		this.currentSequenceIndex = Mathf.Clamp(this.currentSequenceIndex, 0, this.bulletSpawnerSequences.Length - 1);
		foreach (BulletSpawner bulletSpawner in this.bulletSpawnerSequences[this.currentSequenceIndex].bulletSpawners)
		{
			bulletSpawner.CeaseFire();
		}
		if (!StageValidator.IsNull(this.skill))
		{
			this.skill.Deactivate();
		}
	}

	public override void ReturnToPool()
	{
		base.StartCoroutine(this.DelayedReturnToPool());
	}

	private IEnumerator DelayedReturnToPool()
	{
		Collider2D component = base.gameObject.GetComponent<Collider2D>();
		if (!StageValidator.IsNull(component))
		{
			component.enabled = false;
		}
		// A real-time wait runs regardless of Time.timeScale.
		yield return new WaitForSecondsRealtime(2f);
		base.ReturnToPool();
		yield break;
	}

	public override void Fire(bool bulletModOverride = false)
	{
		foreach (BulletSpawner bulletSpawner in this.bulletSpawnerSequences[this.currentSequenceIndex].bulletSpawners)
		{
			// Each spawner takes the boss's current damage before firing.
			bulletSpawner.bulletDamage = base.bulletDamage;
			bulletSpawner.Fire(false);
		}
		if (this.skill != null && this.HealthPoint < this.maxHealthPoint * this.activeSkill && !this.usedSkill)
		{
			this.usedSkill = true;
			this.skill.Activate();
		}
	}

	public BulletSpawnerSequence[] bulletSpawnerSequences;

	public bool manualActiveSquence;

	protected int currentSequenceIndex;

	public AirplaneSkill skill;

	public bool usedSkill;

	[Range(0f, 1f)]
	public float activeSkill = 0.5f;

	public bool canInvincible;

	protected BaseMove cachedBaseMove;
}
