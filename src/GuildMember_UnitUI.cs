/*
 * One row of the guild member list. SetInfo receives a member record, loads the localized
 * last-connect words once, and fills in the job icon, level, guild exp, guild fund, name, PvP
 * rank, online marker, last-connect time and master markers. Update then keeps the online and
 * offline markers in line with m_Info.m_OnOff every frame. For ordinary members the visit button
 * goes straight to VisitGuildMember. For masters and sub masters it opens a menu that also offers
 * a kick. A kick needs confirmation, and it either edits local data in local test mode or sends a
 * kick request.
 */
using UnityEngine;

public class GuildMember_UnitUI : cUIScrollListBase {
	
	//////////////////////////////////////////////////////////////////////////
#region [public field]
	
	public GameObject[]	 m_JobProfileObj = null;
	public UILabel m_LabelName = null;
	public UILabel m_LabelLastConnect = null;
	public UIButton m_BtnVisit = null;
	public GameObject m_LogOnObj = null;
	public GameObject m_LogOffObj = null;
	public UISprite m_SprPvpLv = null;
	public UILabel m_LabelPvpLv = null;
	public GameObject m_VisitBtnObj = null;
	public GameObject m_AcceptObj = null;
	public UILabel m_LabelLevel = null;
	public UILabel m_LabelScore = null;
	public UILabel m_LabelFundNum = null;
	public GameObject m_GuildMasterObj = null;
	public GameObject m_GuildSubMasterObj = null;	

#endregion // public field

	//////////////////////////////////////////////////////////////////////////
#region [private field]
	
	private bool m_bInit = false;
	private GuildMemberUI.GuildMemberUnit m_Info = null;	
	
	private string lastConnectStr;
	private string dayStr;
	private string hourStr;
	private string minStr;
	private string secStr;
	private string lastStr;
	
#endregion // private field
	
	//////////////////////////////////////////////////////////////////////////
#region [MonoBehaviour-function]
	
	public GuildMemberUI.GuildMemberUnit GetGameFriendInfo() {		
		return m_Info;
	}
	
	/// <summary>
	/// The labels are cleared before any data arrives, so no placeholder text shows.
	/// </summary>
	private void Awake() {
		UIHelper.ResetUILabelContent(m_LabelName);
		UIHelper.ResetUILabelContent(m_LabelLastConnect);	
		UIHelper.ResetUILabelContent(m_LabelPvpLv);	
		UIHelper.ResetUILabelContent(m_LabelLevel);	
		UIHelper.ResetUILabelContent(m_LabelScore);	
		UIHelper.ResetUILabelContent(m_LabelFundNum);	
	}

	void OnDestroy() {
		m_Info = null;
		
		for (int i=0; i<m_JobProfileObj.Length; ++i) {
			m_JobProfileObj[i] = null;
		}
		m_JobProfileObj = null;
		
		m_LabelName = null;
		m_LabelLastConnect = null;		
		m_BtnVisit = null;		
		m_LogOnObj = null;
		m_LogOffObj = null;
		m_SprPvpLv = null;
		m_LabelPvpLv = null;		
		m_VisitBtnObj = null;		
		m_AcceptObj = null;		
		m_LabelLevel = null;		
		m_LabelScore = null;
		m_LabelFundNum = null;
		m_GuildMasterObj = null;
		m_GuildSubMasterObj = null;
	}
	
	/// <summary>
	/// This reads three text table entries, each giving two words through name and desc; m_bInit
	/// limits the lookups to the first call.
	/// </summary>
	private void Init() {
		if (m_bInit) {
        	return;
		}
		m_bInit = true;
		
		TextData tdata = null;
		
		tdata = FileManager.findTextDataFromId(174);
		lastConnectStr = tdata.name;//마지막 접속
		dayStr = tdata.desc;//일
		
		tdata = FileManager.findTextDataFromId(175);
		hourStr = tdata.name;//시간
		minStr = tdata.desc;//분
		
		tdata = FileManager.findTextDataFromId(176);
		secStr = tdata.name;//초
		lastStr = tdata.desc;//전
	}
	
	private void Start() {
		
		// Score and fund labels are shown only when the guild content type is not UNIT.
		if ((int)GeneralDefine.m_GuildContentT == (int)GeneralDefine.GuildContentT.UNIT) {
			m_LabelScore.gameObject.SetActive(false);
			m_LabelFundNum.gameObject.SetActive(false);
		}else {
			m_LabelScore.gameObject.SetActive(true);
			m_LabelFundNum.gameObject.SetActive(true);
		}
		
		Init();
		
	}

#endregion // MonoBehaviour-function
	
	//////////////////////////////////////////////////////////////////////////
#region [public function]

	public void SetInfo(GuildMemberUI.GuildMemberUnit info) {
		// The list sends SetInfo as soon as it activates a row, which can be before Start runs, so
		// the words used below are loaded here too.
		Init();
		
		m_Info = info;
		
		// Of the first three job objects, only the one whose index equals the job value is shown;
		// a job value outside 0 to 2 hides all three.
		for (int i=0; i<3; ++i) {
			if (i == (int)m_Info.m_JobT) {
				m_JobProfileObj[i].SetActive(true);
			}else {
				m_JobProfileObj[i].SetActive(false);
			}
		}
		
		m_VisitBtnObj.SetActive(true);		
		
		// GeneralDefine.m_SB is a shared StringBuilder, so its Length is set to zero before each
		// text is built.
		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("Lv.{0}", m_Info.m_Level);
		m_LabelLevel.text = GeneralDefine.m_SB.ToString();	
		
		// 경험치:
		TextData tdata = FileManager.findTextDataFromId(647);
		GeneralDefine.m_SB.Length = 0;
		// The n0 format adds group separators and no decimals; for example, 12345 becomes 12,345
		// under an English culture.
		GeneralDefine.m_SB.AppendFormat("{0} {1:n0}", tdata.name, m_Info.m_GuildExp);
		m_LabelScore.text = GeneralDefine.m_SB.ToString();
		
		// 길드창고:
		tdata = FileManager.findTextDataFromId(5259);
		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("{0} {1:n0}", tdata.name, m_Info.m_GuildFund);
		m_LabelFundNum.text = GeneralDefine.m_SB.ToString();
		
		GeneralDefine.m_SB.Length = 0;
		// An empty m_KakaoName shows m_Name alone; otherwise the text is m_KakaoName followed by
		// m_Name in parentheses.
		if (m_Info.m_KakaoName == string.Empty) {
			GeneralDefine.m_SB.AppendFormat("{0}", m_Info.m_Name);
		}else {
			GeneralDefine.m_SB.AppendFormat("{0} ({1})", m_Info.m_KakaoName, m_Info.m_Name);		
		}
		m_LabelName.text = GeneralDefine.m_SB.ToString();
		
		if (GeneralDefine.m_bShowPvPSprAndLabel) {
			// If no PvP entry exists for the level, the sprite and label keep whatever content
			// they had before.
			PvpExpData pvpExpdata = FileManager.findPvpExpFromId(m_Info.m_PvpLevel);
			if (pvpExpdata != null) {
				m_SprPvpLv.spriteName = pvpExpdata.SpriteName;
				UIHelper.SetContent(m_LabelPvpLv, pvpExpdata.NameID, false);
			}
		}else {
			m_SprPvpLv.gameObject.SetActive(false);
			m_LabelPvpLv.gameObject.SetActive(false);
		}
		
		// An m_OnOff of 0 shows the offline marker and 1 the online marker; any other value leaves
		// both markers as they were.
		if (m_Info.m_OnOff == 0) {
			m_LogOnObj.SetActive(false);
			m_LogOffObj.SetActive(true);
		}else if (m_Info.m_OnOff == 1) {
			m_LogOnObj.SetActive(true);
			m_LogOffObj.SetActive(false);
		}
		
		int days;
		int hours;
		int mins;
		int secs;
		days = hours = mins = secs = 0;
		// The four counts are filled from m_LastConnectSec through the ref parameters.
		CommonHelper.ConvertDateTime(m_Info.m_LastConnectSec, ref days, ref hours, ref mins, ref secs);
		
		// Only the largest nonzero unit and the next smaller one are shown. For example, 1 day, 2
		// hours and 30 minutes gives lastConnectStr, 1 with dayStr, 2 with hourStr, then lastStr,
		// and the minutes are dropped.
		if (days > 0) {
			//1일1시간전
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0}{1}{2}{3}{4}{5}{6}{7}{8}",  lastConnectStr, " ", days.ToString(), dayStr, " ", hours.ToString(), hourStr, " ", lastStr);
			m_LabelLastConnect.text = GeneralDefine.m_SB.ToString();
		}else if (hours > 0) {
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0}{1}{2}{3}{4}{5}{6}{7}{8}",  lastConnectStr, " ", hours.ToString(), hourStr, " ", mins.ToString(), minStr, " ", lastStr);
			m_LabelLastConnect.text = GeneralDefine.m_SB.ToString();
		}else if (mins > 0) {
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0}{1}{2}{3}{4}{5}{6}{7}{8}",  lastConnectStr, " ", mins.ToString(), minStr, " ", secs.ToString(), secStr, " ", lastStr);
			m_LabelLastConnect.text = GeneralDefine.m_SB.ToString();
		}else {
			GeneralDefine.m_SB.Length = 0;
			// Under a minute only seconds appear, so this format has six parts instead of nine.
			GeneralDefine.m_SB.AppendFormat("{0}{1}{2}{3}{4}{5}", lastConnectStr, " ", secs.ToString(), secStr, " ", lastStr);
			m_LabelLastConnect.text = GeneralDefine.m_SB.ToString();
		}
			
		// On the player's own row the UIButton component is disabled, while the visit button
		// object stays visible.
		if (m_Info.m_AccountId == PlayerDataManager.GetAccountID()) {
			m_BtnVisit.enabled = false;
		}else{
			m_BtnVisit.enabled = true;
		}
		
		// The master is matched by name, while sub masters below are matched by account id against
		// GuildManager's list.
		if (m_Info.m_Name == GuildManager.GetGuildMasterName()) {
			m_GuildMasterObj.SetActive(true);
		}else {
			m_GuildMasterObj.SetActive(false);
		}
		
		// The marker is cleared first because the loop can only turn it on.
		m_GuildSubMasterObj.SetActive(false);
		for (int i=0; i<GuildManager.GetSubMasterAccountList().Count; ++i) {
			if (GuildManager.GetSubMasterAccountList()[i] == m_Info.m_AccountId) {
				m_GuildSubMasterObj.SetActive(true);
			}
		}
		
	}
	
	
	private void KickGuildMemberOK() {
		
		// The master can never be kicked, and a sub master can be kicked only when the player's
		// nickname equals the master name.
		if (GuildManager.GetGuildMasterName() == m_Info.m_Name) {			
			UIHelper.PopupUI_SmallOk(5277, null);//길드마스터는 퇴출 할 수 없습니다.
			return;
		}else if (GuildManager.GetGuildMasterName() != PlayerDataManager.GetNickName() && 
				  GuildManager.IsSubGuildMaster(m_Info.m_AccountId)) {
			UIHelper.PopupUI_SmallOk(5279, null);//부길드마스터는 퇴출 할 수 없습니다.
			return;
		}
		
		if (DebugForTestUI.IsLocalTest()) {
				//퇴출되었습니다.			
			GuildManager.SetCurMemberNum(GuildManager.GetCurMemberNum()-1);
				
			UIHelper.PopupUI_SmallOk(627, null);
			
			GameObject objUI = GameObject.Find("03_GuildMember");
			if (objUI != null) {
				GuildMemberUI guildMemberUI = objUI.GetComponent<GuildMemberUI>();
				if (guildMemberUI != null) {
					guildMemberUI.RecvRemoveInGuildMember(m_Info.m_AccountId);
				}else {
					Debug.Log("Error : Not Found GuildMemberUI Script");
				}
			}else {
				Debug.Log("Error : Not Found 03_GuildMember");
			}
		}else {
			HttpSendHelper.Instance.SendMsg_KickGuildMember(GuildManager.GetGuildID(), m_Info.m_AccountId);
		}
	}
	
	public void KickGuildMember() {
		// The kick runs only if the player confirms; the member name is passed in for the message.
		UIHelper.PopupUI_SmallSell(626, new PopUpSmallSelUI.FuncOK(KickGuildMemberOK), null, m_Info.m_Name);//()님을 퇴출 하시겠습니까?		
	}
	
	public void VisitGuildMember() {
		// FriendUserInfo is filled before the lobby is told to enter guild visit state. Outside
		// local test mode, the visited player's info is then requested with its id.
		FriendUserInfo.SetInfo(m_Info.m_JobT, m_Info.m_AccountId, m_Info.m_Name);
		
		GameObject objLobbyUI = GameObject.Find("_LobbyScene");
		if (objLobbyUI != null) {
			objLobbyUI.SendMessage("SetVisitState", eVisitState.Guild);
		}
		
		if (!DebugForTestUI.IsLocalTest()) {
			HttpSendHelper.Instance.SendMsg_PlayerInfo(FriendUserInfo.GetUID(), 1);
		}
	}
	
	/// <summary>
	/// 방문버튼 누르면 강퇴, 방문 목록 먼저 나온다
	/// </summary>
	public void PushVisitBtn() {
		
		// Masters and sub masters get the same menu of kick and visit, and choosing kick asks once
		// more for confirmation; everyone else visits directly.
		if (GuildManager.IsGuildMaster()){//길마		
			UIHelper.PopupUI_SmallSellEX2(null, KickGuildMember, VisitGuildMember, 160,
										  false, 625,
										  false, 625,
										  true, 624, false);
		}else if (GuildManager.IsSubGuildMaster()){//부길마
			UIHelper.PopupUI_SmallSellEX2(null, KickGuildMember, VisitGuildMember, 160,
										  false, 625,
										  false, 625,
										  true, 624, false);
		}else { //바로 방문
			VisitGuildMember();
		}		
	}
#endregion // public function
	
  //////////////////////////////////////////////////////////////////////////
#region [private function]
	
	private void Update() {
		// activeSelf is checked so that SetActive runs only when the state changes, which keeps
		// the markers following m_OnOff if the record changes after SetInfo.
		if (m_Info.m_OnOff == 0) {
			if (m_LogOnObj.activeSelf) {
				m_LogOnObj.SetActive(false);
			}
			if (!m_LogOffObj.activeSelf) {
				m_LogOffObj.SetActive(true);
			}
		}else if (m_Info.m_OnOff == 1) {
			if (!m_LogOnObj.activeSelf) {
				m_LogOnObj.SetActive(true);
			}
			if (m_LogOffObj.activeSelf) {
				m_LogOffObj.SetActive(false);
			}
		}
	}
	
#endregion // private function
}
