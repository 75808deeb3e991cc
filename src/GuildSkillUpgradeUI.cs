/*
 * Drives the guild skill upgrade screen. SetListInfo fills a grid with one
 * GuildSkillUpgrade_UnitUI cell per skill-tree entry, gives each cell this object, and selects the
 * first cell. Cells report taps back through SelectSkill, which highlights the tapped cell, stores
 * it and its skill info, and calls UpdateSkillInfo. UpdateSkillInfo shows current and next level
 * details and enables or disables the learn and reset buttons. Learn and reset each go through a
 * confirmation popup, then either change GuildManager state directly in local test mode or send an
 * HTTP request; the Recv methods refresh the display.
 */
using UnityEngine;

public class GuildSkillUpgradeUI : MonoBehaviour {

	bool m_bInit;

	public GameObject Item;
	public GameObject m_GridObj;
	public UIScrollView m_ScrollView;
	public UILabel m_LabelGuildSkillName;
	public UILabel m_LabelGuildSkillNameS;
	public UILabel m_LabelGuildSkillDesc;
	public UILabel m_LabelSkillPointName;
	public UILabel m_LabelSkillPointNameS;
	public UILabel m_LabelSkillPointAllT;
	public UILabel m_LabelSkillPointAllD;
	public UILabel m_LabelSkillPointUsedT;
	public UILabel m_LabelSkillPointUsedD;
	public UILabel m_LabelSkillPointRemainT;
	public UILabel m_LabelSkillPointRemainD;
	public UILabel m_LabelSkillDescTitle;
	public UILabel m_LabelSkillDescTitleS;
	public UILabel m_LabelSkillName;
	public UILabel m_LabelSkillDesc;
	public UILabel m_LabelCurSkillLevel;
	public GameObject m_LabelCurSkillLevelShadowObj;
	public UILabel m_LabelCurSkillLimitLevel;
	public UILabel m_LabelCurSkillDesc;

	public GameObject m_CurNoSkillInfoObj;
	public UILabel m_LabelCurNoSkillInfo;

	public UILabel m_LabelNextSkillLevel;
	public GameObject m_LabelNextSkillLevelShadowObj;
	public UILabel m_LabelNextSkillLimitLevel;
	public UILabel m_LabelNextSkillDesc;

	public GameObject m_NextNoSkillInfoObj;
	public UILabel m_LabelNextNoSkillInfo;


	public UIButton m_BtnResetSkill;
	public UIButton m_BtnLernSkill;
	public UILabel m_LabelResetSkill;
	public UILabel m_LabelLearnSkill;

	/// <summary>
	/// Set together by SelectSkill; UpdateSkillInfo and RecvLearnSkill read them, so SelectSkill
	/// must have run before either is called.
	/// </summary>
	private GameObject m_SelectedSkillObj = null;
	private GuildManager.GSkillInfo m_SelectedSkillInfo = null;

	/// <summary>
	/// Clears the text labels here; Start later assigns content to most of them by numeric ID.
	/// </summary>
	void Awake()
	{
		m_bInit = true;

		UIHelper.ResetUILabelContent(m_LabelGuildSkillName);
		UIHelper.ResetUILabelContent(m_LabelGuildSkillNameS);
		UIHelper.ResetUILabelContent(m_LabelGuildSkillDesc);
		UIHelper.ResetUILabelContent(m_LabelSkillPointName);
		UIHelper.ResetUILabelContent(m_LabelSkillPointNameS);
		UIHelper.ResetUILabelContent(m_LabelSkillPointAllT);
		UIHelper.ResetUILabelContent(m_LabelSkillPointAllD);
		UIHelper.ResetUILabelContent(m_LabelSkillPointUsedT);
		UIHelper.ResetUILabelContent(m_LabelSkillPointUsedD);
		UIHelper.ResetUILabelContent(m_LabelSkillPointRemainT);
		UIHelper.ResetUILabelContent(m_LabelSkillPointRemainD);
		UIHelper.ResetUILabelContent(m_LabelSkillDescTitle);
		UIHelper.ResetUILabelContent(m_LabelSkillDescTitleS);
		UIHelper.ResetUILabelContent(m_LabelSkillName);
		UIHelper.ResetUILabelContent(m_LabelSkillDesc);
		UIHelper.ResetUILabelContent(m_LabelCurSkillLevel);
		UIHelper.ResetUILabelContent(m_LabelCurSkillLimitLevel);
		UIHelper.ResetUILabelContent(m_LabelCurSkillDesc);
		UIHelper.ResetUILabelContent(m_LabelCurNoSkillInfo);
		UIHelper.ResetUILabelContent(m_LabelNextSkillLevel);
		UIHelper.ResetUILabelContent(m_LabelNextSkillLimitLevel);
		UIHelper.ResetUILabelContent(m_LabelNextSkillDesc);
		UIHelper.ResetUILabelContent(m_LabelNextNoSkillInfo);
		UIHelper.ResetUILabelContent(m_LabelResetSkill);
		UIHelper.ResetUILabelContent(m_LabelLearnSkill);
	}

	/// <summary>
	/// Drops every serialized and cached reference when the object is destroyed.
	/// </summary>
	void OnDestroy()
	{
		Item = null;
		m_GridObj = null;
		m_ScrollView = null;
		m_LabelGuildSkillName = null;
		m_LabelGuildSkillNameS = null;
		m_LabelGuildSkillDesc = null;
		m_LabelSkillPointName = null;
		m_LabelSkillPointNameS = null;
		m_LabelSkillPointAllT = null;
		m_LabelSkillPointAllD = null;
		m_LabelSkillPointUsedT = null;
		m_LabelSkillPointUsedD = null;
		m_LabelSkillPointRemainT = null;
		m_LabelSkillPointRemainD = null;
		m_LabelSkillDescTitle = null;
		m_LabelSkillDescTitleS = null;
		m_LabelSkillName = null;
		m_LabelSkillDesc = null;
		m_LabelCurSkillLevel = null;
		m_LabelCurSkillLevelShadowObj = null;
		m_LabelCurSkillLimitLevel = null;
		m_LabelCurSkillDesc = null;
		m_CurNoSkillInfoObj = null;
		m_LabelCurNoSkillInfo = null;
		m_LabelNextSkillLevel = null;
		m_LabelNextSkillLevelShadowObj = null;
		m_LabelNextSkillLimitLevel = null;
		m_LabelNextSkillDesc = null;
		m_NextNoSkillInfoObj = null;
		m_LabelNextNoSkillInfo = null;
		m_BtnResetSkill = null;
		m_BtnLernSkill = null;
		m_LabelResetSkill = null;
		m_LabelLearnSkill = null;
		m_SelectedSkillObj = null;
		m_SelectedSkillInfo = null;
	}

	void OnEnable()
	{
		// Registers PushBackBtn on this object as the back-button handler, then hides the lobby's
		// bottom menu while this screen is open; each lookup step stops quietly if the scene
		// object, component or menu is missing.
		UIHelper.SetObjForBackBtn(null, null, gameObject, "PushBackBtn");

		GameObject lobby_scene_go = GameObject.Find("_LobbyScene");
		if( lobby_scene_go != null )
		{
			LobbyScene lobbyScene = lobby_scene_go.GetComponent<LobbyScene>();
			if( lobbyScene != null )
			{
				GameObject bottomMenu = lobbyScene.GetBaseBottomMenuUI();
				if(bottomMenu != null)
				{
					bottomMenu.SetActive(false);
				}
			}
		}
	}
	void OnDisable()
	{
	}
	
	/// <summary>
	/// Labels with a trailing S share an ID with the label before them, and the two no-skill labels
	/// share one ID.
	/// </summary>
	void Start () {
		UIHelper.SetLabelContent(m_LabelGuildSkillName, 581, false);
		UIHelper.SetLabelContent(m_LabelGuildSkillNameS, 581, false);
		UIHelper.SetLabelContent(m_LabelGuildSkillDesc, 581, true);
		UIHelper.SetLabelContent(m_LabelSkillPointName, 582, false);
		UIHelper.SetLabelContent(m_LabelSkillPointNameS, 582, false);
		UIHelper.SetLabelContent(m_LabelSkillPointAllT, 582, true);
		UIHelper.SetLabelContent(m_LabelSkillPointUsedT, 583, false);
		UIHelper.SetLabelContent(m_LabelSkillPointRemainT, 583, true);
		UIHelper.SetLabelContent(m_LabelSkillDescTitle, 584, false);
		UIHelper.SetLabelContent(m_LabelSkillDescTitleS, 584, false);
		UIHelper.SetLabelContent(m_LabelResetSkill, 584, true);
		UIHelper.SetLabelContent(m_LabelLearnSkill, 585, false);

		UIHelper.SetLabelContent(m_LabelCurNoSkillInfo, 64, false);
		UIHelper.SetLabelContent(m_LabelNextNoSkillInfo, 64, false);
	}

	public void SetListInfo()
	{
		// Point totals are refreshed even when the grid is missing and the method returns early.
		UpdateSkillPoint();

		if (m_GridObj == null)
		{
			return;
		}
		var guildSkillTreeDataList = FileManager.GetGuildSkillTreeDataList();

		GameObject firstSkillObj = null;
		
		// The loop below reads children 0 to Count-1 by index, so the grid must hold at least
		// Count children after this call.
		UIHelper.MakeGridNum(m_GridObj, guildSkillTreeDataList.Count, Item, false);

		for(int i=0; i<guildSkillTreeDataList.Count; ++i)
		{
			var gridChildObj = m_GridObj.transform.GetChild(i).gameObject;
			gridChildObj.SetActive(true);
			gridChildObj.transform.localScale = new Vector3(1f, 1f, 1f);

			// Each cell gets the skill info looked up by tree ID and a reference back to this
			// object, which its PushSelf uses to call SelectSkill.
			var skillInfo = GuildManager.GetSkillInfo(guildSkillTreeDataList[i].SkillTreeID);
			gridChildObj.SendMessage("SetInfo", skillInfo);
			gridChildObj.SendMessage("SetSkillUpgradeUI", this.gameObject);

			// Only the cell at index 0 is kept, so it can be selected once the list is built.
			if (firstSkillObj == null)
			{
				firstSkillObj = gridChildObj;
			}
		}

		m_GridObj.GetComponent<UIGrid>().Reposition();
		// Springs the scroll view back to the origin so a rebuilt list starts from its first
		// entry.
		SpringPanel.Begin(m_ScrollView.gameObject, Vector3.zero, 8.0f);



		if (firstSkillObj != null)
		{
			SelectSkill(firstSkillObj);
		}
		else
		{
			// With an empty skill tree nothing is selected, so the detail labels are blanked and
			// both buttons are disabled instead.
			m_LabelSkillName.text = string.Empty;
			m_LabelSkillDesc.text = string.Empty;			
			m_LabelCurSkillLevel.text = string.Empty;
			m_LabelCurSkillLimitLevel.text = string.Empty;
			m_LabelCurSkillDesc.text = string.Empty;
			m_LabelNextSkillLevel.text = string.Empty;
			m_LabelNextSkillLimitLevel.text = string.Empty;
			m_LabelNextSkillDesc.text = string.Empty;
			m_LabelResetSkill.text = string.Empty;
			m_LabelLearnSkill.text = string.Empty;
			m_BtnResetSkill.isEnabled = false;
			m_BtnLernSkill.isEnabled = false;

		}

	}

	public void SelectSkill(GameObject selectedSkillObj)
	{
		// Reads the info cached on the cell by its SetInfo, not a fresh GuildManager lookup.
		var skillInfo = selectedSkillObj.GetComponent<GuildSkillUpgrade_UnitUI>().GetSkillInfo();

		//GridObj : child select On/Off
		int childCount = m_GridObj.transform.childCount;
		// Turns the highlight on for the matching active cell and off for every other active cell;
		// inactive cells are skipped and keep their state.
		if (childCount > 0)
		{
			for (int i = 0; i < childCount; ++i)
			{
				Transform childTr = m_GridObj.transform.GetChild(i);
				if (childTr == null)
				{
					continue;
				}

				GameObject childObj = childTr.gameObject;
				if (childObj == null || childObj.activeSelf == false)
				{
					continue;
				}

				if (selectedSkillObj == childObj)
				{
					childObj.SendMessage("SetSelect", true);
				}
				else
				{
					childObj.SendMessage("SetSelect", false);
				}
			}
		}

		m_SelectedSkillObj = selectedSkillObj;
		m_SelectedSkillInfo = skillInfo;

		UpdateSkillInfo();
	}

	void UpdateSkillInfo()
	{
		TextData textData = null;

		// The panel has two halves: the current level, shown only when the level is above 0, and
		// the next level, shown only when a base ID exists for level + 1.
		var skillTreeData = FileManager.findGuildSkillTreeData(m_SelectedSkillInfo.m_Id);
		m_LabelSkillName.text = skillTreeData.SkillName;
		// Converts literal backslash-n sequences in the data text into real line breaks.
		m_LabelSkillDesc.text = skillTreeData.SkillDesc.Replace("\\n", "\n");


		if (m_SelectedSkillInfo.m_Lv > 0)
		{
			m_CurNoSkillInfoObj.SetActive(false);
			m_LabelCurSkillLevelShadowObj.SetActive(true);

			int curGuildSkillBaseID = FileManager.GetGuildSkillBaseID(m_SelectedSkillInfo.m_Id, m_SelectedSkillInfo.m_Lv);
			var curGuildSkillBaseData = FileManager.findGuildSkillBaseData(curGuildSkillBaseID);

			textData = FileManager.findTextDataFromId(92);
			{
				// GeneralDefine.m_SB is a shared StringBuilder, so its Length is reset to 0 before
				// every format.
				GeneralDefine.m_SB.Length = 0;
				GeneralDefine.m_SB.AppendFormat("{0}{1}", m_SelectedSkillInfo.m_Lv.ToString(), textData.name);
				m_LabelCurSkillLevel.text = GeneralDefine.m_SB.ToString();
			}

			textData = FileManager.findTextDataFromId(93);
			{
				GeneralDefine.m_SB.Length = 0;
				GeneralDefine.m_SB.AppendFormat("{0}{1}{2}", "(", textData.name, ")");
				m_LabelCurSkillLimitLevel.text = GeneralDefine.m_SB.ToString();
			}

			// The base data's Desc string is the format pattern, and UpPercent fills its {0}
			// placeholder.
			var skillItemValue = curGuildSkillBaseData.UpPercent;
			{
				GeneralDefine.m_SB.Length = 0;
				GeneralDefine.m_SB.AppendFormat(curGuildSkillBaseData.Desc, skillItemValue);
				m_LabelCurSkillDesc.text = GeneralDefine.m_SB.ToString().Replace("\\n", "\n");
			}
		}
		else
		{
			m_CurNoSkillInfoObj.SetActive(true);
			m_LabelCurSkillLevelShadowObj.SetActive(false);
			m_LabelCurSkillLevel.text = string.Empty;
			m_LabelCurSkillLimitLevel.text = string.Empty;
			m_LabelCurSkillDesc.text = string.Empty;
		}


		bool canUpdateSkill = false;

		// Example: a skill at level 2 looks up the base ID for level 3. A result of 0 or less
		// means there is no further level, so the next-level half is hidden and learning stays
		// disabled.
		int nextLevelValue = m_SelectedSkillInfo.m_Lv + 1;

		int nextGuildSkillBaseID = FileManager.GetGuildSkillBaseID(m_SelectedSkillInfo.m_Id, nextLevelValue);
		if (nextGuildSkillBaseID > 0)
		{
			m_NextNoSkillInfoObj.SetActive(false);
			m_LabelNextSkillLevelShadowObj.SetActive(true);

			var nextGuildSkillBaseData = FileManager.findGuildSkillBaseData(nextGuildSkillBaseID);

			textData = FileManager.findTextDataFromId(92);
			{
				GeneralDefine.m_SB.Length = 0;
				GeneralDefine.m_SB.AppendFormat("{0}{1}", nextLevelValue, textData.name);
				m_LabelNextSkillLevel.text = GeneralDefine.m_SB.ToString();
			}

			textData = FileManager.findTextDataFromId(94);
			{
				GeneralDefine.m_SB.Length = 0;
				GeneralDefine.m_SB.AppendFormat("{0}{1}{2}{3}", "(", nextGuildSkillBaseData.NeedLv, textData.name, ")");
				m_LabelNextSkillLimitLevel.text = GeneralDefine.m_SB.ToString();
			}


			var skillItemValue = nextGuildSkillBaseData.UpPercent;
			{
				GeneralDefine.m_SB.Length = 0;
				GeneralDefine.m_SB.AppendFormat(nextGuildSkillBaseData.Desc, skillItemValue);
				m_LabelNextSkillDesc.text = GeneralDefine.m_SB.ToString().Replace("\\n", "\n");
			}

			// Learning is possible only once the guild level reaches the next level's NeedLv; for
			// example, NeedLv 5 needs guild level 5 or more.
			if (GuildManager.GetGuildLevel() >= nextGuildSkillBaseData.NeedLv)
			{
				canUpdateSkill = true;
			}
		}
		else
		{
			m_NextNoSkillInfoObj.SetActive(true);
			m_LabelNextSkillLevelShadowObj.SetActive(false);
			m_LabelNextSkillLevel.text = string.Empty;
			m_LabelNextSkillLimitLevel.text = string.Empty;
			m_LabelNextSkillDesc.text = string.Empty;
		}

		// Reset is enabled only for a joined guild, a GetMemberT value at least the RESETSKILL
		// authority's MemberLevel, and at least one spent point; it does not depend on the
		// selected skill.
		GuildMemberAuthorityInfoData guildResetSkillAuthorityData = FileManager.GetGuildMemberAuthorityInfoData(EnumDefine.GuildAuthorityT.RESETSKILL);
		if (GuildManager.GetGuildState() == GuildManager.GuildState.JOIN && guildResetSkillAuthorityData.MemberLevel <= GuildManager.GetMemberT() && GuildManager.GetUsedSkillPoint() > 0)
		{
			m_BtnResetSkill.isEnabled = true;
			m_LabelResetSkill.color = m_BtnResetSkill.defaultColor;
		}
		else
		{
			m_BtnResetSkill.isEnabled = false;
			m_LabelResetSkill.color = m_BtnResetSkill.disabledColor;
		}

		GuildMemberAuthorityInfoData guildSetSkillAuthorityData = FileManager.GetGuildMemberAuthorityInfoData(EnumDefine.GuildAuthorityT.SETSKILL);
		// Learning needs the SETSKILL authority, a remaining point and canUpdateSkill, and the
		// next-level requirement label is colored by the same outcome. Example: 3 used and 0
		// remaining enables reset but disables learn.
		if (guildSetSkillAuthorityData.MemberLevel <= GuildManager.GetMemberT() && GuildManager.GetRemainSkillPoint() > 0 && canUpdateSkill)
		{
			m_LabelNextSkillLimitLevel.color = UIHelper.GetUpDownColor(true);
			m_BtnLernSkill.isEnabled = true;
			m_LabelLearnSkill.color = m_BtnLernSkill.defaultColor;
		}
		else
		{
			m_LabelNextSkillLimitLevel.color = UIHelper.GetUpDownColor(false);
			m_BtnLernSkill.isEnabled = false;
			m_LabelLearnSkill.color = m_BtnLernSkill.disabledColor;
		}
	}

	void UpdateSkillPoint()
	{
		// The total shown is used plus remaining; for example, 3 used and 2 remaining shows 5.
		int allSkillPoint = GuildManager.GetUsedSkillPoint() + GuildManager.GetRemainSkillPoint();
		m_LabelSkillPointAllD.text = allSkillPoint.ToString();

		m_LabelSkillPointUsedD.text = GuildManager.GetUsedSkillPoint().ToString();
		m_LabelSkillPointRemainD.text = GuildManager.GetRemainSkillPoint().ToString();
	}


	/// <summary>
	/// Refreshes the detail panel, point counts and the selected cell's level label, then marks
	/// character info views for update. It needs m_SelectedSkillObj to have been set by
	/// SelectSkill.
	/// </summary>
	public void RecvLearnSkill()
	{
		SndManager.PlaySnd(42);

		UpdateSkillInfo();
		UpdateSkillPoint();
		m_SelectedSkillObj.SendMessage("UpdateInfo");

		Inven_CharInfoUI.ReserveUpdateCharInfo();
		WaitRoom_SingleUI.ReserveUpdateCharInfo();
	}

	public void LernSkillBtnOK()
	{
		// Local test mode applies the result directly: it raises the skill's level by one, moves
		// one point from remaining to used, then calls RecvLearnSkill to refresh.
		if(DebugForTestUI.IsLocalTest() == true)
		{
			GuildManager.GSkillInfo skillInfo = GuildManager.GetSkillInfo(m_SelectedSkillInfo.m_Id);
			skillInfo.m_Lv = skillInfo.m_Lv + 1;
			GuildManager.SetUsedSkillPoint(GuildManager.GetUsedSkillPoint() + 1);
			GuildManager.SetRemainSkillPoint(GuildManager.GetRemainSkillPoint() - 1);

			RecvLearnSkill();

			return;
		}


		// Otherwise the learn request is sent only if the SETSKILL authority allows it; no display
		// change happens here.
		GuildMemberAuthorityInfoData guildAuthorityData = FileManager.GetGuildMemberAuthorityInfoData(EnumDefine.GuildAuthorityT.SETSKILL);
		if (guildAuthorityData.MemberLevel <= GuildManager.GetMemberT())
		{
			HttpSendHelper.Instance.SendMsg_LearnGuildSkill(GuildManager.GetGuildID(), m_SelectedSkillInfo.m_Id);
		}
	}

	public void PushLernSkillBtn()
	{
		// With no remaining points the tap is ignored without any message; otherwise a
		// confirmation popup calls LernSkillBtnOK on OK.
		if (GuildManager.GetRemainSkillPoint() <= 0)
		{
			return;
		}

		UIHelper.PopupUI_SmallSell(586, new PopUpSmallSelUI.FuncOK(LernSkillBtnOK), null, false);
	}


	/// <summary>
	/// Rebuilds the whole list through SetListInfo rather than one cell, which also refreshes point
	/// counts and reselects the first cell.
	/// </summary>
	public void RecvResetSkill()
	{
		SndManager.PlaySnd(42);

		SetListInfo();

		Inven_CharInfoUI.ReserveUpdateCharInfo();
		WaitRoom_SingleUI.ReserveUpdateCharInfo();
	}

	public void ResetSkillBtnOK()
	{
		// The reset cost is the Min field of a global reference entry, truncated to int. With
		// fewer rubies than that, a popup offering the shop's ruby tab is shown and nothing is
		// reset.
		GlobalRefData resetRubyData = FileManager.findGlobalRefFromId("GNRSR");
		if (PlayerDataManager.GetRuby() < (int)resetRubyData.Min)
		{
			UIHelper.PopupUI_SmallSellEX(null, new PopUpSmallSelEXUI.FuncLR(UIHelper.GoShopRubyTabFuncInLobby), 268, false, 268, true, 269, false, null);
			return;
		}

		
		
		// Local test mode pays the cost and returns all used points to remaining; for example, 3
		// used and 2 remaining become 0 used and 5 remaining.
		if(DebugForTestUI.IsLocalTest() == true)
		{
			GuildManager.ResetSkillInfo();
			PlayerDataManager.SetRuby(PlayerDataManager.GetRuby() - (int)resetRubyData.Min);

			GuildManager.SetRemainSkillPoint(GuildManager.GetRemainSkillPoint() + GuildManager.GetUsedSkillPoint());
			GuildManager.SetUsedSkillPoint(0);

			RecvResetSkill();

			return;
		}
		
		
		// Otherwise the reset request is sent only if the RESETSKILL authority allows it.
		GuildMemberAuthorityInfoData guildAuthorityData = FileManager.GetGuildMemberAuthorityInfoData(EnumDefine.GuildAuthorityT.RESETSKILL);
		if (guildAuthorityData.MemberLevel <= GuildManager.GetMemberT())
		{
			HttpSendHelper.Instance.SendMsg_ResetGuildSkill(GuildManager.GetGuildID());
		}
	}

	public void PushResetSkillBtn()
	{
		GlobalRefData resetRubyData = FileManager.findGlobalRefFromId("GNRSR");
		// The same cost is passed as a format argument for the confirmation text; OK calls
		// ResetSkillBtnOK, which checks the ruby balance.
		UIHelper.PopupUI_SmallSell(587, new PopUpSmallSelUI.FuncOK(ResetSkillBtnOK), null, new object[] { (int)resetRubyData.Min });

	}



	/// <summary>
	/// Reopens the lobby's guild UI if found, removes this screen's back-button entry and hides
	/// this screen.
	/// </summary>
	public void PushBackBtn()
	{
		GameObject lobby_scene_go = GameObject.Find("_LobbyScene");
		if( lobby_scene_go != null )
		{
			LobbyScene lobbyScene = lobby_scene_go.GetComponent<LobbyScene>();
			if( lobbyScene != null )
			{
				GameObject guildUI = lobbyScene.GetGuildUI();
				if(guildUI != null)
				{
					guildUI.SetActive(true);
				}
			}
		}

		UIHelper.BackRemove();
		gameObject.SetActive(false);
	}

	void Update () {
	}
}
