/*
 * Waits the given seconds as a coroutine, then clears the gun animator's fire flag if an animator
 * is set.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public partial class BulletSpawner : PooledObject
{
    private IEnumerator ResetFireAfterDelay(float delaySeconds)
    {
        // WaitForSeconds counts scaled game time, so a zero timeScale delays the reset until time
        // resumes.
        yield return new WaitForSeconds(delaySeconds);

        if (gunAnimator != null)
        {
            gunAnimator.SetBool("fire", false);
        }
    }
}
