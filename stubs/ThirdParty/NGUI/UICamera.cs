// Stands in for the NGUI-style UI library's UICamera: the UI camera. The game only calls the
// onScreenResize hook itself after changing anchors; the screen never changes size here.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public delegate void OnScreenResize();

	public static OnScreenResize onScreenResize;
}
