// Stands in for the NGUI-style UI library's TweenAlpha: tweens the alpha of the widget or panel on
// the object (nothing happens when there is none).
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor)
	{
		UIRect rect = GetComponent<UIRect>();
		if (rect != null)
			rect.alpha = Lerp(from, to, factor);
	}
}
