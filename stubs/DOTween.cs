// Stand-in for DOTween (no registry serves it): tweens advance in a hidden behaviour's Update and
// reach their end values at their durations.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening;

/// <summary>
/// This stub has only three eases, where DOTween has many; OutQuad, the default value of this enum,
/// is also DOTween's default ease.
/// </summary>
public enum Ease { OutQuad, OutBack, OutBounce }
public delegate void TweenCallback();

public class Tween
{
	internal object target;
	internal float duration, elapsed;
	internal Ease ease;
	internal bool unscaled, killed;
	internal Action start;
	internal Action<float> apply;
	internal TweenCallback onComplete;

	// True once it has ended.
	internal virtual bool Advance(float dt)
	{
		if (killed) return true;
		start?.Invoke();
		start = null;
		var t = (elapsed = Math.Min(elapsed + dt, duration)) / duration;
		apply(duration <= 0 ? 1 : ease == Ease.OutQuad ? t * (2 - t) : ease == Ease.OutBack ? 1 + (t - 1) * (t - 1) * (2.70158f * t - 1) : Bounce(t));
		return elapsed >= duration && End();
	}

	internal bool End()
	{
		killed = true;
		onComplete?.Invoke();
		return true;
	}

	static float Bounce(float t) => t < 1 / 2.75f ? 7.5625f * t * t : t < 2 / 2.75f ? 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f
		: t < 2.5f / 2.75f ? 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f : 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;

	public void Kill() => killed = true;

	public IEnumerator WaitForCompletion()
	{
		while (!killed) yield return null;
	}
}

public class Sequence : Tween
{
	readonly List<(float at, Tween tween, TweenCallback callback)> steps = new();
	int next;

	Sequence Add(float length, Tween tween = null, TweenCallback callback = null)
	{
		steps.Add((duration, tween, callback));
		duration += length;
		return this;
	}

	public Sequence Append(Tween t)
	{
		DOTween.running.Remove(t);
		return Add(t.duration, t);
	}
	public Sequence AppendInterval(float interval) => Add(interval);
	public Sequence AppendCallback(TweenCallback callback) => Add(0, null, callback);

	internal override bool Advance(float dt)
	{
		if (killed) return true;
		elapsed = Math.Min(elapsed + dt, duration);
		for (; next < steps.Count && steps[next].at <= elapsed; next++)
		{
			steps[next].callback?.Invoke();
			if (steps[next].tween is Tween t && !t.Advance(elapsed - steps[next].at - t.elapsed)) break;
		}
		return elapsed >= duration && next == steps.Count && End();
	}
}

public static class DOTween
{
	internal static readonly List<Tween> running = new();
	static Runner runner;

	class Runner : MonoBehaviour
	{
		void Update() => running.ToList().ForEach(t => { if (t.Advance(t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime)) running.Remove(t); });
		void OnDestroy() => running.Clear();
	}

	internal static T Play<T>(T tween) where T : Tween
	{
		if (!runner) runner = new GameObject("[DOTween]").AddComponent<Runner>();
		running.Add(tween);
		return tween;
	}

	public static Sequence Sequence() => Play(new Sequence());

	// A float tweens as a Vector3's x.
	internal static Tween To(object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
	{
		var from = new Vector3();
		return Play(new Tween { target = target, duration = duration, start = () => from = get(), apply = e => set(from + (end - from) * e) });
	}
}

public static class ShortcutExtensions
{
	public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
	public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
	public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
	public static Tween DOFade(this CanvasGroup g, float end, float duration) => DOTween.To(g, () => new Vector3(g.alpha, 0), v => g.alpha = v.x, new Vector3(end, 0), duration);
	public static Tween DOFade(this Text t, float end, float duration) => DOTween.To(t, () => new Vector3(t.color.a, 0), v => t.color.a = v.x, new Vector3(end, 0), duration);
	public static Tween DOScale(this Transform t, float end, float duration) => DOTween.To(t, () => t.localScale, v => t.localScale = v, Vector3.one * end, duration);
	public static Tween DOMove(this Transform t, Vector3 end, float duration) => DOTween.To(t, () => t.position, v => t.position = v, end, duration);
	public static Tween DORotate(this Transform t, Vector3 end, float duration) => DOTween.To(t, () => t.eulerAngles, v => t.eulerAngles = v, end, duration);
	public static Tween DOAnchorPos(this RectTransform t, Vector2 end, float duration) => DOTween.To(t, () => t.anchoredPosition, v => t.anchoredPosition = v, end, duration);
	public static void DOKill(this Component target) => DOTween.running.Where(t => t.target == target).ToList().ForEach(t => t.Kill());
}
