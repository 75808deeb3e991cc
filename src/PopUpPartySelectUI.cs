using UnityEngine;

/// <summary>
/// Party play choice for a stage or dungeon: make a new room (the caller's make-room action) or
/// look for an open room in the party list.
/// </summary>
public class PopUpPartySelectUI : MonoBehaviour
{
	public UILabel		m_LabelTitle		= null;
	public UILabel		m_LabelMakeRoomBtn	= null;
	public UILabel		m_LabelJoinRoomBtn	= null;

	int					m_StageID			= 0;
	EnumDefine.GameModeT m_GameModeT		= EnumDefine.GameModeT.None;
	System.Action		m_ActionMakeRoom	= null;
	GameObject			m_PreviousPopup		= null;

	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelTitle);
		UIHelper.ResetUILabelContent(m_LabelMakeRoomBtn);
		UIHelper.ResetUILabelContent(m_LabelJoinRoomBtn);
	}

	void Start()
	{
		RefreshLabel();
	}

	void OnDestroy()
	{
		m_LabelTitle = null;
		m_LabelMakeRoomBtn = null;
		m_LabelJoinRoomBtn = null;
		m_ActionMakeRoom = null;
		m_PreviousPopup = null;
	}

	public void RefreshLabel()
	{
		UIHelper.SetContent(m_LabelTitle, 925, false);
		UIHelper.SetContent(m_LabelMakeRoomBtn, 732, false);
		UIHelper.SetContent(m_LabelJoinRoomBtn, 737, false);
	}

	public void SetInfo(int stageID, EnumDefine.GameModeT gameModeT)
	{
		m_StageID = stageID;
		m_GameModeT = gameModeT;
		// The back button works only after SetInfo, which registers PushBackBtn as its handler.
		UIHelper.SetObjForBackBtn(null, null, gameObject, "PushBackBtn");
	}

	public void SetActionMakeRoom(System.Action actionMakeRoom)
	{
		m_ActionMakeRoom = actionMakeRoom;
	}

	/// <summary>
	/// The screen that opened this popup; it is shown again when the popup is closed.
	/// </summary>
	public void SetPreviousPopup(GameObject previousPopup)
	{
		m_PreviousPopup = previousPopup;
	}

	public void PushMakeRoomBtn()
	{
		SndManager.PlaySnd(35);
		// Removes the back entry that SetInfo registered. The previous popup is not shown again
		// here; the make-room action takes over.
		UIHelper.BackRemove();
		gameObject.SetActive(false);

		if (m_ActionMakeRoom != null)
		{
			m_ActionMakeRoom();
		}
	}

	public void PushJoinRoomBtn()
	{
		SndManager.PlaySnd(35);

		GameObject lobbyObj = GameObject.Find("_LobbyScene");
		// If the lobby or its party join screen is missing, this popup stays open with its back
		// entry still registered.
		if (lobbyObj == null)
		{
			return;
		}
		GameObject partyJoinObj = lobbyObj.GetComponent<LobbyScene>().GetPartyJoin();
		if (partyJoinObj == null)
		{
			return;
		}

		UIHelper.BackRemove();
		gameObject.SetActive(false);

		PopupPartyJoinUI partyJoinUI = partyJoinObj.GetComponent<PopupPartyJoinUI>();
		// The join screen is set up while inactive, because activating it runs its OnEnable, which
		// rebuilds the filter lists and starts a refresh.
		partyJoinUI.SetCategory(m_GameModeT);
		partyJoinUI.SetPartyJoinType(EnumDefine.PartyJoinT.LOBBY);
		// The screen that opened this popup is passed on, so backing out of the join list returns
		// there.
		partyJoinUI.SetPreviousPopup(m_PreviousPopup);
		partyJoinObj.SetActive(true);
	}

	public void PushBackBtn()
	{
		SndManager.PlaySnd(35);
		UIHelper.BackRemove();
		gameObject.SetActive(false);

		if (m_PreviousPopup != null)
		{
			m_PreviousPopup.SetActive(true);
		}
	}
}
