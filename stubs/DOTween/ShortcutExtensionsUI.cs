// Stand-in for DOTween's UI and renderer shortcuts: DOText on UI Text, DOFade/DOColor on Graphic, CanvasGroup, SpriteRenderer, DOAnchorPos.
using System;
using System.Text;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensionsUI
    {
        static readonly System.Random scrambleRandom = new System.Random(7);

        /// <summary>Types endValue over the old text: the first part is the new text, the rest the old text or scrambled characters.</summary>
        public static TweenerCore<string, string, StringOptions> DOText(this Text target, string endValue, float duration, bool richTextEnabled = true, ScrambleMode scrambleMode = ScrambleMode.None, string scrambleChars = null)
        {
            TweenerCore<string, string, StringOptions> t = new TweenerCore<string, string, StringOptions>();
            t.target = target;
            t.getter = () => target.text;
            t.setter = s => target.text = s;
            t.endValue = endValue ?? "";
            t.duration = duration;
            t.plugOptions.richTextEnabled = richTextEnabled;
            t.plugOptions.scrambleMode = scrambleMode;
            t.plugOptions.scrambleChars = scrambleChars;
            t.startup = c =>
            {
                c.startValue = c.getter() ?? "";
                if (c.isRelative) c.endValue = c.startValue + c.endValue;
                if (c.isSpeedBased) c.duration = c.duration > 0f ? c.endValue.Length / c.duration : 0f;
            };
            // The richTextEnabled option is stored but never read here, so tags in the text are
            // revealed one character at a time; DOTween treats rich text tags as whole units when
            // that option is on.
            t.apply = (c, e, loop) =>
            {
                string end = c.endValue;
                if (e >= 1f) { c.setter(end); return; }
                int n = (int)Math.Round(end.Length * Math.Max(0f, e));
                if (n > end.Length) n = end.Length;
                StringBuilder sb = new StringBuilder(end, 0, n, end.Length + c.startValue.Length);
                string set = ScrambleSet(c.plugOptions.scrambleMode, c.plugOptions.scrambleChars);
                if (set == null) { if (c.startValue.Length > n) sb.Append(c.startValue, n, c.startValue.Length - n); }
                else for (int i = n; i < end.Length; i++) sb.Append(set[scrambleRandom.Next(set.Length)]);
                c.setter(sb.ToString());
            };
            DOTween.Register(t);
            return t;
        }

        static string ScrambleSet(ScrambleMode mode, string custom)
        {
            switch (mode)
            {
                case ScrambleMode.All: return "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
                case ScrambleMode.Uppercase: return "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
                case ScrambleMode.Lowercase: return "abcdefghijklmnopqrstuvwxyz";
                case ScrambleMode.Numerals: return "0123456789";
                case ScrambleMode.Custom: return string.IsNullOrEmpty(custom) ? null : custom;
                default: return null;
            }
        }

        static Color Alpha(float a) { return new Color(0f, 0f, 0f, a); }

        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Graphic target, float endValue, float duration)
        { return Factory.MakeColor(target, () => target.color, c => target.color = c, Alpha(endValue), duration, true); }
        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Graphic target, Color endValue, float duration)
        { return Factory.MakeColor(target, () => target.color, c => target.color = c, endValue, duration, false); }

        public static TweenerCore<float, float, FloatOptions> DOFade(this CanvasGroup target, float endValue, float duration)
        { return Factory.Make<float, FloatOptions>(target, () => target.alpha, a => target.alpha = a, endValue, duration, Factory.FloatOps); }

        public static TweenerCore<Color, Color, ColorOptions> DOFade(this SpriteRenderer target, float endValue, float duration)
        { return Factory.MakeColor(target, () => target.color, c => target.color = c, Alpha(endValue), duration, true); }
        public static TweenerCore<Color, Color, ColorOptions> DOColor(this SpriteRenderer target, Color endValue, float duration)
        { return Factory.MakeColor(target, () => target.color, c => target.color = c, endValue, duration, false); }

        /// <summary>
        /// The snapping argument is ignored in this stub, so positions stay fractional, whereas
        /// DOTween rounds the tweened values to whole numbers when snapping is true.
        /// </summary>
        public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        { return Factory.Make<Vector2, VectorOptions>(target, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration, Factory.Vector2Ops); }
    }
}
