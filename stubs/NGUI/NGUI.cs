// Plain stand-in for the NGUI toolkit (not NGUI): a label, a slider and two tweens, with only the members the game calls.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISlider : MonoBehaviour
{
	float current = 1f;

	// Kept between 0 and 1; full at first.
	public float value {
		get => current;
		set => current = System.Math.Clamp (value, 0f, 1f);
	}
}

// Off until PlayForward; then moves its factor to 1 over its duration and turns itself off.
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public float factor;

	protected UITweener ()
	{
		on = false;
	}

	public void PlayForward ()
	{
		enabled = true;
	}

	protected void Update ()
	{
		factor = duration > 0f ? System.Math.Min (1f, factor + Time.deltaTime / duration) : 1f;
		Apply (factor);
		if (factor >= 1f)
			enabled = false;
	}

	protected abstract void Apply (float f);
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f, value = 1f;

	protected override void Apply (float f) => value = from + (to - from) * f;
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void Apply (float f) => transform.position = from + (to - from) * f;
}
