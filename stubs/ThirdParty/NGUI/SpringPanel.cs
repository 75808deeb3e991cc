// Stands in for the NGUI-style UI library's SpringPanel: eases a scroll view's object toward a local
// position over the next frames (NGUIMath.SpringLerp at the given strength), then stops there.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	// Closer than this on every axis counts as arrived.
	const float ARRIVED = 0.01f;

	Vector3 m_Target = Vector3.zero;
	float m_Strength = 10f;

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel spring = go.GetComponent<SpringPanel>();
		if (spring == null)
			spring = go.AddComponent<SpringPanel>();
		spring.m_Target = pos;
		spring.m_Strength = strength;
		spring.enabled = true;
		return spring;
	}

	void Update()
	{
		float delta = Time.deltaTime;
		Vector3 now = transform.localPosition;
		Vector3 next = new Vector3(
			NGUIMath.SpringLerp(now.x, m_Target.x, m_Strength, delta),
			NGUIMath.SpringLerp(now.y, m_Target.y, m_Strength, delta),
			NGUIMath.SpringLerp(now.z, m_Target.z, m_Strength, delta));

		if (System.Math.Abs(next.x - m_Target.x) < ARRIVED &&
			System.Math.Abs(next.y - m_Target.y) < ARRIVED &&
			System.Math.Abs(next.z - m_Target.z) < ARRIVED)
		{
			transform.localPosition = m_Target;
			enabled = false;
			return;
		}
		transform.localPosition = next;
	}
}
