// Stands in for the game server's guild battle commands over the GvGStore: the guild match entry
// (request, view, cancel), the pairs made from the entries (match view), the match result, the
// siege state, the siege guild information and the start and end of an attack on a defender;
// and the two seasons' steps in the day's event answer, whose time event the week's time event list
// shows too.
using System;
using System.Collections.Generic;
using LitJson;
using NetMessages;

namespace GameServer
{
	public partial class HttpCommands
	{
		// GvGRequest statuses HttpDispatcher shows a text for: outside the entry step, and an entry
		// by a member who is neither master nor sub-master.
		const int StatusNotEntryTime = 480;
		const int StatusNotGuildLeader = 481;
		// WaitFor_GvGSiegeSituationInfo: no siege information (no enemy this time).
		const int ResultNoSiegeInfo = 459;

		GvGStore GvG
		{
			get { return Program.GvG; }
		}

		void AddGvGHandlers()
		{
			m_Handlers[Command.GvGRequest] = WithAccount(GvGRequest);
			m_Handlers[Command.GvGRequestView] = GvGRequestView;
			m_Handlers[Command.GvGRequestCancel] = WithAccount(GvGRequestCancel);
			m_Handlers[Command.GvGMatchView] = GvGMatchView;
			m_Handlers[Command.GvGEnd] = WithAccount(GvGEnd);
			m_Handlers[Command.GvGSiegeStateInfo] = GvGSiegeStateInfo;
			m_Handlers[Command.GvGSiegeReadyInfo] = GvGSiegeReadyInfo;
			m_Handlers[Command.GvGSiegeSituationInfo] = GvGSiegeSituationInfo;
			m_Handlers[Command.GvGSiegeStart] = WithAccount(GvGSiegeStart);
			m_Handlers[Command.GvGSiegeEnd] = WithAccount(GvGSiegeEnd);
			m_Handlers[Command.EventDay] = EventDay;
			m_Handlers[Command.TimeEntList] = TimeEntList;
		}

		/// <summary>
		/// The guild's entry for the guild match, by its master or a sub-master during the entry
		/// step; every entered player must be a member. A new entry replaces the last one.
		/// </summary>
		HttpReply GvGRequest(JsonData request, Account account)
		{
			GvGRequestReq req = Read<GvGRequestReq>(request);
			Guild guild = Guilds.FindById(req.guildid);
			if (guild == null || !guild.Members.Contains(account.Id))
				return HttpReply.Error(StatusBadRequest);
			if (GvG.Step != EnumDefine.GVGStep.GVG_EntryRegist)
				return HttpReply.Error(StatusNotEntryTime);
			if (!Leads(guild, account))
				return HttpReply.Error(StatusNotGuildLeader);

			List<GvGEntry> entry = new List<GvGEntry>();
			foreach (tGvGMeberData member in req.member ?? new tGvGMeberData[0])
			{
				if (!guild.Members.Contains(member.aid) || entry.Exists(e => e.AccountId == member.aid))
					return HttpReply.Error(StatusBadRequest);
				GvGEntry one = new GvGEntry();
				one.AccountId = member.aid;
				one.Job = member.job;
				entry.Add(one);
			}
			GvG.Enter(guild.Id, entry);

			GvGRequestAns ans = HttpAnswers.Blank<GvGRequestAns>();
			ans.result = StatusOk;
			return HttpReply.Ok(ans);
		}

		HttpReply GvGRequestView(JsonData request)
		{
			GvGRequestViewAns ans = HttpAnswers.Blank<GvGRequestViewAns>();
			List<GvGEntry> entry = GvG.EntryOf(Int(request, "guildid"));
			if (entry != null)
			{
				ans.member = new tGvGMeberData[entry.Count];
				for (int i = 0; i < entry.Count; ++i)
				{
					ans.member[i].aid = entry[i].AccountId;
					ans.member[i].job = entry[i].Job;
				}
			}
			return HttpReply.Ok(ans);
		}

		HttpReply GvGRequestCancel(JsonData request, Account account)
		{
			Guild guild = Guilds.FindById(Int(request, "guildid"));
			if (!Leads(guild, account) || GvG.Step != EnumDefine.GVGStep.GVG_EntryRegist)
				return HttpReply.Error(StatusBadRequest);
			GvG.Cancel(guild.Id);
			return HttpReply.Ok(HttpAnswers.Generic(Command.GvGRequestCancel, request, account));
		}

		/// <summary>
		/// The guild's entered players and, once the guilds are paired, the rival guild's and the
		/// room both meet in (0 and no rival while unpaired).
		/// </summary>
		HttpReply GvGMatchView(JsonData request)
		{
			GvGMatchViewReq req = Read<GvGMatchViewReq>(request);
			GvGMatchViewAns ans = HttpAnswers.Blank<GvGMatchViewAns>();
			ans.myteam = MatchMembers(req.guildid);
			GvGMatch match = GvG.MatchOf(req.guildid);
			if (match != null)
			{
				ans.rid = match.RoomId;
				ans.enemyteam = MatchMembers(match.GuildA == req.guildid ? match.GuildB : match.GuildA);
			}
			return HttpReply.Ok(ans);
		}

		tGvGMatchMember[] MatchMembers(int guildId)
		{
			Guild guild = Guilds.FindById(guildId);
			List<GvGEntry> entry = GvG.EntryOf(guildId);
			if (guild == null || entry == null)
				return new tGvGMatchMember[0];
			tGvGMatchMember[] members = new tGvGMatchMember[entry.Count];
			for (int i = 0; i < entry.Count; ++i)
			{
				Account player = Store.FindById(entry[i].AccountId);
				Character character = player != null ? player.FindCharacter(entry[i].Job) : null;
				members[i].aid = entry[i].AccountId;
				members[i].job = entry[i].Job;
				members[i].nm = player != null ? player.Nickname : string.Empty;
				members[i].lvl = character != null ? character.Level : 1;
				members[i].gid = guild.Id;
				members[i].gnm = guild.Name;
				members[i].mark1 = guild.Mark1;
				members[i].mark2 = guild.Mark2;
			}
			return members;
		}

		/// <summary>
		/// A player's report of the match's end: the winning guild of the room is kept.
		/// </summary>
		HttpReply GvGEnd(JsonData request, Account account)
		{
			GvGEndReq req = Read<GvGEndReq>(request);
			GvGMatch match = GvG.MatchOf(req.guildid);
			GvGEndAns ans = HttpAnswers.Blank<GvGEndAns>();
			if (match == null || match.RoomId != req.roomid)
			{
				ans.result = StatusBadRequest;
				return HttpReply.Ok(ans);
			}
			if (match.WinnerGuild == 0)
				match.WinnerGuild = req.win == 1 ? req.guildid : (match.GuildA == req.guildid ? match.GuildB : match.GuildA);
			ans.result = StatusOk;
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// The siege state, its time left, and the asking guild's rival and attacks left.
		/// </summary>
		HttpReply GvGSiegeStateInfo(JsonData request)
		{
			GvGSiegeStateInfoReq req = Read<GvGSiegeStateInfoReq>(request);
			GvGSiegeStateInfoAns ans = HttpAnswers.Blank<GvGSiegeStateInfoAns>();
			ans.ui = req.ui;
			ans.s = (int)GvG.SiegeState;
			ans.l = GvG.SiegeSecondsLeft;
			Guild guild = Guilds.FindById(req.guildid);
			if (guild != null)
			{
				SiegeRecord record = GvG.SiegeOf(guild);
				ans.e = record.EnemyGuildId;
				ans.ltc = (int)Program.GlobalRef("GVG_SIEGE_MC").Max;
			}
			return HttpReply.Ok(ans);
		}

		HttpReply GvGSiegeReadyInfo(JsonData request)
		{
			Guild guild = Guilds.FindById(Read<GvGSiegeReadyInfoReq>(request).guildid);
			if (guild == null)
				return HttpReply.Error(StatusBadRequest);

			GvGSiegeReadyInfoAns ans = HttpAnswers.Blank<GvGSiegeReadyInfoAns>();
			ans.info = SiegeGuildInfo(guild);
			ans.gmi = SiegeDefenders(guild);
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// Both sides of the asking guild's siege; result 459 while it has no rival.
		/// </summary>
		HttpReply GvGSiegeSituationInfo(JsonData request)
		{
			GvGSiegeSituationInfoReq req = Read<GvGSiegeSituationInfoReq>(request);
			Guild mine = Guilds.FindById(req.mgid);
			GvGSiegeSituationInfoAns ans = HttpAnswers.Blank<GvGSiegeSituationInfoAns>();
			Guild enemy = mine != null ? Guilds.FindById(GvG.SiegeOf(mine).EnemyGuildId) : null;
			if (enemy == null)
			{
				ans.result = ResultNoSiegeInfo;
				return HttpReply.Ok(ans);
			}
			ans.result = StatusOk;
			ans.mg = SiegeGuildInfo(mine);
			ans.mmi = SiegeDefenders(mine);
			ans.eg = SiegeGuildInfo(enemy);
			ans.emi = SiegeDefenders(enemy);
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// An attack of the player's guild on one defender of its siege rival, while the siege is in
		/// progress: the attacker (with the job it fights with) and the defender, with their guilds
		/// and worn items, and the stage asked for.
		/// </summary>
		HttpReply GvGSiegeStart(JsonData request, Account account)
		{
			GvGSiegeStartReq req = Read<GvGSiegeStartReq>(request);
			Guild mine = Guilds.OfMember(account.Id);
			Guild enemy = Guilds.FindById(req.eguildid);
			Account defender = Store.FindById(req.enemyid);
			if (mine == null || enemy == null || defender == null || GvG.SiegeState != EnumDefine.GVGSiegeState.Progress
				|| GvG.SiegeOf(mine).EnemyGuildId != enemy.Id || Array.IndexOf(GvG.SiegeOf(enemy).Defenders, defender.Id) < 0)
				return HttpReply.Error(StatusBadRequest);

			GvGSiegeStartAns ans = HttpAnswers.Blank<GvGSiegeStartAns>();
			ans.result = StatusOk;
			ans.stageid = req.stageid;
			ans.epi = new tPvPPrivatePlayerDataBc[] { SiegePlayer(account, req.jcd, mine), SiegePlayer(defender, defender.ActiveJob, enemy) };
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// The attacker's report of the attack's end: the medals won (at most what the defender
		/// still holds) go from the defender to the attacking guild's points, and the attack counts
		/// as a win or a loss of the attacking guild.
		/// </summary>
		HttpReply GvGSiegeEnd(JsonData request, Account account)
		{
			GvGSiegeEndReq req = Read<GvGSiegeEndReq>(request);
			Guild mine = Guilds.OfMember(account.Id);
			Guild enemy = Guilds.FindById(req.eguildid);
			int place = enemy != null ? Array.IndexOf(GvG.SiegeOf(enemy).Defenders, req.enemyid) : -1;
			if (mine == null || place < 0 || GvG.SiegeOf(mine).EnemyGuildId != enemy.Id)
				return HttpReply.Error(StatusBadRequest);

			SiegeRecord attackers = GvG.SiegeOf(mine);
			SiegeRecord defenders = GvG.SiegeOf(enemy);
			int won = req.iswin == 1 ? Math.Max(0, Math.Min(req.gmc, defenders.Medals[place])) : 0;
			defenders.Medals[place] -= won;
			attackers.Points += won;
			if (req.iswin == 1)
				attackers.Wins++;
			else
				attackers.Losses++;

			GvGSiegeEndAns ans = HttpAnswers.Blank<GvGSiegeEndAns>();
			ans.iswin = req.iswin;
			ans.gmc = won;
			ans.type = req.type;
			return HttpReply.Ok(ans);
		}

		tPvPPrivatePlayerDataBc SiegePlayer(Account player, int job, Guild guild)
		{
			Character character = player.FindCharacter(job) ?? new Character();
			tPvPPrivatePlayerDataBc data = HttpAnswers.Blank<tPvPPrivatePlayerDataBc>();
			data.acctid = player.Id;
			data.job = job;
			data.level = character.Level;
			data.name = player.Nickname;
			data.headcd = character.Hair;
			data.facecd = character.Face;
			data.guildid = guild.Id;
			data.guildname = guild.Name;
			data.guildmark1 = guild.Mark1;
			data.guildmark2 = guild.Mark2;
			foreach (Item item in player.Items)
			{
				if (item.Slot >= 0 && item.Job == job)
					data.items.Add(ItemData(item));
			}
			return data;
		}

		tGvGSiegeGuildInfo SiegeGuildInfo(Guild guild)
		{
			SiegeRecord record = GvG.SiegeOf(guild);
			tGvGSiegeGuildInfo info = HttpAnswers.Blank<tGvGSiegeGuildInfo>();
			info.guildid = guild.Id;
			info.glvl = guild.Level;
			info.guildnm = guild.Name;
			info.m1 = guild.Mark1;
			info.m2 = guild.Mark2;
			info.spt = record.Points;
			info.rank = GvG.SiegeRankOf(record);
			info.wcnt = record.Wins;
			info.lcnt = record.Losses;
			info.dcnt = record.Draws;
			info.ufl = (int[])record.Formations.Clone();
			info.ubl = (int[])record.Buffs.Clone();
			return info;
		}

		tGvGSiegeMemList[] SiegeDefenders(Guild guild)
		{
			SiegeRecord record = GvG.SiegeOf(guild);
			tGvGSiegeMemList[] defenders = new tGvGSiegeMemList[record.Defenders.Length];
			for (int i = 0; i < record.Defenders.Length; ++i)
			{
				defenders[i].nm = string.Empty;
				Account member = Store.FindById(record.Defenders[i]);
				if (member == null)
					continue;
				Character character = member.FindCharacter(member.ActiveJob) ?? new Character();
				defenders[i].aid = member.Id;
				defenders[i].nm = member.Nickname;
				defenders[i].jcd = member.ActiveJob;
				defenders[i].lvl = character.Level;
				defenders[i].lmc = record.Medals[i];
			}
			return defenders;
		}

		/// <summary>
		/// The day's event answer with the day of the week, the running season events (SeasonEvents)
		/// and time event (Program.TimeEvent, to the day's end), the guild match step and the siege
		/// state and their time left.
		/// </summary>
		HttpReply EventDay(JsonData request)
		{
			Account account = AccountOf(request);
			if (account == null && Int(request, "acctid") > 0)
				return HttpReply.Error(StatusNoAccount);

			EventDayAns ans = (EventDayAns)HttpAnswers.Generic(Command.EventDay, request, account);
			foreach (tEventData running in SeasonEvents())
			{
				tEventData2 seasonEvent = HttpAnswers.Blank<tEventData2>();
				seasonEvent.id = running.id;
				seasonEvent.sec = running.sec;
				ans.seasonevt.Add(seasonEvent);
			}
			ans.day = (int)DateTime.UtcNow.DayOfWeek;
			if (Program.TimeEvent >= 0)
			{
				tEventData timeEvent = HttpAnswers.Blank<tEventData>();
				timeEvent.id = Program.TimeEvent;
				timeEvent.sec = (int)(DateTime.UtcNow.Date.AddDays(1) - DateTime.UtcNow).TotalSeconds;
				ans.timeevt.Add(timeEvent);
			}
			ans.gs = (int)GvG.Step;
			ans.gt = GvG.StepSecondsLeft;
			ans.ss = (int)GvG.SiegeState;
			ans.sl = GvG.SiegeSecondsLeft;
			AddDungeonEvents(ans);
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// The week's time events (the notice board's list, by day of the week): the time event of the
		/// day's event answer (Program.TimeEvent) on every day, all day.
		/// </summary>
		HttpReply TimeEntList(JsonData request)
		{
			Account account = AccountOf(request);
			if (account == null && Int(request, "acctid") > 0)
				return HttpReply.Error(StatusNoAccount);

			TimeEntListAns ans = HttpAnswers.Blank<TimeEntListAns>();
			for (int day = 0; Program.TimeEvent >= 0 && day < 7; ++day)
			{
				tTimeEvtList timeEvent = HttpAnswers.Blank<tTimeEvtList>();
				timeEvent.idx = day + 1;
				timeEvent.dayweek = day;
				timeEvent.evtid = Program.TimeEvent;
				timeEvent.shour = 0;
				timeEvent.ehour = 24;
				ans.lists.Add(timeEvent);
			}
			return HttpReply.Ok(ans);
		}
	}
}
