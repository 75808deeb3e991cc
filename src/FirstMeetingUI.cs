/*
 * Builds the post-battle first-meeting popup. On Start it collects the other players of the match
 * and keeps as party entries those with a nonzero first-meeting ruby count from BattleManager. It
 * then fills the slot widgets and invite buttons from that list. Party-list index and UI slot
 * index are the same, so every per-slot array is read with one index. An invite press sends a
 * friend request only for entries whose account is not already a game friend. OK hands control
 * back through the callback given to SetFunc, which must be set before OK is pressed.
 */
using UnityEngine;
using System.Collections.Generic;
public class FirstMeetingUI : MonoBehaviour
{
	public GameObject[] m_ObjPlayer1Job;
	public GameObject[] m_ObjPlayer2Job;
	public GameObject[] m_ObjPlayer;

	public UILabel[]	m_LabelTitle;
	public UILabel[]	m_LabelLevel;
	public UILabel[]	m_LabelName;
	public UILabel[]	m_LabelRubyCount;
	public UILabel[] m_LabelInvite;

	public UILabel m_LabelOkBtn;

	public UIButton[] m_InviteFriendBtn;


	/// <summary>
	/// Filled on Start and used only to decide whether a first-met account is already a friend.
	/// </summary>
	List<PlayerDataManager.GameFriendInfo> m_FriendInfoList = new List<PlayerDataManager.GameFriendInfo>();
	/// <summary>
	/// Players of the match minus the local account; its count bounds the scan of the BattleManager
	/// first-meeting arrays.
	/// </summary>
	List<PlayerDataManager.GamePlayerInfo> m_PlayerInfoList = new List<PlayerDataManager.GamePlayerInfo>();
	/// <summary>
	/// Entries that earned rubies, in slot order: entry 0 drives slot 0, entry 1 drives slot 1.
	/// </summary>
	List<FirstMeetUser> m_PartyUserInfoList = new List<FirstMeetUser>();


	System.Action m_StartResultAni;

	void OnEnable()
	{
		// Registers this object so the back button calls PushOkBtn, giving it the same exit as the
		// OK button.
		UIHelper.SetObjForBackBtn(null, null, gameObject, "PushOkBtn");
	}

	void OnDestroy()
	{
		for (int i = 0; i < m_LabelTitle.Length; ++i)	m_LabelTitle[i]		= null;	m_LabelTitle		= null;
		for (int i = 0; i < m_LabelLevel.Length; ++i)	m_LabelLevel[i]		= null;	m_LabelLevel		= null;
		for (int i = 0; i < m_LabelName.Length; ++i)	m_LabelName[i]		= null;	m_LabelName			= null;
		for (int i = 0; i < m_LabelRubyCount.Length; ++i)	m_LabelRubyCount[i] = null;	m_LabelRubyCount	= null;

		m_LabelOkBtn		= null;
	}

	// Use this for initialization
	void Start()
	{
		UIHelper.ResetUILabelContentArray(m_LabelTitle);
		UIHelper.ResetUILabelContentArray(m_LabelLevel);
		UIHelper.ResetUILabelContentArray(m_LabelName);
		UIHelper.ResetUILabelContentArray(m_LabelRubyCount);

		UIHelper.ResetUILabelContent(m_LabelOkBtn);

		for (int i = 0; i < m_LabelTitle.Length; ++i)
		{
			UIHelper.SetLabelContent(m_LabelTitle[i], (int)CommonTextType.UI_MEETING);
		}

		UIHelper.SetLabelContent(m_LabelOkBtn,		(int)CommonTextType.UI_OK);

		m_FriendInfoList = PlayerDataManager.GetGameFriendInfoList();

		//현재 플레이어 제거 
		for (int i = 0; i < PlayerDataManager.GetGamePlayerInfoList().Count; ++i)
		{
			// Filtering by account ID keeps the local player from appearing as their own first
			// meeting.
			if (PlayerDataManager.GetGamePlayerInfoList()[i].m_AccountId != PlayerDataManager.GetAccountID())
			{
				m_PlayerInfoList.Add(PlayerDataManager.GetGamePlayerInfoList()[i]);
			}
		}

		SetFirstMeetUser();
		SetPlayer();
		SetBtn();

	}
	void SetFirstMeetUser()
	{
		// Index i walks the BattleManager arrays up to the count of other players, and the account
		// ID at i is then matched back to a player for name, level and job. Example: with two
		// other players and ruby counts {0, 5}, only index 1 is kept, becoming party entry 0 with
		// ID 1.
		for (int i = 0; i < m_PlayerInfoList.Count; ++i)
		{
			if (BattleManager.GetFirstMeetingRubyCnt()[i] != 0)
			{
				var FirstMeetUser = new FirstMeetUser();
				FirstMeetUser.ID = i;
				FirstMeetUser.AcountID = BattleManager.GetFirstMeetingAccountId()[i];
				FirstMeetUser.RubyCnt = BattleManager.GetFirstMeetingRubyCnt()[i];
				// Starts as inviteable until the account is found among the game friends below.
				FirstMeetUser.InviteInfo = true;

				for (int j = 0; j < m_PlayerInfoList.Count; ++j)
				{
					if (FirstMeetUser.AcountID == m_PlayerInfoList[j].m_AccountId)
					{
						FirstMeetUser.Name = m_PlayerInfoList[j].m_NickName;
						FirstMeetUser.Lv = m_PlayerInfoList[j].m_Lv;
						FirstMeetUser.JobT = m_PlayerInfoList[j].m_JobT;
					}
				}

				for (int k = 0; k < m_FriendInfoList.Count; ++k)
				{
					if (FirstMeetUser.AcountID == m_FriendInfoList[k].m_Id)
					{
						FirstMeetUser.InviteInfo = false;
					}
				}
				m_PartyUserInfoList.Add(FirstMeetUser);
			}
		}

	}

	void SetBtn()
	{
		// Enabled buttons show the invite text; disabled ones show the meeting description, the
		// same text Recvbutton switches to.
		for (int i = 0; i < m_PartyUserInfoList.Count; ++i)
		{
			if (m_PartyUserInfoList[i].InviteInfo)
			{
				m_InviteFriendBtn[i].isEnabled = true;
				m_LabelInvite[i].text = FileManager.findTextDataFromId((int)CommonTextType.UI_INVITE).name;
			}
			else
			{
				m_InviteFriendBtn[i].isEnabled = false;
				m_LabelInvite[i].text = FileManager.findTextDataFromId((int)CommonTextType.UI_MEETING).desc;
			}
		}

	}
	void Recvbutton(int id)
	{
		// Finds the slot by account ID rather than by slot index, then disables its invite button
		// and switches its label to the meeting description.
		for (int i = 0; i < m_PartyUserInfoList.Count; ++i)
		{
			if (m_PartyUserInfoList[i].AcountID == id)
			{
				m_InviteFriendBtn[i].isEnabled = false;
				m_LabelInvite[i].text = FileManager.findTextDataFromId((int)CommonTextType.UI_MEETING).desc;
			}
		}
	}

	void SetPlayer()
	{
		// Both job icon arrays are indexed by job type, three entries each, and all are hidden
		// first so each shown slot displays only its own job's icon.
		for (int i = 0; i < 3; ++i)
		{
			m_ObjPlayer1Job[i].SetActive(false);
			m_ObjPlayer2Job[i].SetActive(false);
		}
		for (int i = 0; i < m_ObjPlayer.Length; ++i)
		{
			m_ObjPlayer[i].SetActive(false);
		}


		for (int i = 0; i < m_PartyUserInfoList.Count; ++i)
		{
			if (m_PartyUserInfoList[i].RubyCnt != 0)
			{
				m_ObjPlayer[i].SetActive(true);

				if (m_PartyUserInfoList[i].InviteInfo)
				{
					m_LabelInvite[i].text = FileManager.findTextDataFromId((int)CommonTextType.UI_INVITE).name;
				}
				else
				{
					m_LabelInvite[i].text = FileManager.findTextDataFromId((int)CommonTextType.UI_MEETING).desc;
				}

				m_LabelLevel[i].text = "Lv " + m_PartyUserInfoList[i].Lv.ToString();
				m_LabelName[i].text = m_PartyUserInfoList[i].Name;
				m_LabelRubyCount[i].text = m_PartyUserInfoList[i].RubyCnt.ToString();

				// Slot 0 uses the first job icon set; any later entry uses the second set.
				if (i == 0)
				{
					m_ObjPlayer1Job[(int)m_PartyUserInfoList[i].JobT].SetActive(true);
				}
				else
				{
					m_ObjPlayer2Job[(int)m_PartyUserInfoList[i].JobT].SetActive(true);
				}
			}
		}
	}

	public void PushInviteFriendBtn(UIButton button)
	{
		FirstMeetUser user = null;
		// Maps the pressed button to slot 0 or 1; any other button leaves user null and nothing
		// happens.
		if (m_InviteFriendBtn[0] == button)
			user = m_PartyUserInfoList[0];
		if (m_InviteFriendBtn[1] == button)
			user = m_PartyUserInfoList[1];

		if (user != null)
		{
			if (user.InviteInfo)
			{
				HttpSendHelper.Instance.SendMsg_InviteFriend(user.AcountID, user.Name);
			}
			else
			{
				UIHelper.PopupUI_SmallOk((int)CommonTextType.UI_DONE_INVITE);
			}
		}
	}

	public void	PushOkBtn()
	{
		UIHelper.BackRemove();

		// Runs the callback stored by SetFunc before hiding the popup.
		m_StartResultAni();

		gameObject.SetActive(false);
	}

	public void SetFunc(System.Action StartResultAni)
	{
		m_StartResultAni = StartResultAni;
	}
}
