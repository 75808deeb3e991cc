/*
 * Drives one member widget that serves both as a scroll row (MemberList style) and as an entry
 * slot (EntryList style) of the guild-war entry popup. The parent popup sends SetParentObj, then
 * SetStyleT, then SetInfo by message. SetInfo draws the name, job icon or profile, guild mark,
 * last-connect text and button states from the member's GuildMemberUnit. The accept button reports
 * back to the parent: in MemberList style it toggles the pick through AddEntryMember, and in
 * EntryList style it drops the pick through RemoveEntryMember. Update keeps the online and offline
 * markers in step with m_OnOff every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//! 길드전 참가 신청
public class GvGEntry_PopupUI_Unit : cUIScrollListBase
{
	public enum StyleT
	{
		None		= -1,
		Min			= 0,
		MemberList,
		EntryList,
		Max,
	}

	/// <summary>
	/// Guards Init so the text lookups run once, whether Start or an earlier SetInfo reaches it
	/// first.
	/// </summary>
	bool m_bInit;

	/// <summary>
	/// Same instance as in the popup's member list, so flag changes made there show up here on the
	/// next SetInfo or Update.
	/// </summary>
	GvGEntry_PopupUI.GuildMemberUnit m_Info;

	GameObject m_ParentObj;

	public GameObject m_JobProfileParentObj;
	public GameObject[] m_JobProfileObj;
	public UILabel m_LabelName;
	public UILabel m_LabelLastConnect;
	public UILabel m_LabelAcceptBtn;
	public UILabel m_LabelVisitBtn;
	public GameObject m_VisitBtnObj;
	public UILabel m_LabelGuildName;
	public GuildFriendMark m_GuildMark;
	public GameObject m_AcceptCheckObj;
	public UIButton m_BtnAccept;

	/// <summary>
	/// Localized pieces of the last-connect line. Init fills them from three text entries, taking
	/// the name and desc parts of each.
	/// </summary>
	string lastConnectStr;
	string dayStr;
	string hourStr;
	string minStr;
	string secStr;
	string lastStr;

	public GameObject m_LogOnObj;
	public GameObject m_LogOffObj;

	/// <summary>
	/// Stays None until SetStyleT is called. With None, SetInfo hides the check mark and leaves the
	/// accept label unset.
	/// </summary>
	StyleT m_StyleT = StyleT.None;

	public GvGEntry_PopupUI.GuildMemberUnit GetGameFriendInfo()
	{
		return m_Info;
	}

	//! Main 에서 Message 보낼때 필요
	public void SetParentObj(GameObject parent)
	{
		m_ParentObj = parent;
	}

	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelName);
		UIHelper.ResetUILabelContent(m_LabelLastConnect);
		UIHelper.ResetUILabelContent(m_LabelAcceptBtn);
		UIHelper.ResetUILabelContent(m_LabelVisitBtn);
		UIHelper.ResetUILabelContent(m_LabelGuildName);
	}

	void OnDestroy()
	{
		m_Info							= null;
		m_ParentObj						= null;
		m_JobProfileParentObj			= null;
		for (int i = 0; i < m_JobProfileObj.Length; ++i)
		{
			m_JobProfileObj[i]			= null;
		}
		m_JobProfileObj					= null;
		m_LabelName						= null;
		m_LabelLastConnect				= null;
		m_LabelAcceptBtn				= null;
		m_LabelVisitBtn					= null;
		m_VisitBtnObj					= null;
		m_LabelGuildName				= null;
		m_GuildMark						= null;
		m_AcceptCheckObj				= null;
		m_BtnAccept						= null;
		m_LogOnObj						= null;
		m_LogOffObj						= null;
	}

	void Init()
	{
		if (m_bInit)
			return;

		m_bInit = true;

		UIHelper.SetLabelContent(m_LabelVisitBtn, UITEXT_ENUM.SYSTEM_VISIT, false);

		/// 최종접속일 텍스트 얻기
		TextData textData = null;
		// Each text entry supplies two pieces. LAST_CONNECT_DATE, for example, gives the leading
		// caption as its name and the day unit as its desc.
		textData = FileManager.findTextDataFromId((int)UITEXT_ENUM.LAST_CONNECT_DATE);
		lastConnectStr	= textData.name;
		dayStr			= textData.desc;
		
		textData = FileManager.findTextDataFromId((int)UITEXT_ENUM.LAST_CONNECT_TIME);
		hourStr		= textData.name;
		minStr		= textData.desc;
		
		textData = FileManager.findTextDataFromId((int)UITEXT_ENUM.LAST_CONNECT);
		secStr		= textData.name;
		lastStr		= textData.desc;
	}

	// Use this for initialization
	void Start()
	{
		Init();
	}

	//! Coroutine 주의 : 별로 도움되는 기능이 아님
	IEnumerator LoadProfileImg()
	{
		yield return null;
	}

	public void SetStyleT(StyleT styleT)
	{
		m_StyleT = styleT;
	}

	public void SetInfo(GvGEntry_PopupUI.GuildMemberUnit info)
	{
		// Init is called here too because SetInfo can arrive by message before this component's
		// Start has run.
		Init();

		m_Info = info;

		SetGuild(info.m_strGuildName, info.m_EmblemLayer1, info.m_EmblemLayer2);

		//! 2014/08/22 : 프로필 이미지 표시 하기
		if (GeneralDefine.m_bUseProfileImg)
		{
			m_JobProfileParentObj.SetActive(false);

			if (m_Info.m_ShowProfile && !string.IsNullOrEmpty(m_Info.m_ProfilePath))
			{
				StartCoroutine(LoadProfileImg());
			}
		}
		else
		{
			m_JobProfileParentObj.SetActive(true);

			// Only the icon whose index equals the member's job is shown, so m_JobProfileObj needs
			// an entry for every job below JobT.MAX.
			for (int i = 0; i < (int)EnumDefine.JobT.MAX; ++i)
			{
				if (i == (int)info.m_JobT)
				{ m_JobProfileObj[i].SetActive(true); }
				else
				{ m_JobProfileObj[i].SetActive(false); }
			}
		}

		m_VisitBtnObj.SetActive(true);

		m_AcceptCheckObj.SetActive(false);
		// Accept is enabled only for masters and sub-masters, the same rule the popup uses for its
		// OK button.
		if (GuildManager.IsGuildMaster() || GuildManager.IsSubGuildMaster())
		{
			m_BtnAccept.isEnabled = true;
			m_LabelAcceptBtn.color = m_BtnAccept.defaultColor;
		}
		else
		{
			m_BtnAccept.isEnabled = false;
			m_LabelAcceptBtn.color = m_BtnAccept.disabledColor;
		}

		// GeneralDefine.m_SB is a shared StringBuilder, so its Length is reset to 0 before each
		// use.
		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("Lv.{0} {1}", m_Info.m_Level, m_Info.m_Name);
		m_LabelName.text = GeneralDefine.m_SB.ToString();

		// The visit button is disabled on the player's own row.
		if (m_Info.m_AccountId == PlayerDataManager.GetAccountID())
		{
			UIButton uiButton = m_VisitBtnObj.GetComponent< UIButton >();
			{
				if (null != uiButton)
				{
					uiButton.isEnabled = false;
					m_LabelVisitBtn.color = uiButton.disabledColor;
				}
			}
		}
		else
		{
			UIButton uiButton = m_VisitBtnObj.GetComponent< UIButton >();
			{
				if (null != uiButton)
				{
					uiButton.isEnabled = true;
					m_LabelVisitBtn.color = uiButton.defaultColor;
				}
			}
		}

		#region [ 최종 접속일 ]
		int connectDay = 0;
		int connectHour = 0;
		int connectMin = 0;
		int connectSec = 0;
		// The text shows two units, starting from the largest nonzero one. Day 2 and hour 5 give
		// the caption, 2 with the day unit, 5 with the hour unit, then the trailing word. When
		// day, hour and minute are all 0, only seconds are shown.
		CommonHelper.ConvertDateTime(m_Info.m_LastConnectSec, ref connectDay, ref connectHour, ref connectMin, ref connectSec);
		if (connectDay > 0)
		{
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0}{1}{2}{3}{4}{5}{6}{7}{8}", lastConnectStr, " ", connectDay.ToString(), dayStr, " ", connectHour.ToString(), hourStr, " ", lastStr);
			m_LabelLastConnect.text = GeneralDefine.m_SB.ToString();
		}
		else if (connectHour > 0)
		{
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0}{1}{2}{3}{4}{5}{6}{7}{8}", lastConnectStr, " ", connectHour.ToString(), hourStr, " ", connectMin.ToString(), minStr, " ", lastStr);
			m_LabelLastConnect.text = GeneralDefine.m_SB.ToString();
		}
		else if (connectMin > 0)
		{
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0}{1}{2}{3}{4}{5}{6}{7}{8}", lastConnectStr, " ", connectMin.ToString(), minStr, " ", connectSec.ToString(), secStr, " ", lastStr);
			m_LabelLastConnect.text = GeneralDefine.m_SB.ToString();
		}
		else
		{
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0}{1}{2}{3}{4}{5}", lastConnectStr, " ", connectSec.ToString(), secStr, " ", lastStr);
			m_LabelLastConnect.text = GeneralDefine.m_SB.ToString();
		}

		#endregion [ 최종 접속일 ]

		// The check mark appears only in member-list rows, never in entry slots.
		if (m_StyleT == StyleT.MemberList)
		{
			if (m_Info.m_GuildPvPEntry)
			{
				m_AcceptCheckObj.SetActive(true);
			}
			else
			{
				m_AcceptCheckObj.SetActive(false);
			}
		}
		else
		{
			m_AcceptCheckObj.SetActive(false);
		}

		if (m_StyleT == StyleT.MemberList)
		{
			UIHelper.SetLabelContent(m_LabelAcceptBtn, UITEXT_ENUM.GUILD_BUTTON_NOMINATE, false);		// 임명
		}
		else if (m_StyleT == StyleT.EntryList)
		{
			UIHelper.SetLabelContent(m_LabelAcceptBtn, UITEXT_ENUM.IDN_PVP_ENTRY_CANCEL, false);		// 취소
		}

		// 0 means offline and 1 means online. Any other value leaves both markers as they were.
		if (m_Info.m_OnOff == 0)
		{
			m_LogOnObj.SetActive(false);
			m_LogOffObj.SetActive(true);
		}
		else if (m_Info.m_OnOff == 1)
		{
			m_LogOnObj.SetActive(true);
			m_LogOffObj.SetActive(false);
		}
	}

	void SetGuild(string strname, int Mark1, int Mark2)
	{
		m_LabelGuildName.text = strname;
		m_GuildMark.SetMark(strname, Mark1, Mark2);
	}

	public void AcceptOK()
	{
	}

	public void ActiveAcceptBtn()
	{
		m_AcceptCheckObj.SetActive(true);
	}

	public void DeactiveAcceptBtn()
	{
		m_AcceptCheckObj.SetActive(false);
	}

	//! 길드원 임명(길드전 참가 선정) : 탭하면 일단 업어주고 선택한 요원을 보여준다.
	public void PushAcceptBtn()
	{
		// The parent popup is found through m_ParentObj, so SetParentObj must have been sent
		// before this button is pressed.
		if (m_StyleT == StyleT.MemberList)
		{
			GvGEntry_PopupUI popupUI = m_ParentObj.GetComponent<GvGEntry_PopupUI>();
			popupUI.AddEntryMember(m_Info, this.gameObject);
		}
		else if (m_StyleT == StyleT.EntryList)
		{
			GvGEntry_PopupUI popupUI = m_ParentObj.GetComponent<GvGEntry_PopupUI>();
			popupUI.RemoveEntryMember(m_Info);
		}
	}

	//! 프로필 보러가기 : 캐릭터프로필UI에서 결정하장
	public void PushVisitBtn()
	{
		// In the lobby, the lobby scene is told the visit comes from entry registration before
		// player info is requested. In town, a one-second touch cooldown is set on the player's
		// own hero before the character info request. Local test mode sends nothing.
		if (PlayHelper.IsLobbyScene())
		{
			GameObject lobbyScene = GameObject.Find("_LobbyScene");
			if (null != lobbyScene)
			{ lobbyScene.SendMessage("SetVisitState", eVisitState.GvGEntryRegist); }

			if (DebugForTestUI.IsLocalTest())
			{ }
			else
			{
				HttpSendHelper.Instance.SendMsg_PlayerInfo(m_Info.m_AccountId, 5);
			}
		}
		else if (PlayHelper.IsTownMode())
		{
			if (DebugForTestUI.IsLocalTest())
			{ }
			else
			{
				if (null != CtrlManager.m_MyHeroCtrl)
				{
					TownHeroCtrl townHeroCtrl = CtrlManager.m_MyHeroCtrl.GetComponent<TownHeroCtrl>();
					if (null != townHeroCtrl)
					{ townHeroCtrl.SetCharTouchCoolTime(1.0f); }
				}

				HttpSendHelper.Instance.SendMsg_CharacterInfo(m_Info.m_AccountId, (int)m_Info.m_JobT, m_Info.m_Name);
			}
		}
	}

	// Update is called once per frame
	void Update()
	{
		// Polls m_OnOff each frame and calls SetActive only when a marker's current state differs.
		if (m_Info.m_OnOff == 0)
		{
			if (m_LogOnObj.activeSelf)
			{
				m_LogOnObj.SetActive(false);
			}

			if (!m_LogOffObj.activeSelf)
			{
				m_LogOffObj.SetActive(true);
			}
		}
		else if (m_Info.m_OnOff == 1)
		{
			if (!m_LogOnObj.activeSelf)
			{
				m_LogOnObj.SetActive(true);
			}

			if (m_LogOffObj.activeSelf)
			{
				m_LogOffObj.SetActive(false);
			}
		}
	}
}
