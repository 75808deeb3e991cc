/*
 * Popup for entering a new guild name. OK refuses names under two characters and names flagged by
 * the banned-word check, then renames the guild in GuildManager in local test mode or sends the
 * rename request with the guild id. Cancel clears the input and hides the popup, and OnEnable
 * routes the back button to it.
 */
using UnityEngine;

public class GuildNamePopUpUI : MonoBehaviour
{
	public UILabel m_LabelTitle;
	
	public UILabel m_LabelDesc;
	
	public UIInput m_InputGuildName;

	public UILabel m_LabelOK;

	public UILabel m_LabelCancel;
	
	
	void Awake()
	{
		UIHelper.ResetUILabelContent( m_LabelTitle );
		UIHelper.ResetUILabelContent( m_LabelDesc );
		UIHelper.ResetUILabelContent( m_LabelOK );
		UIHelper.ResetUILabelContent( m_LabelCancel );
	}
	
	void OnEnable()
	{
		UIHelper.SetObjForBackBtn( null, null, gameObject, "PushCancelBtn" );
	}
	
	void OnDisable()
	{
	}
	
	void OnDestroy()
	{
		m_LabelTitle = null;
		m_LabelDesc = null;
		m_InputGuildName = null;
		m_LabelOK = null;
		m_LabelCancel = null;
	}
	
	void Start()
	{
		UIHelper.SetLabelContent( m_LabelTitle, 615 );
		UIHelper.SetLabelContent( m_LabelDesc, 615, true );
		UIHelper.SetContent( m_LabelOK, 301 );
		UIHelper.SetContent( m_LabelCancel, 301, true  );
	}
	
	public void PushOKBtn()
	{
		// Length counts UTF-16 chars, so a one-character name is refused before the banned-word
		// lookup.
		if( m_InputGuildName.value.Length < 2 ) {
			UIHelper.PopupUI_SmallOk( 594 );
			return;
		}

		string bannedString = FileManager.NoRegistNick_Check( m_InputGuildName.value );
		if( bannedString != string.Empty ) {
			UIHelper.PopupUI_SmallOk( 418, null, bannedString );
			return;
		}

		if( DebugForTestUI.IsLocalTest() ) {
			GuildManager.SetGuildName( m_InputGuildName.value );
			GameObject guildUIObj = GameObject.Find( "PF_GuildUI" );
			if( guildUIObj != null ) {
				guildUIObj.SendMessage( "RecvChangeGuildName" );
			}
			// Unlike Cancel, a submit clears the field but does not hide the popup.
			m_InputGuildName.value = string.Empty;
		}
		else {
			HttpSendHelper.Instance.SendMsg_ChnageGuildName( GuildManager.GetGuildID(), m_InputGuildName.value );
			m_InputGuildName.value = string.Empty;
		}
	}
	
	public void PushCancelBtn()
	{
		m_InputGuildName.value = string.Empty;
		UIHelper.BackRemove();
		gameObject.SetActive( false );
	}
	
	void Update()
	{
	
	}
}
