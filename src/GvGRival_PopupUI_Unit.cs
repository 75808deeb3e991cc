/*
 * Fills one row of a GvG rival member list from a GvGManager.MemberUnit and lets the player visit
 * that member. SetInfo shows the job icon, the guild name and mark, and a "Lv.N Name" label, and
 * disables the visit button when the member is the local account. PushVisitBtn reads the m_Info
 * that SetInfo stored, so SetInfo must run first. In the lobby it sets the lobby's visit state and
 * requests player info. In town it puts a touch cooldown on the local hero and requests base
 * character info. Start caches the last-connection text pieces from text records 174 to 176.
 */
using UnityEngine;

public class GvGRival_PopupUI_Unit : cUIScrollListBase
{
	//-------------------------------------------------------------------------------------------
	private GvGManager.MemberUnit m_Info;

	/// <summary>
	/// One object per job, indexed by the integer value of MemberUnit.m_JobT. SetInfo reads indexes
	/// 0 to 2, so the array needs at least three entries.
	/// </summary>
	public GameObject[] m_JobProfileObj;
	public UILabel m_LabelName;
	public UILabel m_LabelLastConnect;
	public UILabel m_LabelVisitBtn;
	public GameObject m_VisitBtnObj;
	public UILabel m_LabelGuildName;
	public GuildFriendMark m_GuildMark;

	// 접속시간 관련 스트링은 한번만 참조하도록 load 시에 해둔다.
	private string lastConnectStr;
	private string dayStr;
	private string hourStr;
	private string minStr;
	private string secStr;
	private string lastStr;

	//-------------------------------------------------------------------------------------------
	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelName);
		UIHelper.ResetUILabelContent(m_LabelLastConnect);
		UIHelper.ResetUILabelContent(m_LabelVisitBtn);
		UIHelper.ResetUILabelContent(m_LabelGuildName);
	}

	//-------------------------------------------------------------------------------------------
	void OnDestroy()
	{
		m_Info = null;
		// Drops every reference this row holds. The loop clears each entry of the
		// inspector-assigned array before the array itself is dropped.
		for(int i = 0; i < m_JobProfileObj.Length; ++i)
		{
			m_JobProfileObj[i] = null;
		}
		m_JobProfileObj = null;
		m_LabelName = null;
		m_LabelLastConnect = null; 
		m_LabelVisitBtn = null;
		m_VisitBtnObj = null;
		m_LabelGuildName = null;
		m_GuildMark = null;
	}

	//-------------------------------------------------------------------------------------------
	// Use this for initialization
	void Start () 
	{
		// Sets the visit button caption from text record 177.
		UIHelper.SetLabelContent(m_LabelVisitBtn, 177, false);


		//"마지막 접속 : "
		//"%d일 %d시간 %d분 %d초 전"
		TextData data = null;
		// Each text record supplies two strings, name and desc, so three records give the six
		// pieces of the last-connection text. If a record is missing, data is null and reading
		// name throws.
		data = FileManager.findTextDataFromId(174);
		lastConnectStr = data.name;
		dayStr = data.desc;

		data = FileManager.findTextDataFromId(175);
		hourStr = data.name;
		minStr = data.desc;

		data = FileManager.findTextDataFromId(176);
		secStr = data.name;
		lastStr = data.desc;
	}
	
	//-------------------------------------------------------------------------------------------
	public void SetInfo(GvGManager.MemberUnit info)
	{
		m_Info = info;
		// 직업 표시
		for(int i = 0; i < 3; ++i)
		{
			// Only the object whose index equals the job value stays active. For example, a job
			// value of 1 activates entry 1 and hides 0 and 2. A value outside 0 to 2 hides all
			// three.
			if(i == (int)m_Info.m_JobT)
				m_JobProfileObj[i].SetActive(true);
			else
				m_JobProfileObj[i].SetActive(false);
		}

		// 길드 표시
		SetGuild(info.m_strGuildName, info.m_EmblemLayer1, info.m_EmblemLayer2);

		// 방문하기 버튼
		m_VisitBtnObj.SetActive(true);

		// GeneralDefine.m_SB is a shared StringBuilder, so setting Length to 0 clears text left by
		// its last user before formatting. For example, level 35 and name Hero give "Lv.35 Hero".
		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("Lv.{0} {1}", m_Info.m_Level, m_Info.m_Name);
		m_LabelName.text = GeneralDefine.m_SB.ToString();



		// 상대 	
		if(m_Info.m_AccountId == PlayerDataManager.GetAccountID())
		{	// 자기 자신이면 방문버튼 끄기
			// Own row: the button is disabled and its label takes the button's disabled color so
			// the text matches. If the object has no UIButton, nothing changes.
			UIButton btn = m_VisitBtnObj.GetComponent<UIButton>();
			if(btn != null)
			{
				btn.isEnabled = false;
				m_LabelVisitBtn.color = btn.disabledColor;
			}
		}
		else
		{
			// SetInfo can run again on the same row for another member, so the disabled state set
			// for the local account has to be undone here.
			UIButton btn = m_VisitBtnObj.GetComponent<UIButton>();
			if(btn != null)
			{
				btn.isEnabled = true;
				m_LabelVisitBtn.color = btn.defaultColor;
			}
		}
	}

	//-------------------------------------------------------------------------------------------
	// parameter : 길드이름, 1레이어색, 2레이어색
	private void SetGuild(string strname, int Mark1, int Mark2)
	{
		// Shows the guild name, then passes the same name and both emblem layer values to the
		// guild mark.
		m_LabelGuildName.text = strname;
		m_GuildMark.SetMark(strname, Mark1, Mark2);
	}

	//-------------------------------------------------------------------------------------------
	public void PushVisitBtn()
	{
		// 내 위치에 따라서 getUserInfo 패킷의 요구 패킷의 정보를 수정함
		if(PlayHelper.IsLobbyScene())
		{
			// 방문하기 버튼을 눌렀을때에 Visit State를 정하는 부분.
			GameObject gob = GameObject.Find("_LobbyScene");
			// The message goes out only if an object named _LobbyScene exists. The request below
			// is sent either way.
			if(gob != null)
			{
				gob.SendMessage("SetVisitState", eVisitState.GvGEntryReady);
			}

            // Under local UI tests no request is sent, so only the visit state changes.
            if (!DebugForTestUI.IsLocalTest())
            {
                //상대 캐릭터 정보 (AccountId) 요구 패킷 / 결과 Packet_UserInfo_With_Out_Item / PROTO_ID : GAME_PB.PlayerInfoRes
                HttpSendHelper.Instance.SendMsg_PlayerInfo(m_Info.m_AccountId, 5);
            }
		}
		else if(PlayHelper.IsTownMode())
		{
            if (!DebugForTestUI.IsLocalTest())
            {
                // A one-second touch cooldown is set on the local hero before the request, but
                // only when the hero control and its TownHeroCtrl exist.
                if (CtrlManager.m_MyHeroCtrl != null)
                {
                    TownHeroCtrl heroCtrl = CtrlManager.m_MyHeroCtrl.GetComponent<TownHeroCtrl>();
                    if (heroCtrl != null)
                        heroCtrl.SetCharTouchCoolTime(1.0f);
                }


                //상대 캐릭터 정보 (JobT and Name) 요구 패킷 / 결과 Packet_Town_User_Base_Info / PROTO_ID : GAME_PB.PlayerBaseInfoRes
                HttpSendHelper.Instance.SendMsg_CharacterInfo(m_Info.m_AccountId, (int)m_Info.m_JobT, m_Info.m_Name);
            }
		}
	}

	//-------------------------------------------------------------------------------------------
	// Update is called once per frame
	void Update () 
	{
	
	}
}
