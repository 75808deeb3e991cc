// Stands in for the NGUI-style UI library's UICenterOnChild: sits on a list under a scroll view and
// centres the view on the active child nearest its middle, easing the view there with SpringPanel.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	const float SPRING_STRENGTH = 8f;

	public void Recenter()
	{
		Transform view = transform.parent;
		if (view == null)
			return;

		// A child's place in the view's parent space: view position + list position + child position.
		Vector3 offset = new Vector3(
			view.localPosition.x + transform.localPosition.x,
			view.localPosition.y + transform.localPosition.y,
			0f);

		Transform nearest = null;
		float nearestDistance = float.MaxValue;
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform child = transform.GetChild(i);
			if (!child.gameObject.activeSelf)
				continue;
			float x = offset.x + child.localPosition.x;
			float y = offset.y + child.localPosition.y;
			float distance = x * x + y * y;
			if (distance < nearestDistance)
			{
				nearestDistance = distance;
				nearest = child;
			}
		}
		if (nearest == null)
			return;

		Vector3 target = new Vector3(
			view.localPosition.x - (offset.x + nearest.localPosition.x),
			view.localPosition.y - (offset.y + nearest.localPosition.y),
			view.localPosition.z);
		SpringPanel.Begin(view.gameObject, target, SPRING_STRENGTH);
	}
}
