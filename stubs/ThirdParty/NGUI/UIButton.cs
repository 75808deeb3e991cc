// Stands in for the NGUI-style UI library's UIButton: a button that can be switched off.
// Switching it on or off also tints it (see UIButtonColor). Clicks come from the game's own input.
using UnityEngine;

public class UIButton : UIButtonColor
{
	bool m_bIsEnabled = true;

	public bool isEnabled
	{
		get { return m_bIsEnabled; }
		set
		{
			m_bIsEnabled = value;
			SetState(value ? State.Normal : State.Disabled, true);
		}
	}
}
