// Stands in for the NGUI-style UI library's UIButtonColor: tints the widget on its object by state.
// The default colour is the widget's colour when the button first needs it; a disabled button shows
// disabledColor. Only the colour is changed; nothing is drawn.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public enum State
	{
		Normal,
		Disabled,
	}

	public Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);

	bool m_bDefaultColorSet = false;
	Color m_DefaultColor = Color.white;

	public Color defaultColor
	{
		get
		{
			CaptureDefaultColor();
			return m_DefaultColor;
		}
	}

	// The colour changes at once, whatever `instant` says: there is no fade to play.
	public void SetState(State state, bool instant)
	{
		CaptureDefaultColor();
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null)
		{
			widget.color = (state == State.Disabled) ? disabledColor : m_DefaultColor;
		}
	}

	// Puts the widget back to its default colour.
	public void ResetDefaultColor()
	{
		SetState(State.Normal, true);
	}

	void CaptureDefaultColor()
	{
		if (m_bDefaultColorSet)
			return;
		m_bDefaultColorSet = true;
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null)
			m_DefaultColor = widget.color;
	}
}
