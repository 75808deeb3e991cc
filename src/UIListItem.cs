using UnityEngine;

/// <summary>
/// One recycled row of a UIDraggablePanel2 list: the row object and the data index it shows now.
/// </summary>
public class UIListItem
{
	public GameObject	Target;
	public int			Index = -1;
}
