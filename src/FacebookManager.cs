using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Facebook sign-in and the player's friends who also play (appFriends). A login answers the screen
/// that asked by name: the login select popup gets RecvLoginFacebook or RecvFailLoginFacebook; the
/// lobby's invite screen watches FB.IsLoggedIn itself. The friend list is loaded only while signed in.
/// </summary>
public static class FacebookManager
{
	private const string LOGIN_SELECT_UI = "PF_Popup_LoginSelectUI";

	public enum State
	{
		Min = 0,

		ForLoginInTitle,
		ForLoginInLobby,
		InLobbyScene,
	}

	public class Friend
	{
		public string userid;
		public string nickname;
		public string profileImageUrl;
	}

	public static List<Friend> appFriends = new List<Friend>();

	public static void Init()
	{
		appFriends.Clear();
	}

	/// <summary>
	/// The SDK here has no sign-in dialog, so a login succeeds only if the SDK already reports a
	/// session.
	/// </summary>
	public static void Login( State state )
	{
		bool bSuccess = FB.IsLoggedIn;

		if( state == State.ForLoginInTitle || state == State.ForLoginInLobby )
		{
			GameObject loginSelectUI = GameObject.Find( LOGIN_SELECT_UI );
			if( loginSelectUI != null )
			{
				loginSelectUI.SendMessage( bSuccess ? "RecvLoginFacebook" : "RecvFailLoginFacebook" );
			}
		}
	}

	public static void Logout()
	{
		appFriends.Clear();
	}

	/// <summary>
	/// The SDK here gives no friend list, so no friend is found. During login (Min) the login chain
	/// then goes on to the stage list, as it does after a Kakao friend load.
	/// </summary>
	public static void LoadFriendInfo( State state )
	{
		appFriends.Clear();

		if( state == State.Min )
		{
			CommonHelper.RefreshLoginStatusLabel( 362, false );
			PlayerDataManager.SetFirstLogin( false );
			HttpSendHelper.Instance.SendMsg_StageList();
		}
	}
}
