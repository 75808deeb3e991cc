/*
 * Fills one scroll-list row for inviting a friend to a party, using either a platform friend
 * record or a game friend record, and handles the row's invite button. SetPlatformFriendInfo and
 * SetGameFriendInfo each clear the other record, so only the one just passed stays set. Both call
 * Init first to load the localized time words they format with. PushInviteBtn either asks for
 * confirmation and sends a platform message through SendKatokPartyInvite, or forwards the friend's
 * name to the parent object. Update re-reads the stored record every frame to keep the on/off
 * markers and the button current, and all text is built in the shared GeneralDefine.m_SB builder,
 * which each use empties first.
 */
using UnityEngine;
using System.Collections;

using System;
using LitJson;

public class InvitePartyPlay_Item : cUIScrollListBase
{
	/// <summary>
	/// Guards Init so the text lookups and the button label run once, whichever of Start or the two
	/// setters reaches it first.
	/// </summary>
	private bool m_bInit = false;
	/// <summary>
	/// Only one of these two records is set at a time; PushInviteBtn and Update test the platform
	/// record first.
	/// </summary>
	PlayerDataManager.GameFriendInfo m_GameFriendInfo = null;
	PlayerDataManager.PlatformFriendInfo m_PlatformFriendInfo = null;

	public PlayerDataManager.GameFriendInfo GetGameFriendInfo() { return m_GameFriendInfo; }
	public PlayerDataManager.PlatformFriendInfo GetPlatformFriendInfo() { return m_PlatformFriendInfo; }

	/// <summary>
	/// Target of the PushInviteInFriend message sent by PushInviteBtn, so SetParentObj must be
	/// called before the button is used on that path.
	/// </summary>
	private GameObject m_ParentObj = null;
	public void SetParentObj(GameObject parent) { m_ParentObj = parent; }
	
	/// <summary>
	/// Indexed by job type; the setters read indices 0 to 2, so it needs at least three entries,
	/// and only the entry matching the friend's job is shown.
	/// </summary>
	public GameObject[]		m_JobProfileObj = null;

	public GameObject		m_UITextureProfileObj = null;
	public UITexture		m_UITextureProfile = null;
	public UILabel			m_LabelName = null;
	public UILabel			m_LabelLastConnect = null;
	public UIButton			m_BtnInvite = null;
	public UILabel			m_LabelInviteBtn = null;
	
	public GameObject		m_LogOnObj = null;
	public GameObject		m_LogOffObj = null;

	public UISprite			m_SprPvpLv = null;
	public UILabel			m_LabelPvpLv = null;

	public UILabel			m_LabelGuildName = null;
	public GuildFriendMark	m_GuildMark = null;

	// Use this for initialization
	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelName);
		UIHelper.ResetUILabelContent(m_LabelLastConnect);
		UIHelper.ResetUILabelContent(m_LabelInviteBtn);
		UIHelper.ResetUILabelContent(m_LabelPvpLv);
		UIHelper.ResetUILabelContent(m_LabelGuildName);
	}

	void OnDestroy()
	{
		m_GameFriendInfo = null;
		m_PlatformFriendInfo = null;
		m_ParentObj = null;
		// When the row is destroyed, every slot and then the array itself are dropped, along with
		// all other references.
		for(int i = 0 ; i < m_JobProfileObj.Length ; i++){
			m_JobProfileObj[i] = null;
		}
		m_JobProfileObj = null;

		m_UITextureProfileObj = null;
		m_UITextureProfile = null;
		m_LabelName = null;
		m_LabelLastConnect = null;
		m_BtnInvite = null;
		m_LabelInviteBtn = null;

		m_LogOnObj = null;
		m_LogOffObj = null;

		m_SprPvpLv = null;
		m_LabelPvpLv = null;

		m_LabelGuildName = null;
		m_GuildMark = null;
	}

	/// <summary>
	/// Localized fragments for the last-connect text, filled by Init; each text record supplies two
	/// of them through its name and desc.
	/// </summary>
	private string lastConnectStr = null;
	private string dayStr = null, hourStr = null, minStr = null, secStr = null, lastStr = null;

	void Init()
	{
		if (m_bInit) return;
		m_bInit = true;

		UIHelper.SetLabelContent(m_LabelInviteBtn, 185);

		TextData textData = null;
		
		// Record 174 gives the prefix and the day word, 175 gives the hour and minute words, and
		// 176 gives the second word and the trailing suffix.
		textData = FileManager.findTextDataFromId(174);
		lastConnectStr = textData.name;
		dayStr = textData.desc;
		
		textData = FileManager.findTextDataFromId(175);
		hourStr = textData.name;
		minStr = textData.desc;
		
		textData = FileManager.findTextDataFromId(176);
		secStr = textData.name;
		lastStr = textData.desc;
	}

	// Use this for initialization
	void Start ()
	{
		Init();

	}
	
	/// <summary>
	/// Downloads the friend's picture and replaces the default texture set by SetPlatformFriendInfo
	/// only on success; on error the default stays and the error is logged, and the request is
	/// disposed in both cases.
	/// </summary>
	IEnumerator LoadProfileImg(string profilePath)
	{
	    WWW www = new WWW(profilePath);
	    
	    // Wait for download to complete
	    yield return www;
	    
	    // assign texture
	    if ( string.IsNullOrEmpty(www.error))
	    {
	    	m_UITextureProfile.mainTexture = www.texture;
	    }
	    else
	    {
	    	SDebug.Log("Image Load Error : " + www.error + ", path :" + profilePath);
	    }
	    www.Dispose();
		www = null;
	}
	
	public void SetPlatformFriendInfo(PlayerDataManager.PlatformFriendInfo info)
	{
		Init();

		// Clearing the game record makes PushInviteBtn and Update treat this row as a platform
		// friend.
		m_GameFriendInfo = null;
		m_PlatformFriendInfo = info;
		SetGuild(info.m_strGuildName ,info.m_EmblemLayer1 , info.m_EmblemLayer2);		
		
		// Shows only the job icon whose index equals the friend's job type; a job value outside 0
		// to 2 hides all three.
		for(int i = 0 ; i < 3 ; i++){
			if(i == (int)m_PlatformFriendInfo.m_JobT){
				m_JobProfileObj[i].SetActive(true);
			}
			else{
				m_JobProfileObj[i].SetActive(false);
			}
		}
		
		if(GeneralDefine.m_bUseProfileImg){
			m_UITextureProfileObj.SetActive(true);
			// The default picture goes up first so a slow or failed download never leaves an
			// earlier picture in place. The coroutine overwrites it only when the friend allows
			// showing it and a path exists.
			m_UITextureProfile.mainTexture = UtilManager.Instance.m_DefaultProfileTex;
			
			if(info.m_ShowProfile && !string.IsNullOrEmpty(info.m_ProfilePath)){
				StartCoroutine(LoadProfileImg(info.m_ProfilePath));
			}
		}
		else{
			m_UITextureProfileObj.SetActive(false);
		}
		// Example: level 30, platform name A and game name B give "Lv.30 A (B)".
		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("Lv.{0} {1} ({2})", info.m_Level, info.m_KakaoName, info.m_Name);

		// Platform friends always start with the invite button enabled; Update then applies the
		// invite cooldown when m_OnOff is 0.
		m_LabelInviteBtn.color = m_BtnInvite.defaultColor;
		m_BtnInvite.enabled = true;

		m_PlatformFriendInfo = info;
		m_LabelName.text = GeneralDefine.m_SB.ToString();

		// When the flag is on but no PvP record matches the level, the sprite and label keep
		// whatever they showed before.
		if(GeneralDefine.m_bShowPvPSprAndLabel){
			PvpExpData pvpExpData = FileManager.findPvpExpFromId(info.m_PvpLevel);
			if(pvpExpData != null){
				m_SprPvpLv.spriteName = pvpExpData.SpriteName;
				UIHelper.SetContent(m_LabelPvpLv, pvpExpData.NameID);
			}
		}
		else{
			m_SprPvpLv.gameObject.SetActive(false);
			m_LabelPvpLv.gameObject.SetActive(false);
		}		
		
		// m_OnOff 0 shows m_LogOffObj and 1 shows m_LogOnObj; any other value leaves both markers
		// as they were.
		if(info.m_OnOff == 0){
			m_LogOnObj.SetActive(false);
			m_LogOffObj.SetActive(true);
		}
		else if(info.m_OnOff == 1){
			m_LogOnObj.SetActive(true);
			m_LogOffObj.SetActive(false);
		}
		
		int Day = 0;
		int Hour = 0;
		int Min = 0;
		int Sec = 0;
		// Splits the stored seconds into days, hours, minutes and seconds, then shows only the
		// largest non-zero unit and the one after it. Example: 2 days 5 hours 10 minutes gives
		// prefix, " 2", day word, " 5", hour word, " ", suffix, and the minutes are dropped.
		CommonHelper.ConvertDateTime(m_PlatformFriendInfo.m_LastConnectSec, ref Day, ref Hour, ref Min, ref Sec);
		if(Day > 0){
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0}{1}{2}{3}{4}{5}{6}{7}{8}", 
				lastConnectStr, " ", Day.ToString(), dayStr, " ", Hour.ToString(), hourStr, " ", lastStr);
			m_LabelLastConnect.text = GeneralDefine.m_SB.ToString();
		}
		else if(Hour > 0){
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0}{1}{2}{3}{4}{5}{6}{7}{8}", 
				lastConnectStr, " ", Hour.ToString(), hourStr, " ", Min.ToString(), minStr, " ", lastStr);
			m_LabelLastConnect.text = GeneralDefine.m_SB.ToString();
		}
		else if(Min > 0){
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0}{1}{2}{3}{4}{5}{6}{7}{8}", 
				lastConnectStr, " ", Min.ToString(), minStr, " ", Sec.ToString(), secStr, " ", lastStr);
			m_LabelLastConnect.text = GeneralDefine.m_SB.ToString();
		}
		else{
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0}{1}{2}{3}{4}{5}", 
				lastConnectStr, " ", Sec.ToString(), secStr, " ",lastStr);
			m_LabelLastConnect.text = GeneralDefine.m_SB.ToString();
		}
	}
	
	/// <summary>
	/// Writes the guild name and passes it with both emblem layers to the mark widget; both setters
	/// call this.
	/// </summary>
	void SetGuild( string strname, int Mark1, int Mark2 )
	{
		m_LabelGuildName.text = strname;
		m_GuildMark.SetMark( strname, Mark1, Mark2 );
	}
	
	

	public void SetGameFriendInfo(PlayerDataManager.GameFriendInfo info)
	{
		Init();

		// Here the guild is set before the records are swapped; the order has no effect, since
		// SetGuild reads only its arguments.
		SetGuild(info.m_strGuildName ,info.m_EmblemLayer1 , info.m_EmblemLayer2);
		
		m_PlatformFriendInfo = null;
		m_GameFriendInfo = info;
		for(int i = 0 ; i < 3 ; i++){
			if(i == (int)m_GameFriendInfo.m_JobT){
				m_JobProfileObj[i].SetActive(true);
			}
			else{
				m_JobProfileObj[i].SetActive(false);
			}
		}
		
		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("Lv.{0} {1}", info.m_Level, info.m_Name);
		// Friend state 4 appends a red-tagged note from text 322 after the name and disables the
		// invite button; Update keeps the button disabled for that state even when m_OnOff is 1.
		if(info.m_FriendState == 4){
			TextData textData = FileManager.findTextDataFromId(322);
			GeneralDefine.m_SB.AppendFormat(" [ff0000]({0})[-]", textData.name);
			
			m_LabelInviteBtn.color = m_BtnInvite.disabledColor;
			m_BtnInvite.enabled = false;
		}
		else{
			m_LabelInviteBtn.color = m_BtnInvite.defaultColor;
			m_BtnInvite.enabled = true;				
		}
		m_LabelName.text = GeneralDefine.m_SB.ToString();

		if(GeneralDefine.m_bShowPvPSprAndLabel){
			PvpExpData pvpExpData = FileManager.findPvpExpFromId(info.m_PvpLevel);
			if(pvpExpData != null){
				m_SprPvpLv.spriteName = pvpExpData.SpriteName;
				UIHelper.SetContent(m_LabelPvpLv, pvpExpData.NameID);
			}
		}
		else{
			m_SprPvpLv.gameObject.SetActive(false);
			m_LabelPvpLv.gameObject.SetActive(false);
		}
		   
        // For game friends, m_OnOff 0 also disables the invite button, overriding whatever state
        // was set above.
        if(info.m_OnOff == 0){
			m_LogOnObj.SetActive(false);
			m_LogOffObj.SetActive(true);
			
			m_LabelInviteBtn.color = m_BtnInvite.disabledColor;
			m_BtnInvite.enabled = false;
		}
		else if(info.m_OnOff == 1){
			m_LogOnObj.SetActive(true);
			m_LogOffObj.SetActive(false);
		}
		
		int Day = 0;
		int Hour = 0;
		int Min = 0;
		int Sec = 0;
		CommonHelper.ConvertDateTime(m_GameFriendInfo.m_LastConnectSec, ref Day, ref Hour, ref Min, ref Sec);
		if(Day > 0){
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0}{1}{2}{3}{4}{5}{6}{7}{8}",
				lastConnectStr, " ", Day.ToString(), dayStr, " ", Hour.ToString(), hourStr, " ", lastStr);
			m_LabelLastConnect.text = GeneralDefine.m_SB.ToString();
		}
		else if(Hour > 0){
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0}{1}{2}{3}{4}{5}{6}{7}{8}",
				lastConnectStr, " ", Hour.ToString(), hourStr, " ", Min.ToString(), minStr, " ", lastStr);
			m_LabelLastConnect.text = GeneralDefine.m_SB.ToString();
		}
		else if(Min > 0){
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0}{1}{2}{3}{4}{5}{6}{7}{8}",
				lastConnectStr, " ", Min.ToString(), minStr, " ", Sec.ToString(), secStr, " ", lastStr);
			m_LabelLastConnect.text = GeneralDefine.m_SB.ToString();
		}
		else{
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0}{1}{2}{3}{4}{5}",
				lastConnectStr, " ", Sec.ToString(), secStr, " ", lastStr);
			m_LabelLastConnect.text = GeneralDefine.m_SB.ToString();
		}
	}
	
	/// <summary>
	/// Runs as the OK callback of the confirmation popup opened by PushInviteBtn, so
	/// m_PlatformFriendInfo is set. Builds a query-style parameter string in the shared builder and
	/// sends it to that friend with the party message id.
	/// </summary>
	void SendKatokPartyInvite ()
    {		      	
		TextData textData = FileManager.findTextDataFromId( 397 );
		
		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat( textData.name, KakaoManager.GetMyKakaoNickName() );

		
        string linkContext= GeneralDefine.m_SB.ToString();
		// Text 397 is formatted with the player's own nickname; backquotes become commas and
		// literal backslash-n pairs become real newlines.
		linkContext = linkContext.Replace("`", ",");
		linkContext = linkContext.Replace("\\n", "\n");	
		     
		
        // The builder is reused for the parameter string, so from here on the formatted text above
        // exists only in linkContext.
        GeneralDefine.m_SB.Length = 0;
        GameObject stageObj = UIHelper.GetWaitRoom_PartyUI();
        WaitRoom_PartyUI waitRoomPartyUI = stageObj.GetComponent<WaitRoom_PartyUI>();
        if (waitRoomPartyUI != null) {
        	// Example: a TIMEATTACK stage (or clear type 0) yields type=0&item01=0&item02=<room
        	// id>&item03=<enter stage id>&item04=<nickname>. MISSION_Max uses item01=2 and
        	// PVP_TEAM uses item01=5, both with the plain stage id, and any other clear type omits
        	// item01 and item03.
        	EnumDefine.StageClearT si = waitRoomPartyUI.GetStageClearT();        	
			GeneralDefine.m_SB.AppendFormat("type={0}", 0);
			
			if ((int)si == 0 || (int)si == (int)EnumDefine.StageClearT.TIMEATTACK)
			{
				GeneralDefine.m_SB.AppendFormat("&item01={0}", 0);
			}
			else if ((int)si == (int)EnumDefine.StageClearT.MISSION_Max)
			{
				GeneralDefine.m_SB.AppendFormat("&item01={0}", 2);
			}
			else if ((int)si == (int)EnumDefine.StageClearT.PVP_TEAM)
            {
                GeneralDefine.m_SB.AppendFormat("&item01={0}", 5);
            }

			GeneralDefine.m_SB.AppendFormat("&item02={0}", PlayerDataManager.GetRoomID());

			if ((int)si == 0 || (int)si == (int)EnumDefine.StageClearT.TIMEATTACK)
			{
				GeneralDefine.m_SB.AppendFormat("&item03={0}", waitRoomPartyUI.GetEnterStageID());
			}
			else if ((int)si == (int)EnumDefine.StageClearT.MISSION_Max)
			{
				GeneralDefine.m_SB.AppendFormat("&item03={0}", waitRoomPartyUI.GetStageID());
			}
			else if ((int)si == (int)EnumDefine.StageClearT.PVP_TEAM)
            {
                GeneralDefine.m_SB.AppendFormat("&item03={0}", waitRoomPartyUI.GetStageID());
            }

			GeneralDefine.m_SB.AppendFormat("&item04={0}", PlayerDataManager.GetNickName());

         
        } else {
            // Without the party UI only this log line is written and the builder stays empty; the
            // send below still runs when messaging is on.
            SDebug.Log("Error : Not Found PartyUI");
        }

        // Setting the cooldown on the shared friend record makes Update disable this row's button
        // until m_BattleInviteCoolTime is back at or below zero.
        if(GeneralDefine.m_UseKakao){
        	// 쿨타임 세팅
            m_PlatformFriendInfo.m_BattleInviteCoolTime = GeneralDefine.m_BattleInviteCoolTime;
        	
			KakaoManager.Instance.SendMessage(GeneralDefine.m_Kakao_Party_Msgid, m_PlatformFriendInfo.m_PlatformID, GeneralDefine.m_SB.ToString());
		}
	}

    /// <summary>
    /// Only a platform friend with m_OnOff 0 is invited by message: first comes a blocked-messages
    /// check (popup 399), then a confirmation popup (396) naming the friend as platform name(game
    /// name). Every other set record sends PushInviteInFriend with the game name to the parent
    /// object.
    /// </summary>
    public void PushInviteBtn()
    {
        if(m_PlatformFriendInfo != null && m_PlatformFriendInfo.m_OnOff == 0){
			if(m_PlatformFriendInfo.m_MessageBlocked){
				UIHelper.PopupUI_SmallOk(399);
				return;
			}
			
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0}({1})", m_PlatformFriendInfo.m_KakaoName, m_PlatformFriendInfo.m_Name);
			UIHelper.PopupUI_SmallSell(396, 
										new PopUpSmallSelUI.FuncOK(SendKatokPartyInvite), 
										null,
										GeneralDefine.m_SB.ToString());
		}
        else if(m_PlatformFriendInfo != null){
        	m_ParentObj.SendMessage("PushInviteInFriend", m_PlatformFriendInfo.m_Name);
        }
        else if(m_GameFriendInfo != null){
        	m_ParentObj.SendMessage("PushInviteInFriend", m_GameFriendInfo.m_Name);
        }
        else{
        	SDebug.Log("Error : Push InviteBtn");
        }
    }
    
    // Update is called once per frame
    void Update()
    {
        // Polls the record each frame because its on/off value and cooldown can change after the
        // setter ran. Each SetActive or color change happens only when the state differs.
        if(m_PlatformFriendInfo != null){
        	if(m_PlatformFriendInfo.m_OnOff == 0){
       			if(m_LogOnObj.activeSelf){
        			m_LogOnObj.SetActive(false);
        		}
        		if(!m_LogOffObj.activeSelf){
        			m_LogOffObj.SetActive(true);
        		}
        		// For a platform friend at m_OnOff 0 the button follows the invite cooldown:
        		// enabled when the cooldown is zero or below, disabled while it is positive.
        		if(m_PlatformFriendInfo.m_BattleInviteCoolTime <= 0.0f && m_BtnInvite.enabled == false){
					m_LabelInviteBtn.color = m_BtnInvite.defaultColor;
					m_BtnInvite.enabled = true;				
				}
				else if(m_PlatformFriendInfo.m_BattleInviteCoolTime > 0.0f && m_BtnInvite.enabled == true){
					m_LabelInviteBtn.color = m_BtnInvite.disabledColor;
					m_BtnInvite.enabled = false;
				}		
        	}	
        	else if(m_PlatformFriendInfo.m_OnOff == 1){
        		if(!m_LogOnObj.activeSelf){
        			m_LogOnObj.SetActive(true);
        		}
        		if(m_LogOffObj.activeSelf){
        			m_LogOffObj.SetActive(false);
        		}            		     		
        		// At m_OnOff 1 a platform friend's button is re-enabled whenever it is found
        		// disabled.
        		if(m_BtnInvite.enabled == false){
					m_LabelInviteBtn.color = m_BtnInvite.defaultColor;
					m_BtnInvite.enabled = true;				
				}
        	}
		}
		else if(m_GameFriendInfo != null){
			if(m_GameFriendInfo.m_OnOff == 0){
				if(m_LogOnObj.activeSelf){
        			m_LogOnObj.SetActive(false);
        		}
        		if(!m_LogOffObj.activeSelf){
        			m_LogOffObj.SetActive(true);
        		}
        		// A game friend at m_OnOff 0 is never invitable; at 1 the button is re-enabled
        		// unless the friend state is 4.
        		if(m_BtnInvite.enabled == true){
					m_LabelInviteBtn.color = m_BtnInvite.disabledColor;
					m_BtnInvite.enabled = false;
				}
			}
			else if(m_GameFriendInfo.m_OnOff == 1){
				if(!m_LogOnObj.activeSelf){
        			m_LogOnObj.SetActive(true);
        		}
        		if(m_LogOffObj.activeSelf){
        			m_LogOffObj.SetActive(false);
        		}            		     		
        		if(m_BtnInvite.enabled == false && m_GameFriendInfo.m_FriendState != 4){
					m_LabelInviteBtn.color = m_BtnInvite.defaultColor;
					m_BtnInvite.enabled = true;				
				}
			}
		}
    }
}
