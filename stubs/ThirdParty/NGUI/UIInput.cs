// Stands in for the NGUI-style UI library's UIInput: a text field. It holds the text it was given,
// cut to characterLimit when one is set, and shows it on its label. There is no keyboard.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public UILabel label;
	public int characterLimit = 0;

	string m_Value = string.Empty;

	public string value
	{
		get { return m_Value; }
		set
		{
			string text = value ?? string.Empty;
			if (characterLimit > 0 && text.Length > characterLimit)
				text = text.Substring(0, characterLimit);
			m_Value = text;
			if (label != null)
				label.text = text;
		}
	}

	// Whether the field has the keyboard focus.
	public bool isSelected { get; set; }
}
