using System;
using UnityEngine;

/// <summary>
/// Moves one object's x position frame by frame, then calls its finish callback and removes itself.
/// </summary>
public class Tween : MonoBehaviour
{
	public enum TweenStyle
	{
		EaseIn,
		EaseOut
	}

	private TweenStyle style;
	private float from;
	private float to;
	private float duration;
	private float elapsed;
	private bool useRectTransform;
	private Action<GameObject, object[]> finishCallback;

	/// <summary>
	/// Starts a tween of target's x from "from" to "to" over duration milliseconds.
	/// </summary>
	public static Tween PositionX(Transform target, TweenStyle style, float from, float to, float duration)
	{
		var tween = target.gameObject.AddComponent<Tween>();
		tween.style = style;
		tween.from = from;
		tween.to = to;
		tween.duration = duration;
		return tween;
	}

	/// <summary>
	/// With true, the tween moves anchoredPosition.x of the RectTransform instead of position.x.
	/// </summary>
	public void SetUseRectTransform(bool useRectTransform)
	{
		this.useRectTransform = useRectTransform;
	}

	public void SetFinishCallback(Action<GameObject, object[]> finishCallback)
	{
		this.finishCallback = finishCallback;
	}

	private void Update()
	{
		elapsed += Time.deltaTime * 1000f;
		float t = Math.Min(elapsed / duration, 1f);
		float eased = style == TweenStyle.EaseIn ? t * t : t * (2f - t);
		SetX(t < 1f ? from + (to - from) * eased : to);

		if (t >= 1f)
		{
			Destroy(this);
			if (finishCallback != null)
			{
				finishCallback(gameObject, null);
			}
		}
	}

	private void SetX(float x)
	{
		if (useRectTransform)
		{
			var rectTransform = (RectTransform)transform;
			rectTransform.anchoredPosition = new Vector2(x, rectTransform.anchoredPosition.y);
		}
		else
		{
			transform.position = new Vector3(x, transform.position.y, transform.position.z);
		}
	}
}
