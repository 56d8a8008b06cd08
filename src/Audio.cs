/*
 * Plays a sound clip on the required AudioSource, then hands the object back to its pool once the
 * clip's length has passed. Every public method starts a coroutine that sets the clip, plays it,
 * waits and calls ReturnToPool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


// Audio - clase script pentru efecte sonore




[RequireComponent(typeof(AudioSource))]
public class Audio : PooledObject {

	/// <summary>
	/// Must be set before any play method runs, since both coroutines write to it at once.
	/// </summary>
	[HideInInspector] public AudioSource audioSource;

    public void PlayClipLater(AudioClip clip)
    {
        StartCoroutine(PlayAndReturnRoutine(clip));
    }
    public void PlayClipDelayed(AudioClip clip)
    {
        StartCoroutine(PlayRoutine(clip));
    }



    private IEnumerator PlayRoutine(AudioClip clip)
    {
        audioSource.clip = clip;
		audioSource.Play ();

		// WaitForSeconds counts scaled time, so a 2-second clip at Time.timeScale 0.5 returns
		// after 4 real seconds.
		yield return new WaitForSeconds (clip.length);
		ReturnToPool ();
	}

	public void PlaySingle(AudioClip clip){
		StartCoroutine (PlayRoutine (clip));
	}
 
	private IEnumerator PlayAndReturnRoutine(AudioClip clip){
		audioSource.clip = clip;
		audioSource.Play ();

		yield return new WaitForSeconds (clip.length);
		ReturnToPool ();
	}

	public void PlayClipAndReturn(AudioClip clip){
		StartCoroutine (PlayAndReturnRoutine (clip));
	}

	public void PlayClipNow(AudioClip clip){
		StartCoroutine (PlayRoutine (clip));
	}

	public void PlayClipImmediate(AudioClip clip){
		StartCoroutine (PlayRoutine (clip));
	}
}
