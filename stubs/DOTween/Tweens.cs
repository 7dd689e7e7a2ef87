// Small working replacement for DOTween (the tween library): tweens change their values each frame
// over their duration, updated by a MonoBehaviour as DOTween does; eases, loops and sequences.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Only these three eases exist here, and Eases.Apply treats any value other than Linear and
    /// OutQuint as OutQuad; DOTween's Ease has many more, such as InQuad and InOutSine.
    /// </summary>
    public enum Ease { Linear, OutQuad, OutQuint }
    /// <summary>
    /// DOTween also has LoopType.Incremental, which this stub lacks.
    /// </summary>
    public enum LoopType { Restart, Yoyo }
    /// <summary>
    /// This RotateMode lacks DOTween's WorldAxisAdd and LocalAxisAdd.
    /// </summary>
    public enum RotateMode { Fast, FastBeyond360 }
    [Flags] public enum AxisConstraint { None = 0, X = 1, Y = 2, Z = 4 }
    public enum ScrambleMode { None }
    public delegate void TweenCallback();

    public struct Color2
    {
        public Color ca, cb;
        public Color2(Color ca, Color cb) { this.ca = ca; this.cb = cb; }
    }

    public abstract class Tween
    {
        public object id;
        public object target;
        internal float duration;
        internal float position;
        internal int loops = 1;
        internal int completedLoops;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal bool isPlaying = true;
        internal bool isBackwards;
        internal bool started;
        internal bool killed;
        internal Sequence owner;

        internal float FullDuration => loops < 0 ? float.PositiveInfinity : duration * loops;

        internal virtual void Startup() { }
        internal abstract void Evaluate(float loopPosition, bool restarted);

        internal void Advance(float dt)
        {
            if (killed || !isPlaying)
                return;
            if (!started)
            {
                started = true;
                Startup();
            }
            position += isBackwards ? -dt : dt;
            bool restarted = false;
            if (isBackwards && position <= 0)
            {
                position = 0;
                isPlaying = false;
            }
            while (!isBackwards && position >= duration)
            {
                if (loops >= 0 && completedLoops + 1 >= loops || duration <= 0)
                {
                    position = duration;
                    completedLoops = Math.Max(loops - 1, 0);
                    Evaluate(duration, false);
                    Finish(true);
                    return;
                }
                Evaluate(duration, false);
                completedLoops++;
                position -= duration;
                restarted = true;
            }
            Evaluate(position, restarted);
        }

        internal void Finish(bool withCallbacks)
        {
            killed = true;
            if (withCallbacks)
                onComplete?.Invoke();
        }

        internal float Progress(float loopPosition)
        {
            float raw = duration > 0 ? Mathf.Clamp01(loopPosition / duration) : 1;
            if (loopType == LoopType.Yoyo && completedLoops % 2 == 1)
                raw = 1 - raw;
            return Eases.Apply(ease, raw);
        }
    }

    public abstract class Tweener : Tween { }

    public sealed class Sequence : Tween
    {
        private readonly List<(float at, Tween tween, TweenCallback callback)> mItems = new List<(float, Tween, TweenCallback)>();
        private float mPrevious = -1;

        internal Sequence() { ease = Ease.Linear; }

        internal void Add(Tween tween, TweenCallback callback, float length)
        {
            if (tween != null)
            {
                DOTween.sTweens.Remove(tween);
                tween.owner = this;
            }
            mItems.Add((duration, tween, callback));
            duration += length;
        }

        internal override void Evaluate(float loopPosition, bool restarted)
        {
            if (restarted)
            {
                for (int i = mItems.Count - 1; i >= 0; i--)
                    if (mItems[i].tween != null && mItems[i].tween.started)
                        mItems[i].tween.Evaluate(0, false);
                mPrevious = -1;
            }
            foreach (var item in mItems.ToList())
            {
                if (killed)
                    return;
                if (item.at > loopPosition || item.tween == null && item.callback == null)
                    continue;
                if (item.callback != null)
                {
                    if (item.at > mPrevious)
                        item.callback();
                    continue;
                }
                Tween t = item.tween;
                if (!t.started)
                {
                    t.started = true;
                    t.Startup();
                }
                float local = Math.Min(loopPosition - item.at, t.FullDuration);
                t.completedLoops = t.duration > 0 ? Math.Min((int)(local / t.duration), t.loops - 1) : 0;
                t.Evaluate(local - t.completedLoops * t.duration, false);
            }
            mPrevious = loopPosition;
        }
    }

    internal static class Eases
    {
        public static float Apply(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutQuint: return 1 - (float)Math.Pow(1 - t, 5);
                default: return 1 - (1 - t) * (1 - t);
            }
        }
    }

    /// <summary>The MonoBehaviour that advances every tween each frame, as DOTween's own does.</summary>
    public class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            foreach (Tween t in DOTween.sTweens.ToList())
                t.Advance(Time.deltaTime);
            DOTween.sTweens.RemoveAll(t => t.killed);
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> sTweens = new List<Tween>();
        private static DOTweenComponent sComponent;

        static DOTween()
        {
            EngineHost.BeforeReset += () => sTweens.Clear();
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            if (!sComponent)
                sComponent = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
            sTweens.Add(tween);
            return tween;
        }

        public static Sequence Sequence() => Add(new Sequence());

        private static int Each(object targetOrId, Action<Tween> action)
        {
            List<Tween> found = sTweens.Where(t => !t.killed && (Equals(t.id, targetOrId) || Equals(t.target, targetOrId))).ToList();
            found.ForEach(action);
            return found.Count;
        }

        public static int Kill(object targetOrId, bool complete = false) => Each(targetOrId, t =>
        {
            if (complete)
                Complete(t, true);
            t.killed = true;
        });

        public static int Complete(object targetOrId, bool withCallbacks = false) => Each(targetOrId, t => Complete(t, withCallbacks));

        private static void Complete(Tween t, bool withCallbacks)
        {
            if (t.loops < 0)
                return;
            if (!t.started)
            {
                t.started = true;
                t.Startup();
            }
            t.completedLoops = t.loops - 1;
            t.Evaluate(t.duration, false);
            t.Finish(withCallbacks);
        }

        public static int Flip(object targetOrId) => Each(targetOrId, t => t.isBackwards = !t.isBackwards);
        public static int Goto(object targetOrId, float to, bool andPlay = false) => Each(targetOrId, t =>
        {
            if (!t.started)
            {
                t.started = true;
                t.Startup();
            }
            t.position = Math.Min(to, t.duration);
            t.Evaluate(t.position, false);
            t.isPlaying = andPlay;
        });
        public static int Pause(object targetOrId) => Each(targetOrId, t => t.isPlaying = false);
        public static int Play(object targetOrId) => Each(targetOrId, t => t.isPlaying = true);
        public static int PlayBackwards(object targetOrId) => Each(targetOrId, t => { t.isBackwards = true; t.isPlaying = true; });
        public static int PlayForward(object targetOrId) => Each(targetOrId, t => { t.isBackwards = false; t.isPlaying = true; });
        public static int Restart(object targetOrId) => Each(targetOrId, t => { Goto(t, 0); t.isBackwards = false; t.isPlaying = true; });
        public static int Rewind(object targetOrId) => Each(targetOrId, t => { Goto(t, 0); t.isPlaying = false; });
        public static int SmoothRewind(object targetOrId) => PlayBackwards(targetOrId);
        public static int TogglePause(object targetOrId) => Each(targetOrId, t => t.isPlaying = !t.isPlaying);

        private static void Goto(Tween t, float to)
        {
            t.completedLoops = 0;
            t.position = to;
            if (t.started)
                t.Evaluate(to, true);
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct VectorOptions { public AxisConstraint axisConstraint; public bool snapping; }
    public struct FloatOptions { public bool snapping; }
    public struct ColorOptions { public bool alphaOnly; }
    public struct QuaternionOptions { public RotateMode rotateMode; }
    public struct RectOptions { public bool snapping; }
    public struct StringOptions { public bool richTextEnabled; public ScrambleMode scrambleMode; public string scrambleChars; }
    public struct Vector3ArrayOptions { public AxisConstraint axisConstraint; public bool snapping; }
}

namespace DG.Tweening.Core
{
    /// <summary>A tween of a T1 value, written through getter and setter, moving in T2 terms.</summary>
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        public T2 startValue;
        public T2 endValue;
        public TPlugOptions plugOptions;
        internal Func<T1> getter;
        internal Action<T1> setter;
        internal Func<T1, T2> toT2;
        internal Func<T2, T1> toT1;
        internal Func<T2, T2, float, TPlugOptions, T2> lerp;
        internal bool fromSet;

        internal override void Startup()
        {
            if (!fromSet)
                startValue = toT2(getter());
        }

        internal override void Evaluate(float loopPosition, bool restarted) => Apply(Progress(loopPosition));

        internal void Apply(float t) => setter(toT1(lerp(startValue, endValue, t, plugOptions)));
    }
}
