// Stand-in for DOTween (DG.Tweening): tweens that really interpolate over frames, advanced by a hidden
// runner behaviour, with callbacks, loops, delays, time scale and unscaled time; and a DOTweenAnimation component.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T value);
    public delegate void TweenCallback();

    public enum Ease { Linear, OutQuad, OutQuart }

    public abstract class Tween
    {
        public float timeScale = 1;
        internal float duration, delay, elapsed, delayLeft;
        internal int loops = 1, completedLoops;
        internal bool playing = true, killed, complete, unscaled, started;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete, onStepComplete;
        internal int restarts;

        internal abstract void Startup();
        internal abstract void Apply(float t);

        public void Play() { if (!killed) playing = true; }
        public void PlayForward() => Play();
        public void Pause() => playing = false;
        /// <summary>
        /// Kill only marks the tween, and the runner then drops it. DOTween's Kill also takes a
        /// complete argument that first jumps the tween to its end.
        /// </summary>
        internal void Kill() => killed = true;
        /// <summary>
        /// With infinite loops (a negative count) this gives one cycle's length, whereas DOTween
        /// gives infinity.
        /// </summary>
        public float Duration(bool includeLoops = true) => includeLoops && loops > 1 ? duration * loops : duration;

        /// <summary>Rewinds to the start value and plays again; changeDelayTo >= 0 sets a new delay.</summary>
        public void Restart(bool includeDelay = true, float changeDelayTo = -1)
        {
            if (killed) return;
            if (changeDelayTo >= 0) delay = changeDelayTo;
            if (started) Apply(0);
            elapsed = 0; completedLoops = 0; complete = false; playing = true;
            delayLeft = includeDelay ? delay : 0;
            restarts++;
            DOTween.Add(this);
        }

        internal void Step(float scaledDt, float unscaledDt)
        {
            if (killed || complete || !playing) return;
            float dt = (unscaled ? unscaledDt : scaledDt) * timeScale;
            if (delayLeft > 0) { delayLeft -= dt; if (delayLeft > 0) return; dt = -delayLeft; delayLeft = 0; }
            if (!started) { started = true; Startup(); }
            elapsed += dt;
            if (elapsed < duration) { Apply(Eased(elapsed / duration)); return; }
            Apply(1);
            completedLoops++;
            int before = restarts;
            onStepComplete?.Invoke();
            if (restarts != before || killed) return;
            if (loops < 0 || completedLoops < loops) { elapsed -= duration; Apply(0); return; }
            complete = true;
            onComplete?.Invoke();
        }

        float Eased(float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutQuart: return 1 - (float)Math.Pow(1 - t, 4);
                default: return 1 - (1 - t) * (1 - t);
            }
        }
    }

    public class Tweener : Tween
    {
        readonly Func<object> get;
        readonly Action<object, float> apply;
        object from;
        internal Tweener(float duration, Func<object> get, Action<object, float> apply)
        {
            this.duration = duration; this.get = get; this.apply = apply;
        }
        internal override void Startup() => from = get();
        internal override void Apply(float t) { if (from != null) apply(from, t); }
    }

    public static class DOTween
    {
        static readonly List<Tween> active = new List<Tween>();
        static GameObject runner;

        internal static void Add(Tween t)
        {
            if (!active.Contains(t)) active.Add(t);
            if (runner == null)
            {
                runner = new GameObject("[DOTween]");
                runner.AddComponent<TweenRunner>();
                HideRunner(runner);
            }
        }
        static void HideRunner(GameObject g) => typeof(GameObject).GetField("hidden", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(g, true);

        internal static void Step(float dt, float udt)
        {
            foreach (var t in active.ToArray()) t.Step(dt, udt);
            active.RemoveAll(t => t.killed || t.complete);
        }

        static Tweener Make<T>(DOGetter<T> getter, DOSetter<T> setter, T end, float duration, Func<T, T, float, T> lerp)
        {
            var tw = new Tweener(duration, () => getter(), (from, t) => setter(lerp((T)from, end, t)));
            Add(tw);
            return tw;
        }
        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) =>
            Make(getter, setter, endValue, duration, Vector3.LerpUnclamped);
        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration) =>
            Make(getter, setter, endValue, duration, Color.LerpUnclamped);
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            Make(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);
        /// <summary>A rotation tweened through its Euler angles to endValue.</summary>
        public static Tweener To(DOGetter<Quaternion> getter, DOSetter<Quaternion> setter, Vector3 endValue, float duration) =>
            Make(() => getter().eulerAngles, e => setter(Quaternion.Euler(e)), endValue, duration, Vector3.LerpUnclamped);

        /// <summary>
        /// Only a Tween object is killed and nothing is returned. DOTween.Kill also kills every
        /// tween with the given target or id and returns how many it killed.
        /// </summary>
        public static void Kill(object targetOrTween) { if (targetOrTween is Tween t) t.Kill(); }
    }

    /// <summary>The hidden behaviour whose Update advances every tween once a frame.</summary>
    public class TweenRunner : MonoBehaviour
    {
        void Update() => DOTween.Step(Time.deltaTime, Time.unscaledDeltaTime);
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { t.onStepComplete = action; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; if (!t.started) t.delayLeft = delay; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOColor(this Graphic target, Color endValue, float duration) =>
            DOTween.To(() => target.color, c => target.color = c, endValue, duration);
    }

    /// <summary>The component form: builds its tween in Awake from the fields the scene sets.</summary>
    public class DOTweenAnimation : MonoBehaviour
    {
        public enum AnimationType { Move, LocalMove, Scale, Fade }
        public AnimationType animationType;
        public Vector3 endValueV3;
        public float endValueFloat;
        public float duration = 1;
        public float delay;
        public int loops = 1;
        public Ease easeType = Ease.OutQuad;
        public bool autoPlay = true;
        public Tween tween;

        void Awake()
        {
            Transform t = transform;
            switch (animationType)
            {
                case AnimationType.Move: tween = DOTween.To(() => t.position, v => t.position = v, endValueV3, duration); break;
                case AnimationType.LocalMove: tween = DOTween.To(() => t.localPosition, v => t.localPosition = v, endValueV3, duration); break;
                case AnimationType.Scale: tween = DOTween.To(() => t.localScale, v => t.localScale = v, endValueV3, duration); break;
                default:
                    TextMesh m = GetComponent<TextMesh>(); Graphic g = GetComponent<Graphic>();
                    tween = DOTween.To(() => m != null ? m.color.a : g.color.a, a =>
                    {
                        if (m != null) m.color = new Color(m.color.r, m.color.g, m.color.b, a);
                        else g.color = new Color(g.color.r, g.color.g, g.color.b, a);
                    }, endValueFloat, duration);
                    break;
            }
            tween.SetDelay(delay).SetLoops(loops).SetEase(easeType);
            if (!autoPlay) tween.Pause();
        }

        public void DORestart() => DORestart(false);
        /// <summary>
        /// fromHere is ignored, so the tween always rewinds to the start value it first captured.
        /// In DOTween, true makes the tween re-evaluate its start and end from the current
        /// position.
        /// </summary>
        public void DORestart(bool fromHere) => tween?.Restart();
    }
}
