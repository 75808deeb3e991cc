// Stands in for the NGUI-style UI library's TweenColor: tweens the colour of the widget on the object
// (nothing happens when there is none).
using UnityEngine;

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void OnUpdate(float factor)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null)
			widget.color = Lerp(from, to, factor);
	}
}
