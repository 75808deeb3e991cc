/*
 * Animates a slider toward the value PvPManager reports. Update polls that value and, when it
 * changes, records the slider's current value as the start and restarts the timer; LateUpdate then
 * eases from start to target over m_SlidingTimeMax seconds.
 */
using UnityEngine;

public class PvpScoreBarUI : MonoBehaviour {

	// Private Variables
	#region Variables
	private float m_TargetValue;
	private float m_DestValue;
	private float m_SlidingTimer;
	private float m_SlidingTimeMax;
	#endregion Variables


	void Start ()
	{
		SetScoreBar( 0.5f );
	}

	void SetScoreBar( float maxTime )
	{
		m_TargetValue    = 0.5f;
		m_DestValue      = 0.5f;
		m_SlidingTimer   = 0f;
		m_SlidingTimeMax = maxTime;
		GetComponent<UISlider>().value = 0.5f;
	}

	void Update () 
	{
		if( m_TargetValue != PvPManager.GetSlideValue() )
		{
			m_TargetValue = PvPManager.GetSlideValue();
			m_DestValue = GetComponent<UISlider>().value;
			m_SlidingTimer = 0f;
		}
	}
	
	void LateUpdate()
	{
		UpdateSlideValue( Time.deltaTime );
	}
	
	public void SetGauge( float targetValue )
	{
		if( targetValue == m_TargetValue )
			return;
		
		m_TargetValue = targetValue;
		m_DestValue = GetComponent<UISlider>().value;
		m_SlidingTimer = 0f;
	}
	
	void UpdateSlideValue( float delta )
	{
		m_SlidingTimer += delta;
		
		if( m_SlidingTimer >= m_SlidingTimeMax )
		{
			m_SlidingTimer = 0f;
			GetComponent<UISlider>().value = m_TargetValue;
			m_DestValue    = m_TargetValue;
			return;
		}
		
		// The eased fraction is sin(t·90°): with a 0.5 s duration, after 0.25 s t is 0.5 and the
		// bar is about 71% of the way to the target.
		float elapsedValue = m_SlidingTimer / m_SlidingTimeMax;
		float curve        = elapsedValue * 90f * Mathf.Deg2Rad;
		GetComponent<UISlider>().value = Mathf.Lerp( m_DestValue, m_TargetValue, Mathf.Sin(curve) );
	}
}
