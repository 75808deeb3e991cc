/*
 * Shows the time-attack clock as h:mm:ss, reading the time from BattleManager each frame. It
 * replays the count animation whenever the time rises and pulses the label toward red as the time
 * runs low. Start stores the label's original colour, and the colour step blends from that value.
 */
using UnityEngine;

public class TimeAttModeCountUI : MonoBehaviour 
{
	public UILabel m_LabelCount = null;
	public Animation m_AniCount = null;	

	private bool				m_bInitCheck;
	private float				m_PrevTime;	
	private float				m_PassTime;
	private Color				m_OrgColor;

	#region Mono
	private void Awake() 
	{
		UIHelper.ResetUILabelContent(m_LabelCount);
	}

	void OnDestroy() 
	{
		m_LabelCount = null;
		m_AniCount = null;
	}

	void Start () 
	{
		m_OrgColor = m_LabelCount.color;
	}

	/// <summary>
	/// Below 30 the pulse speeds up. At remainTime 15, mul = 1 + 0.5*5 = 3.5, so m_PassTime wraps
	/// about every 0.29 s. The blend rate rises from 0 to 1 over the first half of each cycle and
	/// falls back over the second.
	/// </summary>
	void ColorProcess(float remainTime)
	{
		// 30초부터 서서히 빨간색으로 빛
		if(remainTime >= 30.0f)
		{
			m_LabelCount.color = m_OrgColor;
		}
		else if(remainTime > 0.0f)
		{
			// 곱해지는 값을 사용해서 시간이 지날수록 빨리 점멸하게끔.
			float mul = 1.0f + (1.0f - (remainTime/30.0f)) * 5.0f;

			m_PassTime += Time.deltaTime*mul;

			if(m_PassTime >= 1.0f)
			{
				m_PassTime = 0.0f;
			}

			float blend_rate = 0.0f;
			if(m_PassTime < 0.5f)
			{
				blend_rate = m_PassTime*2.0f;			
			}
			else
			{
				blend_rate = 1.0f - ((m_PassTime-0.5f)*2.0f);
			}

			
			Color cur_color = (m_OrgColor * (1.0f - blend_rate)) + (Color.red * blend_rate);
			m_LabelCount.color = cur_color;
		}
		else if(remainTime == 0.0f)
		{
			// 0초되면 게임 종료할때까지 빨간색상태유지
			m_LabelCount.color = Color.red;
		}
	}

	void Update()
	{
		// Seeding m_PrevTime on the first frame makes the first comparison below see equal times,
		// so the animation does not fire at startup.
		if(!m_bInitCheck)
		{
			m_bInitCheck = true;

			m_PrevTime = BattleManager.GetTAModeTime();
		}

		float cur_time = BattleManager.GetTAModeTime();
		
		int till_hour = 0;
		int till_min = 0;
		int till_sec = 0;
		CommonHelper.ConvertTime(cur_time, ref till_hour, ref till_min, ref till_sec);

		string minString;
		string secString;

		// Minutes and seconds are zero-padded to two digits, so 5 becomes "05". Hours get no
		// padding.
		if(till_min < 10)
		{
			// GeneralDefine.m_SB is a shared builder. Setting Length to 0 empties it before each
			// use, and each result is copied out with ToString before the next reset.
			GeneralDefine.m_SB.Length = 0; 
			GeneralDefine.m_SB.AppendFormat("{0}{1}","0", till_min.ToString());
			minString = GeneralDefine.m_SB.ToString();
		}
		else
			minString = till_min.ToString();
		// 초 단위도 포맷 맞추기.
		if(till_sec < 10)
		{
			GeneralDefine.m_SB.Length = 0; 
			GeneralDefine.m_SB.AppendFormat("{0}{1}","0", till_sec.ToString());
			secString = GeneralDefine.m_SB.ToString();
		}
		else
			secString = till_sec.ToString();

		GeneralDefine.m_SB.Length = 0; 
		GeneralDefine.m_SB.AppendFormat("{0}{1}{2}{3}{4}", till_hour.ToString(),":", minString,":", secString);
		m_LabelCount.text = GeneralDefine.m_SB.ToString();

		if(m_PrevTime < cur_time)
		{
			// Stopping before Play makes the animation restart from the beginning even if it is
			// still running.
			m_AniCount.Stop();
			m_AniCount.Play();
		}
		m_PrevTime = cur_time;

		// 색상 처리.
		ColorProcess(cur_time);
	}
	#endregion
}
