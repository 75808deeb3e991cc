using UnityEngine;

/// <summary>
/// Base of the row scripts of the recycled lists (UIDraggablePanel2). The list fills a row with
/// SendMessage("SetInfo", data) and shows or hides its object; the rows keep their own display
/// state.
/// </summary>
public class cUIScrollListBase : MonoBehaviour
{
}
