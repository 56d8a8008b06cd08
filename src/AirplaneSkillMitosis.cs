/*
 * Splits a boss into two copies over a timed sequence. Every public Begin method and Activate
 * start the same SplitSequence coroutine, and the other handlers and Deactivate do nothing. The
 * coroutine first takes the boss out of play: it sets canInvincible, stops firing, disables its
 * collider and FloatAround, and tweens it to (0, 1, 0). After a 4 second pause with the skill
 * animation, it takes a pooled Boss, copies the parent's stats onto it and wires it to the
 * spawner. It then puts the two bosses on either side of the centre and restores floating, firing
 * and colliders. The spawner, parent and airplanePrefab fields must be assigned before any of
 * these methods runs.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;

/// <summary>
/// Skill class that splits the boss into two copies
/// </summary>
public class AirplaneSkillMitosis : AirplaneSkill
{
	/// <summary>
	/// Receives the copy's Died and Killed events, so the spawner tracks the copy like any other
	/// enemy it spawned.
	/// </summary>
	public EnemySpawner spawner;
	public Boss parent;
	/// <summary>
	/// Source of the copy; it must yield a Boss through GetPooledInstance.
	/// </summary>
	public Airplane airplanePrefab;
	/// <summary>
	/// Optional; each use in SplitSequence is null-checked, so the split still happens without an
	/// animation.
	/// </summary>
	public Animator skillAnimator;
	public Spine.Unity.SkeletonAnimator parentSkeleton;

	public void OnSkillResumeA()
	{
	}

	public void OnSkillPauseB()
	{
	}

	/// <summary>
	/// Each call starts its own run of SplitSequence, so a second call before the first finishes
	/// takes and places a second copy.
	/// </summary>
	public void BeginDashSequence()
	{
		StartCoroutine(SplitSequence());
	}

	public void BeginShakeSequence()
	{
		StartCoroutine(SplitSequence());
	}

	public void OnSkillCancelC()
	{
	}

	public void BeginSpreadSequence()
	{
		StartCoroutine(SplitSequence());
	}

	public void OnSkillEndA()
	{
	}

	public void OnSkillPauseA()
	{
	}

	public void BeginSweepSequence()
	{
		StartCoroutine(SplitSequence());
	}

	public void BeginFloatSequenceC()
	{
		StartCoroutine(SplitSequence());
	}

	public void BeginWarpSequence()
	{
		StartCoroutine(SplitSequence());
	}

	public void BeginFloatSequenceD()
	{
		StartCoroutine(SplitSequence());
	}

	public void OnSkillEndD()
	{
	}

	public void OnSkillCancelA()
	{
	}

	public void BeginSpreadSequenceB()
	{
		StartCoroutine(SplitSequence());
	}

	public void BeginSpreadSequenceAlt()
	{
		StartCoroutine(SplitSequence());
	}

	public void BeginFloatSequence()
	{
		StartCoroutine(SplitSequence());
	}

	public void OnSkillResumeD()
	{
	}

	public void BeginRetreatSequence()
	{
		StartCoroutine(SplitSequence());
	}

	public void BeginBurstSequence()
	{
		StartCoroutine(SplitSequence());
	}

	public void BeginFloatSequenceB()
	{
		StartCoroutine(SplitSequence());
	}

	public void OnSkillResumeC()
	{
	}

	public void OnSkillStartA()
	{
	}

	public void OnSkillCancelD()
	{
	}

	public void OnSkillStartB()
	{
	}

	public void OnSkillCancelB()
	{
	}

	public void OnSkillEndC()
	{
	}

	public void BeginRecallSequence()
	{
		StartCoroutine(SplitSequence());
	}

	public void BeginSwapSequence()
	{
		StartCoroutine(SplitSequence());
	}

	/// <summary>
	/// The timeline is 2 s of travel, 2 s with useSkill set, then the split happens in one frame
	/// with no further waiting.
	/// </summary>
	private IEnumerator SplitSequence()
	{
		parent.canInvincible = true;
		parent.CeaseFire();
		// The same local is reused for the copy's collider, so the parent's must be re-enabled
		// before it is overwritten.
		Collider2D conlider = parent.GetComponent<Collider2D> ();
		if (conlider != null) {
			conlider.enabled = false;
		}
		parent.gameObject.GetComponent<FloatAround> ().enabled = false;
		// The 2 s tween matches the following 2 s wait, so the boss reaches (0, 1, 0) before the
		// animation starts.
		parent.transform.DOMove (new Vector3(0f, 1f, 0f), 2f, false).Restart();
		yield return new WaitForSeconds(2f);
		if (skillAnimator != null) {
			skillAnimator.SetBool ("useSkill", true);
		}
		yield return new WaitForSeconds(2f);
		if (skillAnimator != null) {
			skillAnimator.SetBool ("useSkill", false);
		}
		// The copy is taken from the pool at this point, so it does not appear until the animation
		// has ended.
		Boss anotherBoss = airplanePrefab.GetPooledInstance<Boss> ();
		anotherBoss.transform.position = new Vector3 (1f, 1f, 0f);
		anotherBoss.maxHealthPoint = parent.maxHealthPoint;
		// The copy starts at the parent's current health, not at full. A parent at 300 of 1000
		// yields a copy at 300 of 1000.
		anotherBoss.HealthPoint = parent.HealthPoint;
		anotherBoss.bulletDamage = parent.bulletDamage;
		anotherBoss.usedSkill = true;
		anotherBoss.Died += spawner.OnEnemyDied;
		anotherBoss.Killed += spawner.OnEnemyKilled;
		// The parent is snapped from x = 0 to x = -1 and the copy sits at x = 1, so the pair is
		// symmetric about the centre.
		parent.transform.position = new Vector3 (-1f, 1f, 0f);
		parent.gameObject.GetComponent<FloatAround> ().enabled = true;
		anotherBoss.gameObject.GetComponent<FloatAround> ().enabled = true;
		// Both fire only after they are placed, which lets firing resume from the new positions.
		parent.Fire(false);
		anotherBoss.Fire(false);
		if (conlider != null) {
			conlider.enabled = true;
		}
		conlider = anotherBoss.GetComponent<Collider2D> ();
		if (conlider != null) {
			conlider.enabled = true;
		}
		yield break;
	}

	public void BeginDashSequenceB()
	{
		StartCoroutine(SplitSequence());
	}

	public void BeginDashSequenceAlt()
	{
		StartCoroutine(SplitSequence());
	}

	public void OnSkillEndB()
	{
	}

	public void BeginFloatSequenceAlt()
	{
		StartCoroutine(SplitSequence());
	}

	public void BeginMitosisSequence()
	{
		StartCoroutine(SplitSequence());
	}

	public void BeginSplitSequence()
	{
		StartCoroutine(SplitSequence());
	}

	public void OnSkillStartC()
	{
	}

	public void OnSkillPauseC()
	{
	}

	public void BeginSwapSequenceAlt()
	{
		StartCoroutine(SplitSequence());
	}

	public void BeginChargeSequence()
	{
		StartCoroutine(SplitSequence());
	}

	public void BeginRetreatSequenceAlt()
	{
		StartCoroutine(SplitSequence());
	}

	public void OnSkillResumeB()
	{
	}

	/// <summary>
	/// Runs the same split as the Begin methods.
	/// </summary>
	public override void Activate()
	{
		StartCoroutine(SplitSequence());
	}

	public void OnSkillTickB()
	{
	}

	public void OnSkillTickA()
	{
	}

	public void BeginRetreatSequenceB()
	{
		StartCoroutine(SplitSequence());
	}

	/// <summary>
	/// A split already in progress keeps running, because this does not stop the coroutine.
	/// </summary>
	public override void Deactivate()
	{
	}
}
