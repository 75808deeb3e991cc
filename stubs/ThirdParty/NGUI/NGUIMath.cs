// Stands in for the NGUI-style UI library's NGUIMath: SpringLerp, a frame-rate independent ease of
// `from` toward `to`; the larger the strength, the faster it closes the gap.
using System;

public static class NGUIMath
{
	public static float SpringLerp(float from, float to, float strength, float deltaTime)
	{
		// A long frame (a hitch or a pause) counts as at most one second.
		if (deltaTime > 1f)
			deltaTime = 1f;
		if (deltaTime <= 0f)
			return from;
		float factor = 1f - (float)Math.Exp(-strength * deltaTime);
		return from + (to - from) * factor;
	}
}
