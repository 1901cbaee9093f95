// Stand-in for DOTween (namespace DG.Tweening). Only the members the game calls: DOTween.Sequence,
// DOTween.To, Sequence.Append, the DOScale/DOMove/DOMoveX/DOMoveY/DOLocalMove/DOFade/DOOrthoSize
// shortcuts, SetEase/OnComplete/OnUpdate/OnKill and Kill.
//
// Tweens auto-play: each starts from its target's value at its first update, advances by
// Time.deltaTime once per frame (driven by a hidden "[DOTween]" GameObject), fires OnUpdate on
// every update, and on completion sets the exact end value, fires OnComplete, then OnKill, and is
// removed. Kill() fires OnKill only. A tween whose target was destroyed is dropped silently.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    // DOTween's values in DOTween's order (serialized fields may hold any of them).
    public enum Ease
    {
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic,
        InOutCubic, InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo,
        InOutExpo, InCirc, OutCirc, InOutCirc, InElastic, OutElastic, InOutElastic, InBack, OutBack,
        InOutBack, InBounce, OutBounce, InOutBounce, Flash, InFlash, OutFlash, InOutFlash,
        INTERNAL_Zero, INTERNAL_Custom
    }

    public abstract class Tween
    {
        internal Ease m_Ease = Ease.OutQuad;
        internal TweenCallback m_OnComplete;
        internal TweenCallback m_OnUpdate;
        internal TweenCallback m_OnKill;
        internal bool m_Done;
        internal bool m_Killed;
        internal bool m_InSequence;

        internal Tween()
        {
            DOTween.Add(this);
        }

        // Advances by dt; returns the part of dt left over once the tween has completed.
        internal abstract float Step(float dt);

        internal virtual void OnKilled()
        {
        }

        internal void Complete()
        {
            m_Done = true;
            if (m_OnComplete != null)
                m_OnComplete();
            if (!m_InSequence)
                DoKill(false);
        }

        internal void DoKill(bool complete)
        {
            if (m_Killed)
                return;
            if (complete && !m_Done)
            {
                Step(float.PositiveInfinity);
                if (m_Killed)
                    return;
            }
            m_Killed = true;
            DOTween.Remove(this);
            OnKilled();
            if (m_OnKill != null)
                m_OnKill();
        }

        // Removed without callbacks (its target was destroyed).
        internal void KillSilently()
        {
            m_Killed = true;
            DOTween.Remove(this);
        }
    }

    public class Tweener : Tween
    {
        private UnityEngine.Object m_Target;
        private float m_Duration;
        private float m_Elapsed;
        private System.Func<System.Action<float>> m_Startup;
        private System.Action<float> m_Apply;

        // startup is called at the first update: it reads the start value and returns the setter
        // for an eased fraction (1 must set the exact end value).
        internal Tweener(UnityEngine.Object target, float duration, System.Func<System.Action<float>> startup)
        {
            m_Target = target;
            m_Duration = duration;
            m_Startup = startup;
        }

        internal override float Step(float dt)
        {
            if (!ReferenceEquals(m_Target, null) && m_Target == null)
            {
                KillSilently();
                return 0f;
            }
            if (m_Apply == null)
                m_Apply = m_Startup();

            m_Elapsed += dt;
            float left = 0f;
            bool done = m_Elapsed >= m_Duration;
            if (done)
            {
                left = m_Elapsed - m_Duration;
                m_Elapsed = m_Duration;
            }
            m_Apply(done ? 1f : EaseCurves.Evaluate(m_Ease, m_Elapsed / m_Duration));

            if (m_OnUpdate != null)
                m_OnUpdate();
            if (done && !m_Killed)
                Complete();
            return left;
        }
    }

    // Appended tweens run one after the other. The sequence's own ease is ignored (no caller sets one).
    public class Sequence : Tween
    {
        private List<Tween> m_Tweens = new List<Tween>();
        private int m_Index;

        internal void Add(Tween tween)
        {
            tween.m_InSequence = true;
            DOTween.Remove(tween);
            m_Tweens.Add(tween);
        }

        internal override float Step(float dt)
        {
            while (m_Index < m_Tweens.Count)
            {
                Tween current = m_Tweens[m_Index];
                if (!current.m_Done && !current.m_Killed)
                {
                    dt = current.Step(dt);
                    if (!current.m_Done && !current.m_Killed)
                        break;
                }
                m_Index++;
            }
            if (m_Killed)
                return 0f;

            if (m_OnUpdate != null)
                m_OnUpdate();
            if (m_Index >= m_Tweens.Count && !m_Killed)
            {
                Complete();
                return dt;
            }
            return 0f;
        }

        internal override void OnKilled()
        {
            foreach (Tween tween in m_Tweens)
                tween.DoKill(false);
        }
    }

    public static class DOTween
    {
        private static List<Tween> s_Tweens = new List<Tween>();
        private static GameObject s_Host;

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        // A tween of any float value through its getter and setter (it has no target object).
        public static Tweener To(Core.DOGetter<float> getter, Core.DOSetter<float> setter, float endValue, float duration)
        {
            return new Tweener(null, duration, () =>
            {
                float from = getter();
                return k => setter(EaseCurves.Lerp(from, endValue, k));
            });
        }

        // Stand-in only (for tests): kills every running tween as Kill() does.
        public static void KillAll()
        {
            // Real DOTween's KillAll takes an optional complete flag and returns the number of
            // tweens killed; this one has no flag, returns nothing and never jumps tweens to their
            // end.
            foreach (Tween tween in s_Tweens.ToArray())
                tween.DoKill(false);
        }

        internal static void Add(Tween tween)
        {
            if (s_Host == null)
            {
                s_Host = new GameObject("[DOTween]");
                s_Host.AddComponent<DOTweenComponent>();
                UnityEngine.Object.DontDestroyOnLoad(s_Host);
            }
            s_Tweens.Add(tween);
        }

        internal static void Remove(Tween tween)
        {
            s_Tweens.Remove(tween);
        }

        internal static void UpdateAll(float dt)
        {
            // Tweens started by callbacks during this pass begin on the next frame.
            foreach (Tween tween in s_Tweens.ToArray())
            {
                if (!tween.m_Killed)
                    tween.Step(dt);
            }
        }
    }

    internal class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            DOTween.UpdateAll(Time.deltaTime);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 from = target.localScale;
                return k => target.localScale = EaseCurves.Lerp(from, endValue, k);
            });
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 from = target.position;
                return k => target.position = EaseCurves.Lerp(from, endValue, k);
            });
        }

        // The X and Y shortcuts tween one axis of the world position and leave the others as they are.
        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return DOMoveAxis(target, duration, () => target.position.x, (position, x) => { position.x = x; return position; }, endValue);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return DOMoveAxis(target, duration, () => target.position.y, (position, y) => { position.y = y; return position; }, endValue);
        }

        private static Tweener DOMoveAxis(Transform target, float duration, System.Func<float> axis, System.Func<Vector3, float, Vector3> with, float endValue)
        {
            return new Tweener(target, duration, () =>
            {
                float from = axis();
                return k => target.position = with(target.position, EaseCurves.Lerp(from, endValue, k));
            });
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 from = target.localPosition;
                return k => target.localPosition = EaseCurves.Lerp(from, endValue, k);
            });
        }

        public static Tweener DOOrthoSize(this Camera target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float from = target.orthographicSize;
                return k => target.orthographicSize = EaseCurves.Lerp(from, endValue, k);
            });
        }

        public static Tweener DOFade(this Material target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float from = target.color.a;
                return k =>
                {
                    Color color = target.color;
                    color.a = EaseCurves.Lerp(from, endValue, k);
                    target.color = color;
                };
            });
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.m_Ease = ease;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.m_OnComplete = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.m_OnUpdate = action;
            return t;
        }

        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween
        {
            t.m_OnKill = action;
            return t;
        }

        // The appended tween is driven by the sequence from now on, not on its own.
        public static Sequence Append(this Sequence s, Tween t)
        {
            if (t != null)
                s.Add(t);
            return s;
        }
    }

    public static class TweenExtensions
    {
        // Stops the tween and fires OnKill (not OnComplete); complete=true first jumps to the end
        // and fires OnComplete. Harmless on a finished or killed tween.
        public static void Kill(this Tween t, bool complete = false)
        {
            t.DoKill(complete);
        }
    }

    // The standard easing curves (Penner's equations), t in [0,1]. Unset, the Flash family and the
    // INTERNAL values fall back to OutQuad, DOTween's default ease.
    internal static class EaseCurves
    {
        private const float PI = System.MathF.PI;
        private const float Back = 1.70158f;

        // At k = 1 the end value itself, with no rounding error.
        public static float Lerp(float a, float b, float k)
        {
            return k == 1f ? b : a + (b - a) * k;
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float k)
        {
            return new Vector3(Lerp(a.x, b.x, k), Lerp(a.y, b.y, k), Lerp(a.z, b.z, k));
        }

        public static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - System.MathF.Cos(t * PI / 2f);
                case Ease.OutSine: return System.MathF.Sin(t * PI / 2f);
                case Ease.InOutSine: return -(System.MathF.Cos(PI * t) - 1f) / 2f;
                case Ease.InQuad: return In(t, 2);
                case Ease.InOutQuad: return InOut(t, 2);
                case Ease.InCubic: return In(t, 3);
                case Ease.OutCubic: return Out(t, 3);
                case Ease.InOutCubic: return InOut(t, 3);
                case Ease.InQuart: return In(t, 4);
                case Ease.OutQuart: return Out(t, 4);
                case Ease.InOutQuart: return InOut(t, 4);
                case Ease.InQuint: return In(t, 5);
                case Ease.OutQuint: return Out(t, 5);
                case Ease.InOutQuint: return InOut(t, 5);
                case Ease.InExpo: return t == 0f ? 0f : System.MathF.Pow(2f, 10f * t - 10f);
                case Ease.OutExpo: return t == 1f ? 1f : 1f - System.MathF.Pow(2f, -10f * t);
                case Ease.InOutExpo:
                    if (t == 0f || t == 1f) return t;
                    return t < 0.5f ? System.MathF.Pow(2f, 20f * t - 10f) / 2f : (2f - System.MathF.Pow(2f, -20f * t + 10f)) / 2f;
                case Ease.InCirc: return 1f - System.MathF.Sqrt(1f - t * t);
                case Ease.OutCirc: return System.MathF.Sqrt(1f - (t - 1f) * (t - 1f));
                case Ease.InOutCirc:
                    return t < 0.5f
                        ? (1f - System.MathF.Sqrt(1f - 4f * t * t)) / 2f
                        : (System.MathF.Sqrt(1f - (2f - 2f * t) * (2f - 2f * t)) + 1f) / 2f;
                case Ease.InElastic:
                    if (t == 0f || t == 1f) return t;
                    return -System.MathF.Pow(2f, 10f * t - 10f) * System.MathF.Sin((10f * t - 10.75f) * 2f * PI / 3f);
                case Ease.OutElastic:
                    if (t == 0f || t == 1f) return t;
                    return System.MathF.Pow(2f, -10f * t) * System.MathF.Sin((10f * t - 0.75f) * 2f * PI / 3f) + 1f;
                case Ease.InOutElastic:
                    if (t == 0f || t == 1f) return t;
                    float s = System.MathF.Sin((20f * t - 11.125f) * 2f * PI / 4.5f);
                    return t < 0.5f
                        ? -System.MathF.Pow(2f, 20f * t - 10f) * s / 2f
                        : System.MathF.Pow(2f, -20f * t + 10f) * s / 2f + 1f;
                case Ease.InBack: return (Back + 1f) * t * t * t - Back * t * t;
                case Ease.OutBack:
                {
                    float u = t - 1f;
                    return 1f + (Back + 1f) * u * u * u + Back * u * u;
                }
                case Ease.InOutBack:
                {
                    float c = Back * 1.525f;
                    return t < 0.5f
                        ? (2f * t) * (2f * t) * ((c + 1f) * 2f * t - c) / 2f
                        : ((2f * t - 2f) * (2f * t - 2f) * ((c + 1f) * (2f * t - 2f) + c) + 2f) / 2f;
                }
                case Ease.InBounce: return 1f - OutBounce(1f - t);
                case Ease.OutBounce: return OutBounce(t);
                case Ease.InOutBounce:
                    return t < 0.5f ? (1f - OutBounce(1f - 2f * t)) / 2f : (1f + OutBounce(2f * t - 1f)) / 2f;
                default: return Out(t, 2); // OutQuad, also for Unset, Flash* and INTERNAL_*
            }
        }

        private static float In(float t, int power)
        {
            return System.MathF.Pow(t, power);
        }

        private static float Out(float t, int power)
        {
            return 1f - System.MathF.Pow(1f - t, power);
        }

        private static float InOut(float t, int power)
        {
            return t < 0.5f
                ? System.MathF.Pow(2f, power - 1) * System.MathF.Pow(t, power)
                : 1f - System.MathF.Pow(2f - 2f * t, power) / 2f;
        }

        private static float OutBounce(float t)
        {
            const float n = 7.5625f;
            const float d = 2.75f;
            if (t < 1f / d)
                return n * t * t;
            if (t < 2f / d)
            {
                t -= 1.5f / d;
                return n * t * t + 0.75f;
            }
            if (t < 2.5f / d)
            {
                t -= 2.25f / d;
                return n * t * t + 0.9375f;
            }
            t -= 2.625f / d;
            return n * t * t + 0.984375f;
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);
}
