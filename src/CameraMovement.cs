/*
 * Follows the target at the fixed offset it had at start.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    public Transform target;

    private Vector3 offset;

    private void Start()
    {
        offset = base.transform.position - target.position;
    }

    private void LateUpdate()
    {
        if (target != null)
        {
            // LateUpdate runs after all Updates, so this frame's target movement is included.
            base.transform.position = target.position + offset;
        }
    }
}
