/*
 * Counts down remainTime in a coroutine, calling the subclass's Tick every timeStep seconds, then
 * a low- or high-time hook, until time is spent and OnStopped runs.
 */
using System.Collections;
using UnityEngine;

public abstract class TimedSkill : MonoBehaviour
{
	[HideInInspector]
	public float remainTime;

	protected bool IsRunning;

	public float timeStep = 2f;

	private IEnumerator skillLoop;

	private bool isDeactivated;

	public void Deactive()
	{
		if (skillLoop != null)
		{
			StopCoroutine(skillLoop);
			skillLoop = null;
		}
		OnStopped();
		IsRunning = false;
		remainTime = 0f;
	}

	public void Activate(float initTime)
	{
		remainTime = initTime;
		// While already running, this only resets remainTime, and the coroutine that is already
		// going picks up the new value.
		if (!IsRunning)
		{
			IsRunning = true;
			skillLoop = SkillLoop();
			StartCoroutine(skillLoop);
		}
	}

	private IEnumerator SkillLoop()
	{
		while (remainTime > 0f)
		{
			Tick();
			remainTime -= timeStep;
			yield return new WaitForSeconds(timeStep);
			// With timeStep 2 and remainTime 3, one tick leaves 1, so OnLowTime runs.
			if (remainTime < 2f)
			{
				OnLowTime();
			}
			else
			{
				OnHighTime();
			}
		}
		IsRunning = false;
		OnStopped();
	}

	protected abstract void Tick();

	protected virtual void OnLowTime()
	{
	}

	protected virtual void OnHighTime()
	{
	}

	protected virtual void OnStopped()
	{
	}
}
