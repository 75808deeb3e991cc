// Stands in for the NGUI-style UI library's UITweener: the base of the Tween* components. A tween
// moves a value from `from` to `to` over `duration` seconds (after `delay`), one step per frame,
// eased by `method`; played backward it runs from `to` to `from`. When it reaches its end it turns
// itself off and, if both are set, sends callWhenFinished to eventReceiver by name (not to an inactive
// receiver: in Unity a hidden object takes no message). Play() is Play(true), so a "Play" message starts it.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		EaseIn,
		EaseOut,
	}

	public enum Style
	{
		Once,
	}

	public Method method = Method.Linear;
	public Style style = Style.Once;
	// Run on real time, so the tween also moves while Time.timeScale is zero.
	public bool ignoreTimeScale = true;
	public float delay = 0f;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;

	// 0 is the `from` end, 1 the `to` end.
	float m_Factor = 0f;
	bool m_bForward = true;
	float m_DelayLeft = 0f;

	public void Play()
	{
		Play(true);
	}

	public void Play(bool forward)
	{
		m_bForward = forward;
		m_DelayLeft = delay;
		enabled = true;
	}

	// Back to the start of the current direction, delay included, showing the start value.
	public void ResetToBeginning()
	{
		m_Factor = m_bForward ? 0f : 1f;
		m_DelayLeft = delay;
		Sample(m_Factor);
	}

	void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (m_DelayLeft > 0f)
		{
			m_DelayLeft -= delta;
			if (m_DelayLeft > 0f)
				return;
			delta = -m_DelayLeft;
			m_DelayLeft = 0f;
		}

		float step = duration > 0f ? delta / duration : 1f;
		m_Factor += m_bForward ? step : -step;
		bool finished = m_bForward ? m_Factor >= 1f : m_Factor <= 0f;
		if (finished)
			m_Factor = m_bForward ? 1f : 0f;
		Sample(m_Factor);

		if (finished)
		{
			enabled = false;
			if (eventReceiver != null && eventReceiver.activeInHierarchy && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished);
		}
	}

	void Sample(float factor)
	{
		float eased = factor;
		if (method == Method.EaseIn)
			eased = factor * factor;
		else if (method == Method.EaseOut)
			eased = 1f - (1f - factor) * (1f - factor);
		OnUpdate(eased);
	}

	// Applies the value at `factor` (0: from, 1: to) to the object.
	protected abstract void OnUpdate(float factor);

	protected static float Lerp(float a, float b, float t)
	{
		return a + (b - a) * t;
	}

	protected static Vector3 Lerp(Vector3 a, Vector3 b, float t)
	{
		return new Vector3(Lerp(a.x, b.x, t), Lerp(a.y, b.y, t), Lerp(a.z, b.z, t));
	}

	protected static Color Lerp(Color a, Color b, float t)
	{
		return new Color(Lerp(a.r, b.r, t), Lerp(a.g, b.g, t), Lerp(a.b, b.b, t), Lerp(a.a, b.a, t));
	}
}
