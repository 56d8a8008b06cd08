/*
 * Disables the attached button and fills an image in 0.1-second steps, then re-enables the button
 * once progress reaches the given duration.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
 
[RequireComponent(typeof(Button))]
public class ProgressButton : MonoBehaviour
{
    public Image image;
    private Button btn;
    private float progress = 0;
    private float speed = 0.1f;
 
    private void Awake()
    {
        btn = GetComponent<Button>();
    }
 
    public void ActiveAfter(float duration)
    {
        btn.interactable = false;
        progress = 0;
        StartCoroutine(FillReady(duration));
    }
    private IEnumerator FillReady(float duration)
    {
        while (progress<duration)
        {
            // Progress rises by 0.1 per 0.1-second wait, so a duration of 1 takes about ten steps,
            // each adding 0.1 to the fill.
            progress += speed;
            image.fillAmount = progress / duration;
            yield return new WaitForSeconds(speed);
        }
        btn.interactable = true;
    }
}
