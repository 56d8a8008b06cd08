// Stand-in for DOTween's easing equations: the usual Penner curves, computed here; Flash and internal kinds run linear.
using System;

namespace DG.Tweening.Core
{
    public static class EaseCurves
    {
        const float PI = (float)Math.PI;

        static float Pow(float x, float p) { return (float)Math.Pow(x, p); }

        static float OutBounce(float t)
        {
            const float n = 7.5625f, d = 2.75f;
            if (t < 1f / d) return n * t * t;
            if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
            if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
            t -= 2.625f / d; return n * t * t + 0.984375f;
        }

        /// <summary>Maps a time ratio 0..1 to the eased ratio (overshoot: back amount / elastic amplitude).</summary>
        public static float Evaluate(Ease ease, float t, float overshoot = 1.70158f, float period = 0f)
        {
            if (ease == Ease.Unset) ease = DOTween.defaultEaseType;
            switch (ease)
            {
                case Ease.InSine: return 1f - (float)Math.Cos(t * PI / 2f);
                case Ease.OutSine: return (float)Math.Sin(t * PI / 2f);
                case Ease.InOutSine: return -((float)Math.Cos(PI * t) - 1f) / 2f;
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return 1f - (1f - t) * (1f - t);
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - Pow(-2f * t + 2f, 2f) / 2f;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return 1f - Pow(1f - t, 3f);
                case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - Pow(-2f * t + 2f, 3f) / 2f;
                case Ease.InQuart: return Pow(t, 4f);
                case Ease.OutQuart: return 1f - Pow(1f - t, 4f);
                case Ease.InOutQuart: return t < 0.5f ? 8f * Pow(t, 4f) : 1f - Pow(-2f * t + 2f, 4f) / 2f;
                case Ease.InQuint: return Pow(t, 5f);
                case Ease.OutQuint: return 1f - Pow(1f - t, 5f);
                case Ease.InOutQuint: return t < 0.5f ? 16f * Pow(t, 5f) : 1f - Pow(-2f * t + 2f, 5f) / 2f;
                case Ease.InExpo: return t <= 0f ? 0f : Pow(2f, 10f * t - 10f);
                case Ease.OutExpo: return t >= 1f ? 1f : 1f - Pow(2f, -10f * t);
                case Ease.InOutExpo:
                    if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
                    return t < 0.5f ? Pow(2f, 20f * t - 10f) / 2f : (2f - Pow(2f, -20f * t + 10f)) / 2f;
                case Ease.InCirc: return 1f - (float)Math.Sqrt(Math.Max(0f, 1f - t * t));
                case Ease.OutCirc: return (float)Math.Sqrt(Math.Max(0f, 1f - (t - 1f) * (t - 1f)));
                case Ease.InOutCirc:
                    return t < 0.5f ? (1f - (float)Math.Sqrt(Math.Max(0f, 1f - 4f * t * t))) / 2f
                                    : ((float)Math.Sqrt(Math.Max(0f, 1f - Pow(-2f * t + 2f, 2f))) + 1f) / 2f;
                case Ease.InBack: { float c1 = overshoot, c3 = c1 + 1f; return c3 * t * t * t - c1 * t * t; }
                case Ease.OutBack: { float c1 = overshoot, c3 = c1 + 1f, u = t - 1f; return 1f + c3 * u * u * u + c1 * u * u; }
                case Ease.InOutBack:
                {
                    float c2 = overshoot * 1.525f;
                    return t < 0.5f ? (Pow(2f * t, 2f) * ((c2 + 1f) * 2f * t - c2)) / 2f
                                    : (Pow(2f * t - 2f, 2f) * ((c2 + 1f) * (t * 2f - 2f) + c2) + 2f) / 2f;
                }
                // All three elastic curves here use fixed constants and ignore both overshoot and
                // period. DOTween shapes elastic eases with the amplitude (overshoot) and period
                // it is given.
                case Ease.InElastic:
                    if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
                    return -Pow(2f, 10f * t - 10f) * (float)Math.Sin((t * 10f - 10.75f) * (2f * PI / 3f));
                case Ease.OutElastic:
                    if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
                    return Pow(2f, -10f * t) * (float)Math.Sin((t * 10f - 0.75f) * (2f * PI / 3f)) + 1f;
                case Ease.InOutElastic:
                {
                    if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
                    float c5 = 2f * PI / 4.5f;
                    return t < 0.5f ? -(Pow(2f, 20f * t - 10f) * (float)Math.Sin((20f * t - 11.125f) * c5)) / 2f
                                    : (Pow(2f, -20f * t + 10f) * (float)Math.Sin((20f * t - 11.125f) * c5)) / 2f + 1f;
                }
                case Ease.InBounce: return 1f - OutBounce(1f - t);
                case Ease.OutBounce: return OutBounce(t);
                case Ease.InOutBounce: return t < 0.5f ? (1f - OutBounce(1f - 2f * t)) / 2f : (1f + OutBounce(2f * t - 1f)) / 2f;
                default: return t;
            }
        }
    }
}
