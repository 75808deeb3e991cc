using UnityEngine;

/// <summary>
/// Result process of the PvP scene ("_PvPScene_Result"), like GameScene_Result. The clear check
/// triggers and the match server's end broadcast record the winner here; ProcessStart reports
/// the match of this player to the game server for its mode, and the reply (RecvGameEnd) shows
/// the result window.
/// </summary>
public class PvPScene_Result : MonoBehaviour
{
	public GameObject m_PrivateResultUIObj;		// 1:1 (and siege) result window
	public GameObject m_TeamResultUIObj;		// 3:3 (and GvG) result window

	static EnumDefine.PvpResult m_PvpResult = EnumDefine.PvpResult.eLose;
	static string m_WinnerName = string.Empty;
	static int m_WinnerAccountID = 0;
	static float m_WinnerHPPercent = 0f;
	static int m_WinnerTeamID = 0;
	static string m_WinnerVictoryMsg = string.Empty;

	//--------------------------------------------------------
	public static void SetPvpResult(EnumDefine.PvpResult result)
	{
		m_PvpResult = result;
	}

	public static void SetWinnerName(string name)
	{
		m_WinnerName = name;
	}

	public static string GetWinnerName()
	{
		return m_WinnerName;
	}

	public static void SetWinnerAccountID(int accountId)
	{
		m_WinnerAccountID = accountId;
	}

	public static int GetWinnerAccountID()
	{
		return m_WinnerAccountID;
	}

	public static void SetWinnerHPPercent(float percent)
	{
		m_WinnerHPPercent = percent;
	}

	public static float GetWinnerHPPercent()
	{
		return m_WinnerHPPercent;
	}

	public static void SetWinnerTeamID(int teamId)
	{
		m_WinnerTeamID = teamId;
	}

	public static int GetWinnerTeamID()
	{
		return m_WinnerTeamID;
	}

	public static void SetWinnerVictoryMsg(string msg)
	{
		m_WinnerVictoryMsg = msg;
	}

	public static string GetWinnerVictoryMsg()
	{
		return m_WinnerVictoryMsg;
	}

	/// <summary>
	/// Whether this player's side won: by the winner's account in 1:1 and the siege, by the
	/// winning team in 3:3 and GvG.
	/// </summary>
	static bool IsMyWin()
	{
		EnumDefine.GameModeT gameMode = PlayerDataManager.GetGameModeT();
		if (gameMode == EnumDefine.GameModeT.PVP_TEAM || gameMode == EnumDefine.GameModeT.GVG)
		{
			if (ObjectManager.m_MyHeroScript == null)
			{
				return false;
			}
			return ObjectManager.m_MyHeroScript.GetTeamId() == m_WinnerTeamID;
		}

		return m_WinnerAccountID == PlayerDataManager.GetAccountID();
	}

	//--------------------------------------------------------
	public void ProcessStart()
	{
		// The end broadcast may come while the fall's slow motion runs (PvpPrivateClearCheckTrig):
		// the result, and the scene a rematch loads, run at normal speed.
		Time.timeScale = 1.0f;

		GuideMonPosUI.SetHideGuidePos(true);
		GuideMonPosUI.SetHideMonGuidePos(true);

		m_PvpResult = IsMyWin() ? EnumDefine.PvpResult.eWin : EnumDefine.PvpResult.eLose;

		if (DebugForTestUI.IsLocalTest())
		{
			RecvGameEnd();
			return;
		}

		float myAtt = 0f;
		float myDef = 0f;
		if (ObjectManager.m_MyHeroScript != null)
		{
			myAtt = ObjectManager.m_MyHeroScript.GetStatusBase(EnumDefine.BaseStatT.ATT);
			myDef = ObjectManager.m_MyHeroScript.GetStatusBase(EnumDefine.BaseStatT.DEF);
		}

		EnumDefine.GameModeT gameMode = PlayerDataManager.GetGameModeT();
		if (gameMode == EnumDefine.GameModeT.PVP_PRIVATE)
		{
			// End type 1 is a finished match (2 is a give-up).
			HttpSendHelper.Instance.SendMsg_PvPPrivateGameEnd(m_PvpResult, (EnumDefine.PvpGameEndType)1, (int)myAtt, (int)myDef);
		}
		else if (gameMode == EnumDefine.GameModeT.PVP_TEAM)
		{
			HttpSendHelper.Instance.SendMsg_PvPTeamGameEnd(m_PvpResult, (int)myAtt, (int)myDef);
		}
		else if (gameMode == EnumDefine.GameModeT.GVG)
		{
			HttpSendHelper.Instance.SendMsg_GvGEnd(GuildManager.GetGuildID(), PlayerDataManager.GetActiveJobT(), PlayerDataManager.GetRoomID(),
				(int)m_PvpResult, (int)BattleManager.GetPlayTime(), (int)BattleManager.GetGoldInBattleApplyAddPercent(), (int)myAtt, (int)myDef, GvGManager.GetEnemyGuildId());
		}
		else if (gameMode == EnumDefine.GameModeT.GVG_SIEGE && !PvPSceneManager.IsWaitForResult())
		{
			// WaitFor_GvGSiegeEnd switches the result in again once the end is taken: it is
			// reported once.
			PvPSceneManager.SetWaitForResult(true);
			HttpSendHelper.Instance.SendMsg_GvGSiegeEnd(1, GvGSiegeManager.GetCurDefender().m_AccountId, GvGSiegeManager.GetEnemyGuildId(),
				(int)m_PvpResult, GvGSiegeManager.GetCurGainMedalCnt());
		}
	}

	public void ProcessEnd()
	{
	}

	/// <summary>
	/// The game server took the result: the result window of the mode is shown.
	/// </summary>
	public void RecvGameEnd()
	{
		EnumDefine.GameModeT gameMode = PlayerDataManager.GetGameModeT();
		bool bWin = (m_PvpResult == EnumDefine.PvpResult.eWin);

		if (gameMode == EnumDefine.GameModeT.PVP_TEAM || gameMode == EnumDefine.GameModeT.GVG)
		{
			m_TeamResultUIObj.SetActive(true);
		}
		else
		{
			m_PrivateResultUIObj.SetActive(true);
			m_PrivateResultUIObj.GetComponent<PvpPrivateResultUI>().SetResult(bWin);
		}
	}

	void OnDestroy()
	{
		m_PrivateResultUIObj = null;
		m_TeamResultUIObj = null;
	}
}
