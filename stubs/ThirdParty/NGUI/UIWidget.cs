// Stands in for the NGUI-style UI library's UIWidget: a rectangle with a colour, a size and a depth.
// The values are kept and read back; nothing is drawn.
using UnityEngine;

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;
	public int depth = 0;

	// The widget's alpha is the alpha of its colour.
	public override float alpha
	{
		get { return color.a; }
		set
		{
			Color c = color;
			c.a = value;
			color = c;
		}
	}

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}
}
