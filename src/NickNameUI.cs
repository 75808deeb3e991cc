using UnityEngine;

/// <summary>
/// Nickname input of the title screen (TitleScene.m_NickNameUI): opened at the NICKNAME step,
/// closed at ANNOUNCE or on login. OK sends the nickname for the account id the title flow has set;
/// the reply (WaitFor_CreateNickName) moves the title on.
/// </summary>
public class NickNameUI : MonoBehaviour
{
	public UIInput m_InputNickName;

	void OnDestroy()
	{
		m_InputNickName = null;
	}

	public void Open()
	{
		m_InputNickName.value = string.Empty;
	}

	public void Close()
	{
		gameObject.SetActive( false );
	}

	public void PushOKBtn()
	{
		string nickname = m_InputNickName.value.Trim();

		// An empty name is not sent; the player is told to enter one.
		if( nickname.Length == 0 )
		{
			UIHelper.PopupUI_SmallOk( 417 );
			return;
		}

		string bannedString = FileManager.NoRegistNick_Check( nickname );
		if( bannedString != string.Empty )
		{
			UIHelper.PopupUI_SmallOk( 418, null, bannedString );
			return;
		}

		HttpSendHelper.Instance.SendMsg_CreateNickName( PlayerDataManager.GetAccountID(), nickname,
														GeneralDefine.m_PlatformT,
														GeneralDefine.m_MarketT,
														PlayerDataManager.GetGCMRegistID() );
	}
}
