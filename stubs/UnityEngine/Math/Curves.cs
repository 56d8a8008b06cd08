// Stand-in for Unity's Gradient / AnimationCurve / Keyframe / WrapMode (engine is absent): keyed values evaluated for real.
using System;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum GradientMode { Blend = 0, Fixed = 1 }

    [Serializable]
    public struct GradientColorKey
    {
        public Color color; public float time;
        public GradientColorKey(Color col, float time) { color = col; this.time = time; }
    }

    [Serializable]
    public struct GradientAlphaKey
    {
        public float alpha; public float time;
        public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
    }

    [Serializable]
    public class Gradient
    {
        GradientColorKey[] m_Color = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
        GradientAlphaKey[] m_Alpha = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };
        public GradientMode mode { get; set; }
        public GradientColorKey[] colorKeys { get => (GradientColorKey[])m_Color.Clone(); set => m_Color = Sorted(value ?? new GradientColorKey[0]); }
        public GradientAlphaKey[] alphaKeys { get => (GradientAlphaKey[])m_Alpha.Clone(); set => m_Alpha = Sorted(value ?? new GradientAlphaKey[0]); }
        static GradientColorKey[] Sorted(GradientColorKey[] k) { var c = (GradientColorKey[])k.Clone(); Array.Sort(c, (a, b) => a.time.CompareTo(b.time)); return c; }
        static GradientAlphaKey[] Sorted(GradientAlphaKey[] k) { var c = (GradientAlphaKey[])k.Clone(); Array.Sort(c, (a, b) => a.time.CompareTo(b.time)); return c; }

        public Color Evaluate(float time)
        {
            Color c = Color.white;
            int n = m_Color.Length;
            if (n > 0)
            {
                if (time <= m_Color[0].time) c = m_Color[0].color;
                else if (time >= m_Color[n - 1].time) c = m_Color[n - 1].color;
                else for (int i = 0; i < n - 1; i++)
                    if (time <= m_Color[i + 1].time)
                    {
                        if (mode == GradientMode.Fixed) { c = m_Color[i + 1].color; break; }
                        float span = m_Color[i + 1].time - m_Color[i].time;
                        c = Color.LerpUnclamped(m_Color[i].color, m_Color[i + 1].color, span > 0 ? (time - m_Color[i].time) / span : 1f);
                        break;
                    }
            }
            float a = 1f;
            n = m_Alpha.Length;
            if (n > 0)
            {
                if (time <= m_Alpha[0].time) a = m_Alpha[0].alpha;
                else if (time >= m_Alpha[n - 1].time) a = m_Alpha[n - 1].alpha;
                else for (int i = 0; i < n - 1; i++)
                    if (time <= m_Alpha[i + 1].time)
                    {
                        if (mode == GradientMode.Fixed) { a = m_Alpha[i + 1].alpha; break; }
                        float span = m_Alpha[i + 1].time - m_Alpha[i].time;
                        a = Mathf.LerpUnclamped(m_Alpha[i].alpha, m_Alpha[i + 1].alpha, span > 0 ? (time - m_Alpha[i].time) / span : 1f);
                        break;
                    }
            }
            c.a = a;
            return c;
        }
    }

    [Serializable]
    public struct Keyframe
    {
        /// <summary>
        /// Holds no in or out weights or weighted mode, unlike Unity's Keyframe, so every curve
        /// segment here is evaluated as a plain unweighted Hermite cubic from the two tangents.
        /// </summary>
        float m_Time, m_Value, m_InTangent, m_OutTangent; int m_TangentMode;
        public Keyframe(float time, float value) { m_Time = time; m_Value = value; m_InTangent = 0; m_OutTangent = 0; m_TangentMode = 0; }
        public Keyframe(float time, float value, float inTangent, float outTangent) { m_Time = time; m_Value = value; m_InTangent = inTangent; m_OutTangent = outTangent; m_TangentMode = 0; }
        public float time { get => m_Time; set => m_Time = value; }
        public float value { get => m_Value; set => m_Value = value; }
        public float inTangent { get => m_InTangent; set => m_InTangent = value; }
        public float outTangent { get => m_OutTangent; set => m_OutTangent = value; }
        public int tangentMode { get => m_TangentMode; set => m_TangentMode = value; }
    }

    [Serializable]
    public class AnimationCurve
    {
        Keyframe[] m_Keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
        public AnimationCurve() { m_Keys = new Keyframe[0]; }
        public Keyframe[] keys { get => (Keyframe[])m_Keys.Clone(); set { m_Keys = (Keyframe[])(value ?? new Keyframe[0]).Clone(); Array.Sort(m_Keys, (a, b) => a.time.CompareTo(b.time)); } }
        public int length => m_Keys.Length;
        public Keyframe this[int index] => m_Keys[index];
        public WrapMode preWrapMode { get; set; } = WrapMode.ClampForever;
        public WrapMode postWrapMode { get; set; } = WrapMode.ClampForever;

        public int AddKey(float time, float value) => AddKey(new Keyframe(time, value));
        public int AddKey(Keyframe key)
        {
            for (int i = 0; i < m_Keys.Length; i++) if (m_Keys[i].time == key.time) return -1;
            var list = new System.Collections.Generic.List<Keyframe>(m_Keys) { key };
            keys = list.ToArray();
            return Array.FindIndex(m_Keys, k => k.time == key.time);
        }

        public float Evaluate(float time)
        {
            int n = m_Keys.Length;
            if (n == 0) return 0f;
            if (n == 1) return m_Keys[0].value;
            float start = m_Keys[0].time, end = m_Keys[n - 1].time, len = end - start;
            if (time < start) time = Wrap(time, start, len, preWrapMode);
            else if (time > end) time = Wrap(time, start, len, postWrapMode);
            if (time <= start) return m_Keys[0].value;
            if (time >= end) return m_Keys[n - 1].value;
            for (int i = 0; i < n - 1; i++)
            {
                Keyframe a = m_Keys[i], b = m_Keys[i + 1];
                if (time > b.time) continue;
                float dt = b.time - a.time;
                if (dt <= 0f) return b.value;
                if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
                float t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
                float h00 = 2 * t3 - 3 * t2 + 1, h10 = t3 - 2 * t2 + t, h01 = -2 * t3 + 3 * t2, h11 = t3 - t2;
                return h00 * a.value + h10 * dt * a.outTangent + h01 * b.value + h11 * dt * b.inTangent;
            }
            return m_Keys[n - 1].value;
        }
        static float Wrap(float time, float start, float len, WrapMode mode)
        {
            if (len <= 0f) return start;
            if (mode == WrapMode.Loop) return start + Mathf.Repeat(time - start, len);
            if (mode == WrapMode.PingPong) return start + Mathf.PingPong(time - start, len);
            return time;
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float tan = timeEnd != timeStart ? (valueEnd - valueStart) / (timeEnd - timeStart) : 0f;
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, tan), new Keyframe(timeEnd, valueEnd, tan, 0f));
        }
        public static AnimationCurve Constant(float timeStart, float timeEnd, float value) => new AnimationCurve(new Keyframe(timeStart, value), new Keyframe(timeEnd, value));
    }
}
