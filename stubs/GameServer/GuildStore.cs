// Stands in for the game server's guild database: the guilds the players make, their members,
// sub-masters and join requests, as the guild HTTP commands create and change them. Kept in memory
// while the server runs; every access happens under Program.Sync.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public class Guild
	{
		public int Id;
		public string Name = string.Empty;
		public int Mark1;
		public int Mark2;
		public string Desc = string.Empty;
		public int Level = 1;
		public int Exp;
		// The guild fund (donations).
		public int Fund;
		public int MaxMembers;
		public int MasterId;
		// Account ids, the master first.
		public List<int> Members = new List<int>();
		public List<int> SubMasters = new List<int>();
		// Account ids that asked to join and wait for the master's answer.
		public List<int> Requests = new List<int>();
		// Levels of the skills learned, by skill tree (GuildSkillTreeData).
		public Dictionary<int, int> Skills = new Dictionary<int, int>();

		// A skill point a guild level (a new guild has one, as the client's CreateGuild answer counts).
		public int SkillPoints
		{
			get { return Level; }
		}
	}

	public class GuildStore
	{
		readonly List<Guild> m_Guilds = new List<Guild>();
		int m_NextId = 1;

		public Guild Create(string name, Account master, int mark1, int mark2, int maxMembers)
		{
			Guild guild = new Guild();
			guild.Id = m_NextId++;
			guild.Name = name;
			guild.Mark1 = mark1;
			guild.Mark2 = mark2;
			guild.MaxMembers = maxMembers;
			guild.MasterId = master.Id;
			guild.Members.Add(master.Id);
			m_Guilds.Add(guild);
			return guild;
		}

		public void Remove(Guild guild)
		{
			m_Guilds.Remove(guild);
		}

		public Guild FindById(int id)
		{
			return m_Guilds.Find(g => g.Id == id);
		}

		public Guild FindByName(string name)
		{
			return m_Guilds.Find(g => string.Equals(g.Name, name, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>
		/// The guild the account is a member of, or null.
		/// </summary>
		public Guild OfMember(int accountId)
		{
			return m_Guilds.Find(g => g.Members.Contains(accountId));
		}

		/// <summary>
		/// The guild the account has asked to join, or null.
		/// </summary>
		public Guild OfRequest(int accountId)
		{
			return m_Guilds.Find(g => g.Requests.Contains(accountId));
		}

		/// <summary>
		/// The guilds by rank: highest level first, then most exp, then the oldest.
		/// </summary>
		public List<Guild> Ranked()
		{
			List<Guild> ranked = new List<Guild>(m_Guilds);
			ranked.Sort((a, b) => a.Level != b.Level ? b.Level.CompareTo(a.Level) : a.Exp != b.Exp ? b.Exp.CompareTo(a.Exp) : a.Id.CompareTo(b.Id));
			return ranked;
		}

		public int RankOf(Guild guild)
		{
			return Ranked().IndexOf(guild) + 1;
		}
	}
}
