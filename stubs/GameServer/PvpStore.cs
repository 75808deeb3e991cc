// Stands in for the game server's 1:1 PvP records: each account's entry tickets (refilled one at a
// time, PVP11_AI), score, games, wins and streaks, and the weekly season they count in. Kept in
// memory while the server runs; every access happens under Program.Sync.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public class PvpRecord
	{
		public int AccountId;
		public int Tickets;
		// When the ticket being refilled started to refill (while below the maximum).
		public DateTime RefillStart;
		public int Score;
		public int Plays;
		public int Wins;
		public int WinStreak;
		public int LoseStreak;
		public int BattlePoints;
	}

	public class PvpStore
	{
		readonly Dictionary<int, PvpRecord> m_Records = new Dictionary<int, PvpRecord>();

		/// <summary>
		/// The account's record, tickets refilled up to now; a new one starts with all tickets.
		/// </summary>
		public PvpRecord Get(int accountId)
		{
			PvpRecord record;
			if (!m_Records.TryGetValue(accountId, out record))
			{
				record = new PvpRecord();
				record.AccountId = accountId;
				record.Tickets = MaxTickets;
				m_Records[accountId] = record;
			}
			Refill(record, DateTime.UtcNow);
			return record;
		}

		static int MaxTickets
		{
			get { return (int)Program.GlobalRef("PVP11_AI").Max; }
		}

		static int RefillSeconds
		{
			get { return (int)Program.GlobalRef("PVP11_AI").Min; }
		}

		static void Refill(PvpRecord record, DateTime now)
		{
			if (record.Tickets >= MaxTickets || RefillSeconds <= 0)
				return;
			while (record.Tickets < MaxTickets && (now - record.RefillStart).TotalSeconds >= RefillSeconds)
			{
				record.Tickets++;
				record.RefillStart = record.RefillStart.AddSeconds(RefillSeconds);
			}
		}

		/// <summary>
		/// Seconds until the next ticket comes (0 while all tickets are there).
		/// </summary>
		public int SecondsToNextTicket(PvpRecord record)
		{
			if (record.Tickets >= MaxTickets || RefillSeconds <= 0)
				return 0;
			return Math.Max(0, RefillSeconds - (int)(DateTime.UtcNow - record.RefillStart).TotalSeconds);
		}

		/// <summary>
		/// One ticket used to enter a game; the refill starts when the tickets were full.
		/// </summary>
		public void UseTicket(PvpRecord record)
		{
			if (record.Tickets >= MaxTickets)
				record.RefillStart = DateTime.UtcNow;
			record.Tickets = Math.Max(0, record.Tickets - 1);
		}

		/// <summary>
		/// A finished game: PVPSCORE's Min is added for a win, its Max (a loss) otherwise; the
		/// score does not go below 0.
		/// </summary>
		public void AddResult(PvpRecord record, bool win)
		{
			GlobalRefData points = Program.GlobalRef("PVPSCORE");
			record.Score = Math.Max(0, record.Score + (int)(win ? points.Min : points.Max));
			record.Plays++;
			if (win)
			{
				record.Wins++;
				record.WinStreak++;
				record.LoseStreak = 0;
			}
			else
			{
				record.LoseStreak++;
				record.WinStreak = 0;
			}
		}

		/// <summary>
		/// 1 for the highest score; an account that has played no game has no rank (0).
		/// </summary>
		public int RankOf(PvpRecord record)
		{
			return Ranked().IndexOf(record) + 1;
		}

		/// <summary>
		/// The records that have played, best first.
		/// </summary>
		public List<PvpRecord> Ranked()
		{
			List<PvpRecord> ranked = new List<PvpRecord>();
			foreach (PvpRecord record in m_Records.Values)
			{
				if (record.Plays > 0)
					ranked.Add(record);
			}
			ranked.Sort((a, b) => a.Score != b.Score ? b.Score.CompareTo(a.Score) : a.AccountId.CompareTo(b.AccountId));
			return ranked;
		}

		/// <summary>
		/// Seconds left in this week's season, which ends with the week on Monday 00:00 UTC.
		/// </summary>
		public static int SeasonSecondsLeft()
		{
			int secondsLeft;
			ModeStore.Week(out secondsLeft);
			return secondsLeft;
		}
	}
}
