// Stands in for the NGUI-style UI library's UIPanel: groups widgets; its depth orders panels.
// The depth is kept and read back; nothing is drawn.
using UnityEngine;

public class UIPanel : UIRect
{
	public int depth = 0;
}
