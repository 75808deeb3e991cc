// Stands in for the virtual-controls library's on-screen analog joystick. Joysticks are found by
// their vcName; a joystick reports the axes it was last given (-1 to 1), as there is no touch input,
// until it is hidden.
using System.Collections.Generic;
using UnityEngine;

public class VCAnalogJoystickBase : MonoBehaviour
{
	static readonly List<VCAnalogJoystickBase> s_Joysticks = new List<VCAnalogJoystickBase>();

	public string vcName = string.Empty;
	// The knob that follows the finger.
	public GameObject movingPart;
	public bool visibleWhenNotActive = true;
	public bool positionAtTouchLocation = false;

	public float AxisX { get; set; }
	public float AxisY { get; set; }

	// The live joystick with that vcName, or null.
	public static VCAnalogJoystickBase GetInstance(string vcName)
	{
		foreach (VCAnalogJoystickBase joystick in s_Joysticks)
		{
			if (joystick != null && joystick.vcName == vcName)
				return joystick;
		}
		return null;
	}

	void Awake()
	{
		s_Joysticks.Add(this);
	}

	// A stick that is hidden lets go of the thumb: its axes go back to the centre.
	void OnDisable()
	{
		AxisX = 0f;
		AxisY = 0f;
	}

	void OnDestroy()
	{
		s_Joysticks.Remove(this);
	}
}
