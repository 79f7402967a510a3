// Replacement for the LeanTween tweening library (no package serves it): move, alpha, scale,
// cancel, isTweening and LTDescr.setOnComplete, linear, advanced on the engine's frames by an
// updater object that the library makes itself and keeps across scenes.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LTDescr
{
	internal GameObject target;
	internal Action<float> apply;
	internal float duration, elapsed;
	internal Action onComplete;

	/// <summary>Runs once, when the tween reaches its end.</summary>
	public LTDescr setOnComplete(Action onComplete)
	{
		this.onComplete = onComplete;
		return this;
	}
}

public class LeanTween : MonoBehaviour
{
	static LeanTween updater;
	readonly List<LTDescr> tweens = new List<LTDescr>();

	static LTDescr Add(GameObject target, float time, Action<float> apply)
	{
		if (!updater)
		{
			var go = new GameObject("~LeanTween");
			DontDestroyOnLoad(go);
			updater = go.AddComponent<LeanTween>();
		}
		var tween = new LTDescr { target = target, duration = time, apply = apply };
		updater.tweens.Add(tween);
		return tween;
	}

	public static LTDescr move(GameObject gameObject, Vector3 to, float time)
	{
		Vector3 from = gameObject.transform.position;
		return Add(gameObject, time, t => gameObject.transform.position = Vector3.Lerp(from, to, t));
	}

	public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
	{
		Vector3 from = gameObject.transform.localScale;
		return Add(gameObject, time, t => gameObject.transform.localScale = Vector3.Lerp(from, to, t));
	}

	/// <summary>Fades the alpha of the object's SpriteRenderer colour.</summary>
	public static LTDescr alpha(GameObject gameObject, float to, float time)
	{
		SpriteRenderer sprite = gameObject.GetComponent<SpriteRenderer>();
		float from = sprite ? sprite.color.a : 0;
		return Add(gameObject, time, t => { if (sprite) sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, from + (to - from) * t); });
	}

	public static void cancel(GameObject gameObject)
	{
		if (updater) updater.tweens.RemoveAll(t => t.target == gameObject);
	}

	public static bool isTweening(GameObject gameObject)
	{
		return updater && updater.tweens.Exists(t => t.target == gameObject);
	}

	void Update()
	{
		foreach (LTDescr tween in tweens.ToArray())
		{
			// A tween cancelled by another one's onComplete in this frame is gone.
			if (!tweens.Contains(tween)) continue;
			if (!tween.target) { tweens.Remove(tween); continue; }
			tween.elapsed += Time.deltaTime;
			float ratio = tween.duration <= 0 ? 1 : Mathf.Min(1, tween.elapsed / tween.duration);
			tween.apply(ratio);
			if (ratio < 1) continue;
			tweens.Remove(tween);
			if (tween.onComplete != null) tween.onComplete();
		}
	}
}
