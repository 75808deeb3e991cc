/*
 * Shows the guild-war matchup: the player's guild members and the rival guild's members in two
 * scroll panels, each with the guild's name and emblem above it. Both panels read GvGManager's
 * member lists directly, so this popup keeps no member state of its own. Open registers PushOKBtn
 * as the back action and asks the server for the match view. RecvGuildMemberInfo then sets the
 * headers and builds both panels. In local test mode, RequestGuildMemberInfo adds three fake
 * members to each list instead of sending a request.
 */
using UnityEngine;
using System.Collections.Generic;

//! 길드전 상대보기
public class GvGRival_PopupUI : MonoBehaviour
{
	public UIDraggablePanel2 m_DraggablePanel2;
	public UIDraggablePanel2 m_DraggablePanel2_Enemy;
	public UILabel m_LabelVS;
	public UILabel m_LabelVSS;
	public GameObject m_GuildInfoObj;
	public GameObject m_GuildInfoObj_Enemy;
	public UILabel m_LabelGuildName;
	public UILabel m_LabelGuildName_Enemy;
	public UILabel m_LabelDesc01;
	public UILabel m_LabelOkBtn;
	public UILabel m_LabelRightDesc;
	public GuildFriendMark m_GuildMark;
	public GuildFriendMark m_GuildMark_Enemy;

	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelVS);
		UIHelper.ResetUILabelContent(m_LabelVSS);
		UIHelper.ResetUILabelContent(m_LabelGuildName);
		UIHelper.ResetUILabelContent(m_LabelGuildName_Enemy);
		UIHelper.ResetUILabelContent(m_LabelDesc01);
		UIHelper.ResetUILabelContent(m_LabelOkBtn);
		UIHelper.ResetUILabelContent(m_LabelRightDesc);
	}

	void OnDestroy()
	{
		m_DraggablePanel2				= null;
		m_DraggablePanel2_Enemy			= null;
		m_LabelVS						= null;
		m_LabelVSS						= null;
		m_GuildInfoObj					= null;
		m_GuildInfoObj_Enemy			= null;
		m_LabelGuildName				= null;
		m_LabelGuildName_Enemy			= null;
		m_LabelDesc01					= null;
		m_LabelOkBtn					= null;
		m_LabelRightDesc				= null;
		m_GuildMark						= null;
		m_GuildMark_Enemy				= null;
	}

	// Use this for initialization
	void Start()
	{
		UIHelper.SetContent(m_LabelVS, UITEXT_ENUM.GUILD_SIEGE_VS, true);				// VS
		UIHelper.SetContent(m_LabelVSS, UITEXT_ENUM.GUILD_SIEGE_VS, true);				// VS
		UIHelper.SetContent(m_LabelDesc01, UITEXT_ENUM.IDN_GUILD_SIEGE, true);		// 길드전 참가
		UIHelper.SetContent(m_LabelOkBtn, UITEXT_ENUM.ENCHANT_RESULT_BUTTON_OK, false);	// OK
		UIHelper.SetContent(m_LabelRightDesc, UITEXT_ENUM.GUILD_SIEGE_DESC03, false);	// 상대 정보 보류
	}

	public void Open()
	{
		UIHelper.SetObjForBackBtn(null, null, this.gameObject, "PushOKBtn");

		RequestGuildMemberInfo();
	}

	//! 길드이름(길드전 길드에 걸림), 엠블럼
	public void SetGuildInfo(string strname, int Mark1, int Mark2)
	{
		m_LabelGuildName.text = strname;
		m_GuildMark.SetMark(strname, Mark1, Mark2);
	}

	public void SetGuildInfo_Enemy(string strname, int Mark1, int Mark2)
	{
		m_LabelGuildName_Enemy.text = strname;
		m_GuildMark_Enemy.SetMark(strname, Mark1, Mark2);
	}

	/// <summary>
	/// Panel callback that reads GvGManager's list on every call, so each row shows whatever that
	/// list holds when it is drawn.
	/// </summary>
	public void RefreshGridItem(UIListItem item, int index)
	{
		List<GvGManager.MemberUnit> MemberList = GvGManager.GetGvGMemberList();
		if(MemberList.Count <= 0)
			return;

		item.Target.SetActive(true);
		item.Target.SendMessage("SetInfo", MemberList[index]);
	}

	public void RefreshGridItem_Enemy(UIListItem item, int index)
	{
		List<GvGManager.MemberUnit> MemberList = GvGManager.GetGvGMemberList_Enemy();
		if(MemberList.Count <= 0)
			return;

		item.Target.SetActive(true);
		item.Target.SendMessage("SetInfo", MemberList[index]);
	}

	/// <summary>
	/// Row counts come from the list sizes at this moment, and both panels use the same resetPos.
	/// </summary>
	void SetDisplayInfo(bool resetPos)
	{
		List<GvGManager.MemberUnit> MemberList = GvGManager.GetGvGMemberList();
		List<GvGManager.MemberUnit> MemberList_Enemy = GvGManager.GetGvGMemberList_Enemy();

		m_DraggablePanel2.Init(MemberList.Count, resetPos, RefreshGridItem);
		m_DraggablePanel2_Enemy.Init(MemberList_Enemy.Count, resetPos, RefreshGridItem_Enemy);
	}

	public void RecvGuildMemberInfo()
	{
		List<GvGManager.MemberUnit> MemberList = GvGManager.GetGvGMemberList();
		List<GvGManager.MemberUnit> MemberList_Enemy = GvGManager.GetGvGMemberList_Enemy();

		m_LabelRightDesc.gameObject.SetActive(false);

		// With no members on either side, a notice pops up and neither the headers nor the panels
		// are built.
		if (MemberList.Count == 0 && MemberList_Enemy.Count == 0)
		{
			UIHelper.PopupUI_SmallOk(UITEXT_ENUM.GUILD_SIEGE_DESC07, null);	//상대 길드가 참가 신청하지 않아 교전이 치러지지 않습니다.
			return;
		}

		// If only the rival side is empty, the right-side description is shown in place of rival
		// info.
		if (MemberList_Enemy.Count == 0)
		{
			m_LabelRightDesc.gameObject.SetActive(true);
		}

		// Each guild header takes its name and emblem from the first member of its list, and is
		// hidden when that list is empty.
		if (MemberList.Count > 0)
		{
			m_GuildInfoObj.SetActive(true);
			SetGuildInfo(MemberList[0].m_strGuildName, MemberList[0].m_EmblemLayer1, MemberList[0].m_EmblemLayer2);
		}
		else
		{
			m_GuildInfoObj.SetActive(false);
		}

		if (MemberList_Enemy.Count > 0)
		{
			m_GuildInfoObj_Enemy.SetActive(true);
			SetGuildInfo_Enemy(MemberList_Enemy[0].m_strGuildName, MemberList_Enemy[0].m_EmblemLayer1, MemberList_Enemy[0].m_EmblemLayer2);
		}
		else
		{
			m_GuildInfoObj_Enemy.SetActive(false);
		}

		SetDisplayInfo(true);
	}

	//! 요청
	public void RequestGuildMemberInfo()
	{
		List<GvGManager.MemberUnit> MemberList = GvGManager.GetGvGMemberList();
		List<GvGManager.MemberUnit> MemberList_Enemy = GvGManager.GetGvGMemberList_Enemy();

		// Local test data is appended to GvGManager's lists, and this path does not call
		// RecvGuildMemberInfo itself.
		if (DebugForTestUI.IsLocalTest())
		{
			for (int i = 0; i < 3; ++i)
			{
				GvGManager.MemberUnit unit	= new GvGManager.MemberUnit();
				unit.m_AccountId			= UnityEngine.Random.Range(1000, 2000);
				unit.m_strGuildName			= "Local Guild";
				unit.m_EmblemLayer1			= 2;
				unit.m_EmblemLayer2			= 3;
				unit.m_Name					= "cccddd";
				unit.m_JobT					= (EnumDefine.JobT)UnityEngine.Random.Range(0, (int)EnumDefine.JobT.MAX);
				unit.m_Level				= UnityEngine.Random.Range(1, 71);
				unit.m_LastConnectSec		= 3333333 + UnityEngine.Random.Range(0, 9999999);
				MemberList.Add(unit);
			}
			for (int i = 0; i < 3; ++i)
			{
				GvGManager.MemberUnit unit	= new GvGManager.MemberUnit();
				unit.m_AccountId			= UnityEngine.Random.Range(1000, 2000);
				unit.m_strGuildName			= "Rival Guild";
				unit.m_EmblemLayer1			= 2;
				unit.m_EmblemLayer2			= 3;
				unit.m_Name					= "enemy!!!";
				unit.m_JobT					= (EnumDefine.JobT)UnityEngine.Random.Range(0, (int)EnumDefine.JobT.MAX);
				unit.m_Level				= UnityEngine.Random.Range(1, 71);
				unit.m_LastConnectSec		= 3333333 + UnityEngine.Random.Range(0, 9999999);
				MemberList_Enemy.Add(unit);
			}
		}
		else
		{
			// GvGMatchingViewType.Min is passed as the view type. The lists are read again when
			// RecvGuildMemberInfo runs.
			HttpSendHelper.Instance.SendMsg_GvGMatchView(GuildManager.GetGuildID(), EnumDefine.GvGMatchingViewType.Min);
		}
	}

	/// <summary>
	/// Removes the back-button entry registered in Open, then hides the popup.
	/// </summary>
	public void PushOKBtn()
	{
		UIHelper.BackRemove();
		this.gameObject.SetActive(false);
	}

	void Update()
	{
	}
}
