// Stand-in for the DOTween tween library (DG.Tweening): tweens run on scaled time and end at their target.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public delegate void TweenCallback();
	/// <summary>
	/// Only three of the library's eases exist here; the default, OutQuad, matches the library's
	/// default.
	/// </summary>
	public enum Ease { OutQuad, Linear, OutBack }

	public class Tween
	{
		internal static readonly List<Tween> all = new List<Tween>();
		internal UnityEngine.Object target;
		internal Action start;
		internal Action<float> apply;
		internal bool paused;
		float duration, delay, elapsed;
		bool begun;
		Ease ease;
		TweenCallback onComplete;

		public Tween OnComplete(TweenCallback action) { onComplete = action; return this; }
		public Tween SetDelay(float seconds) { delay = seconds; return this; }
		public Tween SetEase(Ease value) { ease = value; return this; }
		public Tween Pause() { paused = true; return this; }

		// The start value is read when the tween begins, after its delay.
		internal static Tween To<T>(UnityEngine.Object target, Func<T> get, Action<T> set, T end, float duration, Func<T, T, float, T> lerp)
		{
			Tween tween = new Tween { target = target, duration = duration };
			T from = default;
			tween.start = () => from = get();
			tween.apply = k => set(lerp(from, end, k));
			all.Add(tween);
			return tween;
		}

		internal static void UpdateAll(float deltaTime)
		{
			foreach (Tween tween in all.ToArray()) {
				if (!tween.target) all.Remove(tween);
				else if (!tween.paused) tween.Advance(deltaTime);
			}
		}

		void Advance(float deltaTime)
		{
			elapsed += deltaTime;
			if (elapsed < delay) return;
			if (!begun) {
				begun = true;
				start();
			}
			float t = duration <= 0 ? 1 : Math.Min(1, (elapsed - delay) / duration);
			apply(t >= 1 ? 1 : Eased(t));
			if (t < 1) return;
			all.Remove(this);
			if (onComplete != null) Host.Call(() => onComplete());
		}

		float Eased(float t)
		{
			switch (ease) {
			case Ease.Linear: return t;
			case Ease.OutBack: return 1 + 2.70158f * (float)Math.Pow(t - 1, 3) + 1.70158f * (float)Math.Pow(t - 1, 2);
			default: return t * (2 - t);
			}
		}
	}

	public static class ShortcutExtensions
	{
		static Vector3 Lerp(Vector3 a, Vector3 b, float k) => a + (b - a) * k;

		public static Tween DOMove(this Transform t, Vector3 end, float duration) =>
			Tween.To(t, () => t.position, v => t.position = v, end, duration, Lerp);
		public static Tween DOMoveY(this Transform t, float end, float duration) =>
			Tween.To(t, () => t.position, v => t.position = new Vector3(t.position.x, v.y, t.position.z), new Vector3(0, end, 0), duration, Lerp);
		public static Tween DOLocalMove(this Transform t, Vector3 end, float duration) =>
			Tween.To(t, () => t.localPosition, v => t.localPosition = v, end, duration, Lerp);
		public static Tween DOLocalMoveX(this Transform t, float end, float duration) =>
			Tween.To(t, () => t.localPosition, v => t.localPosition = new Vector3(v.x, t.localPosition.y, t.localPosition.z), new Vector3(end, 0, 0), duration, Lerp);
		public static Tween DOScale(this Transform t, Vector3 end, float duration) =>
			Tween.To(t, () => t.localScale, v => t.localScale = v, end, duration, Lerp);
		public static Tween DOScale(this Transform t, float end, float duration) => t.DOScale(new Vector3(end, end, end), duration);
		public static Tween DOLocalRotate(this Transform t, Vector3 end, float duration) =>
			Tween.To(t, () => t.localRotation.eulerAngles, v => t.localRotation = Quaternion.Euler(v), end, duration, Lerp);

		public static Tween DOColor(this Image image, Color end, float duration) =>
			Tween.To(image, () => image.color, c => image.color = c, end, duration,
				(a, b, k) => new Color(a.r + (b.r - a.r) * k, a.g + (b.g - a.g) * k, a.b + (b.b - a.b) * k, a.a + (b.a - a.a) * k));

		/// <summary>Pauses every tween of the transform; returns how many.</summary>
		public static int DOPause(this Transform t)
		{
			int count = 0;
			foreach (Tween tween in Tween.all) {
				if (tween.target == t && !tween.paused) {
					tween.paused = true;
					count++;
				}
			}
			return count;
		}
	}
}
