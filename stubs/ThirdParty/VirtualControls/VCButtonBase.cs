// Stands in for the virtual-controls library's on-screen button. Buttons are found by their vcName;
// a button reports the hold time (seconds held, 0 when up) it was last given, as there is no touch
// input.
using System.Collections.Generic;
using UnityEngine;

public class VCButtonBase : MonoBehaviour
{
	static readonly List<VCButtonBase> s_Buttons = new List<VCButtonBase>();

	public string vcName = string.Empty;

	public float HoldTime { get; set; }

	// The live button with that vcName, or null.
	public static VCButtonBase GetInstance(string vcName)
	{
		foreach (VCButtonBase button in s_Buttons)
		{
			if (button != null && button.vcName == vcName)
				return button;
		}
		return null;
	}

	void Awake()
	{
		s_Buttons.Add(this);
	}

	void OnDestroy()
	{
		s_Buttons.Remove(this);
	}
}
