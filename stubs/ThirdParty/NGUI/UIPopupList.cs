// Stands in for the NGUI-style UI library's UIPopupList, with the game's own item colours
// (custumeColor, SetUseCustomColor). It holds its items and value, and calls onSelectionChange
// when the value changes. The list is never opened: nothing is drawn and there is no pointer.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
	public delegate void OnSelectionChange(string item);

	public List<string> items = new List<string>();
	// One colour per item, used for the items' text while custom colours are on.
	public List<Color> custumeColor = new List<Color>();
	public OnSelectionChange onSelectionChange;

	bool m_bUseCustomColor = false;
	string m_Value;

	public string value
	{
		get { return m_Value; }
		set
		{
			if (m_Value == value)
				return;
			m_Value = value;
			if (onSelectionChange != null)
				onSelectionChange(value);
		}
	}

	public bool isOpen
	{
		get { return false; }
	}

	public void SetUseCustomColor(bool useCustomColor)
	{
		m_bUseCustomColor = useCustomColor;
	}
}
