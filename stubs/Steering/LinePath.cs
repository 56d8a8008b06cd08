// Stand-in for the steering library's LinePath (library absent): a polyline path with distances along it, the nearest path parameter to a point and the point at a parameter.
using System;
using UnityEngine;

/// <summary>
/// A path through nodes joined by straight segments. A "param" is a distance along the path
/// from its first node; distances[i] is the param of node i.
/// </summary>
[Serializable]
public class LinePath
{
    public Vector3[] nodes;

    [NonSerialized] public float[] distances;
    [NonSerialized] private float _maxDist;

    public LinePath() { nodes = new Vector3[0]; }

    public LinePath(Vector3[] nodes)
    {
        this.nodes = nodes;
        calcDistances();
    }

    public int Length { get { return nodes == null ? 0 : nodes.Length; } }

    public Vector3 this[int i]
    {
        get { return nodes[i]; }
        set { nodes[i] = value; }
    }

    /// <summary>The total length of the path.</summary>
    public float maxDist { get { EnsureDistances(); return _maxDist; } }

    /// <summary>Works out distances along the path; call again after the nodes change.</summary>
    public void calcDistances()
    {
        int n = Length;
        distances = new float[n];
        for (int i = 1; i < n; i++) distances[i] = distances[i - 1] + Vector3.Distance(nodes[i - 1], nodes[i]);
        _maxDist = n > 0 ? distances[n - 1] : 0f;
    }

    private void EnsureDistances()
    {
        if (distances == null || distances.Length != Length) calcDistances();
    }

    /// <summary>Runs the path the other way.</summary>
    public void reversePath()
    {
        Array.Reverse(nodes);
        calcDistances();
    }

    /// <summary>The path's param of the point on it nearest to the position (on the agent's plane).</summary>
    public float getParam(Vector3 position, MovementAIRigidbody rb)
    {
        EnsureDistances();
        if (Length == 0) return 0f;
        if (Length == 1) return 0f;
        Vector3 p = rb != null ? rb.convertVector(position) : position;
        float bestDistance = float.PositiveInfinity;
        float bestParam = 0f;
        for (int i = 0; i < Length - 1; i++)
        {
            Vector3 a = rb != null ? rb.convertVector(nodes[i]) : nodes[i];
            Vector3 b = rb != null ? rb.convertVector(nodes[i + 1]) : nodes[i + 1];
            Vector3 ab = b - a;
            float t = ab.sqrMagnitude > 0f ? Mathf.Clamp01(Vector3.Dot(p - a, ab) / ab.sqrMagnitude) : 0f;
            Vector3 closest = a + ab * t;
            float d = Vector3.Distance(p, closest);
            if (d < bestDistance)
            {
                bestDistance = d;
                bestParam = distances[i] + (distances[i + 1] - distances[i]) * t;
            }
        }
        return bestParam;
    }

    /// <summary>
    /// The point at a param. Past either end it stays at that end; on a looping path the param
    /// wraps round instead, so the last node leads back to the first.
    /// </summary>
    public Vector3 getPosition(float param, bool pathLoop = false)
    {
        EnsureDistances();
        if (Length == 0) return Vector3.zero;
        if (Length == 1 || _maxDist <= 0f) return nodes[0];
        if (pathLoop)
        {
            param %= _maxDist;
            if (param < 0f) param += _maxDist;
        }
        else
        {
            param = Mathf.Clamp(param, 0f, _maxDist);
        }
        int i = 0;
        while (i < Length - 2 && param > distances[i + 1]) i++;
        float segment = distances[i + 1] - distances[i];
        float t = segment > 0f ? (param - distances[i]) / segment : 0f;
        return Vector3.Lerp(nodes[i], nodes[i + 1], t);
    }

    /// <summary>Draws the path for debugging; nothing is drawn in this build (no renderer).</summary>
    public void draw()
    {
    }
}
