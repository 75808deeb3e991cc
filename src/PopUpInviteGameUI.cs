using UnityEngine;

/// <summary>
/// The popup of an invitation into another player's room (UIManager.CommonUI.PopUpInviteGameUI,
/// opened by UIHelper.PopupUI_InviteParty). The invitation is kept by the floating invite button
/// (Button_InviteUI), which joins the room: OK joins it at once, cancel drops it.
/// </summary>
public class PopUpInviteGameUI : MonoBehaviour
{
	EnumDefine.GameModeT	m_GameModeT		= EnumDefine.GameModeT.None;

	void Awake()
	{
		// Kept across scene loads, so one instance serves every scene.
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// info: game mode, room id, stage id and password of the invited room.
	/// </summary>
	public void SetInviteInfo(object[] info)
	{
		m_GameModeT = (EnumDefine.GameModeT)info[0];

		Button_InviteUI inviteUI = GetInviteButton();
		if (inviteUI != null)
		{
			inviteUI.SetInfo(m_GameModeT, (int)info[1], (int)info[2], (string)info[3]);
		}
	}

	/// <summary>
	/// Team battles are rooms of the PvP server; stages and raids are party rooms.
	/// </summary>
	public void PushOkBtn()
	{
		gameObject.SetActive(false);

		Button_InviteUI inviteUI = GetInviteButton();
		if (inviteUI == null)
		{
			return;
		}

		if (m_GameModeT == EnumDefine.GameModeT.PVP_TEAM)
		{
			inviteUI.PushInvitePvpTeamBtn();
		}
		else
		{
			inviteUI.PushInviteMissionBtn();
		}
	}

	public void PushCancelBtn()
	{
		Button_InviteUI inviteUI = GetInviteButton();
		if (inviteUI != null)
		{
			inviteUI.RecvCancelInvite(string.Empty);
		}
		gameObject.SetActive(false);
	}

	static Button_InviteUI GetInviteButton()
	{
		GameObject inviteObj = UIManager.GetCommonUI(UIManager.CommonUI.ButtonInviteUI);
		return (inviteObj != null) ? inviteObj.GetComponent<Button_InviteUI>() : null;
	}
}
