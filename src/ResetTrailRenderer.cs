/*
 * Clears the attached trail on disable, so re-enabling starts without stale segments.
 */
using UnityEngine;

[RequireComponent(typeof(TrailRenderer))]
public class ResetTrailRenderer : MonoBehaviour
{
void OnDisable()
{
    GetComponent<TrailRenderer>().Clear();
}

}
