/*
 * Fills one siege battle record row with the time string, the medal count and a line from text
 * 5569 that includes the attacker's name. m_bWin values 0 and 1 pick the two variants through the
 * bool argument. Any other value leaves the line unchanged.
 */
using UnityEngine;

// 종족전 전투기록 유닛 1개를 표시하는 UI
public class GvGSiegeBattleLogUnitUI : cUIScrollListBase
{
	public UILabel m_LabelMedalCnt;
	public UILabel m_LabelLogText;
	public UILabel m_LabelLogTime;

	GvGSiegeBattleLogUI.BattleLog m_LogData;

	public void SetInfo( GvGSiegeBattleLogUI.BattleLog logData)
	{
		m_LogData = logData;			// 정보 갱신

		m_LabelLogTime.text = m_LogData.m_Time;

		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.Append(m_LogData.m_GainMedalCnt);
		m_LabelMedalCnt.text = GeneralDefine.m_SB.ToString();

		switch(m_LogData.m_bWin) 
		{
			case 0: UIHelper.SetContentArgs(m_LabelLogText, 5569, false, m_LogData.m_AttackerName );		break;
			case 1:  UIHelper.SetContentArgs(m_LabelLogText, 5569, true, m_LogData.m_AttackerName );		break;
		}
	}

	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelMedalCnt);
		UIHelper.ResetUILabelContent(m_LabelLogText);
		UIHelper.ResetUILabelContent(m_LabelLogTime);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
