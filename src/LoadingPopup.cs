/*
 * Each time the object is enabled, a coroutine shows a percentage that climbs in 0.1-second
 * real-time steps toward minTime; IsMinTimeReached reports when that minimum display time has
 * passed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LoadingPopup : MonoBehaviour
{
    [SerializeField]
    private float minTime;
    [SerializeField]
    private Text progressText;

    private float elapsedTime;
    private float progress;

    public bool IsMinTimeReached
    {
        get
        {
            return elapsedTime >= minTime;
        }
    }

    private void OnEnable()
    {
        StartCoroutine(LoadingSequence());
    }

    public void UpdateProgress(float progress)
    {
        this.progress = progress;
    }

    private IEnumerator LoadingSequence()
    {
        elapsedTime = 0f;
        // The loop body always runs once, so the text is set even when minTime is zero or less.
        do
        {
            // With minTime 1, this reads roughly 0%, 10%, 20% and so on.
            progressText.text = string.Format("{0:P0}", elapsedTime / minTime);
            elapsedTime += 0.1f;
            // A real-time wait keeps counting even when Time.timeScale is zero.
            yield return new WaitForSecondsRealtime(0.1f);
        }
        while (elapsedTime < minTime);
    }
}
