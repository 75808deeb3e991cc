/*
 * Popup for editing the guild's message. OK checks the input against the banned-word list, then
 * stores it in GuildManager and notifies PF_GuildUI in local test mode, or sends it to the server
 * with the guild id; the field is cleared either way. Cancel, the back button and
 * RecvChangeGuildMsg all close the popup by the same path.
 */
using UnityEngine;

public class GuildMsgPopUpUI : MonoBehaviour
{
	public UILabel m_LabelTitle;
	
	public UILabel m_LabelDesc;
	
	// OK 
	public UILabel m_Labelok;
	
	// Cancel 
	public UILabel m_LabelCancel;
	
	public UIInput m_InputGuildMsg;

	void Awake()
	{
		UIHelper.ResetUILabelContent( m_LabelTitle );
		UIHelper.ResetUILabelContent( m_LabelDesc );
		UIHelper.ResetUILabelContent( m_Labelok );
		UIHelper.ResetUILabelContent( m_LabelCancel );
	}
	
	void OnEnable()
	{
		// Each time the popup is shown, the back button is routed to PushCancelBtn on this object.
		UIHelper.SetObjForBackBtn( null, null, gameObject, "PushCancelBtn" );
	}
	
	void OnDisable()
	{
	}
	
	void OnDestroy()
	{
		m_Labelok = null;
		m_LabelCancel = null;
		m_LabelTitle = null;
		m_LabelDesc = null;
		m_InputGuildMsg = null;
	}
	
	void Start()
	{
		UIHelper.SetLabelContent( m_LabelTitle, 610 );
		UIHelper.SetLabelContent( m_LabelDesc, 610, true );
		UIHelper.SetLabelContent( m_Labelok, 301 );
		UIHelper.SetLabelContent( m_LabelCancel, 301, true  );
	}

	public void PushOKBtn()
	{
		// When the check returns banned text, that text is shown in the popup and the submit
		// stops, with the input left as typed.
		string bannedString = FileManager.NoRegistNick_Check( m_InputGuildMsg.value );
		if( bannedString != string.Empty ) {
			UIHelper.PopupUI_SmallOk( 418, null, bannedString );
			return;
		}

		if( DebugForTestUI.IsLocalTest() ) {
			GuildManager.SetGuildTitleMsg( m_InputGuildMsg.value );
			GameObject guildUIObj = GameObject.Find( "PF_GuildUI" );
			if( guildUIObj != null ) {
				guildUIObj.SendMessage( "RecvChangeGuildMsg" );
			}
			m_InputGuildMsg.value = string.Empty;
		}
		else {
			HttpSendHelper.Instance.SendMsg_ChangeGuildDesc( GuildManager.GetGuildID(), m_InputGuildMsg.value );
			m_InputGuildMsg.value = string.Empty;
		}
	}
	
	public void PushCancelBtn()
	{
		// Clearing the field first means the popup opens empty the next time it is shown.
		m_InputGuildMsg.value = string.Empty;
		UIHelper.BackRemove();
		gameObject.SetActive( false );
	}
	
	public void RecvChangeGuildMsg()
	{
		PushCancelBtn();
	}
	
	void Update()
	{
	
	}
}
