// Stand-in for DOTween's PathCore.Path: linear or Catmull-Rom path through waypoints, sampled for constant-speed travel.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Plugins.Core.PathCore
{
    public class Path
    {
        public PathType type;
        public int subdivisionsXSegment;
        public Vector3[] wps;
        public bool isClosedPath;
        public float length;

        Vector3[] pts;                 // start position, then the waypoints (and the start again when closed)
        float[] wpLengths;             // distance along the path at which each point of pts is reached
        readonly List<float> sampleU = new List<float>();
        readonly List<float> sampleLen = new List<float>();

        public Path(PathType type, Vector3[] waypoints, int subdivisionsXSegment)
        {
            this.type = type;
            this.subdivisionsXSegment = subdivisionsXSegment < 1 ? 1 : subdivisionsXSegment;
            wps = waypoints ?? new Vector3[0];
        }

        internal void Build(Vector3 start, bool closed, bool relative)
        {
            isClosedPath = closed;
            List<Vector3> list = new List<Vector3> { start };
            foreach (Vector3 w in wps) list.Add(relative ? start + w : w);
            if (closed) list.Add(start);
            pts = list.ToArray();
            sampleU.Clear();
            sampleLen.Clear();
            wpLengths = new float[pts.Length];
            int subdivs = type == PathType.Linear ? 1 : subdivisionsXSegment;
            float total = 0f;
            Vector3 prev = pts[0];
            sampleU.Add(0f);
            sampleLen.Add(0f);
            for (int seg = 0; seg < pts.Length - 1; seg++)
            {
                for (int j = 1; j <= subdivs; j++)
                {
                    float u = seg + (float)j / subdivs;
                    Vector3 p = Eval(u);
                    total += (p - prev).magnitude;
                    prev = p;
                    sampleU.Add(u);
                    sampleLen.Add(total);
                }
                wpLengths[seg + 1] = total;
            }
            length = total;
        }

        /// <summary>Point on the path at the given fraction of its length.</summary>
        public Vector3 GetPoint(float perc)
        {
            if (pts == null || pts.Length == 0) return Vector3.zero;
            if (pts.Length == 1 || length <= 0f) return perc >= 1f ? pts[pts.Length - 1] : pts[0];
            // Here the fraction is always a share of arc length. DOTween's GetPoint takes a second
            // argument and converts to constant speed only when that argument asks for it.
            float d = Math.Max(0f, Math.Min(1f, perc)) * length;
            int hi = sampleLen.BinarySearch(d);
            if (hi >= 0) return Eval(sampleU[hi]);
            hi = ~hi;
            if (hi >= sampleLen.Count) return pts[pts.Length - 1];
            int lo = hi - 1;
            float span = sampleLen[hi] - sampleLen[lo];
            float f = span <= 0f ? 0f : (d - sampleLen[lo]) / span;
            return Eval(sampleU[lo] + (sampleU[hi] - sampleU[lo]) * f);
        }

        /// <summary>Index (in the points, start = 0) of the last point reached at the given fraction.</summary>
        public int WaypointIndexAt(float perc)
        {
            if (pts == null || pts.Length == 0) return 0;
            float d = Math.Max(0f, Math.Min(1f, perc)) * length + 0.0001f;
            int idx = 0;
            for (int i = 0; i < wpLengths.Length; i++) if (wpLengths[i] <= d) idx = i;
            return perc >= 1f ? pts.Length - 1 : idx;
        }

        internal Vector3 StartPoint { get { return pts[0]; } }
        internal Vector3 EndPoint { get { return pts[pts.Length - 1]; } }

        Vector3 Eval(float u)
        {
            int n = pts.Length;
            if (n == 1) return pts[0];
            int i = (int)Math.Floor(u);
            if (i >= n - 1) i = n - 2;
            if (i < 0) i = 0;
            float t = u - i;
            Vector3 p1 = pts[i], p2 = pts[i + 1];
            if (type == PathType.Linear) return p1 + (p2 - p1) * t;
            Vector3 p0 = i > 0 ? pts[i - 1] : (isClosedPath && n > 2 ? pts[n - 2] : p1);
            Vector3 p3 = i + 2 < n ? pts[i + 2] : (isClosedPath && n > 2 ? pts[1] : p2);
            float t2 = t * t, t3 = t2 * t;
            return 0.5f * ((2f * p1) + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3);
        }
    }
}
