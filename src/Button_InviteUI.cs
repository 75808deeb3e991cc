using UnityEngine;

/// <summary>
/// The lobby button that stands for a pending invitation (CommonUI.ButtonInviteUI). It keeps the
/// invited room (game mode, room, stage and password); a press joins that room, and the invitation
/// is dropped when it is joined or when the inviter takes it back.
/// </summary>
public class Button_InviteUI : MonoBehaviour
{
	EnumDefine.GameModeT	m_InviteGameModeT = EnumDefine.GameModeT.None;
	int						m_InviteRoomID = 0;
	int						m_InviteStageID = 0;
	string					m_InvitePassword = string.Empty;

	void Awake()
	{
		// Kept across scene loads with the other shared panels, and the invitation with it.
		DontDestroyOnLoad(gameObject);
	}

	public void SetInfo(EnumDefine.GameModeT gameModeT, int roomID, int stageID, string password)
	{
		m_InviteGameModeT = gameModeT;
		m_InviteRoomID = roomID;
		m_InviteStageID = stageID;
		m_InvitePassword = password;
	}

	/// <summary>
	/// 0 while no invitation is pending.
	/// </summary>
	public int GetInviteRoomID()
	{
		return m_InviteRoomID;
	}

	public EnumDefine.GameModeT GetInviteGameModeT()
	{
		return m_InviteGameModeT;
	}

	/// <summary>
	/// Stage missions and raids are party rooms on the game server.
	/// </summary>
	public void PushInviteMissionBtn()
	{
		JoinPartyRoom();
	}

	public void PushInviteRaidBtn()
	{
		JoinPartyRoom();
	}

	/// <summary>
	/// Team battles are rooms on the PvP server.
	/// </summary>
	public void PushInvitePvpTeamBtn()
	{
		if (m_InviteRoomID <= 0)
		{
			return;
		}

		PlayerDataManager.SetGameModeT(m_InviteGameModeT);
		PlayerDataManager.SetRoomID(m_InviteRoomID);

		UIHelper.HideInviteParty();

		if (NetworkHelper.bNetworkOnOff == false)
		{
			return;
		}

		if (TcpNetworks.Instance.GetConnectState() == TcpNetworks.ConnectionState.Connected)
		{
			TcpSendHelper.Instance.sendMsg_PvPJoinRoom((uint)m_InviteRoomID, (uint)m_InviteGameModeT);
		}
		else
		{
			TcpNetworks.Instance.InitConnect(TcpNetworks.ConnectT.PVP_JOINROOM, NetworkHelper.tcppvpport_,
				NetworkHelper.tcpippvp_, (uint)m_InviteRoomID, (uint)m_InviteGameModeT);
		}
	}

	/// <summary>
	/// Joins as an invited member, so the room's password is not asked for.
	/// </summary>
	void JoinPartyRoom()
	{
		if (m_InviteRoomID <= 0)
		{
			return;
		}

		PlayerDataManager.SetGameModeT(m_InviteGameModeT);
		PlayerDataManager.SetGameRoomT(EnumDefine.GameRoomT.PARTY);
		PlayerDataManager.SetStageID(m_InviteStageID);
		PlayerDataManager.SetRoomID(m_InviteRoomID);
		PlayerDataManager.SetPassword(m_InvitePassword);

		UIHelper.HideInviteParty();

		if (NetworkHelper.bNetworkOnOff == false)
		{
			return;
		}

		if (TcpNetworks.Instance.GetConnectState() == TcpNetworks.ConnectionState.Connected)
		{
			TcpSendHelper.Instance.sendMsg_JoinRoom((uint)m_InviteRoomID, (uint)m_InviteGameModeT, (uint)m_InviteStageID, true);
		}
		else
		{
			TcpNetworks.Instance.InitConnect(TcpNetworks.ConnectT.PARTY_JOINROOM, NetworkHelper.tcpport_,
				NetworkHelper.tcpip_, (uint)m_InviteRoomID, (uint)m_InviteGameModeT, (uint)m_InviteStageID, true);
		}
	}

	/// <summary>
	/// The invitation is over: the inviter (nickname) took it back, or, with an empty nickname,
	/// the invited room was joined. The button hides until the next invitation.
	/// </summary>
	public void RecvCancelInvite(string nickName)
	{
		if (string.IsNullOrEmpty(nickName) == false)
		{
			SDebug.Log("Invite Canceled by " + nickName);
		}

		m_InviteGameModeT = EnumDefine.GameModeT.None;
		m_InviteRoomID = 0;
		m_InviteStageID = 0;
		m_InvitePassword = string.Empty;

		UIHelper.HideInviteParty();
	}
}
