/*
 * Shows one row of a party room list and joins that room when pressed. The Set* methods store the
 * room's ID, name, host, password, game mode, stage and difficulty. SetRoomInfo writes these into
 * the labels, so the setters must run before it and before the row is pressed. PushEntryRoom sends
 * a password-protected room through the owning PopupPartyJoinUI's password check, with MakeParty
 * as the callback; an open room calls MakeParty directly. MakeParty checks that the active job may
 * play the stage, then either records an auto-join and quits the town lobby, sends a TCP join
 * request, or has the popup build the room offline.
 */
using UnityEngine;

public class PartyList_UnitUI : cUIScrollListBase
{
	public GameObject m_ObjLock;
    public UILabel m_LabelRoomname;
    public UILabel m_LabelHostNameT;
    public UILabel m_LabelStageT;
    public UILabel m_LabelGameLevelT;

    public UILabel m_LabelHostName;
	public UILabel m_LabelStage;
	public UILabel m_LabelGameLevel;

    private int         m_iRoomID;
	private int			m_StageID;
    private string      m_strRoomName;
	private string		m_strHostName;
	/// <summary>
	/// An empty password marks an open room, and both SetRoomInfo and PushEntryRoom test for
	/// exactly that.
	/// </summary>
	private string		m_strPassWord = string.Empty;
	private EnumDefine.GameModeT	m_Type;
	/// <summary>
	/// Indexes a difficulty text-ID table, and SetRoomInfo picks which table by game mode.
	/// </summary>
	private int	m_StageDifT;

    private PopupPartyJoinUI m_PopupPartyJoinUI;

    /// <summary>
    /// Clears every label so that no placeholder text shows before Start fills the captions and
    /// SetRoomInfo fills the values.
    /// </summary>
    void Awake()
    {
        UIHelper.ResetUILabelContent(m_LabelRoomname);
        UIHelper.ResetUILabelContent(m_LabelHostNameT);
        UIHelper.ResetUILabelContent(m_LabelStageT);
        UIHelper.ResetUILabelContent(m_LabelGameLevelT);

        UIHelper.ResetUILabelContent(m_LabelHostName);
        UIHelper.ResetUILabelContent(m_LabelStage);
        UIHelper.ResetUILabelContent(m_LabelGameLevel);
    }

    void OnDestroy()
    {
		m_ObjLock = null;

        m_LabelRoomname = null;
        m_LabelHostNameT = null;
        m_LabelStageT = null;
        m_LabelGameLevelT = null;

		m_LabelHostName = null;
        m_LabelStage = null;
        m_LabelGameLevel = null;

        m_PopupPartyJoinUI = null;
    }

    /// <summary>
    /// Only the caption labels get fixed text here; the value labels stay empty until SetRoomInfo
    /// runs.
    /// </summary>
    void Start()
    {
        UIHelper.SetContent(m_LabelHostNameT, TextInfo.UIMANAGE_9601, false);
        UIHelper.SetContent(m_LabelStageT, TextInfo.UIMANAGE_9621, false);
        UIHelper.SetContent(m_LabelGameLevelT, TextInfo.UIMANAGE_1643, true);
    }

	public void SetRoomID(int iID)
    {
		m_iRoomID = iID;
	}
	
	public void SetRoomName(string strName)
    {
		m_strRoomName = strName;
	}

	public void SetPassWord(string strPassword)
    {
		m_strPassWord = strPassword;
	}

	public void SetGameType(EnumDefine.GameModeT type)
    {
		m_Type = type;
	}

	public void SetStage(int iStage)
    {
		m_StageID = iStage;
	}

	public void SetHostName(string strHostName)
    {
		m_strHostName = strHostName;
	}

	public void SetPartyListScript(PopupPartyJoinUI script)
    {
		m_PopupPartyJoinUI = script;
	}

	public void SetDifT(int diff)
    {
		m_StageDifT = diff;
	}

    /// <summary>
    /// The stage title depends on the mode. STORY prefixes chapter and stage from StageData, so
    /// chapter 3 stage 5 gives "( 3 - 5 )", a newline and the stage name. ADVENT, RAID and DAILY
    /// show only the name from their own data tables, and any other mode leaves the stage label
    /// empty.
    /// </summary>
    public void SetRoomInfo()
    {
        m_LabelRoomname.text = m_strRoomName;
        m_LabelHostName.text = m_strHostName;

        TextData sd = null;
        string strStageName = string.Empty;
		if (m_Type == EnumDefine.GameModeT.STORY)
        {
            StageData data = FileManager.findStageDataFromId( m_StageID, true);
			sd = FileManager.findTextDataFromId( data.NameID);
			strStageName = "( "+data.Chapter +" - "+data.Stage+ " )\n" + sd.name;
		}
		if (m_Type == EnumDefine.GameModeT.ADVENT)
        {
            AdventData data = FileManager.findAdventDataFromId( m_StageID);
			sd = FileManager.findTextDataFromId( data.NameID);
			strStageName = sd.name;
		}
        if (m_Type == EnumDefine.GameModeT.RAID)
        {
            RaidData data = FileManager.findRaidDataFromId(m_StageID);
            sd = FileManager.findTextDataFromId(data.NameID);
            strStageName = sd.name;
        }
		if (m_Type == EnumDefine.GameModeT.DAILY)
		{
			DailyDungeonData data = FileManager.findDailyDungeonDataFromId(m_StageID);
			sd = FileManager.findTextDataFromId( data.NameID);
			strStageName = sd.name;
		}

        UIHelper.SetContent(m_LabelStage, strStageName);

		// STORY difficulty comes from the story table. Every other mode uses the special-dungeon
		// table, and both tables are indexed by m_StageDifT.
		if(m_Type == EnumDefine.GameModeT.STORY)
        {
            UIHelper.SetLabelContent(m_LabelGameLevel, EnumDefine.m_StoryStageDifTID[m_StageDifT], false);
        }
		else
        {
            UIHelper.SetLabelContent(m_LabelGameLevel, EnumDefine.m_SpecialDungeonDifTID[m_StageDifT], false);
        }

		// The lock icon shows exactly when a password was stored, the same test PushEntryRoom
		// uses.
		m_ObjLock.SetActive(m_strPassWord != string.Empty);
    }

	public void PushEntryRoom()
    {
		//. 패스워드 시도 하는곳.
		if (m_strPassWord == string.Empty)
        {
			MakeParty();
			return;
		}

		m_PopupPartyJoinUI.PassWordEntry(m_strPassWord , MakeParty);
	}

	/// <summary>
	/// Each mode's check shows its own notice and returns false when the stage is locked, which
	/// ends the join here. Modes with no check go straight on.
	/// </summary>
	void MakeParty()
    {
		if (m_Type == EnumDefine.GameModeT.STORY)
        {
			if (!CheckPossibleMission(m_StageID))
				return;
		}
        else if (m_Type == EnumDefine.GameModeT.RAID)
        {
            if (!CheckPossibleRaid(m_StageID))
                return;
        }
        else if (m_Type == EnumDefine.GameModeT.ADVENT)
        {
			if (!CheckPossibleAdvent(m_StageID))
				return;
		}
		else if (m_Type == EnumDefine.GameModeT.DAILY)
		{
			if (!CheckPossibleDaily(m_StageID))
				return;
		}

        // In Auto join mode the room is not joined from this screen. The room, mode and stage are
        // stored in PlayerDataManager with the auto flag, and the town scene object is told to
        // quit the lobby. If that object is not found, nothing else happens.
        if (m_PopupPartyJoinUI.m_CurrentJoinT == EnumDefine.PartyJoinT.Auto)
        {
            PlayerDataManager.SetRoomID(m_iRoomID);
            PlayerDataManager.SetGameModeT(m_Type);
            PlayerDataManager.SetGameRoomT(EnumDefine.GameRoomT.PARTY);
            PlayerDataManager.SetStageID(m_StageID);
            PlayerDataManager.SetPartyJoinAuto(true);
            
            GameObject obj = GameObject.Find("_TownScene");
            if (obj != null)
            {
                obj.SendMessage("LobbyscQuit");
                return;
            }
            
            return;
        }
        
        // Mode and room type are stored before any join request, so later code sees a party game
        // of this mode.
        PlayerDataManager.SetGameModeT(m_Type);
		PlayerDataManager.SetGameRoomT(EnumDefine.GameRoomT.PARTY);

		GameObject objSlectStage = GameObject.Find("PF_SelectStageExUI");
		if (objSlectStage != null)
		{
			objSlectStage.SendMessage("PushCloseStageInfo");
		}

        // With networking on, an open TCP connection sends the join request at once. Otherwise
        // InitConnect opens a connection tagged PARTY_JOINROOM that carries the same room, mode
        // and stage values. The popup is hidden in both cases.
        if (NetworkHelper.bNetworkOnOff)
        {
            if (TcpNetworks.Instance.GetConnectState() == TcpNetworks.ConnectionState.Connected)
            {
                TcpSendHelper.Instance.sendMsg_JoinRoom((uint)m_iRoomID, (uint)m_Type, (uint)m_StageID, false);
            }
            else
            {
                TcpNetworks.Instance.InitConnect(TcpNetworks.ConnectT.PARTY_JOINROOM, NetworkHelper.tcpport_,
                    NetworkHelper.tcpip_, (uint)m_iRoomID, (uint)m_Type, (uint)m_StageID, false);
            }

            UIHelper.SetNodePickCoolTimeInStageSelectExUI();
            m_PopupPartyJoinUI.gameObject.SetActive(false);
        }
        else
        {
            // With networking off, no request is sent and the popup builds the room from the stage
            // ID alone.
            m_PopupPartyJoinUI.RecvMakeRoom(m_StageID);
        }
	}

    /// <summary>
    /// Returns true when IsPlayPossibleDungeon lets the active job play this raid. Missing RaidData
    /// returns false with no notice. Otherwise it puts the difficulty and raid name into a notice,
    /// leaving either one empty when its text is missing, and returns false.
    /// </summary>
    bool CheckPossibleRaid(int stageID)
    {
        string strDifT = string.Empty;
        string strName = string.Empty;

        RaidData data = FileManager.findRaidDataFromId(stageID);
        if (data == null)
            return false;

        EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();
        if (CommonHelper.IsPlayPossibleDungeon(PlayerDataManager.GetActiveJobT(), EnumDefine.GameModeT.RAID, stageID))
            return true;

        TextData textData = FileManager.findTextDataFromId( EnumDefine.m_SpecialDungeonDifTID[data.Diff]);
        if(textData != null)
        {
            strDifT = textData.name;
        }

        textData = FileManager.findTextDataFromId( data.NameID);
        if(textData != null)
        {
            strName = textData.name;
        }
       
        UIHelper.PopupUI_SmallOk(TextInfo.UIMANAGE_9709, NotiConfirm, strDifT, strName);
        return false;
    }

	/// <summary>
	/// Follows the same pattern as CheckPossibleRaid for adventure stages, but the difficulty text
	/// also carries the level: difficulty name X at level 30 gives "X Lv.30".
	/// </summary>
	bool CheckPossibleAdvent(int stageID)
    {
        string strDifT = string.Empty;
        string strName = string.Empty;

		AdventData adventData = FileManager.findAdventDataFromId( stageID);
        EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();
		PlayerDataManager.HeroInfo heroinfo = PlayerDataManager.GetHeroInfo( jobT);

        if (CommonHelper.IsPlayPossibleDungeon(PlayerDataManager.GetActiveJobT(), EnumDefine.GameModeT.ADVENT, stageID))
            return true;

        TextData textData = FileManager.findTextDataFromId(EnumDefine.m_SpecialDungeonDifTID[adventData.Diff]);
        if(textData != null)
        {
			strDifT = textData.name + " Lv." + adventData.Level;
        }
		
		textData = FileManager.findTextDataFromId(adventData.NameID);
        if(textData != null)
        {
            strName = textData.name;
		}
		
		UIHelper.PopupUI_SmallOk(TextInfo.UIMANAGE_9719, NotiConfirm, strDifT , strName);
		return false;
	}

	/// <summary>
	/// Follows the same pattern as CheckPossibleAdvent for daily dungeons, with the same notice
	/// text ID and the same difficulty-plus-level format.
	/// </summary>
	bool CheckPossibleDaily(int stageID)
	{
        string strDifT = string.Empty;
        string strName = string.Empty;

		DailyDungeonData dailyDataDungeon = FileManager.findDailyDungeonDataFromId( stageID);
        EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();
		PlayerDataManager.HeroInfo heroinfo = PlayerDataManager.GetHeroInfo( jobT);

        if (CommonHelper.IsPlayPossibleDungeon(PlayerDataManager.GetActiveJobT(), EnumDefine.GameModeT.DAILY, stageID))
            return true;

        TextData textData = FileManager.findTextDataFromId(EnumDefine.m_SpecialDungeonDifTID[dailyDataDungeon.Diff]);
        if(textData != null)
        {
			strDifT = textData.name + " Lv." + dailyDataDungeon.Level;
        }

        textData = FileManager.findTextDataFromId(dailyDataDungeon.NameID);
        if(textData != null)
        {
            strName = textData.name;
        }

		UIHelper.PopupUI_SmallOk(TextInfo.UIMANAGE_9719, NotiConfirm, strDifT , strName);
		return false;
	}

	/// <summary>
	/// A story stage is allowed once the stage named by its OpenStageID has been cleared by the
	/// active job. Otherwise the notice shows the difficulty, chapter and stage from the row's own
	/// stage, with empty strings if that stage's data is missing.
	/// </summary>
	bool CheckPossibleMission(int stageID)
    {
		EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();
		
		StageData nextStageData = FileManager.findStageDataFromId( stageID, true);
        if (CommonHelper.IsClearStage(jobT, nextStageData.OpenStageID))
            return true;

        string strDifT = string.Empty;
        string strChapter = string.Empty;
        string strStage = string.Empty;

        StageData stageData = FileManager.findStageDataFromId(m_StageID, true);
        if (stageData != null)
        {
            TextData textData = FileManager.findTextDataFromId(EnumDefine.m_StoryStageDifTID[(int)stageData.StageDifT]);
            if (textData != null)
            {
                strDifT = textData.name;
            }

            strChapter = stageData.Chapter.ToString();
            strStage = stageData.Stage.ToString();
        }

        UIHelper.PopupUI_SmallOk(TextInfo.UIMANAGE_9708, NotiConfirm, strDifT, strChapter, strStage);
        return false;
    }

    /// <summary>
    /// Empty callback for the notice popups, so closing a notice triggers no further action.
    /// </summary>
    void NotiConfirm()
    {
    }
}
