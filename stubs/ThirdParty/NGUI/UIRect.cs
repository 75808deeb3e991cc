// Stands in for the NGUI-style UI library's UIRect: the common base of widgets and panels.
// The game only sets its alpha (kept and read back); nothing is drawn.
using UnityEngine;

public class UIRect : MonoBehaviour
{
	float m_Alpha = 1f;

	public virtual float alpha
	{
		get { return m_Alpha; }
		set { m_Alpha = value; }
	}
}
