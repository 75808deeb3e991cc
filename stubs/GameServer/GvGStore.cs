// Stands in for the game server's guild battles: the guild match season (entry, ready, play steps;
// the guilds' entries and the pairs made from them) and the siege season (ready and progress
// states; each guild's siege record and its defenders). The steps follow each other on a timer from
// the server's start; SetStep/SetSiegeState move them on at once. Kept in memory while the server
// runs; every access happens under Program.Sync.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	/// <summary>
	/// One entered guild member of the guild match: account and the job it fights with.
	/// </summary>
	public class GvGEntry
	{
		public int AccountId;
		public int Job;
	}

	/// <summary>
	/// Two entered guilds put against each other, and the PvP room their players meet in.
	/// </summary>
	public class GvGMatch
	{
		public int GuildA;
		public int GuildB;
		public int RoomId;
		public int WinnerGuild;
	}

	/// <summary>
	/// A guild's siege record: points, results, and the 18 defender places (3 squads of 6, account
	/// id or 0, and the medals each still holds for attackers to win) with each squad's formation and
	/// buff.
	/// </summary>
	public class SiegeRecord
	{
		public const int Squads = 3;
		public const int SquadSize = 6;

		public int GuildId;
		public int Points;
		public int Wins;
		public int Losses;
		public int Draws;
		public int EnemyGuildId;
		public int[] Defenders = new int[Squads * SquadSize];
		public int[] Formations = new int[Squads];
		public int[] Buffs = new int[Squads];
		// A defender holds two medals (the two medal marks of its place) until attackers win them.
		public int[] Medals = Enumerable.Repeat(2, Squads * SquadSize).ToArray();
	}

	public class GvGStore
	{
		// How long each step lasts before the next one comes (the guild match), in seconds.
		const int EntrySeconds = 24 * 60 * 60;
		const int ReadySeconds = 60 * 60;
		const int PlaySeconds = 60 * 60;
		// How long the siege's ready and progress states last.
		const int SiegeReadySeconds = 24 * 60 * 60;
		const int SiegeProgressSeconds = 24 * 60 * 60;
		// The first GvG room id (PvP room ids of the TCP server are small numbers).
		const int FirstRoomId = 10001;

		EnumDefine.GVGStep m_Step = EnumDefine.GVGStep.GVG_EntryRegist;
		DateTime m_StepEnd = DateTime.UtcNow.AddSeconds(EntrySeconds);
		readonly Dictionary<int, List<GvGEntry>> m_Entries = new Dictionary<int, List<GvGEntry>>();
		readonly List<GvGMatch> m_Matches = new List<GvGMatch>();
		int m_NextRoomId = FirstRoomId;

		EnumDefine.GVGSiegeState m_SiegeState = EnumDefine.GVGSiegeState.Ready;
		DateTime m_SiegeStateEnd = DateTime.UtcNow.AddSeconds(SiegeReadySeconds);
		readonly Dictionary<int, SiegeRecord> m_Sieges = new Dictionary<int, SiegeRecord>();

		// ---- guild match ----

		public EnumDefine.GVGStep Step
		{
			get
			{
				Advance();
				return m_Step;
			}
		}

		public int StepSecondsLeft
		{
			get
			{
				Advance();
				return Math.Max(0, (int)(m_StepEnd - DateTime.UtcNow).TotalSeconds);
			}
		}

		/// <summary>
		/// Moves the guild match to a step now, for that many seconds. Entering the ready step
		/// pairs the entered guilds; a new entry step forgets the last entries and pairs.
		/// </summary>
		public void SetStep(EnumDefine.GVGStep step, int seconds)
		{
			m_Step = step;
			m_StepEnd = DateTime.UtcNow.AddSeconds(seconds);
			if (step == EnumDefine.GVGStep.GVG_EntryReady)
				Pair();
			else if (step == EnumDefine.GVGStep.GVG_EntryRegist)
			{
				m_Entries.Clear();
				m_Matches.Clear();
			}
		}

		void Advance()
		{
			while (DateTime.UtcNow >= m_StepEnd)
			{
				DateTime end = m_StepEnd;
				if (m_Step == EnumDefine.GVGStep.GVG_EntryReady)
					SetStep(EnumDefine.GVGStep.GVG_Play, PlaySeconds);
				else if (m_Step == EnumDefine.GVGStep.GVG_Play)
					SetStep(EnumDefine.GVGStep.GVG_EntryRegist, EntrySeconds);
				else
					SetStep(EnumDefine.GVGStep.GVG_EntryReady, ReadySeconds);
				m_StepEnd = end.AddSeconds((m_StepEnd - DateTime.UtcNow).TotalSeconds);
			}
		}

		public List<GvGEntry> EntryOf(int guildId)
		{
			List<GvGEntry> entry;
			return m_Entries.TryGetValue(guildId, out entry) ? entry : null;
		}

		public void Enter(int guildId, List<GvGEntry> members)
		{
			m_Entries[guildId] = members;
		}

		public void Cancel(int guildId)
		{
			m_Entries.Remove(guildId);
		}

		// Entered guilds are put together two by two in the order they entered.
		void Pair()
		{
			m_Matches.Clear();
			int waiting = 0;
			foreach (int guildId in m_Entries.Keys)
			{
				if (waiting == 0)
				{
					waiting = guildId;
					continue;
				}
				GvGMatch match = new GvGMatch();
				match.GuildA = waiting;
				match.GuildB = guildId;
				match.RoomId = m_NextRoomId++;
				m_Matches.Add(match);
				waiting = 0;
			}
		}

		public GvGMatch MatchOf(int guildId)
		{
			return m_Matches.Find(m => m.GuildA == guildId || m.GuildB == guildId);
		}

		// ---- siege ----

		public EnumDefine.GVGSiegeState SiegeState
		{
			get
			{
				AdvanceSiege();
				return m_SiegeState;
			}
		}

		public int SiegeSecondsLeft
		{
			get
			{
				AdvanceSiege();
				return Math.Max(0, (int)(m_SiegeStateEnd - DateTime.UtcNow).TotalSeconds);
			}
		}

		/// <summary>
		/// Moves the siege to a state now, for that many seconds. Entering progress puts the siege
		/// guilds against each other two by two (in the order they came).
		/// </summary>
		public void SetSiegeState(EnumDefine.GVGSiegeState state, int seconds)
		{
			m_SiegeState = state;
			m_SiegeStateEnd = DateTime.UtcNow.AddSeconds(seconds);
			SiegeRecord waiting = null;
			foreach (SiegeRecord record in m_Sieges.Values)
			{
				record.EnemyGuildId = 0;
				if (state != EnumDefine.GVGSiegeState.Progress)
					continue;
				if (waiting == null)
				{
					waiting = record;
					continue;
				}
				waiting.EnemyGuildId = record.GuildId;
				record.EnemyGuildId = waiting.GuildId;
				waiting = null;
			}
		}

		void AdvanceSiege()
		{
			while (DateTime.UtcNow >= m_SiegeStateEnd)
			{
				DateTime end = m_SiegeStateEnd;
				if (m_SiegeState == EnumDefine.GVGSiegeState.Progress)
					SetSiegeState(EnumDefine.GVGSiegeState.Ready, SiegeReadySeconds);
				else
					SetSiegeState(EnumDefine.GVGSiegeState.Progress, SiegeProgressSeconds);
				m_SiegeStateEnd = end.AddSeconds((m_SiegeStateEnd - DateTime.UtcNow).TotalSeconds);
			}
		}

		/// <summary>
		/// The guild's siege record, made on first use with its members as defenders in member
		/// order (squad by squad).
		/// </summary>
		public SiegeRecord SiegeOf(Guild guild)
		{
			SiegeRecord record;
			if (!m_Sieges.TryGetValue(guild.Id, out record))
			{
				record = new SiegeRecord();
				record.GuildId = guild.Id;
				for (int i = 0; i < record.Defenders.Length && i < guild.Members.Count; ++i)
				{
					record.Defenders[i] = guild.Members[i];
				}
				m_Sieges[guild.Id] = record;
			}
			return record;
		}

		/// <summary>
		/// 1 for the most siege points.
		/// </summary>
		public int SiegeRankOf(SiegeRecord record)
		{
			int rank = 1;
			foreach (SiegeRecord other in m_Sieges.Values)
			{
				if (other != record && (other.Points > record.Points || (other.Points == record.Points && other.GuildId < record.GuildId)))
					rank++;
			}
			return rank;
		}
	}
}
