// Stand-in for Unity's Random (engine is absent): seeded xorshift generator; int Range excludes max, float Range includes it.
using System;

namespace UnityEngine
{
    public static class Random
    {
        [Serializable]
        public struct State { internal uint s0, s1, s2, s3; }

        static State s_state = Seeded(Environment.TickCount);

        static State Seeded(int seed)
        {
            // Same scheme shape as a Mersenne-style init: spread the seed into four words.
            uint s = (uint)seed;
            var st = new State();
            st.s0 = s; st.s1 = st.s0 * 1812433253u + 1u; st.s2 = st.s1 * 1812433253u + 1u; st.s3 = st.s2 * 1812433253u + 1u;
            if ((st.s0 | st.s1 | st.s2 | st.s3) == 0) st.s0 = 1;
            return st;
        }
        static uint NextUInt()
        {
            uint t = s_state.s0 ^ (s_state.s0 << 11);
            s_state.s0 = s_state.s1; s_state.s1 = s_state.s2; s_state.s2 = s_state.s3;
            s_state.s3 = s_state.s3 ^ (s_state.s3 >> 19) ^ t ^ (t >> 8);
            return s_state.s3;
        }
        static float Next01Inclusive() => (NextUInt() & 0x7FFFFFu) / 8388607f;

        public static void InitState(int seed) { s_state = Seeded(seed); }
        [Obsolete] public static int seed { get => (int)s_state.s0; set => InitState(value); }
        public static State state { get => s_state; set => s_state = value; }

        public static float value => Next01Inclusive();
        public static float Range(float min, float max) => min + (max - min) * Next01Inclusive();
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            if (max > min) return min + (int)(NextUInt() % (uint)((long)max - min));
            return min - (int)(NextUInt() % (uint)((long)min - max));
        }
        public static Quaternion rotation { get { Quaternion q = new Quaternion(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); return Quaternion.Normalize(q); } }
        public static Color ColorHSV() => ColorHSV(0f, 1f, 0f, 1f, 0f, 1f, 1f, 1f);
        public static Color ColorHSV(float hMin, float hMax, float sMin, float sMax, float vMin, float vMax, float aMin = 1f, float aMax = 1f)
        { Color c = Color.HSVToRGB(Mathf.Lerp(hMin, hMax, value), Mathf.Lerp(sMin, sMax, value), Mathf.Lerp(vMin, vMax, value), true); c.a = Mathf.Lerp(aMin, aMax, value); return c; }
    }
}
