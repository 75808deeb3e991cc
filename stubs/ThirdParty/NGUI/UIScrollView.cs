// Stands in for the NGUI-style UI library's UIScrollView: a draggable view over a list. Its content
// moves with the view object's local position (SpringPanel eases it). ResetPosition puts it back where
// it started; letting go of a press reports onDragFinished. Nothing is drawn or measured.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public delegate void OnDragFinished();

	public OnDragFinished onDragFinished;

	bool m_bStartSet = false;
	Vector3 m_StartPosition;
	bool m_bPressed = false;

	void Awake()
	{
		RememberStart();
	}

	public void ResetPosition()
	{
		RememberStart();
		SpringPanel spring = GetComponent<SpringPanel>();
		if (spring != null)
			spring.enabled = false;
		transform.localPosition = m_StartPosition;
	}

	// Nothing to bring up to date: the content is not measured and no scroll bar is drawn.
	public void UpdatePosition()
	{
	}

	// A press that ends finishes the drag it started.
	public void Press(bool pressed)
	{
		bool wasPressed = m_bPressed;
		m_bPressed = pressed;
		if (wasPressed && !pressed && onDragFinished != null)
			onDragFinished();
	}

	void RememberStart()
	{
		if (m_bStartSet)
			return;
		m_bStartSet = true;
		m_StartPosition = transform.localPosition;
	}
}
