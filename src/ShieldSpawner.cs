using UnityEngine;

public class ShieldSpawner : TimedSkill
{
	public GameObject shield;

	protected override void OnStopped()
	{
		base.OnStopped();
		// Hands collision back from the shield to the parent, undoing the swap in Tick; either
		// collider may be absent.
		Collider2D component = base.transform.parent.gameObject.GetComponent<Collider2D>();
		if (component != null)
		{
			component.enabled = true;
		}
		component = shield.GetComponent<Collider2D>();
		if (component != null)
		{
			component.enabled = false;
		}
		shield.GetComponent<Animator>().SetBool("activate", false);
		// Clears warningEnd so the next activation starts without the warning state.
		OnHighTime();
		shield.SetActive(false);
	}

	protected override void OnHighTime()
	{
		base.OnHighTime();
		shield.GetComponent<Animator>().SetBool("warningEnd", false);
	}

	protected override void OnLowTime()
	{
		base.OnLowTime();
		shield.GetComponent<Animator>().SetBool("warningEnd", true);
	}

	protected override void Tick()
	{
		// Returns while the shield is active, so the setup below runs once per activation until
		// OnStopped hides it.
		if (shield.activeInHierarchy)
		{
			return;
		}
		shield.SetActive(true);
		shield.GetComponent<Animator>().SetBool("activate", true);
		// Turns the parent collider off and the shield collider on while the shield is up.
		Collider2D component = base.transform.parent.gameObject.GetComponent<Collider2D>();
		if (component != null)
		{
			component.enabled = false;
		}
		component = shield.GetComponent<Collider2D>();
		if (component != null)
		{
			component.enabled = true;
		}
	}
}
