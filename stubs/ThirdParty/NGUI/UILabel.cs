// Stands in for the NGUI-style UI library's UILabel: a text widget. Text, gradient colours and font
// size are kept and read back; nothing is drawn.
using UnityEngine;

public class UILabel : UIWidget
{
	string m_Text = string.Empty;

	public Color gradientTop = Color.white;
	public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f, 1f);
	public int fontSize = 16;

	public string text
	{
		get { return m_Text; }
		set { m_Text = value ?? string.Empty; }
	}
}
