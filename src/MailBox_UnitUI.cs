using UnityEngine;

/// <summary>
/// One mail row of the mail box: what it brings, who sent it, the time left, and the button that
/// takes its reward.
/// </summary>
public class MailBox_UnitUI : MonoBehaviour
{
	public UILabel		m_LabelTitle		= null;
	public UILabel		m_LabelFrom			= null;
	public UILabel		m_LabelNum			= null;
	public UILabel		m_LabelRemainTime	= null;
	public UILabel		m_LabelAcceptBtn	= null;

	MailBoxUI.MailUnitInfo	m_MailInfo		= null;
	GameObject				m_ParentObj		= null;
	float					m_RemainSec		= 0f;

	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelTitle);
		UIHelper.ResetUILabelContent(m_LabelFrom);
		UIHelper.ResetUILabelContent(m_LabelNum);
		UIHelper.ResetUILabelContent(m_LabelRemainTime);
		UIHelper.ResetUILabelContent(m_LabelAcceptBtn);
	}

	void OnDestroy()
	{
		m_LabelTitle = null;
		m_LabelFrom = null;
		m_LabelNum = null;
		m_LabelRemainTime = null;
		m_LabelAcceptBtn = null;
		m_MailInfo = null;
		m_ParentObj = null;
	}

	public void SetParent(GameObject parent)
	{
		m_ParentObj = parent;
	}

	public MailBoxUI.MailUnitInfo GetMailInfo()
	{
		return m_MailInfo;
	}

	/// <summary>
	/// m_MailInfo is stored even when null, which stops the countdown in Update and makes the
	/// accept button do nothing.
	/// </summary>
	public void SetInfo(MailBoxUI.MailUnitInfo mailInfo)
	{
		m_MailInfo = mailInfo;
		if (mailInfo == null)
		{
			return;
		}

		if (mailInfo.mailT == EnumDefine.MailT.ITEM)
		{
			ItemData itemData = FileManager.findItemFromId(mailInfo.itemcd, false);
			// A missing item or item reference leaves the title empty.
			ItemRefData itemRef = (itemData != null) ? FileManager.findItemRefFromId(itemData.Ref) : null;
			UIHelper.SetContent(m_LabelTitle, itemRef != null ? itemRef.Name : string.Empty);
		}
		else
		{
			UIHelper.SetContent(m_LabelTitle, (int)EnumDefine.Text.TEG_MAIL_ITEM, false);
		}

		UIHelper.SetContent(m_LabelFrom, mailInfo.friendName);
		// "#,##0" adds group separators: 12345 shows as 12,345 in a culture that groups with
		// commas.
		UIHelper.SetContent(m_LabelNum, mailInfo.num.ToString("#,##0"));
		UIHelper.SetContent(m_LabelAcceptBtn, 301, false);
		m_RemainSec = mailInfo.remainSec;
	}

	public void PushAcceptBtn()
	{
		if (m_MailInfo == null)
		{
			return;
		}

		SndManager.PlaySnd(35);
		if (DebugForTestUI.IsLocalTest())
		{
			if (m_ParentObj != null)
			{
				m_ParentObj.SendMessage("RecvAccept", m_MailInfo.uId);
			}
			return;
		}
		HttpSendHelper.Instance.SendMsg_PostBoxReward(m_MailInfo.uId, PlayerDataManager.GetActiveJobT());
	}

	void Update()
	{
		if (m_MailInfo == null || m_RemainSec <= 0f)
		{
			return;
		}

		// The label is rewritten only when the whole second changes, so it is first filled when
		// the first second ticks over. From one day up it shows days and hours, below that
		// hh:mm:ss.
		int prevSec = (int)m_RemainSec;
		m_RemainSec -= Time.deltaTime;
		int sec = (int)m_RemainSec;
		if (sec == prevSec)
		{
			return;
		}

		int day = 0;
		int hour = 0;
		int minute = 0;
		int second = 0;
		CommonHelper.ConvertDateTime(sec, ref day, ref hour, ref minute, ref second);
		UIHelper.SetContent(m_LabelRemainTime, day > 0 ? string.Format("{0}d {1}h", day, hour) : string.Format("{0:00}:{1:00}:{2:00}", hour, minute, second));
	}
}
