using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player being visited: the hero shown, account and name, the jobs the player owns, and the
/// player's guild. Filled before the player-info request and by its reply.
/// </summary>
public static class FriendUserInfo
{
	static EnumDefine.JobT			m_JobT			= EnumDefine.JobT.None;
	static int						m_UID			= 0;
	static string					m_NickName		= string.Empty;
	static List<EnumDefine.JobT>	m_KeepJobs		= new List<EnumDefine.JobT>();

	static string					m_GuildName		= string.Empty;
	static int						m_EmblemLayer1	= 0;
	static int						m_EmblemLayer2	= 0;

	public static void SetInfo(EnumDefine.JobT jobT, int uid, string nickName)
	{
		m_JobT = jobT;
		m_UID = uid;
		m_NickName = nickName;
	}

	/// <summary>
	/// Forgets the owned jobs and the guild before a new player-info reply fills them.
	/// </summary>
	public static void ResetInfo()
	{
		m_KeepJobs.Clear();
		m_GuildName = string.Empty;
		m_EmblemLayer1 = 0;
		m_EmblemLayer2 = 0;
	}

	public static EnumDefine.JobT GetJob()
	{
		return m_JobT;
	}

	public static void SetJob(EnumDefine.JobT jobT)
	{
		m_JobT = jobT;
	}

	public static int GetUID()
	{
		return m_UID;
	}

	public static string GetNickName()
	{
		return m_NickName;
	}

	public static void SetKeepJob(EnumDefine.JobT jobT)
	{
		if (m_KeepJobs.Contains(jobT) == false)
		{
			m_KeepJobs.Add(jobT);
		}
	}

	/// <summary>
	/// True when the visited player owns a hero of the job.
	/// </summary>
	public static bool GetKeepJob(EnumDefine.JobT jobT)
	{
		return m_KeepJobs.Contains(jobT);
	}

	public static void SetGuildInfo(string guildName, int emblemLayer1, int emblemLayer2)
	{
		m_GuildName = (guildName != null) ? guildName : string.Empty;
		m_EmblemLayer1 = emblemLayer1;
		m_EmblemLayer2 = emblemLayer2;
	}

	public static string GetGuildName()
	{
		return m_GuildName;
	}

	public static int GetEmblemLayer1()
	{
		return m_EmblemLayer1;
	}

	public static int GetEmblemLayer2()
	{
		return m_EmblemLayer2;
	}
}
