// Stands in for the NGUI-style UI library's UIGrid: Reposition lays the active children out in
// cells, in child order, left to right, starting a new row below after maxPerLine cells
// (0: one row). A child keeps its own z.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public int maxPerLine = 0;

	public virtual void Reposition()
	{
		Transform t = transform;
		int column = 0;
		int row = 0;
		for (int i = 0; i < t.childCount; ++i)
		{
			Transform child = t.GetChild(i);
			if (!child.gameObject.activeSelf)
				continue;
			child.localPosition = new Vector3(cellWidth * column, -cellHeight * row, child.localPosition.z);
			++column;
			if (maxPerLine > 0 && column >= maxPerLine)
			{
				column = 0;
				++row;
			}
		}
	}
}
