/*
 * Shows a popup listing the two heroes whose job differs from the active one, so the player can
 * add one of them to the party wait room as an extra AI member. SetWaitRoom must run before
 * SetInfo, because SetInfo reads m_WaitRoomsc when it decides which revival buttons to unlock.
 * SetInfo resets every slot, shows the torch, horn or ticket cost for the current game mode, and
 * fills the two slots. It also stores the two heroes in m_heroinfo, which the two button handlers
 * read. A button press runs GhostCall, which checks the cost through IsNeedTorch, then either adds
 * a locally built party user or sends an add request to the server, and closes the popup.
 */
using UnityEngine;


public class Popup_GhostListUI : MonoBehaviour {

	public UILabel m_LabelTitle;
	public UILabel m_LabelDesc;
	public UILabel m_LabelInfoTItle;
	public UILabel m_LabelInfoDesc;

	/// <summary>
	/// Per-slot arrays for the two hero slots, indexed by slot number; the job icon arrays below
	/// are instead indexed by job value.
	/// </summary>
	public UILabel[] m_LabelName;
	public UILabel[] m_LabelNeedTorch;
	public UILabel[] m_LabelRevivalCount;
	public UILabel[] m_LabelRevivalBtn;
	public UIButton[] m_RevivalBtn;
	public GameObject[] m_ObjfirSlotJob;
	public GameObject[] m_ObjsecSlotJob;
	public GameObject[] m_ObjTorch;
	public GameObject[] m_ObjHorn;
	public GameObject[] m_ObjBtnLock;

	/// <summary>
	/// The two heroes in slot order, filled by SetInfo and read by the revival buttons; it stays
	/// null until SetInfo runs.
	/// </summary>
	PlayerDataManager.HeroInfo[] m_heroinfo;
	WaitRoom_PartyUI m_WaitRoomsc;

	/// <summary>
	/// Cost of one entry in the current mode's currency (torches, horns or advent tickets), set by
	/// SetInfo and multiplied in IsNeedTorch.
	/// </summary>
	int m_needTorch;


	/// <summary>
	/// Clears every serialized reference, element by element and then the arrays themselves.
	/// </summary>
	void OnDestroy()
	{
		for(int i =0; i<m_LabelNeedTorch.Length; ++i) { m_LabelNeedTorch[i] = null; }        m_LabelNeedTorch = null;
		for(int i =0; i<m_RevivalBtn.Length; ++i) { m_RevivalBtn[i] = null; }        m_RevivalBtn = null;
		for(int i =0; i<m_LabelName.Length; ++i) { m_LabelName[i] = null; }        m_LabelName = null;
		for(int i =0; i<m_LabelRevivalCount.Length; ++i) { m_LabelRevivalCount[i] = null; }        m_LabelRevivalCount = null;
		for(int i =0; i<m_LabelRevivalBtn.Length; ++i) { m_LabelRevivalBtn[i] = null; }        m_LabelRevivalBtn = null;
		for(int i =0; i<m_ObjfirSlotJob.Length; ++i) { m_ObjfirSlotJob[i] = null; }        m_ObjfirSlotJob = null;
		for(int i =0; i<m_ObjsecSlotJob.Length; ++i) { m_ObjsecSlotJob[i] = null; }        m_ObjsecSlotJob = null;
		for(int i =0; i<m_ObjBtnLock.Length; ++i) { m_ObjBtnLock[i] = null; }        m_ObjBtnLock = null;
		for(int i =0; i<m_ObjTorch.Length; ++i) { m_ObjTorch[i] = null; }        m_ObjTorch = null;
		for(int i =0; i<m_ObjHorn.Length; ++i) { m_ObjHorn[i] = null; }        m_ObjHorn = null;
		m_LabelTitle = null;
		m_LabelDesc = null;
		m_LabelInfoTItle = null;
		m_LabelInfoDesc = null;

	}

	/// <summary>
	/// Clears the placeholder label text, then fills the static labels from text entries 5284, 5287
	/// and 5286; the bool picks between two fields of the same entry.
	/// </summary>
	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelTitle);
		UIHelper.ResetUILabelContent(m_LabelDesc);
		UIHelper.ResetUILabelContent(m_LabelInfoTItle);
		UIHelper.ResetUILabelContent(m_LabelInfoDesc);
		UIHelper.ResetUILabelContentArray(m_LabelName);
		UIHelper.ResetUILabelContentArray(m_LabelRevivalCount);
		UIHelper.ResetUILabelContentArray(m_LabelRevivalBtn);
		UIHelper.ResetUILabelContentArray(m_LabelNeedTorch);
		UIHelper.SetContent(m_LabelTitle, 5284, false);
		UIHelper.SetContent(m_LabelDesc, 5284, true);
		UIHelper.SetContent(m_LabelInfoTItle, 5287, false);
		UIHelper.SetContent(m_LabelInfoDesc, 5287, true);
		for(int i=0; i<m_LabelRevivalBtn.Length; ++i)
			UIHelper.SetContent(m_LabelRevivalBtn[i], 5286, false);
	}

	/// <summary>
	/// Rebuilds the whole popup each time it is shown, starting from a state where every job icon
	/// is hidden and every revival button is locked.
	/// </summary>
	void SetInfo()
	{
		m_heroinfo = new PlayerDataManager.HeroInfo[2];

		UIHelper.SetObjForBackBtn(null, null, gameObject, "PushBackBtn");

		
		EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();
		int subcount=0;
		for(int i=0; i<m_ObjfirSlotJob.Length; ++i)
		{
			m_ObjfirSlotJob[i].SetActive(false);
		}
		for(int i=0; i<m_ObjsecSlotJob.Length; ++i)
		{
			m_ObjsecSlotJob[i].SetActive(false);
		}
		// m_RevivalBtn is indexed by the length of m_ObjBtnLock, so both arrays are expected to
		// have the same size.
		for(int i=0; i<m_ObjBtnLock.Length; ++i)
		{
			m_ObjBtnLock[i].SetActive(true);
			m_RevivalBtn[i].isEnabled = false;
		}
		for(int i=0; i<m_ObjHorn.Length; ++i)
		{
			m_ObjHorn[i].SetActive(false);
		}
		for(int i=0; i<m_ObjTorch.Length; ++i)
		{
			m_ObjTorch[i].SetActive(false);
		}

		if(PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.DUNGEON)
		{
			StageData stageData = FileManager.findStageDataFromId(PlayerDataManager.GetStageID(), true);

			m_needTorch = stageData.NeedTorch;
			for(int i=0; i<m_ObjTorch.Length; ++i)
			{
				m_ObjTorch[i].SetActive(true);
				UIHelper.SetContentArgs(m_LabelNeedTorch[i], 5285, true, m_needTorch);
			}
		}
		else if(PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.ADVENT)
		{
			// With the private advent ticket the cost is fixed at one ticket and the torch icons
			// stay hidden, so the label carries the cost alone.
			if(GeneralDefine.m_bUseAdventPrivateTicket)
			{
				m_needTorch = 1;
				for(int i=0; i<m_ObjTorch.Length; ++i)
				{
					UIHelper.SetContentArgs(m_LabelNeedTorch[i], 5339, false, m_needTorch);
				}
			}
			else
			{
				AdventData adventData = FileManager.findAdventDataFromId(PlayerDataManager.GetStageID());
				m_needTorch = adventData.NeedTorch;
				for(int i=0; i<m_ObjTorch.Length; ++i)
				{
					m_ObjTorch[i].SetActive(true);
					UIHelper.SetContentArgs(m_LabelNeedTorch[i], 5285, true, m_needTorch);
				}
			}
		}
		else if(PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.DAILY)
		{
			DailyDungeonData dailyData = FileManager.findDailyDungeonDataFromId(PlayerDataManager.GetStageID());
			m_needTorch = dailyData.NeedTorch;
			for(int i=0; i<m_ObjTorch.Length; ++i)
			{
				m_ObjTorch[i].SetActive(true);
				UIHelper.SetContentArgs(m_LabelNeedTorch[i], 5285, true, m_needTorch);
			}
		}
		else if(PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.RAID)
		{
			RaidData raidData = FileManager.findRaidDataFromId(PlayerDataManager.GetStageID());
			// Raid reuses m_needTorch and the torch labels to hold the horn cost, and shows the
			// horn icons instead.
			m_needTorch = raidData.NeedHorn;
			for(int i=0; i<m_ObjHorn.Length; ++i)
			{
				m_ObjHorn[i].SetActive(true);
				UIHelper.SetContentArgs(m_LabelNeedTorch[i], 5298, false, m_needTorch);
			}
		}

		// Walks the three job values and skips the active one, so the other two fill slots 0 and 1
		// in job order; for example, with active job 1, job 0 goes to slot 0 and job 2 to slot 1.
		for(int i=0; i< 3; ++i)
		{
			EnumDefine.JobT otherjobT = (EnumDefine.JobT)i;
			if(jobT != otherjobT)
			{
				PlayerDataManager.HeroInfo otherheroInfo = PlayerDataManager.GetHeroInfo(otherjobT);
				UIHelper.SetContent(m_LabelName[subcount], PlayerDataManager.GetNickName() + " Lv " + otherheroInfo.m_Lv);
				if(subcount == 0)
				{
					m_ObjfirSlotJob[(int)otherheroInfo.m_JobT].SetActive(true);

				}
				else
				{
					m_ObjsecSlotJob[(int)otherheroInfo.m_JobT].SetActive(true);
				}

				TextData tData = FileManager.findTextDataFromId(739);
				// The shared StringBuilder is emptied before reuse, giving text such as
				// "name(2/3)": spawn count over the maximum held under global key "SCSC".
				GeneralDefine.m_SB.Length = 0;
				GeneralDefine.m_SB.AppendFormat("{0}({1}/{2})", tData.name, otherheroInfo.m_SubClassSpawnCount, (int)FileManager.findGlobalRefFromId("SCSC").Max);

				m_LabelRevivalCount[subcount].text = GeneralDefine.m_SB.ToString();

				m_heroinfo[subcount] = otherheroInfo;

				// isLock stays true only when the hero is enabled, has spawn count left and is not
				// already in the wait room; only then is the lock hidden and the button enabled,
				// so true here means the slot can be used.
				bool isLock = true;
				if(m_WaitRoomsc.IsAttendMySubClass(otherheroInfo.m_JobT))
				{
					isLock = false;
				}

				if(otherheroInfo.m_SubClassSpawnCount <= 0)
				{
					isLock = false;
				}

				if(otherheroInfo.m_bEnable == false)
				{
					isLock = false;
				}

				if(isLock)
				{
					m_ObjBtnLock[subcount].SetActive(false);
					m_RevivalBtn[subcount].isEnabled = true;
				}

				subcount++;
			}

		}
	}

	void SetWaitRoom(WaitRoom_PartyUI waitroom)
	{
		m_WaitRoomsc = waitroom;
	}

	public void PushBackBtn()
	{
		UIHelper.BackRemove();
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Returns true when the player cannot pay, after showing the matching popup. The total is
	/// twice the unit cost plus one more unit for each listed hero already in the room; for
	/// example, a cost of 3 with one hero attending gives 6 + 3 = 9.
	/// </summary>
	bool IsNeedTorch()
	{
		int needkey = m_needTorch*2;
		for (int i=0; i<m_heroinfo.Length; ++i)
		{
			if(m_WaitRoomsc.IsAttendMySubClass(m_heroinfo[i].m_JobT))
				needkey += m_needTorch;
		}

		if(PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.DUNGEON ||
			PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.DAILY)
		{
			if(needkey > PlayerDataManager.GetPlayKey())
			{
				// For torch and horn shortages the popup offers a shop link and this popup closes;
				// the advent ticket shortage only shows a notice and leaves it open.
				UIHelper.PopupUI_SmallSellEX(null, UIHelper.GoShopTorchFuncInLobby, 268,false, 247, false, 370, false);
				PushBackBtn();
				return true;
			}
		}
		if(PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.ADVENT)
		{
			if(GeneralDefine.m_bUseAdventPrivateTicket)
			{
				if(needkey > PlayerDataManager.GetAdventTicket())
				{
					UIHelper.PopupUI_SmallOk(5337, null);
					return true;
				}
			}
			else
			{
				if(needkey > PlayerDataManager.GetPlayKey())
				{
					UIHelper.PopupUI_SmallSellEX(null, UIHelper.GoShopTorchFuncInLobby, 268,false, 247, false, 370, false);
					PushBackBtn();
					return true;
				}
			}
		}
		else if(PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.RAID)
		{
			if(needkey > PlayerDataManager.GetHorn())
			{
				UIHelper.PopupUI_SmallSellEX(null, UIHelper.GoShopTorchFuncInLobby, 268,false, 247, false, 370, false);
				PushBackBtn();
				return true;
			}
		}



		return false;
	}

	/// <summary>
	/// Does nothing unless shopping is currently allowed, then asks the lobby scene object, if one
	/// exists, to open the torch and horn shop tab.
	/// </summary>
	public void GoShopTorchFuncInLobby(){
		if(CommonHelper.IsPossibleShop() == false) return;

		GameObject temp = GameObject.Find("_LobbyScene");
		if(temp != null)
		{
			temp.SendMessage("PushShopBtnKind", "PushTorchHornBtn");
		}
	
	}

	/// <summary>
	/// Stops early when IsNeedTorch reports a shortage, which has already shown its popup.
	/// </summary>
	void GhostCall(PlayerDataManager.HeroInfo heroInfo)
	{
		if(IsNeedTorch())
			return;


		// In local test mode it builds the party entry here from the player's own account, with
		// the chosen hero's job and levels, and adds it to the wait room directly.
		if(DebugForTestUI.IsLocalTest())
		{
			WaitRoom_PartyUI.PartyUserInfo newUser = new WaitRoom_PartyUI.PartyUserInfo();
			newUser.accountID = PlayerDataManager.GetAccountID();
			newUser.jobT = heroInfo.m_JobT;
			newUser.bShowProfile = true;
			newUser.profile = KakaoManager.GetMyKakaoThumbnailImg();
			newUser.level = heroInfo.m_Lv;
			newUser.pvpLevel = heroInfo.m_PvpLv;
			newUser.nickName = PlayerDataManager.GetNickName();
			newUser.isHost = false;
			newUser.isReady = true;
			newUser.randomBuffId = 0;

			newUser.strguildname = string.Empty;
			newUser.imark1 = 0;
			newUser.imark2 = 0;
			// Guild name and emblem layers are filled only for a joined guild; otherwise they keep
			// the empty and zero values set just above.
			if(GuildManager.GetGuildState() == GuildManager.GuildState.JOIN)
			{
				newUser.strguildname = GuildManager.GetGuildName();
				newUser.imark1 = GuildManager.GetGuildEmblemLayer1();
				newUser.imark2 = GuildManager.GetGuildEmblemLayer2();
			}

			newUser.subHero = 1;

			newUser.SubClassSpawnCount = heroInfo.m_SubClassSpawnCount;

			m_WaitRoomsc.AttendUser(newUser);
		}
		else
		{
		// Outside local test mode, the room ID, job and levels are sent as unsigned values, and
		// the server is left to add the member.
		TcpSendHelper.Instance.sendMsg_AiAddRoom((uint)PlayerDataManager.GetRoomID(), (uint)heroInfo.m_JobT, (uint)heroInfo.m_Lv, (uint)heroInfo.m_PvpLv);

		}

		PushBackBtn();
	}

	/// <summary>
	/// Slot 0 button; needs SetInfo to have filled m_heroinfo first.
	/// </summary>
	public void PushRevivalfirBtn()
	{
		GhostCall(m_heroinfo[0]);
	}

	public void PushRevivalsecBtn()
	{
		GhostCall(m_heroinfo[1]);
	}
}
