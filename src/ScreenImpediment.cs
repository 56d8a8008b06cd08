/*
 * Fades its canvas group to 0.3 alpha while a Player or Shield collider is inside its 2D trigger.
 */
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public class ScreenImpediment : MonoBehaviour
{
    private CanvasGroup canvasGroup;

    void Start()
    {
        canvasGroup = GetComponent<CanvasGroup>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player") || other.gameObject.CompareTag("Shield"))
        {
            canvasGroup.alpha = 0.3f;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        // Any single exit restores full opacity, even if another tagged collider still overlaps.
        if (other.gameObject.CompareTag("Player") || other.gameObject.CompareTag("Shield"))
        {
            canvasGroup.alpha = 1;
        }
    }
}
