/*
 * Static store for a guild-versus-guild match. It holds member lists for the player's side and the
 * enemy side, plus the winning guild id and both scores, all set from outside. SetReady flags a
 * member by name, and GetEnemyGuildId reads the enemy guild from the enemy list.
 */
using UnityEngine;
using System.Collections.Generic;

public static class GvGManager
{
	public class MemberUnit
	{
		public int					m_AccountId;
		public string				m_strGuildName;			// 길드 이름
		public int					m_EmblemLayer1;			// 길드 마크
		public int					m_EmblemLayer2;			// 길드 마크
		public string				m_Name;
		public EnumDefine.JobT		m_JobT;
		public int					m_Level;
		public int					m_GuildId;
		public int					m_LastConnectSec;

		public bool					m_bReady;				// 레디 여부를 판단 할 수 있는 데이터 추가

		public MemberUnit()
		{
			m_bReady = false;									// 다른 유닛들도 ready를 선택하지 않은 상태로
		}
	}

	/// <summary>
	/// Both getters return these live lists, so callers fill and clear them directly.
	/// </summary>
	private static List<GvGManager.MemberUnit> m_GvGMemberList = new List<MemberUnit>();
	private static List<GvGManager.MemberUnit> m_GvGMemberList_Enemy = new List<MemberUnit>();

	private static int								m_WinnerGuildId	= 0;
	private static int								m_WinnerScore	= 0;
	private static int								m_LoserScore	= 0;

	public static List<GvGManager.MemberUnit> GetGvGMemberList()
	{
		return m_GvGMemberList;
	}

	public static List<GvGManager.MemberUnit> GetGvGMemberList_Enemy()
	{
		return m_GvGMemberList_Enemy;
	}

	public static void SetWinnerGuildId(int winnerGuildId)
	{
		m_WinnerGuildId = winnerGuildId;
	}
	public static int GetWinnerGuildId()
	{
		return m_WinnerGuildId;
	}

	public static void SetWinnerScore(int winnerScore)
	{
		m_WinnerScore = winnerScore;
	}
	public static int GetWinnerScore()
	{
		return m_WinnerScore;
	}


	public static void SetLoserScore(int loserScore)
	{
		m_LoserScore = loserScore;
	}
	public static int GetLoserScore()
	{
		return m_LoserScore;
	}

	/// <summary>
	/// Searches the own list first, then the enemy list, and marks only the first member with that
	/// name. An unknown name changes nothing.
	/// </summary>
	public static void SetReady(string name)				// 레디 설정
	{
		for (int i = 0; i < m_GvGMemberList.Count; ++i)
		{
			if (m_GvGMemberList[i].m_Name == name)
			{
				m_GvGMemberList[i].m_bReady = true;
				return;
			}
		}

		for (int i = 0; i < m_GvGMemberList_Enemy.Count; ++i)
		{
			if (m_GvGMemberList_Enemy[i].m_Name == name)
			{
				m_GvGMemberList_Enemy[i].m_bReady = true;
				return;
			}
		}
	}

	/// <summary>
	/// The loop returns on its first pass, so the result is the first enemy member's guild id. With
	/// an empty list it logs an error and returns 0.
	/// </summary>
	public static int GetEnemyGuildId()						// 상대 길드 id값을 받아오는 아이
	{
		for (int i = 0; i < m_GvGMemberList_Enemy.Count; ++i)
		{
			return m_GvGMemberList_Enemy[i].m_GuildId;
		}

		SDebug.Log("Error : NotFound GetEnemyGuildId() : enemyCount = 0");
		return 0;
	}
}
