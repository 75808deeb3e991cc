using UnityEngine;

/// <summary>
/// Google Play Games: sign-in and achievements (one per mission level). Play Games is not available
/// here, so the player is never signed in: a login fails and answers the login select popup with
/// RecvFailLoginGooglePlus, and achievements are reported nowhere. The mission screen watches
/// Authenticated() itself.
/// </summary>
public static class GPGHelper
{
	private const string LOGIN_SELECT_UI = "PF_Popup_LoginSelectUI";
	// 1 while the player was signed in at the last run, so the next start signs in by itself.
	private const string AUTO_LOGIN_PREFS = "GPG_AutoLogin";

	public enum State
	{
		ForLoginInTitle,
		ForLoginInLobby,
		InLobbyScene,
	}

	private static bool m_bLoggedIn = false;

	public static bool IsLoggedIn
	{
		get { return m_bLoggedIn; }
	}

	public static bool Authenticated()
	{
		return m_bLoggedIn;
	}

	public static void Init()
	{
		m_bLoggedIn = false;
		if( SPlayerPrefs.GetInt( AUTO_LOGIN_PREFS, 0 ) == 1 )
		{
			m_bLoggedIn = SignIn();
		}
	}

	public static void Login( State state )
	{
		m_bLoggedIn = SignIn();
		if( m_bLoggedIn )
		{
			SPlayerPrefs.SetInt( AUTO_LOGIN_PREFS, 1 );
			SPlayerPrefs.Save();
		}

		if( state == State.ForLoginInTitle || state == State.ForLoginInLobby )
		{
			GameObject loginSelectUI = GameObject.Find( LOGIN_SELECT_UI );
			if( loginSelectUI != null )
			{
				loginSelectUI.SendMessage( m_bLoggedIn ? "RecvLoginGooglePlus" : "RecvFailLoginGooglePlus" );
			}
		}
	}

	public static void Logout()
	{
		m_bLoggedIn = false;
		SaveLogoutPrefs();
	}

	// A player who signed out is not signed in again by itself at the next start.
	public static void SaveLogoutPrefs()
	{
		SPlayerPrefs.SetInt( AUTO_LOGIN_PREFS, 0 );
		SPlayerPrefs.Save();
	}

	// Achievements live on Play Games, which is not available here: nothing is shown or reported.
	public static void ShowAchievementsUI()
	{
	}

	public static void AchivementComplete( int missionID, int missionLv )
	{
	}

	public static void CheckAllAchivementComplete()
	{
	}

	// The sign-in service is not available here.
	private static bool SignIn()
	{
		return false;
	}
}
