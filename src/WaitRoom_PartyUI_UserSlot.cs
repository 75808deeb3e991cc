/*
 * Drives one slot of the party wait room, which shows either a joined member or an empty place
 * with invite controls. ChangeState decides which child objects are visible and clears per-member
 * fields when the slot empties. SetUserInfo copies a PartyUserInfo into the labels, job icon,
 * guild mark, profile image and PvP rank, then picks Host or NotHost and switches to SubClass for
 * a sub hero. The parent WaitRoom_PartyUI supplies the stage type and receives AI removal in local
 * tests. Update hides the chat bubble when its timer runs out and, once after each enable, sets
 * whether the random buff display is shown.
 */
using UnityEngine;
using System.Collections;

public class WaitRoom_PartyUI_UserSlot : MonoBehaviour
{
	/// <summary>
	/// Empty offers the invite buttons and EmptyHideInvite hides them. FindUser shows the cancel
	/// button and the matching indicator while an invite is pending. SubClass is entered after Host
	/// or NotHost for a sub hero, so the join objects from that earlier state stay visible.
	/// </summary>
	public enum State
	{
		None = -1,
		Empty = 0,
		EmptyHideInvite,
		Host,
		NotHost,
		FindUser,
		SubClass,
	}

	public Popup_PlayerInfoUI m_PopupPlayer;

	public WaitRoom_PartyUI m_ParentScript;

	public GameObject	m_JoinSlotObj;
	public GameObject	m_JoinStateHost;
	public GameObject	m_JoinStateMember;
	public UILabel		m_LabelMemberState;

	public GameObject[] m_JobObj;

	public GameObject	m_UITextureProfileObj;				// 프로필사진 숨김 기능을 위해서 직접 넣었습니다.(Undergarment)
	public UITexture	m_UITextureProfile;
	
	public UILabel		m_LabelJoinLv;
	public UILabel		m_LabelJoinName;
	public UILabel		m_LabelSubClassRevival;				// 보조캐릭터 복귀
	public UILabel		m_LabelRandomBuff;
	public GameObject	m_RandomBuffEff;
	public GameObject	m_ChatObj;
	public UILabel		m_LabelChat;

	public UILabel		m_LabelGuildName;					// Party ui에서 길드표시
	public GuildFriendMark m_GuildMark;						// Party ui에서 길드표시

	public UILabel		m_LabelGameMaster;
	public UILabel		m_LabelInviteBtn;
	public UILabel		m_LabelInvitebyNickBtn;
	public UILabel		m_LabelCancelInviteBtn;
	public GameObject	m_SubClassRevivalBtn;

	public GameObject	m_EmptySlotObj;
	public GameObject	m_EmptyInviteBtnObj;
	public GameObject	m_EmptyInvitebyNickBtnObj;
	public GameObject	m_EmptyCancelBtnObj;
	public GameObject	m_EmptyRanMachingObj;

	public UISprite		m_SprPvpLv;
	public UILabel		m_LabelPvpLv;

	private WaitRoom_PartyUI.PartyUserInfo m_UserInfo;
	private int m_AccountID;
	private string m_NickName;
	private EnumDefine.JobT m_JobT;
	/// <summary>
	/// Nickname of the player with a pending invite. CancelInviteUser sends it to the server, and
	/// the Empty, EmptyHideInvite, Host and NotHost states clear it.
	/// </summary>
	private string m_FindUserNickName = string.Empty;
	private State m_CurState;
	private int m_RandomBuffId;
	/// <summary>
	/// Seconds left for the chat bubble. PrintPartyChat sets it and Update counts it down.
	/// </summary>
	private float m_ChatTimer;
	/// <summary>
	/// Set on enable so that the next Update decides once whether the random buff display is shown.
	/// </summary>
	private bool m_bRefreshRandomBuffObj = false;
	private bool m_IsReady;
	private bool m_IsSubHero = false;

	public EnumDefine.JobT	GetJobT()
	{
		return m_JobT;
	}
	public bool GetReadyState()
	{
		return m_IsReady;
	}

	public bool GetSubHero()
	{
		return m_IsSubHero;
	}

	public string GetFindUserNickName()
	{
		return m_FindUserNickName;
	}

	public int GetAccountID()
	{
		return m_AccountID;
	}

	public WaitRoom_PartyUI.PartyUserInfo GetUserInfo()
	{
		return m_UserInfo;
	}

	public string GetNickName()
	{
		return m_NickName;
	}

	public State GetCurState()
	{
		return m_CurState;
	}

	void Awake ()
	{
		m_ChatTimer = 0f;
		UIHelper.ResetUILabelContent(m_LabelMemberState);
		UIHelper.ResetUILabelContent(m_LabelJoinLv);
		UIHelper.ResetUILabelContent(m_LabelJoinName);
		UIHelper.ResetUILabelContent(m_LabelRandomBuff);
		UIHelper.ResetUILabelContent(m_LabelChat);
		UIHelper.ResetUILabelContent(m_LabelGuildName);
		UIHelper.ResetUILabelContent(m_LabelGameMaster);
		UIHelper.ResetUILabelContent(m_LabelInviteBtn);
		UIHelper.ResetUILabelContent(m_LabelInvitebyNickBtn);
		UIHelper.ResetUILabelContent(m_LabelCancelInviteBtn);
		UIHelper.ResetUILabelContent(m_LabelPvpLv);
		UIHelper.ResetUILabelContent(m_LabelSubClassRevival);

		// Clears two labels found by child path, which have no serialized field.
		UIHelper.SetLabelContent(this.gameObject, "IsJoinedUser/01_ClassIcon/Label", string.Empty);
		UIHelper.SetLabelContent(this.gameObject, "IsNotJoinedUser/Label_Name", string.Empty);
	}

	void OnDestroy ()
	{
		m_PopupPlayer			= null;

		m_JoinSlotObj			= null;
		m_JoinStateHost			= null;
		for(int index = 0; index < m_JobObj.Length; index++)
		{
			m_JobObj[index] = null;
		}
		m_JobObj				= null;
		m_UITextureProfileObj	= null;
		m_UITextureProfile		= null;
		m_LabelJoinLv			= null;
		m_LabelJoinName			= null;
		m_LabelSubClassRevival	= null;
		m_LabelRandomBuff		= null;
		m_RandomBuffEff			= null;
		m_ChatObj				= null;
		m_LabelChat				= null;
		m_EmptySlotObj			= null;
		m_EmptyInviteBtnObj		= null;
		m_EmptyInvitebyNickBtnObj	= null;
		m_EmptyCancelBtnObj		= null;
		m_EmptyRanMachingObj	= null;
		m_SprPvpLv				= null;
		m_LabelPvpLv			= null;
		m_LabelGuildName		= null;
		m_GuildMark				= null;
		m_LabelGameMaster		= null;
		m_LabelInviteBtn		= null;
		m_LabelInvitebyNickBtn	= null;
		m_LabelCancelInviteBtn	= null;
	}

	/// <summary>
	/// Closes any open player popup whenever the slot is shown again.
	/// </summary>
	void OnEnable()
	{
		m_bRefreshRandomBuffObj		= true;
		AllInfoHide();
	}

	void Start ()
	{
		UIHelper.SetContent(m_LabelGameMaster, 717);
		UIHelper.SetContent(m_LabelInviteBtn, 185);
		UIHelper.SetContent(m_LabelInvitebyNickBtn, 718, true);
		UIHelper.SetContent(m_LabelCancelInviteBtn, 265);
		UIHelper.SetContent(m_LabelSubClassRevival, 5284);
	}

	public void SetEmpty()
	{
		ChangeState(State.Empty);
	}

	public void SetEmptyHideInvite()
	{
		ChangeState(State.EmptyHideInvite);
	}

	/// <summary>
	/// A ready member's button is disabled and its label takes the button's disabled colour. A
	/// member who is not ready gets the default colour back. Both cases use text 936, with the
	/// extra flag only when ready.
	/// </summary>
	public void SetReadyState(bool IsReady)
	{
		m_IsReady = IsReady;
		m_JoinStateMember.GetComponent<UIButton>().isEnabled = !IsReady;

		if(m_IsReady == true)
		{
			UIHelper.SetLabelContent(m_LabelMemberState, 936, true);
			m_LabelMemberState.color = m_JoinStateMember.GetComponent<UIButton>().disabledColor;
		}
		else
		{
			UIHelper.SetLabelContent(m_LabelMemberState, 936);
			m_LabelMemberState.color = m_JoinStateMember.GetComponent<UIButton>().defaultColor;
		}
	}

	public void ShowInfo(bool isShow)
	{
		// Slots without a member open no popup. Because ChangeState sets m_CurState before calling
		// this, its ShowInfo(false) calls in the empty states return here, and AllInfoHide does
		// the hiding.
		if(m_CurState == State.EmptyHideInvite)
		{
			return;
		}
		if(m_CurState == State.Empty)
		{
			return;
		}
		if(m_CurState == State.FindUser)
		{
			return;
		}

		SndManager.PlaySnd(155);

		// The second argument tells the popup whether this slot holds the local player's account.
		m_PopupPlayer.SetInfoState(isShow, m_AccountID == PlayerDataManager.GetAccountID());
	}

	public void AllInfoHide()
	{
		m_PopupPlayer.AllInfoHide();
	}
	public void FindUser(string findUserNickName)
	{
		m_FindUserNickName = findUserNickName;

		ChangeState(State.FindUser);
	}

	/// <summary>
	/// Coroutine that waits for the download. On success it replaces the default texture that
	/// SetUserInfo set first. On error it logs the path and keeps the default.
	/// </summary>
	IEnumerator LoadProfileImg( string profilePath )
	{
		WWW www = new WWW( profilePath );

		yield return www;

		if( string.IsNullOrEmpty( www.error ) )
			m_UITextureProfile.mainTexture = www.texture;
		else
		{
			SDebug.Log("Image Load Error : " + www.error + ", path :" + profilePath );
		}

		www.Dispose();
		www = null;
	}

	/// <summary>
	/// Stores the member's identity before ChangeState runs, because the Empty states clear these
	/// fields and the later states keep them.
	/// </summary>
	public void SetUserInfo(WaitRoom_PartyUI.PartyUserInfo info)
	{
		m_UserInfo				= info;
		m_IsSubHero				= (info.subHero == 1);
		m_AccountID				= info.accountID;
		m_NickName				= info.nickName.ToString();
		m_JobT					= info.jobT;

		m_JoinSlotObj.SetActive(true);
		m_EmptySlotObj.SetActive(false);

		m_PopupPlayer.SetInfo(info.jobT, info.nickName, info.accountID, info.strguildname);

		m_ChatObj.SetActive(false);
		m_RandomBuffEff.SetActive(false);

		SetReadyState(info.isReady);
		
		// Only the job object whose index equals the job value is active; e.g. job 2 shows
		// m_JobObj[2] and hides the rest.
		for(int i = 0; i < m_JobObj.Length; i++)
		{
			if(i == (int)info.jobT)
			{
				m_JobObj[i].SetActive(true);
			}
			else
			{
				m_JobObj[i].SetActive(false);
			}
		}

		// Guild Mark
		SetGuild( info.strguildname, info.imark1, info.imark2 );

		if( GeneralDefine.m_bUseProfileImg )
		{
			m_UITextureProfileObj.SetActive(true);
			// The default texture is set first, so the image from a previous member is not left on
			// screen while a new one loads or when there is no profile.
			m_UITextureProfile.mainTexture = UtilManager.Instance.m_DefaultProfileTex;

			if ( info.bShowProfile )
			{
				if ( !string.IsNullOrEmpty( info.profile ) )
				{
					StartCoroutine ( LoadProfileImg( info.profile ) );
				}
			}
		}
		else
		{
			m_UITextureProfileObj.SetActive(false);
		}
		
		UIHelper.SetLabelContent(this.gameObject, "IsJoinedUser/01_ClassIcon/Label", EnumDefine.m_JobTTexIDs[(int)info.jobT]);

		// Resets the shared StringBuilder by length before reuse; level 35 gives "Lv 35".
		GeneralDefine.m_SB.Length	= 0;
		GeneralDefine.m_SB.Append("Lv ");
		GeneralDefine.m_SB.Append(info.level.ToString());

		m_LabelJoinLv.text		= GeneralDefine.m_SB.ToString();
		m_LabelJoinName.text	= m_NickName;

		if( GeneralDefine.m_bShowPvPSprAndLabel )
		{
			PvpExpData pvpData = FileManager.findPvpExpFromId(info.pvpLevel);
			// If no PvP entry exists for the level, the sprite and label keep what they showed
			// before.
			if (pvpData != null)
			{
				m_SprPvpLv.spriteName = pvpData.SpriteName;
				UIHelper.SetContent(m_LabelPvpLv, pvpData.NameID);
			}
		}
		else
		{
			m_SprPvpLv.gameObject.SetActive( false );
			m_LabelPvpLv.gameObject.SetActive( false );
		}

		if(info.isHost)
		{
			ChangeState(State.Host);
		}
		else
		{
			ChangeState(State.NotHost);
		}

		// A sub hero ends in SubClass, which overrides the Host or NotHost state just chosen.
		if( m_IsSubHero )
		{
			ChangeState(State.SubClass);
		}
	}

	private void SetGuild( string strname, int Mark1, int Mark2)
	{
		m_LabelGuildName.text			= strname;
		m_GuildMark.SetMark( strname, Mark1, Mark2 );
	}

	public void ResetRandomBuff()
	{
		m_RandomBuffId					= 0;
		m_LabelRandomBuff.text			= string.Empty;
		m_RandomBuffEff.SetActive(false);
	}

	public void SetRandomBuff(int buffId, string desc)
	{
		// PVP_TEAM and GVG stages show no random buff, so the buff is cleared instead of set.
		if(m_ParentScript.GetStageClearT() == EnumDefine.StageClearT.PVP_TEAM
			|| m_ParentScript.GetStageClearT() == EnumDefine.StageClearT.GVG)
		{
			ResetRandomBuff();
		}
		else
		{
			m_RandomBuffId					= buffId;
			UIHelper.SetContent(m_LabelRandomBuff, desc);
		}
	}

	public void PushSubClass()
	{
		// Opens the sub job join UI through the lobby scene and hands it this slot's parent.
		// Nothing happens if the scene object is not found.
		GameObject lobbyScene = GameObject.Find("_LobbyScene");

		if(lobbyScene != null)
		{
			LobbyScene lobbyScript = lobbyScene.GetComponent<LobbyScene>();

			lobbyScript.GetSubJobJoinUI().gameObject.SetActive(true);
			lobbyScript.GetSubJobJoinUI().SendMessage("SetWaitRoom", m_ParentScript);
			lobbyScript.GetSubJobJoinUI().SendMessage("SetInfo");
		}
	}

	public void CancelSubClass()
	{
		if(m_CurState == State.SubClass)
		{
			// Acts only on a SubClass slot. A local test removes the AI directly through the
			// parent; otherwise the room ID, job and stage ID are sent as unsigned values.
			if(DebugForTestUI.IsLocalTest() == true)	// 로컬테스트시는 타이머 없으니까 바로 보낸다.
			{
				m_ParentScript.RecvAiDeleteRoom(m_AccountID, m_JobT);
			}
			else
			{
				TcpSendHelper.Instance.sendMsg_AiDelRoom(
					(uint)PlayerDataManager.GetRoomID(), 
					(uint)(int)m_JobT, 
					(uint)m_ParentScript.GetStageID()
					);
			}
		}
	}

	public void FlashBackEff()
	{
		// Turning the effect off and on in one call runs its enable again, so it replays from the
		// start.
		m_RandomBuffEff.SetActive(false);
		m_RandomBuffEff.SetActive(true);
	}

	public void PrintPartyChat(string msg)
	{
		m_ChatObj.SetActive(true);
		m_LabelChat.text		= msg;
		SndManager.PlaySnd(26);
		
		// Each new message restarts the full display time, so a message that follows quickly
		// extends how long the bubble stays.
		m_ChatTimer = GeneralDefine.m_PartyChatDispTimeMax;
	}

	public void ChangeState(State state)
	{
		m_CurState = state;
		// Any open popup is closed before the visible objects change.
		AllInfoHide();

		if(state == State.Empty)
		{
			m_FindUserNickName		= string.Empty;
			m_AccountID				= 0;
			m_NickName				= string.Empty;

			SetReadyState(false);
			ShowInfo(false);

			m_EmptySlotObj.SetActive(true);
			m_JoinSlotObj.SetActive(false);
			m_EmptyInviteBtnObj.SetActive(true);
			m_EmptyInvitebyNickBtnObj.SetActive(true);
			m_EmptyCancelBtnObj.SetActive(false);
			m_EmptyRanMachingObj.SetActive(false);
			m_SubClassRevivalBtn.SetActive(false);

			// True only when the mode is none of PVP_TEAM, PVP_PRIVATE, TRAINING, GVG or
			// GVG_SIEGE.
			bool bIsPvePmcStage = (PlayerDataManager.GetGameModeT() != EnumDefine.GameModeT.PVP_TEAM
				&& PlayerDataManager.GetGameModeT() != EnumDefine.GameModeT.PVP_PRIVATE
				&& PlayerDataManager.GetGameModeT() != EnumDefine.GameModeT.TRAINING)
				&& (PlayerDataManager.GetGameModeT() != EnumDefine.GameModeT.GVG && PlayerDataManager.GetGameModeT() != EnumDefine.GameModeT.GVG_SIEGE);

			// The revival button appears only when the local player is the host and sub class
			// revival is enabled.
			if(bIsPvePmcStage && PlayerDataManager.GetHostAccountID() == PlayerDataManager.GetAccountID() && GeneralDefine.m_bSubClassRevival)	// Host이고 보조캐릭터 부활이 허용된 경우
			{
				m_SubClassRevivalBtn.SetActive(true);
			}
		}
		else if(state == State.EmptyHideInvite)
		{
			// Clears the same fields as Empty but leaves the ready state as it is.
			m_FindUserNickName		= string.Empty;
			m_AccountID				= 0;
			m_NickName				= string.Empty;

			ShowInfo(false);

			m_EmptySlotObj.SetActive(true);
			m_JoinSlotObj.SetActive(false);
			m_EmptyInviteBtnObj.SetActive(false);
			m_EmptyInvitebyNickBtnObj.SetActive(false);
			m_EmptyCancelBtnObj.SetActive(false);
			m_EmptyRanMachingObj.SetActive(false);
			m_SubClassRevivalBtn.SetActive(false);
		}
		else if(state == State.Host)
		{
			m_FindUserNickName		= string.Empty;
		
			m_JoinStateHost.SetActive(true);
			m_JoinStateMember.SetActive(false);
			m_SubClassRevivalBtn.SetActive(false);
		}
		else if(state == State.NotHost)
		{
			m_FindUserNickName		= string.Empty;
		
			m_JoinStateHost.SetActive(false);
			m_JoinStateMember.SetActive(true);
			m_SubClassRevivalBtn.SetActive(false);
		}
		else if(state == State.FindUser)
		{
			// Leaves the join slot object as it is and sets the empty slot's name label to text 2.
			m_EmptySlotObj.SetActive(true);
			m_EmptyInviteBtnObj.SetActive(false);
			m_EmptyInvitebyNickBtnObj.SetActive(false);
			m_EmptyCancelBtnObj.SetActive(true);
			m_EmptyRanMachingObj.SetActive(true);
			m_SubClassRevivalBtn.SetActive(false);
			UIHelper.SetLabelContent(this.gameObject, "IsNotJoinedUser/Label_Name", 2);
		}
		else if(state == State.SubClass)
		{
			m_SubClassRevivalBtn.SetActive(false);
		}
	}

	public void CancelInviteUser()
	{
		// The server is told about the cancel except in a local test, and the slot empties in both
		// cases.
		if(DebugForTestUI.IsLocalTest() == false)
		{
			TcpSendHelper.Instance.sendMsg_GameModeInviteCancelCallReq(
				(int)m_ParentScript.GetStageClearT(), 
				PlayerDataManager.GetNickName(), 
				m_FindUserNickName
			);
		}

		SetEmpty();
	}

	// Update is called once per frame
	void Update ()
	{
		// Runs once after each enable: the parent of the buff effect is hidden for PVP_TEAM and
		// GVG stages and shown otherwise.
		if(m_bRefreshRandomBuffObj == true)
		{
			if(m_ParentScript.GetStageClearT() == EnumDefine.StageClearT.PVP_TEAM
				|| m_ParentScript.GetStageClearT() == EnumDefine.StageClearT.GVG)
			{
				m_RandomBuffEff.transform.parent.gameObject.SetActive(false);
			}
			else
			{
				m_RandomBuffEff.transform.parent.gameObject.SetActive(true);
			}

			m_bRefreshRandomBuffObj	= false;
		}

		// Counts down only while the bubble is visible. For example, a display time of 3 seconds
		// at 60 frames per second hides it after about 180 frames, then resets the timer to zero.
		if(m_ChatObj.activeSelf)
		{
			m_ChatTimer -= Time.deltaTime;

			if(m_ChatTimer <= 0f)
			{
				m_ChatObj.SetActive(false);
				m_ChatTimer = 0f;
			}
		}
	}
}
