// Small working replacement for DOTween (the tween library): the shortcuts and settings that the
// game's scripts call or its Lua registry names.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

namespace DG.Tweening
{
    internal static class Make
    {
        public static TweenerCore<T1, T2, O> To<T1, T2, O>(Func<T1> getter, Action<T1> setter, Func<T1, T2> toT2, Func<T2, T1> toT1, T2 end, float duration, Func<T2, T2, float, O, T2> lerp, object target) where O : struct
        {
            return DOTween.Add(new TweenerCore<T1, T2, O> { getter = getter, setter = setter, toT2 = toT2, toT1 = toT1, endValue = end, duration = duration, lerp = lerp, target = target });
        }

        public static TweenerCore<T, T, O> To<T, O>(Func<T> getter, Action<T> setter, T end, float duration, Func<T, T, float, O, T> lerp, object target) where O : struct
        {
            return To(getter, setter, v => v, v => v, end, duration, lerp, target);
        }

        public static TweenerCore<float, float, FloatOptions> Float(Func<float> getter, Action<float> setter, float end, float duration, object target)
        {
            return To<float, FloatOptions>(getter, setter, end, duration, (a, b, t, o) => Snap(a + (b - a) * t, o.snapping), target);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> Vector3(Func<Vector3> getter, Action<Vector3> setter, Vector3 end, float duration, object target)
        {
            return To<Vector3, VectorOptions>(getter, setter, end, duration, (a, b, t, o) => new Vector3(
                Axis(a.x, b.x, t, o, AxisConstraint.X), Axis(a.y, b.y, t, o, AxisConstraint.Y), Axis(a.z, b.z, t, o, AxisConstraint.Z)), target);
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> Vector2(Func<Vector2> getter, Action<Vector2> setter, Vector2 end, float duration, object target)
        {
            return To<Vector2, VectorOptions>(getter, setter, end, duration, (a, b, t, o) => new Vector2(
                Axis(a.x, b.x, t, o, AxisConstraint.X), Axis(a.y, b.y, t, o, AxisConstraint.Y)), target);
        }

        public static TweenerCore<Color, Color, ColorOptions> Color(Func<Color> getter, Action<Color> setter, Color end, float duration, object target)
        {
            return To<Color, ColorOptions>(getter, setter, end, duration, (a, b, t, o) => o.alphaOnly ? new Color(a.r, a.g, a.b, a.a + (b.a - a.a) * t) : UnityEngine.Color.Lerp(a, b, t), target);
        }

        public static TweenerCore<Color, Color, ColorOptions> Fade(Func<Color> getter, Action<Color> setter, float alpha, float duration, object target)
        {
            TweenerCore<Color, Color, ColorOptions> t = Color(getter, setter, default, duration, target);
            t.plugOptions.alphaOnly = true;
            t.endValue.a = alpha;
            return t;
        }

        private static float Axis(float a, float b, float t, VectorOptions o, AxisConstraint axis)
        {
            if (o.axisConstraint != AxisConstraint.None && (o.axisConstraint & axis) == 0)
                return a;
            return Snap(a + (b - a) * t, o.snapping);
        }

        /// <summary>The end angles moved by whole turns so that each axis turns at most 180 degrees from the start.</summary>
        public static Vector3 Shortest(Vector3 a, Vector3 b) => a + new Vector3(Turn(b.x - a.x), Turn(b.y - a.y), Turn(b.z - a.z));

        private static float Turn(float d)
        {
            d %= 360;
            return d > 180 ? d - 360 : d < -180 ? d + 360 : d;
        }

        private static float Snap(float v, bool snapping) => snapping ? (float)Math.Round(v) : v;
    }

    public static class ShortcutExtensions
    {
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            TweenerCore<Vector3, Vector3, VectorOptions> t = Make.Vector3(() => target.localPosition, v => target.localPosition = v, endValue, duration, target);
            t.plugOptions.snapping = snapping;
            return t;
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            TweenerCore<Vector3, Vector3, VectorOptions> t = DOLocalMove(target, new Vector3(0, endValue, 0), duration, snapping);
            t.plugOptions.axisConstraint = AxisConstraint.Y;
            return t;
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Make.Vector3(() => target.localScale, v => target.localScale = v, endValue, duration, target);
        }

        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            TweenerCore<Quaternion, Vector3, QuaternionOptions> t = Make.To<Quaternion, Vector3, QuaternionOptions>(() => Quaternion.Euler(target.localEulerAngles), q => target.localEulerAngles = q.eulerAngles,
                q => q.eulerAngles, Quaternion.Euler, endValue, duration, (a, b, p, o) => UnityEngine.Vector3.Lerp(a, o.rotateMode == RotateMode.Fast ? Make.Shortest(a, b) : b, p), target);
            t.plugOptions.rotateMode = mode;
            return t;
        }

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);

        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Light target, Color endValue, float duration)
        {
            return Make.Color(() => target.color, c => target.color = c, endValue, duration, target);
        }

        public static TweenerCore<float, float, FloatOptions> DOIntensity(this Light target, float endValue, float duration)
        {
            return Make.Float(() => target.intensity, v => target.intensity = v, endValue, duration, target);
        }

        public static TweenerCore<float, float, FloatOptions> DOShadowStrength(this Light target, float endValue, float duration)
        {
            return Make.Float(() => target.shadowStrength, v => target.shadowStrength = v, endValue, duration, target);
        }

        /// <summary>Moves the colour by the difference to endValue, so other tweens on it still add up.</summary>
        public static Tweener DOBlendableColor(this Light target, Color endValue, float duration)
        {
            Color done = default;
            return Make.To<Color, ColorOptions>(() => default, c =>
            {
                Color step = new Color(c.r - done.r, c.g - done.g, c.b - done.b, c.a - done.a);
                done = c;
                target.color = new Color(target.color.r + step.r, target.color.g + step.g, target.color.b + step.b, target.color.a + step.a);
            }, new Color(endValue.r - target.color.r, endValue.g - target.color.g, endValue.b - target.color.b, endValue.a - target.color.a), duration, (a, b, t, o) => Color.Lerp(a, b, t), target);
        }

        public static Tweener DOColor(this LineRenderer target, Color2 startValue, Color2 endValue, float duration)
        {
            // This stub writes startValue to the line renderer at the call, and at startup the
            // tween reads its start back from the renderer. DOTween's own version reads startValue
            // through its getter and writes nothing to the renderer until the tween starts.
            target.startColor = startValue.ca;
            target.endColor = startValue.cb;
            return Make.To<Color2, ColorOptions>(() => new Color2(target.startColor, target.endColor), c => { target.startColor = c.ca; target.endColor = c.cb; },
                endValue, duration, (a, b, t, o) => new Color2(Color.Lerp(a.ca, b.ca, t), Color.Lerp(a.cb, b.cb, t)), target);
        }
    }

    public static class DOTweenModuleUI
    {
        public static TweenerCore<float, float, FloatOptions> DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return Make.Float(() => target.alpha, v => target.alpha = v, endValue, duration, target);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Graphic target, float endValue, float duration)
        {
            return Make.Fade(() => target.color, c => target.color = c, endValue, duration, target);
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            TweenerCore<Vector2, Vector2, VectorOptions> t = Make.Vector2(() => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration, target);
            t.plugOptions.snapping = snapping;
            return t;
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            TweenerCore<Vector2, Vector2, VectorOptions> t = DOAnchorPos(target, new Vector2(0, endValue), duration, snapping);
            t.plugOptions.axisConstraint = AxisConstraint.Y;
            return t;
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOFlexibleSize(this LayoutElement target, Vector2 endValue, float duration, bool snapping = false)
        {
            return Size(() => new Vector2(target.flexibleWidth, target.flexibleHeight), v => { target.flexibleWidth = v.x; target.flexibleHeight = v.y; }, endValue, duration, snapping, target);
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOMinSize(this LayoutElement target, Vector2 endValue, float duration, bool snapping = false)
        {
            return Size(() => new Vector2(target.minWidth, target.minHeight), v => { target.minWidth = v.x; target.minHeight = v.y; }, endValue, duration, snapping, target);
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOPreferredSize(this LayoutElement target, Vector2 endValue, float duration, bool snapping = false)
        {
            return Size(() => new Vector2(target.preferredWidth, target.preferredHeight), v => { target.preferredWidth = v.x; target.preferredHeight = v.y; }, endValue, duration, snapping, target);
        }

        private static TweenerCore<Vector2, Vector2, VectorOptions> Size(Func<Vector2> getter, Action<Vector2> setter, Vector2 endValue, float duration, bool snapping, object target)
        {
            TweenerCore<Vector2, Vector2, VectorOptions> t = Make.Vector2(getter, setter, endValue, duration, target);
            t.plugOptions.snapping = snapping;
            return t;
        }

        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Outline target, Color endValue, float duration)
        {
            return Make.Color(() => target.effectColor, c => target.effectColor = c, endValue, duration, target);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Outline target, float endValue, float duration)
        {
            return Make.Fade(() => target.effectColor, c => target.effectColor = c, endValue, duration, target);
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOScale(this Outline target, Vector2 endValue, float duration)
        {
            return Make.Vector2(() => target.effectDistance, v => target.effectDistance = v, endValue, duration, target);
        }
    }

    public static class DOTweenModuleAudio
    {
        public static TweenerCore<float, float, FloatOptions> DOFade(this AudioSource target, float endValue, float duration)
        {
            return Make.Float(() => target.volume, v => target.volume = v, endValue, duration, target);
        }

        public static TweenerCore<float, float, FloatOptions> DOPitch(this AudioSource target, float endValue, float duration)
        {
            return Make.Float(() => target.pitch, v => target.pitch = v, endValue, duration, target);
        }

        public static TweenerCore<float, float, FloatOptions> DOSetFloat(this AudioMixer target, string floatName, float endValue, float duration)
        {
            return Make.Float(() => target.GetFloat(floatName, out float v) ? v : 0, v => target.SetFloat(floatName, v), endValue, duration, target);
        }

        public static int DOComplete(this AudioMixer target, bool withCallbacks = false) => DOTween.Complete(target, withCallbacks);
        public static int DOKill(this AudioMixer target, bool complete = false) => DOTween.Kill(target, complete);
        public static int DOFlip(this AudioMixer target) => DOTween.Flip(target);
        public static int DOGoto(this AudioMixer target, float to, bool andPlay = false) => DOTween.Goto(target, to, andPlay);
        public static int DOPause(this AudioMixer target) => DOTween.Pause(target);
        public static int DOPlay(this AudioMixer target) => DOTween.Play(target);
        public static int DOPlayBackwards(this AudioMixer target) => DOTween.PlayBackwards(target);
        public static int DOPlayForward(this AudioMixer target) => DOTween.PlayForward(target);
        public static int DORestart(this AudioMixer target) => DOTween.Restart(target);
        public static int DORewind(this AudioMixer target) => DOTween.Rewind(target);
        public static int DOSmoothRewind(this AudioMixer target) => DOTween.SmoothRewind(target);
        public static int DOTogglePause(this AudioMixer target) => DOTween.TogglePause(target);
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween
        {
            t.isPlaying = true;
            return t;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        /// <summary>
        /// Loops can change here at any time, even after the tween has started or joined a
        /// sequence, whereas DOTween ignores SetLoops once a tween's creation is locked.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops == 0 ? 1 : loops; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loopType = loopType; return SetLoops(t, loops); }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        public static Sequence Append(this Sequence s, Tween t) { s.Add(t, null, t.FullDuration); return s; }
        public static Sequence AppendInterval(this Sequence s, float interval) { s.Add(null, null, interval); return s; }
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback) { s.Add(null, callback, 0); return s; }

        /// <summary>Fades in from fromAlphaValue to the colour's present alpha.</summary>
        public static TweenerCore<Color, Color, ColorOptions> From(this TweenerCore<Color, Color, ColorOptions> t, float fromAlphaValue, bool setImmediately = true, bool isRelative = false)
        {
            Color current = t.getter();
            t.endValue = current;
            t.startValue = current;
            t.startValue.a = isRelative ? current.a + fromAlphaValue : fromAlphaValue;
            t.fromSet = true;
            if (setImmediately)
                t.Apply(0);
            return t;
        }

        public static Tweener SetOptions(this TweenerCore<Color, Color, ColorOptions> t, bool alphaOnly) { t.plugOptions.alphaOnly = alphaOnly; return t; }
        public static Tweener SetOptions(this TweenerCore<Vector2, Vector2, VectorOptions> t, bool snapping) { t.plugOptions.snapping = snapping; return t; }
        public static Tweener SetOptions(this TweenerCore<Vector2, Vector2, VectorOptions> t, AxisConstraint axisConstraint, bool snapping = false)
        {
            t.plugOptions.axisConstraint = axisConstraint;
            t.plugOptions.snapping = snapping;
            return t;
        }
        public static Tweener SetOptions(this TweenerCore<Vector4, Vector4, VectorOptions> t, bool snapping) { t.plugOptions.snapping = snapping; return t; }
        public static Tweener SetOptions(this TweenerCore<Vector4, Vector4, VectorOptions> t, AxisConstraint axisConstraint, bool snapping = false)
        {
            t.plugOptions.axisConstraint = axisConstraint;
            t.plugOptions.snapping = snapping;
            return t;
        }
        public static Tweener SetOptions(this TweenerCore<Quaternion, Vector3, QuaternionOptions> t, bool useShortest360Route = true)
        {
            t.plugOptions.rotateMode = useShortest360Route ? RotateMode.Fast : RotateMode.FastBeyond360;
            return t;
        }
        public static Tweener SetOptions(this TweenerCore<Rect, Rect, RectOptions> t, bool snapping) { t.plugOptions.snapping = snapping; return t; }
        public static Tweener SetOptions(this TweenerCore<string, string, StringOptions> t, bool richTextEnabled, ScrambleMode scrambleMode = ScrambleMode.None, string scrambleChars = null)
        {
            t.plugOptions.richTextEnabled = richTextEnabled;
            t.plugOptions.scrambleMode = scrambleMode;
            t.plugOptions.scrambleChars = scrambleChars;
            return t;
        }
        public static Tweener SetOptions(this TweenerCore<Vector3, Vector3[], Vector3ArrayOptions> t, bool snapping) { t.plugOptions.snapping = snapping; return t; }
        public static Tweener SetOptions(this TweenerCore<Vector3, Vector3[], Vector3ArrayOptions> t, AxisConstraint axisConstraint, bool snapping = false)
        {
            t.plugOptions.axisConstraint = axisConstraint;
            t.plugOptions.snapping = snapping;
            return t;
        }
    }
}
