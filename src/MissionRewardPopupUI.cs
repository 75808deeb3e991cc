/*
 * Popup that states a reward amount and shows a gold, ruby, or combined ruby-and-gold icon.
 * SetInfo handles a single currency and SetInfoRubyAndGold handles both; each formats the amounts
 * with group separators before filling the localized reward text. The OK button only hides the
 * popup.
 */
using UnityEngine;

public class MissionRewardPopupUI : MonoBehaviour 
{
	public UILabel						m_LabelTitle;
	public UILabel						m_LabelReward;
	public GameObject					m_GoldObj;
	public GameObject					m_RubyObj;
	public GameObject					m_RubyAndGoldObj;
	
	void Awake() 
	{ 
		UIHelper.ResetUILabelContent(m_LabelTitle);
		UIHelper.ResetUILabelContent(m_LabelReward);
	}

	void OnDestroy()
	{
		m_LabelTitle = null;
		m_LabelReward = null;

		m_GoldObj = null;
		m_RubyObj = null;
		m_RubyAndGoldObj = null;
	}

	void Start () 
	{ 
		UIHelper.SetLabelContent(m_LabelTitle, (int)myWord.Basic_Reward,	false);
	}

	public void SetInfo(EnumDefine.MailT rewardT, int RewardNum)
	{
		// GeneralDefine.m_SB is a shared builder: setting Length to 0 empties it, and ToString
		// copies the text out before the next use. "{0:n0}" adds group separators and no decimals,
		// e.g. 12345 becomes "12,345" under an English culture.
		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("{0:n0}",RewardNum);
		string number	= GeneralDefine.m_SB.ToString();

		// Reward types other than RUBY and Min leave the icons and label unchanged.
		if(rewardT == EnumDefine.MailT.RUBY)
		{
			m_RubyObj.SetActive(true);
			m_GoldObj.SetActive(false);
			m_RubyAndGoldObj.SetActive(false);

			UIHelper.SetContentArgs(m_LabelReward, (int)myWord.Mission_Reward_Desc, true, number);
		}
		else if(rewardT == EnumDefine.MailT.Min)
		{
			m_RubyObj.SetActive(false);
			m_GoldObj.SetActive(true);
			m_RubyAndGoldObj.SetActive(false);

			UIHelper.SetContentArgs(m_LabelReward, (int)myWord.Mission_Reward_Desc, false, number);
		}
	}

	public void SetInfoRubyAndGold(int rubyNum, int goldNum)
	{
		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("{0:n0}",rubyNum);
		string number1	= GeneralDefine.m_SB.ToString();

		// The builder is emptied again so the gold figure does not follow the ruby figure in the
		// same string.
		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("{0:n0}",goldNum);
		string number2	= GeneralDefine.m_SB.ToString();

		m_RubyObj.SetActive(false);
		m_GoldObj.SetActive(false);
		m_RubyAndGoldObj.SetActive(true);
		
		UIHelper.SetContentArgs(m_LabelReward, (int)myWord.Mission_Reward_Desc2, false, number1, number2);
	}

	public void PushOKBtn()
	{
		this.gameObject.SetActive(false);
	}
}
