// Stands in for the game server's 1:1 PvP commands over the PvpStore: the player's standing in this
// week's season, the ranking pages and entry tickets bought with rubies (NRFAP).
using System;
using System.Collections.Generic;
using LitJson;
using NetMessages;

namespace GameServer
{
	public partial class HttpCommands
	{
		// PvPBuyTicket: the ticket types the client buys (4 the 1:1 entry); short of rubies it
		// answers result StatusLackOfMoney.
		const int TicketPrivate = 4;
		// A ranking page.
		const int PvpRankPage = 30;

		void AddPvpHandlers()
		{
			m_Handlers[Command.PvPPrivateInfo] = WithAccount(PvPPrivateInfo);
			m_Handlers[Command.PvPBuyTicket] = WithAccount(PvPBuyTicket);
			m_Handlers[Command.PvPTotalRank] = PvPTotalRank;
		}

		HttpReply PvPPrivateInfo(JsonData request, Account account)
		{
			PvpRecord record = Program.Pvp.Get(account.Id);
			PvPPrivateInfoAns ans = HttpAnswers.Blank<PvPPrivateInfoAns>();
			ans.result = StatusOk;
			ans.rn = Program.Pvp.RankOf(record);
			ans.pcs = record.Score;
			ans.ptc = record.Plays;
			ans.pwc = record.Wins;
			ans.bpt = record.BattlePoints;
			ans.ws = record.WinStreak;
			ans.ls = record.LoseStreak;
			ans.lefttm = PvpStore.SeasonSecondsLeft();
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// One 1:1 entry ticket for NRFAP's Min in rubies; result 302 and nothing bought when the
		/// rubies are short.
		/// </summary>
		HttpReply PvPBuyTicket(JsonData request, Account account)
		{
			PvPBuyTicketReq req = Read<PvPBuyTicketReq>(request);
			if (req.type != TicketPrivate)
				return HttpReply.Ok(HttpAnswers.Generic(Command.PvPBuyTicket, request, account));

			PvpRecord record = Program.Pvp.Get(account.Id);
			int price = (int)Program.GlobalRef("NRFAP").Min;
			PvPBuyTicketAns ans = HttpAnswers.Blank<PvPBuyTicketAns>();
			ans.type = req.type;
			ans.result = StatusLackOfMoney;
			if (account.Ruby >= price)
			{
				account.Ruby -= price;
				record.Tickets++;
				ans.result = StatusOk;
			}
			ans.rubyamt = account.Ruby;
			ans.cnt = record.Tickets;
			ans.tm = Program.Pvp.SecondsToNextTicket(record);
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// One page of the 1:1 ranking from the asked rank on; past the last player it is empty.
		/// </summary>
		HttpReply PvPTotalRank(JsonData request)
		{
			PvPTotalRankReq req = Read<PvPTotalRankReq>(request);
			List<PvpRecord> ranked = Program.Pvp.Ranked();
			PvPTotalRankAns ans = HttpAnswers.Blank<PvPTotalRankAns>();
			for (int rank = Math.Max(1, req.rankno); rank <= ranked.Count && rank < req.rankno + PvpRankPage; ++rank)
			{
				PvpRecord record = ranked[rank - 1];
				Account player = Store.FindById(record.AccountId);
				if (player == null)
					continue;
				Character character = player.FindCharacter(player.ActiveJob) ?? new Character();
				Guild guild = Guilds.OfMember(player.Id);
				tPvPRankingData row = HttpAnswers.Blank<tPvPRankingData>();
				row.i = player.Id;
				row.s = record.Score;
				row.r = rank;
				row.w = record.Wins;
				row.n = player.Nickname;
				row.c = player.ActiveJob;
				row.lvl = character.Level;
				if (guild != null)
				{
					row.gnm = guild.Name;
					row.m1 = guild.Mark1;
					row.m2 = guild.Mark2;
				}
				ans.lists.Add(row);
			}
			return HttpReply.Ok(ans);
		}
	}
}
