// Stands in for the NGUI-style UI library's UIProgressBar: a bar whose value runs from 0 to 1
// (values outside are clamped). The value is kept and read back; nothing is drawn.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	public UIWidget foregroundWidget;

	float m_Value = 0f;

	public float value
	{
		get { return m_Value; }
		set { m_Value = value < 0f ? 0f : (value > 1f ? 1f : value); }
	}
}
