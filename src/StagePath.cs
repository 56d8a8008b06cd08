/*
 * Holds stage movement settings next to a DOTweenPath and compares two such components field by
 * field, including the path's type, orientation, loops, closure and waypoints.
 */
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(DOTweenPath))]
public class StagePath : MonoBehaviour {

    DOTweenPath _path;

    public float restTime;
    public int[] restPoints = new int[0];
    public StagePathStartFrom moveToPath;
    public bool orient = true;
    public bool destroyOnComplete = false;
    public StagePathRoll roll;

    /// <summary>
    /// Looks on this object and then its children on the first call and caches the result; if
    /// nothing is found it returns null and searches again on the next call.
    /// </summary>
    public DOTweenPath Path()
    {
        if (_path == null)
        {
            _path = gameObject.GetComponentInChildren<DOTweenPath>();
        }
        return _path;
    }

    public bool HasSameValue(object obj)
    {
        // A null or non-StagePath argument returns false.
        if (!(obj is StagePath)) { return false; }
        StagePath other = obj as StagePath;
        if (other.moveToPath != this.moveToPath) { return false; }
        if (other.roll != this.roll) { return false; }
        if (other.destroyOnComplete != this.destroyOnComplete) { return false; }
        if (other.orient != this.orient) { return false; }

        if (other.restTime != this.restTime) { return false; }
        // Order matters: {1, 2} and {2, 1} are not equal.
        if (other.restPoints.Length != this.restPoints.Length) { return false; }
        for (int i = 0; i < other.restPoints.Length; i++) {
            if (other.restPoints[i] != this.restPoints[i]) { return false; }
        }

        // Both objects must resolve a DOTweenPath, or this dereference throws.
        if (other.Path().pathType != this.Path().pathType) { return false; }
        if (other.Path().orientType != this.Path().orientType) { return false; }
        if (other.Path().loops != this.Path().loops) { return false; }
        if (other.Path().isClosedPath != this.Path().isClosedPath) { return false; }
        if (other.Path().wps.Count != this.Path().wps.Count) { return false; }
        for (int i = 0; i < other.Path().wps.Count; i++) {
            // Unity's Vector3 inequality is approximate, so tiny waypoint differences still count
            // as equal.
            if (other.Path().wps[i] != this.Path().wps[i]) {  return false; }
        }
        return true;
    }
}
