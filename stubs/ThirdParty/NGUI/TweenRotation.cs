// Stands in for the NGUI-style UI library's TweenRotation: tweens the object's local Euler angles
// (so a tween from 0 to 360 turns a full circle).
using UnityEngine;

public class TweenRotation : UITweener
{
	public Vector3 from = Vector3.zero;
	public Vector3 to = Vector3.zero;

	protected override void OnUpdate(float factor)
	{
		transform.localEulerAngles = Lerp(from, to, factor);
	}
}
