/*
 * Shows the remaining PvP time each frame as minutes:seconds. The count animation replays whenever
 * the time goes up, and the label pulses toward red when less than 30 seconds remain.
 */
using UnityEngine;


public class PvpModeCountUI : MonoBehaviour
{
	public UILabel m_LabelCount;
	public Animation m_AniCount;
	
	bool m_bInitCheck = false;

	float m_PrevTime = 0f;
	
	float m_PassTime = 0f;
	
	/// <summary>
	/// Label color captured in Start; every tint blends from it.
	/// </summary>
	Color m_OrgColor;
	
	
	void Awake ()
	{
		UIHelper.ResetUILabelContent (m_LabelCount);
	}

	void OnDestroy ()
	{
		m_LabelCount = null;
		m_AniCount = null;
		
	}

	// Use this for initialization
	void Start ()
	{
		m_OrgColor = m_LabelCount.color;
	}
	
	void ColorProcess (float remainTime)
	{
		if (remainTime >= 30f)
		{
			m_LabelCount.color = m_OrgColor;
		}
		else if (remainTime > 0)
		{
			// The pulse speed grows as time runs out: 1 at 30 s, 3.5 at 15 s, nearly 6 near 0.
			// m_PassTime wraps at 1, giving a 0→1→0 red blend each cycle.
			float imsi = 1f + (1f - (float)remainTime / 30f) * 5f;

			m_PassTime += Time.deltaTime * (float)imsi;
			if(m_PassTime >= 1f)
			{
				m_PassTime = 0f;
			}

			float rateRaw = 0f;
			if(m_PassTime < 0.5f)
			{
				rateRaw = m_PassTime * 2f;
			}
			else
			{
				rateRaw = 1f - (m_PassTime - 0.5f) * 2f;
			}

			Color pc = m_OrgColor * (1f-rateRaw) + Color.red * rateRaw;
			m_LabelCount.color = pc;

		}
		else if(remainTime == 0)
		{
			m_LabelCount.color = Color.red;
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if(m_bInitCheck == false)
		{
			m_bInitCheck = true;
			m_PrevTime = BattleManager.GetPvpModeTime();
		}
		
		float timeRemain = BattleManager.GetPvpModeTime ();
		
		int outHour = 0;
		int outMinute = 0;
		int outSecond = 0;
		CommonHelper.ConvertTime (timeRemain, ref outHour, ref outMinute, ref outSecond);
		// Hours are folded into minutes, so 1 h 5 min shows as "65".
		outMinute += outHour * 60;
		
		string minString;
		if (outMinute < 10)
		{
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat ("{0}{1}", "0", outMinute.ToString ());
			minString = GeneralDefine.m_SB.ToString ();
		}
		else
		{
			minString = outMinute.ToString ();
		}
		
		string secString;
		// 초
		if (outSecond < 10)
		{
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat ("{0}{1}", "0", outSecond.ToString ());
			secString = GeneralDefine.m_SB.ToString ();
		}
		else
		{
			secString = outSecond.ToString ();
		}
		
		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat ("{0}:{1}", minString, secString);
		m_LabelCount.text = GeneralDefine.m_SB.ToString ();

		if(m_PrevTime < timeRemain)
		{
			m_AniCount.Stop();
			m_AniCount.Play();
		}
		
		m_PrevTime = timeRemain;

		ColorProcess(timeRemain);
	}
}
