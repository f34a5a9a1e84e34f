// Stand-in for NGUI's UITweener, TweenAlpha and TweenPosition (plain: a play jumps straight to its end value).
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
	public float tweenFactor;
	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }
	public void Play(bool forward) { tweenFactor = forward ? 1f : 0f; OnUpdate(tweenFactor); }
	protected abstract void OnUpdate(float factor);
}

public class TweenAlpha : UITweener {
	public float from = 0f;
	public float to = 1f;
	float mValue;
	// the alpha; also applied to the widget on the same object
	public float value {
		get { return mValue; }
		set { mValue = value; UIWidget w = GetComponent<UIWidget>(); if (w != null) w.alpha = value; }
	}
	protected override void OnUpdate(float factor) { value = Mathf.Lerp(from, to, factor); }
}

public class TweenPosition : UITweener {
	public Vector3 from;
	public Vector3 to;
	public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }
	protected override void OnUpdate(float factor) { value = Vector3.Lerp(from, to, factor); }
}
