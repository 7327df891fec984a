// Stand-in for the NGUI asset: not NGUI, only UIButton.isEnabled and the two tweens that the game's scripts use.
// A host delivers clicks to enabled buttons only; a tween moves between from and to over duration seconds.
using UnityEngine;

public class UIButton : MonoBehaviour {
	public bool isEnabled = true;
}

public abstract class UITweener : MonoBehaviour {
	public Vector3 from, to;
	public float duration = 1, factor;
	float direction;

	public void PlayForward() { direction = 1; enabled = true; }
	public void PlayReverse() { direction = -1; enabled = true; }

	protected void Update() {
		factor = Mathf.Clamp01(factor + direction * Time.deltaTime / duration);
		Apply(Vector3.Lerp(from, to, factor));
	}

	protected abstract void Apply(Vector3 value);
}

public class TweenScale : UITweener {
	protected override void Apply(Vector3 value) { transform.localScale = value; }
}

public class TweenPosition : UITweener {
	protected override void Apply(Vector3 value) { transform.position = value; }
}
