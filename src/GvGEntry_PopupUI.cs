/*
 * Runs the guild-war entry popup: it lists guild members in a scroll panel, lets a guild master or
 * sub-master pick a fixed number of them into entry slots, and sends the picks to the server.
 * Awake builds one entry-slot widget per guide position, and that slot count becomes the cap on
 * picks. Open checks rank, then RequestMemberInfo clears the member list and either fills it with
 * local test data or starts a server exchange that ends in RecvGvGRequestView. Each member's
 * m_GuildPvPEntry flag is the one piece of state that the scroll rows, the entry slots and the OK
 * request all read.
 */
using UnityEngine;
using System.Collections.Generic;

//! 길드전 참가 신청  GuildVersusGuild GvG
public class GvGEntry_PopupUI : MonoBehaviour
{
	public UIDraggablePanel2 m_DraggablePanel2;
	public UILabel m_LabelTopDesc;
	public UILabel m_LabelLeftTitle;
	public UILabel m_LabelRightTitle;
	public UILabel m_LabelRightTitleS;
	public UILabel m_LabelRightBottomDesc;
	public UILabel m_LabelOK;
	public UILabel m_LabelCancel;
	public UIButton m_BtnRegist;
	public GameObject[] m_GuidePosGuildEntryMembers;

	public GameObject m_GuildEntryMemberUISrc;

	/// <summary>
	/// Holds one guild member's display data. The popup and its row widgets hold the same
	/// instances, so flipping m_GuildPvPEntry on one is seen by every view that refreshes
	/// afterward.
	/// </summary>
	public class GuildMemberUnit
	{
		public string m_PlatformID;
		public int m_AccountId;
		public string m_strGuildName;
		public int m_EmblemLayer1;
		public int m_EmblemLayer2;
		public string m_ProfilePath;
		EnumDefine.LoadStepT m_TexLoadStep;
		Texture2D m_ProfileTexture2D;

		public bool m_ShowProfile;	//! 이미 받아둔 프로필이미지가 사용자가 요청한 값과 다르면 다시 읽어준다.

		public string m_KakaoName;
		public string m_Name;
		public EnumDefine.JobT m_JobT;
		public int m_Level;

		public int m_PvpLevel = 1;

		public int m_LastConnectSec;

		public int m_OnOff = 0;

		public bool m_MessageBlocked;

		public int m_GuildExp;

		public int m_GuildFund;

		/// <summary>
		/// True while the member is picked for entry. AddEntryMember toggles it and
		/// RemoveEntryMember clears it.
		/// </summary>
		public bool m_GuildPvPEntry;

		public EnumDefine.LoadStepT GetTexLoadStep()
		{ return m_TexLoadStep; }
		public void SetTexLoadStep(EnumDefine.LoadStepT step)
		{ m_TexLoadStep = step; }

		public Texture2D GetProfileTexture()
		{ return m_ProfileTexture2D; }
		public void SetProfileTexture(Texture2D tex)
		{ m_ProfileTexture2D = tex; }
	}

	/// <summary>
	/// GetGuildMemberList hands out this same list object, so code outside the popup can fill it
	/// before RecvGvGRequestView draws it.
	/// </summary>
	List<GuildMemberUnit> m_GuildMemberList = new List<GuildMemberUnit>();
	
	GameObject[] m_GuildEntryMembers;
	/// <summary>
	/// Number of members that must be picked. Awake sets it to the guide position count, and it
	/// stays 0 when no guide positions are assigned.
	/// </summary>
	int m_MaxEntryMemberNum = 0;

	public List<GuildMemberUnit> GetGuildMemberList()
	{		return m_GuildMemberList;	}

	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelTopDesc);
		UIHelper.ResetUILabelContent(m_LabelLeftTitle);
		UIHelper.ResetUILabelContent(m_LabelRightTitle);
		UIHelper.ResetUILabelContent(m_LabelRightTitleS);
		UIHelper.ResetUILabelContent(m_LabelRightBottomDesc);
		UIHelper.ResetUILabelContent(m_LabelOK);
		UIHelper.ResetUILabelContent(m_LabelCancel);

		if (null != m_GuidePosGuildEntryMembers)
		{
			// Each slot is a copy of m_GuildEntryMemberUISrc, parented under its guide position
			// with a reset local transform so it sits exactly on that anchor.
			m_GuildEntryMembers = new GameObject[m_GuidePosGuildEntryMembers.Length];
			for (int i = 0; i < m_GuidePosGuildEntryMembers.Length; ++i)
			{
				m_GuildEntryMembers[i] = Instantiate(m_GuildEntryMemberUISrc, Vector3.zero, Quaternion.identity) as GameObject;
				m_GuildEntryMembers[i].transform.parent = m_GuidePosGuildEntryMembers[i].transform;
				m_GuildEntryMembers[i].transform.localPosition = Vector3.zero;
				m_GuildEntryMembers[i].transform.localRotation	= Quaternion.identity;
				m_GuildEntryMembers[i].transform.localScale		= Vector3.one;

				m_GuildEntryMembers[i].SendMessage("SetParentObj", this.gameObject);
				// The style is sent now, before any SetInfo, because the unit picks its check mark
				// and button label from the style when it fills in. Slots start hidden until
				// RefreshEntryMemberList shows them.
				m_GuildEntryMembers[i].SendMessage("SetStyleT", GvGEntry_PopupUI_Unit.StyleT.EntryList);

				m_GuildEntryMembers[i].SetActive(false);
			}

			m_MaxEntryMemberNum = m_GuidePosGuildEntryMembers.Length;
		}
	}

	// Use this for initialization
	void Start()
	{
		UIHelper.SetContent(m_LabelTopDesc, UITEXT_ENUM.IDN_PVP_ENTRY_DESC1, false);
		UIHelper.SetContent(m_LabelLeftTitle, UITEXT_ENUM.IDN_PVP_ENTRY_DESC1, true);	// 길드명단
		UIHelper.SetContent(m_LabelRightTitle, UITEXT_ENUM.IDN_GUILD_SIEGE, false);		// 길드전 참가
		UIHelper.SetContent(m_LabelRightTitleS, UITEXT_ENUM.IDN_GUILD_SIEGE, false);	// 길드전 참가
		UIHelper.SetContent(m_LabelRightBottomDesc, UITEXT_ENUM.IDN_GUILD_SIEGE, true);	// 길드전 참가
		UIHelper.SetContent(m_LabelOK, UITEXT_ENUM.SYSTEM_OK, true);					// 확인
		UIHelper.SetContent(m_LabelCancel, UITEXT_ENUM.SYSTEM_CANCEL, false);					// 취소
	}

	public void Open()
	{
		UIHelper.SetActiveControlPad(false);
		UIHelper.SetObjForBackBtn(null, null, this.gameObject, "PushCancelBtn");

		// Only masters and sub-masters may register. Everyone else sees the OK button disabled and
		// shown in the button's disabled color.
		if (GuildManager.IsGuildMaster() || GuildManager.IsSubGuildMaster())
		{
			m_BtnRegist.isEnabled = true;
			m_LabelOK.color = m_BtnRegist.defaultColor;
		}
		else
		{
			m_BtnRegist.isEnabled = false;
			m_LabelOK.color = m_BtnRegist.disabledColor;
		}

		// Every Open rebuilds the member list from scratch, so picks made before the popup was
		// closed are not kept.
		RequestMemberInfo();
	}

	void OnDestroy()
	{
		m_DraggablePanel2				= null;
		m_LabelTopDesc					= null;
		m_LabelLeftTitle				= null;
		m_LabelRightTitle				= null;
		m_LabelRightTitleS				= null;
		m_LabelRightBottomDesc			= null;
		m_LabelOK						= null;
		m_LabelCancel					= null;
		m_BtnRegist						= null;
		if (null != m_GuidePosGuildEntryMembers)
		{
			for (int i = 0; i < m_GuidePosGuildEntryMembers.Length; ++i)
			{
				m_GuidePosGuildEntryMembers[i] = null;
			}
			m_GuidePosGuildEntryMembers	= null;
		}
		m_GuildEntryMemberUISrc			= null;
		if (null != m_GuildEntryMembers)
		{
			for (int i = 0; i < m_GuildEntryMembers.Length; ++i)
			{
				m_GuildEntryMembers[i]	= null;
			}
			m_GuildEntryMembers			= null;
		}
	}

	//! 길드원 리스트 요청
	public void RequestMemberInfo()
	{
		ResetGuildMemberList();
		RequestGuildMemberInfo();
	}

	//! 확인버튼 : PvP 등록
	public void PushOKBtn()
	{
		EnumDefine.GVGStep gvgState = PlayerDataManager.GetGVGStep();
		// Registration goes out only during the GVG_EntryRegist step. In any other step a notice
		// pops up and nothing is sent.
		if (gvgState != EnumDefine.GVGStep.GVG_EntryRegist)
		{
			UIHelper.PopupUI_SmallOk(UITEXT_ENUM.PVP_ENTRY_DESC12, null);	//! 길드전 신청기간이 아닙니다.
			return;
		}

		int Count = 0;
		for (int i = 0; i < m_GuildMemberList.Count; ++i)
		{
			if (m_GuildMemberList[i].m_GuildPvPEntry)
			{
				++Count;
			}
		}

		// A full roster is required. With 7 slots and only 6 members flagged, for example, the
		// notice pops up and no request is sent.
		if (Count < m_MaxEntryMemberNum)
		{
			UIHelper.PopupUI_SmallOk(UITEXT_ENUM.PVP_ENTRY_DESC18, null);	//! 7명을 선발해 주세요.
			return;
		}

		// The array is sized to the slot count and filled with flagged members in list order. Each
		// entry carries only the account id and the job.
		NetMessages.tGvGMeberData[] memberData = new NetMessages.tGvGMeberData[m_MaxEntryMemberNum];
		int index = 0;
		for (int i = 0; i < m_GuildMemberList.Count; ++i)
		{
			if (m_GuildMemberList[i].m_GuildPvPEntry)
			{
				memberData[index].aid = m_GuildMemberList[i].m_AccountId;
				memberData[index].job = (int)m_GuildMemberList[i].m_JobT;
				++index;
			}
		}

		HttpSendHelper.Instance.SendMsg_GvGRequest(PlayerDataManager.GetAccountID(), GuildManager.GetGuildID(), memberData);
	}

	//! 취소버튼 : 콘트롤패드 보여주고 닫기
	public void PushCancelBtn()
	{
		UIHelper.SetActiveControlPad(true);
		this.gameObject.SetActive(false);
	}

	public void ResetGuildMemberList()
	{
		for (int i = 0; i < m_GuildMemberList.Count; ++i)
		{
			m_GuildMemberList[i] = null;
		}
		m_GuildMemberList.Clear();
	}

	public void RequestGuildMemberInfo()
	{
		// In local test mode nine fake members are built and drawn at once, with the first two
		// already flagged. Otherwise the request type is tagged PVPGUILDENTRY before the member
		// list request goes out.
		if (DebugForTestUI.IsLocalTest())
		{
			for (int i = 0; i < 9; ++i)
			{
				GuildMemberUnit unit	= new GuildMemberUnit();
				unit.m_AccountId		= UnityEngine.Random.Range(1000, 2000);
				unit.m_strGuildName		= "test1Guild";
				unit.m_EmblemLayer1		= 1;
				unit.m_EmblemLayer2		= 2;
				unit.m_ProfilePath		= string.Empty;
				unit.m_ShowProfile		= true;
				unit.m_KakaoName		= "aabb";
				unit.m_Name				= "cccddd";
				unit.m_JobT				= (EnumDefine.JobT)UnityEngine.Random.Range(0, (int)EnumDefine.JobT.MAX);
				unit.m_Level			= UnityEngine.Random.Range(1, 71);
				unit.m_PvpLevel			= UnityEngine.Random.Range(1, 20);
				unit.m_LastConnectSec	= 3333333 + UnityEngine.Random.Range(0, 9999999);
				unit.m_OnOff			= UnityEngine.Random.Range(0, 2);
				unit.m_MessageBlocked	= true;
				unit.m_GuildExp			= UnityEngine.Random.Range(0, 9999);
				
				if (i < 2)
				{
					unit.m_GuildPvPEntry = true;
				}
				else
				{
					unit.m_GuildPvPEntry = false;
				}
				m_GuildMemberList.Add(unit);
			}

			SetDisplayInfo(true);
		}
		else
		{
			GuildManager.SetRequestGuildMemberType(GuildManager.RequestGuildMemberT.PVPGUILDENTRY);
			HttpSendHelper.Instance.SendMsg_GuildMemberList(GuildManager.GetGuildID());
		}
	}

	/// <summary>
	/// Second step of the server exchange: once the member list has arrived, the guild's current
	/// GvG request view is requested, and RecvGvGRequestView then draws the panel.
	/// </summary>
	public void RecvGuildMemberInfo()
	{
		HttpSendHelper.Instance.SendMsg_GvGRequestView(GuildManager.GetGuildID());
	}

	public void RecvGvGRequestView()
	{
		SetDisplayInfo(true);
	}

	/// <summary>
	/// The scroll panel calls this for each visible index. Style is sent before SetInfo so the row
	/// shows the member-list check mark and nominate label. The check mark is then turned on for
	/// flagged members.
	/// </summary>
	public void RefreshGridItem(UIListItem item, int index)
	{
		if (m_GuildMemberList.Count <= 0)
			return;

		item.Target.SetActive(true);

		item.Target.SendMessage("SetParentObj", this.gameObject);
		item.Target.SendMessage("SetStyleT", GvGEntry_PopupUI_Unit.StyleT.MemberList);
		item.Target.SendMessage("SetInfo", m_GuildMemberList[index]);

		if (m_GuildMemberList[index].m_GuildPvPEntry)
		{
			item.Target.SendMessage("ActiveAcceptBtn");
		}
	}

	/// <summary>
	/// resetPos is passed through to the panel. RemoveEntryMember passes false so the scroll stays
	/// where it is while the rows are redrawn.
	/// </summary>
	void SetDisplayInfo(bool resetPos)
	{
		m_DraggablePanel2.Init(m_GuildMemberList.Count, resetPos, RefreshGridItem);
		RefreshEntryMemberList();
	}

	/// <summary>
	/// Toggle used by member-list rows. A flagged member is unflagged, and an unflagged one is
	/// flagged only while fewer members than the slot count are picked. Only the tapped row's check
	/// mark changes here, and the other scroll rows are not redrawn.
	/// </summary>
	public void AddEntryMember(GuildMemberUnit info, GameObject memberObj)
	{
		if (info.m_GuildPvPEntry)
		{
			info.m_GuildPvPEntry = false;
			memberObj.SendMessage("DeactiveAcceptBtn");
		}
		else
		{
			int pvpCount = 0;
			for (int i = 0; i < m_GuildMemberList.Count; ++i)
			{
				if (m_GuildMemberList[i].m_GuildPvPEntry)
					++pvpCount;
			}

			if (pvpCount >= m_MaxEntryMemberNum)
			{
				UIHelper.PopupUI_SmallOk(UITEXT_ENUM.PVP_ENTRY_DESC17, null);	//! 7명이 선발되었습니다.
				return;
			}

			info.m_GuildPvPEntry = true;
			memberObj.SendMessage("ActiveAcceptBtn");
		}

		RefreshEntryMemberList();
	}

	/// <summary>
	/// Used by entry-slot rows. Unlike AddEntryMember it redraws the whole scroll panel, because
	/// the matching member row's check mark must be cleared and that row object is not known here.
	/// </summary>
	public void RemoveEntryMember(GuildMemberUnit info)
	{
		info.m_GuildPvPEntry = false;
		SetDisplayInfo(false);
	}

	//! 등록될 길드원 표시 하기
	void RefreshEntryMemberList()
	{
		// This is null when Awake had no guide positions, and then nothing can be shown.
		if (null == m_GuildEntryMembers)
		{
			SDebug.Log("Error : RefreshEntryMemberList");
			return;
		}

		// All slots are hidden first and then refilled in member-list order, so removing a pick
		// moves each later pick up one slot.
		for (int i = 0; i < m_GuildEntryMembers.Length; ++i)
		{
			m_GuildEntryMembers[i].SetActive(false);
		}

		int PvpEntryCount = 0;
		for (int i = 0; i < m_GuildMemberList.Count; ++i)
		{
			if (m_GuildMemberList[i].m_GuildPvPEntry)
			{
				// If more members are flagged than there are slots, the count is logged and the
				// extra members are left undrawn.
				if (PvpEntryCount >= m_GuildEntryMembers.Length)
				{
					SDebug.Log("Error : RefreshEntryMemberList Count" +
						" PvpEntryCount : " + PvpEntryCount + 
						", memberUICount : " + m_GuildEntryMembers.Length);
					return;
				}

				m_GuildEntryMembers[PvpEntryCount].SetActive(true);
				m_GuildEntryMembers[PvpEntryCount].SendMessage("SetInfo", m_GuildMemberList[i]);
				++PvpEntryCount;
			}
		}
	}
}
