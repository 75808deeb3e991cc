// Stands in for the NGUI-style UI library's UIBasicSprite: the base of UISprite and UITexture,
// holding how much of the picture is filled (0 to 1). Nothing is drawn.
using UnityEngine;

public class UIBasicSprite : UIWidget
{
	float m_FillAmount = 1f;

	public float fillAmount
	{
		get { return m_FillAmount; }
		set { m_FillAmount = value < 0f ? 0f : (value > 1f ? 1f : value); }
	}
}
