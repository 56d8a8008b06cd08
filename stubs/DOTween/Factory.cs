// Stand-in for DOTween's value plugins: builds tweeners for float, int, Vector2/3, Color and rotation values.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>Arithmetic a value tween needs: a+b, a-b, a*k, and a length for speed-based tweens.</summary>
    internal sealed class Ops<T>
    {
        public Func<T, T, T> Add, Sub;
        public Func<T, float, T> Mul;
        public Func<T, float> Len;
    }

    internal static class Factory
    {
        internal static readonly Ops<float> FloatOps = new Ops<float>
        { Add = (a, b) => a + b, Sub = (a, b) => a - b, Mul = (a, k) => a * k, Len = a => Math.Abs(a) };

        internal static readonly Ops<int> IntOps = new Ops<int>
        { Add = (a, b) => a + b, Sub = (a, b) => a - b, Mul = (a, k) => (int)Math.Round(a * k), Len = a => Math.Abs(a) };

        internal static readonly Ops<Vector2> Vector2Ops = new Ops<Vector2>
        {
            Add = (a, b) => new Vector2(a.x + b.x, a.y + b.y), Sub = (a, b) => new Vector2(a.x - b.x, a.y - b.y),
            Mul = (a, k) => new Vector2(a.x * k, a.y * k), Len = a => (float)Math.Sqrt(a.x * a.x + a.y * a.y)
        };

        internal static readonly Ops<Vector3> Vector3Ops = new Ops<Vector3>
        {
            Add = (a, b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z), Sub = (a, b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z),
            Mul = (a, k) => new Vector3(a.x * k, a.y * k, a.z * k), Len = a => (float)Math.Sqrt(a.x * a.x + a.y * a.y + a.z * a.z)
        };

        internal static readonly Ops<Color> ColorOps = new Ops<Color>
        {
            Add = (a, b) => new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a), Sub = (a, b) => new Color(a.r - b.r, a.g - b.g, a.b - b.b, a.a - b.a),
            Mul = (a, k) => new Color(a.r * k, a.g * k, a.b * k, a.a * k),
            Len = a => (float)Math.Sqrt(a.r * a.r + a.g * a.g + a.b * a.b + a.a * a.a)
        };

        /// <summary>A tween from the getter's value at start-up to endValue; with SetSpeedBased the duration is a speed.</summary>
        internal static TweenerCore<T, T, TOpt> Make<T, TOpt>(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Ops<T> ops,
            Func<TweenerCore<T, T, TOpt>, T, T> filter = null)
        {
            TweenerCore<T, T, TOpt> t = new TweenerCore<T, T, TOpt>();
            t.target = target;
            t.getter = getter;
            t.setter = setter;
            t.endValue = endValue;
            t.duration = duration;
            t.startup = c =>
            {
                c.startValue = c.getter();
                if (c.isRelative) c.endValue = ops.Add(c.startValue, c.endValue);
                c.changeValue = ops.Sub(c.endValue, c.startValue);
                if (c.isSpeedBased) c.duration = c.duration > 0f ? ops.Len(c.changeValue) / c.duration : 0f;
            };
            t.apply = (c, e, loop) =>
            {
                T v = ops.Add(c.startValue, ops.Mul(c.changeValue, loop + e));
                if (filter != null) v = filter(c, v);
                c.setter(v);
            };
            DOTween.Register(t);
            return t;
        }

        /// <summary>Vector3 tween that honours VectorOptions (one-axis moves keep the other axes as they are; snapping rounds).</summary>
        internal static TweenerCore<Vector3, Vector3, VectorOptions> MakeVector3(object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 end, float duration, AxisConstraint axis)
        {
            TweenerCore<Vector3, Vector3, VectorOptions> t = Make<Vector3, VectorOptions>(target, getter, setter, end, duration, Vector3Ops, (c, v) =>
            {
                if (c.plugOptions.axisConstraint != AxisConstraint.None)
                {
                    Vector3 cur = c.getter();
                    if ((c.plugOptions.axisConstraint & AxisConstraint.X) != 0) cur.x = v.x;
                    if ((c.plugOptions.axisConstraint & AxisConstraint.Y) != 0) cur.y = v.y;
                    if ((c.plugOptions.axisConstraint & AxisConstraint.Z) != 0) cur.z = v.z;
                    v = cur;
                }
                if (c.plugOptions.snapping) { v.x = (float)Math.Round(v.x); v.y = (float)Math.Round(v.y); v.z = (float)Math.Round(v.z); }
                return v;
            });
            t.plugOptions.axisConstraint = axis;
            if (axis != AxisConstraint.None)
            {
                // Only the constrained axis counts for speed and relative moves: the others start equal to the target.
                DOGetter<Vector3> g = getter;
                var baseStartup = t.startup;
                t.startup = c =>
                {
                    Vector3 cur = g();
                    Vector3 e = c.endValue;
                    if (c.isRelative) { if ((axis & AxisConstraint.X) == 0) e.x = 0f; if ((axis & AxisConstraint.Y) == 0) e.y = 0f; if ((axis & AxisConstraint.Z) == 0) e.z = 0f; }
                    else { if ((axis & AxisConstraint.X) == 0) e.x = cur.x; if ((axis & AxisConstraint.Y) == 0) e.y = cur.y; if ((axis & AxisConstraint.Z) == 0) e.z = cur.z; }
                    c.endValue = e;
                    baseStartup(c);
                };
            }
            return t;
        }

        /// <summary>Color tween; with alphaOnly only the alpha channel is written.</summary>
        internal static TweenerCore<Color, Color, ColorOptions> MakeColor(object target, DOGetter<Color> getter, DOSetter<Color> setter, Color end, float duration, bool alphaOnly)
        {
            TweenerCore<Color, Color, ColorOptions> t = Make<Color, ColorOptions>(target, getter, setter, end, duration, ColorOps, (c, v) =>
            {
                if (!c.plugOptions.alphaOnly) return v;
                Color cur = c.getter();
                return new Color(cur.r, cur.g, cur.b, v.a);
            });
            t.plugOptions.alphaOnly = alphaOnly;
            return t;
        }
    }
}
