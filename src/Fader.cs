/*
 * Keeps one instance whose alpha tween fades in or out through static calls; these calls need
 * Awake to have run first.
 */
using UnityEngine;

public class Fader : MonoBehaviour {

	public static Fader Instance;
	private TweenAlpha tweenAlpha;

	private void Awake() {
		if(Instance == null) {
			Instance = this;
		}
		else {
			// Any later copy removes its whole object, so the existing instance stays.
			DestroyImmediate(this.gameObject);
			return;
		}
		tweenAlpha = GetComponent<TweenAlpha>();
	}

	public static void ON(float duration = 1f) {
		Instance.tweenAlpha.duration = duration;
		Instance.tweenAlpha.PlayForward();
	}

	public static void OFF(float duration = 0.5f) {
		Instance.tweenAlpha.duration = duration;
		Instance.tweenAlpha.PlayReverse();
	}
}
