/*
 * On each enable, waits delay seconds of unscaled time, then lowers the CanvasGroup alpha to zero
 * in steps before pooling, destroying or deactivating the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public class FadeIn : MonoBehaviour
{
    public float delay;
    public float duration = 0.5f;
    public bool destroyOnComplete;

    private CanvasGroup canvasGroup;
    private float initialAlpha;

    void OnEnable()
    {
        canvasGroup = GetComponent<CanvasGroup>();
        initialAlpha = canvasGroup.alpha;
        StartCoroutine(Fade());
    }

    IEnumerator Fade()
    {
        yield return new WaitForSecondsRealtime(delay);

        for (float i = 1; i <= 5; i++)
        {
            // Five steps of duration/5 each: i=1 gives 0.8 and i=5 gives 0, so 0.5 s means 0.1 s
            // per step.
            canvasGroup.alpha = 1 - (i / 5);
            yield return new WaitForSecondsRealtime(duration / 5);
        }

        if (destroyOnComplete)
        {
            PooledObject pooledObject = GetComponent<PooledObject>();
            if (pooledObject)
            {
                pooledObject.ReturnToPool();
                canvasGroup.alpha = initialAlpha;
            }
            else
                Destroy(gameObject);
        }
        else
        {
            gameObject.SetActive(false);
            // Restoring alpha here means the next OnEnable records the original value, not zero.
            canvasGroup.alpha = initialAlpha;
        }
    }
}
