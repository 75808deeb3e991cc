// Stands in for the NGUI-style UI library's UIScrollBar: a slider whose thumb covers barSize (0 to 1)
// of the track. Values are kept and read back; nothing is drawn.
using UnityEngine;

public class UIScrollBar : UISlider
{
	float m_BarSize = 1f;

	public float barSize
	{
		get { return m_BarSize; }
		set { m_BarSize = value < 0f ? 0f : (value > 1f ? 1f : value); }
	}
}
