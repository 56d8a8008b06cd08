/*
 * Heals the owning airplane each time a tagged target airplane reports a health change, and shows
 * a two-second effect. Activate subscribes OnTargetHit to the target's HealthChanged event, and
 * Deactivate and OnDisable remove that subscription.
 */
using UnityEngine;
using System.Collections;

public class AirplaneSkillSuckBlood : AirplaneSkill
{

	/// <summary>
	/// Activate looks up this tag on each call, and the object it finds needs an Airplane
	/// component.
	/// </summary>
	[SerializeField]
	private string targetTag;

	private Airplane target;
	public Airplane parent;
	public Animator skillAnimator;
	public GameObject skillEffect;

	#region Skill callbacks

	IEnumerator UseSkillEffect()
	{

		if(skillAnimator != null) {skillAnimator.SetBool("useSkill",true);}
		skillEffect.SetActive(true);
		yield return new WaitForSeconds(2f);

		// Ending skill here
		if(skillAnimator != null) {skillAnimator.SetBool("useSkill",false);}
		skillEffect.SetActive(false);
	}

	#endregion

	public void OnTargetHit(float damage) 
	{
		if (parent.gameObject.activeInHierarchy) 
		{
			// Heals a tenth of max health per event, for example 25 when maxHealthPoint is 250.
			parent.HealthPoint += parent.maxHealthPoint * 0.1f;
		}
		StartCoroutine (UseSkillEffect ());


	}

	#region Activations

	

	public override void Activate ()
	{
		// Wire the target’s collision callback to this script
		if (target != null) {target.HealthChanged -= OnTargetHit;}
		var targetObject = GameObject.FindGameObjectWithTag(targetTag);
		// If no object has the tag, target keeps its old value and is subscribed to again.
		if(targetObject != null) {target = targetObject.GetComponent<Airplane>();}
		if (target != null) {target.HealthChanged += OnTargetHit;}
	}

	public override void Deactivate ()
	{
		// Removes the HealthChanged subscription and ends any running effect.
		if (target != null) {target.HealthChanged -= OnTargetHit;}
		// Stopping the coroutine skips the end of UseSkillEffect, so the flag and effect are reset
		// here instead.
		StopAllCoroutines ();
		if(skillAnimator != null) {skillAnimator.SetBool("useSkill",false);}
		if(skillEffect != null) {skillEffect.SetActive(false);}
	}

	private void OnDisable ()
	{
		// Unwire the target’s collision callback from this script
		if (target != null) {target.HealthChanged -= OnTargetHit;}
	}


	#endregion
}
