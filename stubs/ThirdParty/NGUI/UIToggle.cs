// Stands in for the NGUI-style UI library's UIToggle: a check box whose value is kept and read back.
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	public bool value = false;
}
