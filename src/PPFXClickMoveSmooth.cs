/*
 * On a left click, casts a ray from the main camera and, if it hits a collider with the given tag,
 * glides this object toward the hit point at ground height y = 0. The play flag allows only one
 * move coroutine at a time, so clicks during a move don't change its target.
 */
using UnityEngine;
using System.Collections;

public class PPFXClickMoveSmooth : MonoBehaviour
{
    public float speed = 5.0f;
    public string tagName = "plane";
    float distanceBetween;
    bool play;

    /// <summary>
    /// The loop ends once within 2 units of the target, so the object stops short of the exact
    /// point.
    /// </summary>
    float stopMoving = 2.0f;

    void Update()
    {
        if (Input.GetMouseButtonDown(0)) // left click
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            if (Physics.Raycast(ray, out hit))
            {
                if (hit.collider.tag == tagName)
                {
                    distanceBetween = Vector3.Distance(transform.position, hit.point);
                    if (!play)
                    {
                        play = true;
                        StartCoroutine(MoveSmoothLeftPos(hit.point));
                    }
                }
            }
        }
    }

    IEnumerator MoveSmoothLeftPos(Vector3 endMarker)
    {
        // The distance check also uses this flattened point.
        endMarker.y = 0;

        while (distanceBetween > stopMoving)
        {
            // At 60 fps with speed 5: 25 × 0.0167 / 5 ≈ 0.083 seconds of smoothing time.
            var step = 25f * Time.deltaTime / speed;
            // Velocity restarts at zero every frame, so each frame covers a fixed fraction rather
            // than accumulating speed; a higher speed shortens the smoothing (speed 5: five frames).
            var velocity = Vector3.zero;
            transform.position = Vector3.SmoothDamp(transform.position, endMarker, ref velocity, step);
            distanceBetween = Vector3.Distance(transform.position, endMarker);

            yield return null;
        }

        play = false;
    }
}
