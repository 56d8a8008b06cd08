/*
 * Readies boss airplanes and then switches them on after a wait. Every wave method, and
 * OnCompleteMove, calls the inherited CreateRestTweenI at once and then starts the
 * ActivateAfterDelay coroutine with its own delay in seconds. When the wait ends, the coroutine
 * enables the airplane's Collider2D if it has one and calls OnBossSpawnedStep16, which this class
 * overrides. Every OnBossSpawnedStep method here runs the base class's step 16 first. Then, for a
 * Boss whose skill is an AirplaneSkillMitosis, it stores this spawner in that skill's spawner
 * field.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Spawns bosses wave by wave: each spawn method readies the airplane straight away, then activates
/// it after a per-wave delay. The numbered steps keep the base behaviour and additionally link
/// mitosis bosses back to this spawner.
/// </summary>
public class BossSpawner : EnemySpawner
{

    /// <summary>
    /// The wait is 979 seconds, about 16 minutes 19 seconds of scaled game time. CreateRestTweenI
    /// always runs before the coroutine starts, so the airplane is readied at once and activated
    /// only after that wait.
    /// </summary>
    public void SpawnThirteenthWave(Airplane airplane, int level)
    {
        CreateRestTweenI(airplane, level);
        // StartCoroutine runs on this spawner, so the delayed activation depends on this
        // component's GameObject staying active. Deactivating or destroying it stops the wait, and
        // neither the collider enable nor step 16 then runs for this airplane.
        StartCoroutine(ActivateAfterDelay(979, airplane, level));
    }

    public void SpawnNinthWave(Airplane airplane, int level)
    {
        CreateRestTweenI(airplane, level);
        StartCoroutine(ActivateAfterDelay(1341, airplane, level));
    }

    public void SpawnFifthWave(Airplane airplane, int level)
    {
        CreateRestTweenI(airplane, level);
        StartCoroutine(ActivateAfterDelay(425, airplane, level));
    }

    public void SpawnSecondWave(Airplane airplane, int level)
    {
        CreateRestTweenI(airplane, level);
        StartCoroutine(ActivateAfterDelay(1132, airplane, level));
    }

    public void SpawnThirdWave(Airplane airplane, int level)
    {
        CreateRestTweenI(airplane, level);
        // The f suffix here and on a few other waves changes nothing. Integer literals elsewhere
        // convert implicitly to the same float delay; here it is 1391 seconds, about 23 minutes 11
        // seconds.
        StartCoroutine(ActivateAfterDelay(1391f, airplane, level));
    }

    public void SpawnFirstWave(Airplane airplane, int level)
    {
        CreateRestTweenI(airplane, level);
        StartCoroutine(ActivateAfterDelay(537, airplane, level));
    }

    public void SpawnTwentiethWave(Airplane airplane, int level)
    {
        CreateRestTweenI(airplane, level);
        // 1935 seconds, or 32 minutes 15 seconds, is the longest wait among the wave methods.
        StartCoroutine(ActivateAfterDelay(1935, airplane, level));
    }

    public void SpawnEleventhWave(Airplane airplane, int level)
    {
        CreateRestTweenI(airplane, level);
        StartCoroutine(ActivateAfterDelay(1020, airplane, level));
    }

    public void SpawnEighteenthWave(Airplane airplane, int level)
    {
        CreateRestTweenI(airplane, level);
        StartCoroutine(ActivateAfterDelay(1829, airplane, level));
    }

    public void SpawnFourthWave(Airplane airplane, int level)
    {
        CreateRestTweenI(airplane, level);
        StartCoroutine(ActivateAfterDelay(607f, airplane, level));
    }

    public void SpawnTwelfthWave(Airplane airplane, int level)
    {
        CreateRestTweenI(airplane, level);
        StartCoroutine(ActivateAfterDelay(488, airplane, level));
    }

    public void SpawnNineteenthWave(Airplane airplane, int level)
    {
        CreateRestTweenI(airplane, level);
        StartCoroutine(ActivateAfterDelay(1464f, airplane, level));
    }

    public void SpawnTwentyFirstWave(Airplane airplane, int level)
    {
        CreateRestTweenI(airplane, level);
        StartCoroutine(ActivateAfterDelay(1154f, airplane, level));
    }

    public void SpawnSixteenthWave(Airplane airplane, int level)
    {
        CreateRestTweenI(airplane, level);
        StartCoroutine(ActivateAfterDelay(282, airplane, level));
    }

    public void SpawnEighthWave(Airplane airplane, int level)
    {
        CreateRestTweenI(airplane, level);
        StartCoroutine(ActivateAfterDelay(967, airplane, level));
    }

    public void SpawnTenthWave(Airplane airplane, int level)
    {
        CreateRestTweenI(airplane, level);
        // This is the shortest wave wait: 10 seconds, so the collider comes on and step 16 runs
        // soon after the ready step.
        StartCoroutine(ActivateAfterDelay(10, airplane, level));
    }

    public void SpawnFifteenthWave(Airplane airplane, int level)
    {
        CreateRestTweenI(airplane, level);
        StartCoroutine(ActivateAfterDelay(918, airplane, level));
    }

    public void SpawnSeventhWave(Airplane airplane, int level)
    {
        CreateRestTweenI(airplane, level);
        StartCoroutine(ActivateAfterDelay(102, airplane, level));
    }

    public void SpawnSixthWave(Airplane airplane, int level)
    {
        CreateRestTweenI(airplane, level);
        StartCoroutine(ActivateAfterDelay(1583, airplane, level));
    }

    public void SpawnSeventeenthWave(Airplane airplane, int level)
    {
        CreateRestTweenI(airplane, level);
        StartCoroutine(ActivateAfterDelay(1096f, airplane, level));
    }

    public void SpawnFourteenthWave(Airplane airplane, int level)
    {
        CreateRestTweenI(airplane, level);
        StartCoroutine(ActivateAfterDelay(1092, airplane, level));
    }
    /// <summary>
    /// This does the same two steps as the wave methods, but with a 2-second wait, the shortest in
    /// this class. It has no wave choice, so every caller gets the same timing.
    /// </summary>
    public void OnCompleteMove(Airplane airplane, int level)
    {
        CreateRestTweenI(airplane, level);
        StartCoroutine(ActivateAfterDelay(2, airplane, level));
    }

	/// <summary>
	/// This is the activation half of every spawn. WaitForSeconds counts scaled time, so a change
	/// to Time.timeScale stretches or holds the wait; at timeScale 0 it never finishes. The
	/// airplane and level are captured when the coroutine starts and are used unchanged after the
	/// wait.
	/// </summary>
	IEnumerator ActivateAfterDelay(float delay, Airplane airplane, int level) {
		yield return new WaitForSeconds (delay);
		// An airplane without a Collider2D is still activated: the null check only skips the
		// enable, and step 16 runs either way.
		Collider2D collider = airplane.GetComponent<Collider2D> ();
		if (collider != null) {
			collider.enabled=true;
		}
		// This call is virtual, so it reaches the override of step 16 in this class, or in a
		// further subclass, rather than the base version directly. That is how the mitosis
		// hand-off follows activation.
		OnBossSpawnedStep16 (airplane, level);
	}

	/// <summary>
	/// Apart from 16, the numbered steps are not overrides. Each one calls
	/// base.OnBossSpawnedStep16, not a base step with its own number, and then does the mitosis
	/// hand-off. For a non-Boss airplane, or a Boss with another skill or none, only the base step
	/// has an effect.
	/// </summary>
	protected void OnBossSpawnedStep01(Airplane airplane, int level)
	{
		base.OnBossSpawnedStep16(airplane, level);
		if (airplane is Boss)
		{
			Boss boss = airplane as Boss;
			// The is test checks the runtime type, so a skill whose class derives from
			// AirplaneSkillMitosis also gets the spawner.
			if (boss.skill != null && boss.skill is AirplaneSkillMitosis)
			{
				AirplaneSkillMitosis skill = boss.skill as AirplaneSkillMitosis;
				// This gives the mitosis skill the spawner it uses to place the copies. Each
				// step below repeats this hand-off after its own base step, so any boss
				// reaching any of these steps gets it.
				skill.spawner = this;
				return;
			}
		}
	}

	/// <summary>
	/// This is the same pattern as step 01, with base step 16 first and the spawner link after, so
	/// reordering the two would let the base step run after the skill already holds this spawner.
	/// </summary>
	protected void OnBossSpawnedStep02(Airplane airplane, int level)
	{
		base.OnBossSpawnedStep16(airplane, level);
		if (airplane is Boss)
		{
			Boss boss = airplane as Boss;
			if (boss.skill != null && boss.skill is AirplaneSkillMitosis)
			{
				AirplaneSkillMitosis skill = boss.skill as AirplaneSkillMitosis;
				skill.spawner = this;
				return;
			}
		}
	}

	protected void OnBossSpawnedStep05(Airplane airplane, int level)
	{
		// Like every numbered step here, this runs the base version of step 16 first.
		base.OnBossSpawnedStep16(airplane, level);
		if (airplane is Boss)
		{
			Boss boss = airplane as Boss;
			if (boss.skill != null && boss.skill is AirplaneSkillMitosis)
			{
				AirplaneSkillMitosis skill = boss.skill as AirplaneSkillMitosis;
				skill.spawner = this;
				return;
			}
		}
	}

	/// <summary>
	/// This step behaves identically to the others; the extra space in the condition has no effect.
	/// </summary>
	protected void OnBossSpawnedStep06(Airplane airplane, int level)
	{
		base.OnBossSpawnedStep16(airplane, level);
		if (airplane is Boss)
		{
			Boss boss = airplane as Boss;
			if (boss.skill != null &&  boss.skill is AirplaneSkillMitosis)
			{
				AirplaneSkillMitosis skill = boss.skill as AirplaneSkillMitosis;
				skill.spawner = this;
				return;
			}
		}
	}

	protected void OnBossSpawnedStep09(Airplane airplane, int level)
	{
		base.OnBossSpawnedStep16(airplane, level);
		if (airplane is Boss)
		{
			Boss boss = airplane as Boss;
			if (boss.skill != null && boss.skill is AirplaneSkillMitosis)
			{
				AirplaneSkillMitosis skill = boss.skill as AirplaneSkillMitosis;
				skill.spawner = this;
				return;
			}
		}
	}

	protected void OnBossSpawnedStep10(Airplane airplane, int level)
	{
		base.OnBossSpawnedStep16(airplane, level);
		if (airplane is Boss)
		{
			Boss boss = airplane as Boss;
			if (boss.skill != null && boss.skill is AirplaneSkillMitosis)
			{
				AirplaneSkillMitosis skill = boss.skill as AirplaneSkillMitosis;
				skill.spawner = this;
				return;
			}
		}
	}
		
	protected void OnBossSpawnedStep08(Airplane airplane, int level)
	{
		base.OnBossSpawnedStep16(airplane, level);
		if (airplane is Boss)
		{
			Boss boss = airplane as Boss;
			if (boss.skill != null && boss.skill is AirplaneSkillMitosis)
			{
				AirplaneSkillMitosis skill = boss.skill as AirplaneSkillMitosis;
				skill.spawner = this;
				return;
			}
		}
	}

	protected void OnBossSpawnedStep07(Airplane airplane, int level)
	{
		base.OnBossSpawnedStep16(airplane, level);
		if (airplane is Boss)
		{
			Boss boss = airplane as Boss;
			if (boss.skill != null && boss.skill is AirplaneSkillMitosis)
			{
				AirplaneSkillMitosis skill = boss.skill as AirplaneSkillMitosis;
				skill.spawner = this;
				return;
			}
		}
	}

    /// <summary>
    /// Calling through base binds non-virtually to the parent class's step 16. So even a subclass
    /// that overrides step 16 again does not change what this line runs.
    /// </summary>
    protected void OnBossSpawnedStep13(Airplane airplane, int level)
    {
        base.OnBossSpawnedStep16(airplane, level);
        if (airplane is Boss)
        {
            Boss boss = airplane as Boss;
            if (boss.skill != null && boss.skill is AirplaneSkillMitosis)
            {
                AirplaneSkillMitosis skill = boss.skill as AirplaneSkillMitosis;
                skill.spawner = this;
                return;
            }
        }
    }

    protected void OnBossSpawnedStep15(Airplane airplane, int level)
	{
		base.OnBossSpawnedStep16(airplane, level);
		if (airplane is Boss)
		{
			Boss boss = airplane as Boss;
			if (boss.skill != null &&  boss.skill is AirplaneSkillMitosis)
			{
				AirplaneSkillMitosis skill = boss.skill as AirplaneSkillMitosis;
				skill.spawner = this;
				return;
			}
		}
	}

	/// <summary>
	/// This is the only step that overrides the base, and ActivateAfterDelay reaches it through
	/// virtual dispatch. The base call comes first, so whatever the base step sets up is in place
	/// before skill.spawner is assigned. A repeated call for the same boss stores the same spawner
	/// again.
	/// </summary>
	protected override void OnBossSpawnedStep16(Airplane airplane, int level)
	{
		base.OnBossSpawnedStep16(airplane, level);
		if (airplane is Boss)
		{
			Boss boss = airplane as Boss;
			if (boss.skill != null && boss.skill is AirplaneSkillMitosis)
			{
				AirplaneSkillMitosis skill = boss.skill as AirplaneSkillMitosis;
				// The skill keeps a reference to this component. If the spawner is destroyed while
				// the boss lives, Unity's overloaded equality makes that stored reference compare
				// equal to null.
				skill.spawner = this;
				return;
			}
		}
	}

	protected void OnBossSpawnedStep17(Airplane airplane, int level)
	{
		base.OnBossSpawnedStep16(airplane, level);
		if (airplane is Boss)
		{
			Boss boss = airplane as Boss;
			if (boss.skill != null && boss.skill is AirplaneSkillMitosis)
			{
				AirplaneSkillMitosis skill = boss.skill as AirplaneSkillMitosis;
				skill.spawner = this;
				return;
			}
		}
	}

	/// <summary>
	/// This is the same body as step 16's override, but it is a separate non-virtual method, so a
	/// subclass cannot redirect it by overriding.
	/// </summary>
	protected void OnBossSpawnedStep04(Airplane airplane, int level)
	{
		base.OnBossSpawnedStep16(airplane, level);
		if (airplane is Boss)
		{
			Boss boss = airplane as Boss;
			if (boss.skill != null && boss.skill is AirplaneSkillMitosis)
			{
				AirplaneSkillMitosis skill = boss.skill as AirplaneSkillMitosis;
				skill.spawner = this;
				return;
			}
		}
	}

	protected void OnBossSpawnedStep14(Airplane airplane, int level)
	{
		base.OnBossSpawnedStep16(airplane, level);
		if (airplane is Boss)
		{
			Boss boss = airplane as Boss;
			if (boss.skill != null && boss.skill is AirplaneSkillMitosis)
			{
				AirplaneSkillMitosis skill = boss.skill as AirplaneSkillMitosis;
				skill.spawner = this;
				return;
			}
		}
	}

	protected void OnBossSpawnedStep18(Airplane airplane, int level)
	{
		base.OnBossSpawnedStep16(airplane, level);
		if (airplane is Boss)
		{
			Boss boss = airplane as Boss;
			if (boss.skill != null && boss.skill is AirplaneSkillMitosis)
			{
				AirplaneSkillMitosis skill = boss.skill as AirplaneSkillMitosis;
				skill.spawner = this;
				return;
			}
		}
	}

	/// <summary>
	/// Like the other numbered steps, the spawner link is made only when the airplane's runtime
	/// type is Boss; other airplanes get just the base step.
	/// </summary>
	protected void OnBossSpawnedStep20(Airplane airplane, int level)
	{
		base.OnBossSpawnedStep16(airplane, level);
		if (airplane is Boss)
		{
			Boss boss = airplane as Boss;
			if (boss.skill != null && boss.skill is AirplaneSkillMitosis)
			{
				AirplaneSkillMitosis skill = boss.skill as AirplaneSkillMitosis;
				skill.spawner = this;
				return;
			}
		}
	}

	protected void OnBossSpawnedStep19(Airplane airplane, int level)
	{
		base.OnBossSpawnedStep16(airplane, level);
		if (airplane is Boss)
		{
			Boss boss = airplane as Boss;
			if (boss.skill != null && boss.skill is AirplaneSkillMitosis)
			{
				AirplaneSkillMitosis skill = boss.skill as AirplaneSkillMitosis;
				skill.spawner = this;
				return;
			}
		}
	}

    protected void OnBossSpawnedStep11(Airplane airplane, int level)
	{
		base.OnBossSpawnedStep16(airplane, level);
		if (airplane is Boss)
		{
			Boss boss = airplane as Boss;
			if (boss.skill != null && boss.skill is AirplaneSkillMitosis)
			{
				AirplaneSkillMitosis skill = boss.skill as AirplaneSkillMitosis;
				skill.spawner = this;
				return;
			}
		}
	}

	protected void OnBossSpawnedStep12(Airplane airplane, int level)
	{
		base.OnBossSpawnedStep16(airplane, level);
		if (airplane is Boss)
		{
			Boss boss = airplane as Boss;
			if (boss.skill != null && boss.skill is AirplaneSkillMitosis)
			{
				AirplaneSkillMitosis skill = boss.skill as AirplaneSkillMitosis;
				skill.spawner = this;
				return;
			}
		}
	}

    /// <summary>
    /// This is the last numbered step and follows the same pattern: the base step 16 first, then
    /// the mitosis link for a Boss only.
    /// </summary>
    protected void OnBossSpawnedStep03(Airplane airplane, int level)
    {
        base.OnBossSpawnedStep16(airplane, level);
		if (airplane is Boss)
		{
			Boss boss = airplane as Boss;
			if (boss.skill != null && boss.skill is AirplaneSkillMitosis)
			{
				AirplaneSkillMitosis skill = boss.skill as AirplaneSkillMitosis;
				skill.spawner = this;
				return;
			}
		}
    }
}
