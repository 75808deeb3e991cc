/*
 * Turns Unity touch input into per-finger press states and movement deltas for finger ids 0 to 4.
 * Update should run once per frame before anything reads from this class. For each touch it
 * compares the new phase with the phase stored from the previous frame to pick a State, and it
 * tracks the last position to work out per-frame and total movement. Fingers missing from a frame
 * are forced to Released, and the getters return neutral values for ids outside the range.
 */
using UnityEngine;

public static class TouchManager
{
	/// <summary>
	/// Push and Release each last a single frame for a finger, while Pushed and Released hold as
	/// long as nothing changes.
	/// </summary>
	public enum State
	{
		None = 0,
		Push,
		Pushed,
		Release,
		Released
	}

	/// <summary>
	/// Finger ids at or above this are ignored, and every array below is indexed by finger id.
	/// </summary>
	private static int			m_MaxCheckTouch		= 5;
	private static bool[]		m_TouchRecv			= new bool[ m_MaxCheckTouch ];
	private static TouchPhase[]	m_TouchPhase		= new TouchPhase[ m_MaxCheckTouch ];
	private static State[]		m_TouchState		= new State[ m_MaxCheckTouch ];
	private static Vector2[]	m_PrevTouchPos		= new Vector2[ m_MaxCheckTouch ];
	private static Vector2[]	m_TouchDeltaPos		= new Vector2[ m_MaxCheckTouch ];
	private static Vector2[]	m_TouchAcumPos		= new Vector2[ m_MaxCheckTouch ];



	/// <summary>
	/// Ids outside the range read as Released.
	/// </summary>
	public static State GetTouchState(int touchID)
	{
		if (touchID < 0 || touchID >= m_MaxCheckTouch)
		{
			return State.Released;
		}
		return m_TouchState[touchID];
	}
	
	/// <summary>
	/// Returns the movement since the previous frame, not a screen position.
	/// </summary>
	public static Vector3 GetTouchPos(int touchID)
	{
		if (touchID < 0 || touchID >= m_MaxCheckTouch)
		{
			return new Vector3(0f, 0f, 0f);
		}
		return new Vector3(m_TouchDeltaPos[touchID].x, m_TouchDeltaPos[touchID].y, 0f);
	}
	
	/// <summary>
	/// Total movement since the finger began touching.
	/// </summary>
	public static Vector3 GetTouchAcumPos(int touchID)
	{
		if (touchID < 0 || touchID >= m_MaxCheckTouch)
		{
			return new Vector3(0f, 0f, 0f);
		}
		return new Vector3(m_TouchAcumPos[touchID].x, m_TouchAcumPos[touchID].y, 0f);
	}
	
	/// <summary>
	/// Returns zero unless the finger's last phase was Moved, so the release frame reports no
	/// movement here even though a delta is stored for it.
	/// </summary>
	public static float GetDeltaPosX(int touchID)
	{
		if (touchID < 0 || touchID >= m_MaxCheckTouch)
		{
			return 0f;
		}
		
		float deltaPosX = 0f;
		
		if (m_TouchPhase[touchID].Equals(TouchPhase.Moved))
		{
			deltaPosX = m_TouchDeltaPos[touchID].x;
		}
		
		return deltaPosX;
	}
	
	public static void Update()
	{
		// Flags are cleared so that the final loop can find fingers missing from this frame.
		for (int i = 0; i < m_TouchRecv.Length; ++i)
		{
			m_TouchRecv[i] = false;
		}
		
		int touchCount = Input.touchCount;
		
		for (int i = 0; i < touchCount; ++i)
		{
			Touch touch = Input.GetTouch(i);
			
			if (touch.fingerId < 0 || touch.fingerId >= m_MaxCheckTouch)
			{
				continue;
			}
			
			m_TouchRecv[touch.fingerId] = true;
			
			// Example: a touch that began at (100,50) and moved to (110,45) gives delta (10,-5); a
			// move to (120,45) then gives delta (10,0) and total (20,-5). Stationary and cancelled
			// touches report a zero delta.
			if (touch.phase.Equals(TouchPhase.Began))
			{
				m_PrevTouchPos[touch.fingerId] = touch.position;
				m_TouchDeltaPos[touch.fingerId] = new Vector2(0.0f, 0.0f);
				m_TouchAcumPos[touch.fingerId] = new Vector2(0.0f, 0.0f);
			}
			else if (touch.phase.Equals(TouchPhase.Moved))
			{
				m_TouchDeltaPos[touch.fingerId] = touch.position - m_PrevTouchPos[touch.fingerId];
				m_TouchAcumPos[touch.fingerId] += m_TouchDeltaPos[touch.fingerId];
				m_PrevTouchPos[touch.fingerId] = touch.position;
			}
			else if (touch.phase.Equals(TouchPhase.Ended))
			{
				m_TouchDeltaPos[touch.fingerId] = touch.position - m_PrevTouchPos[touch.fingerId];
				m_TouchAcumPos[touch.fingerId] += m_TouchDeltaPos[touch.fingerId];
				m_PrevTouchPos[touch.fingerId] = touch.position;
			}
			else
			{
				m_TouchDeltaPos[touch.fingerId] = new Vector2(0.0f, 0.0f);
			}
			
			// A Began touch counts as Push only if the stored phase was not already Began. A
			// repeated Began falls through to Released, as does an Ended or Canceled touch that
			// follows another one.
			if (m_TouchPhase[touch.fingerId] != TouchPhase.Began &&
			    touch.phase == TouchPhase.Began)
			{
				m_TouchState[touch.fingerId] = State.Push;
			}
			else if (touch.phase == TouchPhase.Moved ||
			         touch.phase == TouchPhase.Stationary)
			{
				m_TouchState[touch.fingerId] = State.Pushed;
			}
			
			else if ((m_TouchPhase[touch.fingerId] != TouchPhase.Ended &&
			          m_TouchPhase[touch.fingerId] != TouchPhase.Canceled) &&
			         (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)) 
			{ 
				m_TouchState[touch.fingerId] = State.Release;
			}
			else
			{
				m_TouchState[touch.fingerId] = State.Released;
			}
			
			m_TouchPhase[touch.fingerId] = touch.phase;
		}

		for (int i = 0; i < m_TouchRecv.Length; ++i)
		{
			if (!m_TouchRecv[i])
			{
				m_TouchState[i] = State.Released;
			}
		}
	}
}
