// Stand-in for DOTween (DG.Tweening): tweens eased over their duration by the stand-in's frame loop,
// then OnComplete; ids, delays and kills as the game's scripts call them.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening.Plugins.Options
{
	public struct FloatOptions { }
}

namespace DG.Tweening
{
	public delegate void TweenCallback();

	/// <summary>
	/// This stub lacks DOTween's Elastic, Bounce and Flash eases, so code that uses those eases
	/// will not compile against it.
	/// </summary>
	public enum Ease
	{
		Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
		InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo,
		InCirc, OutCirc, InOutCirc, InBack, OutBack, InOutBack
	}
	public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

	public abstract class Tween
	{
		public object id;
		public object target;
		internal float duration, delay, elapsed, delayElapsed;
		internal Ease ease = Ease.OutQuad;
		internal bool active = true, started;
		internal TweenCallback onComplete;

		/// <summary>Moves the tween by dt seconds; returns false once it has ended.</summary>
		internal bool Advance(float dt)
		{
			if (!active) return false;
			if (target is UnityEngine.Object o && o == null) { active = false; return false; }
			if (delayElapsed < delay)
			{
				delayElapsed += dt;
				if (delayElapsed < delay) return true;
				dt = delayElapsed - delay;
			}
			GoTo(elapsed + dt);
			if (elapsed >= duration)
			{
				active = false;
				onComplete?.Invoke();
				return false;
			}
			return true;
		}

		internal void GoTo(float time)
		{
			if (!started) { started = true; Begin(); }
			elapsed = Math.Min(time, duration);
			float t = duration <= 0 ? 1f : elapsed / duration;
			Apply(t);
		}

		internal abstract void Begin();
		internal abstract void Apply(float t);
	}

	public class Tweener : Tween
	{
		readonly Func<Action<float>> start;
		Action<float> apply;
		/// <summary>start reads the start value when the tween starts and gives what applies an eased 0..1.</summary>
		internal Tweener(Func<Action<float>> start, float duration)
		{
			this.start = start;
			this.duration = duration;
		}
		internal override void Begin() { apply = start(); }
		internal override void Apply(float t) { apply?.Invoke(Easing.Evaluate(ease, t)); }
	}

	public static class DOTween
	{
		internal static readonly List<Tween> tweens = new List<Tween>();
		static bool hooked;

		internal static T Add<T>(T t) where T : Tween
		{
			if (!hooked) { hooked = true; Engine.frameHooks += Update; Engine.resetHooks += () => KillAll(); }
			tweens.Add(t);
			return t;
		}

		/// <summary>Runs every tween by one frame; the stand-in's frame loop calls it.</summary>
		static void Update(float dt)
		{
			foreach (var t in tweens.ToArray())
				if (!t.Advance(dt)) tweens.Remove(t);
		}

		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
			Add(new Tweener(() => { float from = getter(); return t => setter(from + (endValue - from) * t); }, duration));
		public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) =>
			Add(new Tweener(() => { var from = getter(); return t => setter(Vector3.LerpUnclamped(from, endValue, t)); }, duration));
		public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration) =>
			Add(new Tweener(() => t => setter(startValue + (endValue - startValue) * t), duration));

		/// <summary>Kills the tweens whose id or target is the given one; returns how many.</summary>
		public static int Kill(object targetOrId, bool complete = false)
		{
			int n = 0;
			foreach (var t in tweens.ToArray())
				if (t.active && (Equals(t.id, targetOrId) || Equals(t.target, targetOrId)))
				{
					t.Kill(complete);
					n++;
				}
			return n;
		}
		public static int KillAll(bool complete = false)
		{
			int n = tweens.Count;
			foreach (var t in tweens.ToArray()) t.Kill(complete);
			tweens.Clear();
			return n;
		}
		/// <summary>Tweens are never paused here, so every active one is playing.</summary>
		public static bool IsTweening(object targetOrId, bool alsoCheckIfIsPlaying = false) =>
			tweens.Any(t => t.active && (Equals(t.id, targetOrId) || Equals(t.target, targetOrId)));
	}

	public static class DOVirtual
	{
		/// <summary>
		/// This stub ignores ignoreTimeScale and the call waits on the frame loop's dt, while
		/// DOTween, given true, times the call on unscaled time.
		/// </summary>
		public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true) =>
			DOTween.Add(new Tweener(() => t => { }, delay) { ease = Ease.Linear, onComplete = callback });
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
		public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
		public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
	}

	public static class TweenExtensions
	{
		public static void Kill(this Tween t, bool complete = false)
		{
			if (t == null || !t.active) return;
			if (complete) t.GoTo(t.duration);
			t.active = false;
			if (complete) t.onComplete?.Invoke();
			DOTween.tweens.Remove(t);
		}
	}

	static class Easing
	{
		const float C1 = 1.70158f, C2 = C1 * 1.525f;
		internal static float Evaluate(Ease e, float t)
		{
			switch (e)
			{
				case Ease.Linear: return t;
				case Ease.InSine: return 1 - (float)Math.Cos(t * Math.PI / 2);
				case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
				case Ease.InOutSine: return -((float)Math.Cos(Math.PI * t) - 1) / 2;
				case Ease.InQuad: return t * t;
				// This stub always eases Unset as OutQuad, while DOTween applies its own default
				// ease, which is OutQuad unless it is changed.
				case Ease.Unset:
				case Ease.OutQuad: return 1 - (1 - t) * (1 - t);
				case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - (float)Math.Pow(-2 * t + 2, 2) / 2;
				case Ease.InCubic: return t * t * t;
				case Ease.OutCubic: return 1 - (float)Math.Pow(1 - t, 3);
				case Ease.InOutCubic: return t < 0.5f ? 4 * t * t * t : 1 - (float)Math.Pow(-2 * t + 2, 3) / 2;
				case Ease.InQuart: return t * t * t * t;
				case Ease.OutQuart: return 1 - (float)Math.Pow(1 - t, 4);
				case Ease.InOutQuart: return t < 0.5f ? 8 * t * t * t * t : 1 - (float)Math.Pow(-2 * t + 2, 4) / 2;
				case Ease.InQuint: return t * t * t * t * t;
				case Ease.OutQuint: return 1 - (float)Math.Pow(1 - t, 5);
				case Ease.InOutQuint: return t < 0.5f ? 16 * t * t * t * t * t : 1 - (float)Math.Pow(-2 * t + 2, 5) / 2;
				case Ease.InExpo: return t == 0 ? 0 : (float)Math.Pow(2, 10 * t - 10);
				case Ease.OutExpo: return t == 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
				case Ease.InOutExpo: return t == 0 || t == 1 ? t : t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2 : (2 - (float)Math.Pow(2, -20 * t + 10)) / 2;
				case Ease.InCirc: return 1 - (float)Math.Sqrt(1 - t * t);
				case Ease.OutCirc: return (float)Math.Sqrt(1 - (t - 1) * (t - 1));
				case Ease.InOutCirc: return t < 0.5f ? (1 - (float)Math.Sqrt(1 - 4 * t * t)) / 2 : ((float)Math.Sqrt(1 - Math.Pow(-2 * t + 2, 2)) + 1) / 2;
				case Ease.InBack: return (C1 + 1) * t * t * t - C1 * t * t;
				case Ease.OutBack: return 1 + (C1 + 1) * (float)Math.Pow(t - 1, 3) + C1 * (float)Math.Pow(t - 1, 2);
				case Ease.InOutBack: return t < 0.5f
					? (float)(Math.Pow(2 * t, 2) * ((C2 + 1) * 2 * t - C2)) / 2
					: (float)(Math.Pow(2 * t - 2, 2) * ((C2 + 1) * (t * 2 - 2) + C2) + 2) / 2;
				default: return t;
			}
		}
	}
}
