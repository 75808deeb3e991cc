/*
 * Popup showing the gold and the instant-clear ticket count after an instant clear. SetInfo
 * registers the back-button close handler and stores the values, and OnEnable writes them into the
 * labels, so SetInfo must be called before the object is activated for fresh numbers to appear.
 */
using UnityEngine;

public class IfTowerInstantClearRewardUI : MonoBehaviour 
{
	public UILabel m_LabelInstantClearRewardTitle = null;
	public UILabel m_LabelInstantClearGainGold = null;
	public UILabel m_LabelInstantClearGainGoldCount = null;
	public UILabel m_LabelInstantClearNotice = null;
	public UILabel m_LabelInstantClearTicketCount = null;

	private int m_GainGold = 0;
	private int m_InstantClearTicketCount = 0;

	//----------------------------------------------
	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelInstantClearRewardTitle);
		UIHelper.ResetUILabelContent(m_LabelInstantClearGainGold);
		UIHelper.ResetUILabelContent(m_LabelInstantClearGainGoldCount);
		UIHelper.ResetUILabelContent(m_LabelInstantClearNotice);
	}

	void OnEnable()
	{
		GeneralDefine.m_SB.Length = 0;
		// n0 adds group separators without decimals, e.g. 1234567 becomes 1,234,567 under an
		// English culture.
		GeneralDefine.m_SB.AppendFormat("{0:n0}", m_GainGold);
		m_LabelInstantClearGainGoldCount.text = GeneralDefine.m_SB.ToString();
		m_LabelInstantClearTicketCount.text = m_InstantClearTicketCount.ToString();
	}
	
	void OnDestroy()
	{
		m_LabelInstantClearRewardTitle = null;
		m_LabelInstantClearGainGold = null;
		m_LabelInstantClearGainGoldCount = null;
		m_LabelInstantClearNotice = null;
		m_LabelInstantClearTicketCount = null;
	}

	public void SetInfo(int gainGold, int ticketCnt)
	{
		UIHelper.SetObjForBackBtn(null, null, gameObject, "PushCloseBtn");
		m_GainGold = gainGold;
		// The ticket count shown is read from PlayerDataManager at this moment.
		m_InstantClearTicketCount = PlayerDataManager.GetInstantClearTicket();
	}
	
	void Start()
	{
		// Label texts are set once in Start, so they stay fixed across later enables.
		UIHelper.SetLabelContent(m_LabelInstantClearRewardTitle, 5448, false);
		UIHelper.SetLabelContent(m_LabelInstantClearGainGold, 5449, false);
		UIHelper.SetLabelContent(m_LabelInstantClearNotice, 5448, true);
	}	
	
	public void PushCloseBtn()
	{
		UIHelper.BackRemove();
		gameObject.SetActive(false);
	}
	void Update()
	{
		
	}
}
