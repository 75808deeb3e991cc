using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Switches between the Game and Result child objects of the "_PvPScene" object, like
/// GameSceneManager; only one is active at a time. While the match end has been sent and the
/// server's end broadcast is awaited, WaitForResult is set.
/// </summary>
public static class PvPSceneManager
{
	public enum eProcess
	{
		None	= -1,
		Min		= 1,
		Game	= Min,
		Result,
		Max
	};

	private static GameObject[] m_Processes = null;
	private static eProcess m_CurProcess = eProcess.None;
	private static bool m_bWaitForResult = false;

	public static eProcess GetCurProcess()
	{
		return m_CurProcess;
	}

	public static void Init()
	{
		m_Processes = new GameObject[(int)eProcess.Max];

		m_Processes[(int)eProcess.Game]		= GameObject.Find("_PvPScene").transform.FindChild("_PvPScene_Game").gameObject;
		m_Processes[(int)eProcess.Result]	= GameObject.Find("_PvPScene").transform.FindChild("_PvPScene_Result").gameObject;

		for (int i = (int)eProcess.Min; i < (int)eProcess.Max; ++i)
		{
			m_Processes[i].SetActive(false);
		}

		m_CurProcess = eProcess.None;
		m_bWaitForResult = false;
	}

	public static void ChangeProcess(eProcess process)
	{
		if (m_CurProcess != eProcess.None)
		{
			ProcessEnd(m_CurProcess);
		}

		ProcessStart(process);

		m_CurProcess = process;
	}

	private static void ProcessStart(eProcess process)
	{
		m_Processes[(int)process].SetActive(true);
		m_Processes[(int)process].SendMessage("ProcessStart");
	}

	private static void ProcessEnd(eProcess process)
	{
		m_Processes[(int)process].SendMessage("ProcessEnd");
		m_Processes[(int)process].SetActive(false);
	}

	public static void SetWaitForResult(bool flag)
	{
		m_bWaitForResult = flag;
	}

	public static bool IsWaitForResult()
	{
		return m_bWaitForResult;
	}

	/// <summary>
	/// The match is over on this client. The super peer reports it to the match server (the
	/// winner comes from PvPScene_Result) and everyone waits for the end broadcast, which moves to
	/// the result. Without a connection, and in the siege (fought against a stored defender), the
	/// result comes at once.
	/// </summary>
	public static void StageClear()
	{
		if (m_bWaitForResult)
		{
			return;
		}

		EnumDefine.GameModeT gameMode = PlayerDataManager.GetGameModeT();
		if (DebugForTestUI.IsLocalTest()
			|| gameMode == EnumDefine.GameModeT.GVG_SIEGE
			|| TcpNetworks.Instance.GetConnectState() != TcpNetworks.ConnectionState.Connected)
		{
			ChangeProcess(eProcess.Result);
			return;
		}

		m_bWaitForResult = true;

		if (!PlayHelper.IsSuperPeer())
		{
			return;
		}

		if (gameMode == EnumDefine.GameModeT.PVP_PRIVATE)
		{
			TcpSendHelper.Instance.sendMsg_PvPGameEnd(gameMode, PvPScene_Result.GetWinnerAccountID(), 1, PvPScene_Result.GetWinnerHPPercent());
		}
		else if (gameMode == EnumDefine.GameModeT.PVP_TEAM)
		{
			List<int> rankerList = PvPManager.GetRankerList();
			TcpSendHelper.Instance.sendMsg_PvPTeamGameEnd(gameMode, PvPScene_Result.GetWinnerTeamID(), ref rankerList);
		}
		else if (gameMode == EnumDefine.GameModeT.GVG)
		{
			TcpSendHelper.Instance.sendMsg_GvGEnd(PvPScene_Result.GetWinnerTeamID());
		}
	}
}
