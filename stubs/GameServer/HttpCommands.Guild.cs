// Stands in for the game server's guild commands: making, joining, leaving and running a guild over
// the GuildStore, answered with the message each WaitFor_ handler of the client reads. Prices and the
// member limit come from the GlobalRefData table the client reads them from too.
using System;
using System.Collections.Generic;
using LitJson;
using NetMessages;

namespace GameServer
{
	public partial class HttpCommands
	{
		// Statuses HttpDispatcher shows a guild text for.
		const int StatusGuildNameTaken = 425;
		const int StatusAlreadyInGuild = 416;
		const int StatusNotFound = 370;
		const int StatusGuildFull = 424;
		const int StatusMasterCannotLeave = 472;
		// GuildManager.GuildState values of GuildInfoAns.jstatecd.
		const int GuildNotJoined = 0;
		const int GuildJoined = 1;
		const int GuildRequested = 2;
		// A guild ranking page (GuildRankingUI asks for the next one from the last rank + 1).
		const int GuildRankPage = 30;

		GuildStore Guilds
		{
			get { return Program.Guilds; }
		}

		void AddGuildHandlers()
		{
			m_Handlers[Command.GuildInfo] = WithAccount(GuildInfo);
			m_Handlers[Command.CreateGuild] = WithAccount(CreateGuild);
			m_Handlers[Command.DisbandGuild] = WithAccount(DisbandGuild);
			m_Handlers[Command.ChangeGuildMark] = WithAccount(ChangeGuildMark);
			m_Handlers[Command.ChangeGuildName] = WithAccount(ChangeGuildName);
			m_Handlers[Command.ChangeGuildDesc] = WithAccount(ChangeGuildDesc);
			m_Handlers[Command.JoinGuildMember] = WithAccount(JoinGuildMember);
			m_Handlers[Command.CancelJoinGuild] = WithAccount(CancelJoinGuild);
			m_Handlers[Command.AcceptGuildMember] = WithAccount((r, a) => AnswerJoinRequest(r, a, true));
			m_Handlers[Command.RejectGuildMember] = WithAccount((r, a) => AnswerJoinRequest(r, a, false));
			m_Handlers[Command.GuildMemberList] = WithAccount(GuildMemberList);
			m_Handlers[Command.JoinGuildMemberList] = WithAccount(JoinGuildMemberList);
			m_Handlers[Command.KickGuildMember] = WithAccount(KickGuildMember);
			m_Handlers[Command.LeaveGuild] = WithAccount(LeaveGuild);
			m_Handlers[Command.ChangeGuildMaster] = WithAccount(ChangeGuildMaster);
			m_Handlers[Command.ChangeGuildMemLvl] = WithAccount(ChangeGuildMemLvl);
			m_Handlers[Command.SearchGuild] = SearchGuild;
			m_Handlers[Command.GuildRankList] = GuildRankList;
			m_Handlers[Command.GuildSkillList] = WithAccount(GuildSkillList);
			m_Handlers[Command.LearnGuildSkill] = WithAccount(LearnGuildSkill);
			m_Handlers[Command.ResetGuildSkill] = WithAccount(ResetGuildSkill);
		}

		/// <summary>
		/// The guild of the account: the one it is a member of (joined), else the one it asked to
		/// join (requested), else none.
		/// </summary>
		HttpReply GuildInfo(JsonData request, Account account)
		{
			GuildInfoAns ans = HttpAnswers.Blank<GuildInfoAns>();
			Guild guild = Guilds.OfMember(account.Id);
			int state = GuildJoined;
			if (guild == null)
			{
				guild = Guilds.OfRequest(account.Id);
				state = GuildRequested;
			}
			if (guild == null)
			{
				ans.jstatecd = GuildNotJoined;
				return HttpReply.Ok(ans);
			}

			ans.jstatecd = state;
			ans.guildid = guild.Id;
			ans.name = guild.Name;
			ans.exp = guild.Exp;
			ans.lvl = guild.Level;
			ans.markcd1 = guild.Mark1;
			ans.markcd2 = guild.Mark2;
			ans.desc = guild.Desc;
			ans.rankno = Guilds.RankOf(guild);
			ans.masternm = NicknameOf(guild.MasterId);
			ans.maxpcnt = guild.MaxMembers;
			ans.curpcnt = guild.Members.Count;
			ans.donation = guild.Fund;
			foreach (int id in guild.SubMasters)
			{
				tSubMasterData subMaster = new tSubMasterData();
				subMaster.acctid = id;
				ans.smlist.Add(subMaster);
			}
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// A new guild of a name no guild has, paid in gold (GNGCG), with the asker as master and
		/// only member; a pending join request of the asker is dropped.
		/// </summary>
		HttpReply CreateGuild(JsonData request, Account account)
		{
			CreateGuildReq req = Read<CreateGuildReq>(request);
			string name = (req.guildnm ?? string.Empty).Trim();
			int price = (int)Program.GlobalRef("GNGCG").Min;
			if (name.Length == 0 || Guilds.OfMember(account.Id) != null || account.Gold < price)
				return HttpReply.Error(StatusBadRequest);
			if (Guilds.FindByName(name) != null)
				return HttpReply.Error(StatusGuildNameTaken);

			Guild requested = Guilds.OfRequest(account.Id);
			if (requested != null)
				requested.Requests.Remove(account.Id);
			account.Gold -= price;
			Guild guild = Guilds.Create(name, account, req.markcd1, req.markcd2, (int)Program.GlobalRef("GMMN").Min);

			CreateGuildAns ans = HttpAnswers.Blank<CreateGuildAns>();
			ans.guildid = guild.Id;
			ans.coinamt = account.Gold;
			ans.markcd1 = guild.Mark1;
			ans.markcd2 = guild.Mark2;
			ans.guildnm = guild.Name;
			return HttpReply.Ok(ans);
		}

		HttpReply DisbandGuild(JsonData request, Account account)
		{
			Guild guild = Guilds.FindById(Read<DisbandGuildReq>(request).guildid);
			DisbandGuildAns ans = HttpAnswers.Blank<DisbandGuildAns>();
			if (guild == null || guild.MasterId != account.Id)
			{
				ans.result = StatusNotFound;
				return HttpReply.Ok(ans);
			}
			Guilds.Remove(guild);
			ans.result = StatusOk;
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// A new mark, paid in rubies (GNRCE), by the master or a sub-master.
		/// </summary>
		HttpReply ChangeGuildMark(JsonData request, Account account)
		{
			ChangeGuildMarkReq req = Read<ChangeGuildMarkReq>(request);
			Guild guild = Guilds.FindById(req.guildid);
			int price = (int)Program.GlobalRef("GNRCE").Min;
			if (!Leads(guild, account) || account.Ruby < price)
				return HttpReply.Error(StatusBadRequest);

			account.Ruby -= price;
			guild.Mark1 = req.markcd1;
			guild.Mark2 = req.markcd2;

			ChangeGuildMarkAns ans = HttpAnswers.Blank<ChangeGuildMarkAns>();
			ans.guildid = guild.Id;
			ans.markcd1 = guild.Mark1;
			ans.markcd2 = guild.Mark2;
			ans.rubyamt = account.Ruby;
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// A new name no other guild has, paid from the guild fund (GNRCN).
		/// </summary>
		HttpReply ChangeGuildName(JsonData request, Account account)
		{
			ChangeGuildNameReq req = Read<ChangeGuildNameReq>(request);
			Guild guild = Guilds.FindById(req.guildid);
			string name = (req.guildnm ?? string.Empty).Trim();
			int price = (int)Program.GlobalRef("GNRCN").Min;
			if (!Leads(guild, account) || name.Length == 0 || guild.Fund < price)
				return HttpReply.Error(StatusBadRequest);
			Guild holder = Guilds.FindByName(name);
			if (holder != null && holder != guild)
				return HttpReply.Error(StatusGuildNameTaken);

			guild.Fund -= price;
			guild.Name = name;

			ChangeGuildNameAns ans = HttpAnswers.Blank<ChangeGuildNameAns>();
			ans.guildid = guild.Id;
			ans.guildnm = guild.Name;
			ans.coinamt = guild.Fund;
			return HttpReply.Ok(ans);
		}

		HttpReply ChangeGuildDesc(JsonData request, Account account)
		{
			ChangeGuildDescReq req = Read<ChangeGuildDescReq>(request);
			Guild guild = Guilds.FindById(req.guildid);
			if (!Leads(guild, account))
				return HttpReply.Error(StatusBadRequest);

			guild.Desc = req.desc ?? string.Empty;
			ChangeGuildDescAns ans = HttpAnswers.Blank<ChangeGuildDescAns>();
			ans.guildid = guild.Id;
			ans.desc = guild.Desc;
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// A join request to a guild; the account may be in no guild and ask one at a time.
		/// </summary>
		HttpReply JoinGuildMember(JsonData request, Account account)
		{
			Guild guild = Guilds.FindById(Read<JoinGuildMemberReq>(request).guildid);
			if (guild == null)
				return HttpReply.Error(StatusNotFound);
			if (Guilds.OfMember(account.Id) != null || Guilds.OfRequest(account.Id) != null)
				return HttpReply.Error(StatusAlreadyInGuild);

			guild.Requests.Add(account.Id);
			return HttpReply.Ok(HttpAnswers.Generic(Command.JoinGuildMember, request, account));
		}

		HttpReply CancelJoinGuild(JsonData request, Account account)
		{
			CancelJoinGuildReq req = Read<CancelJoinGuildReq>(request);
			Guild guild = Guilds.OfRequest(account.Id);
			if (guild != null)
				guild.Requests.Remove(account.Id);

			CancelJoinGuildAns ans = HttpAnswers.Blank<CancelJoinGuildAns>();
			ans.guildid = req.guildid;
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// The master's or a sub-master's answer to a join request: accepted, the asker becomes a
		/// member while the guild has room; either way the request is gone. The result is 200, 370
		/// when no such request waits, 424 when the guild is full.
		/// </summary>
		HttpReply AnswerJoinRequest(JsonData request, Account account, bool accept)
		{
			int guildId = Int(request, "guildid");
			int asker = Int(request, accept ? "acceptacctid" : "rejectacctid");
			Guild guild = Guilds.FindById(guildId);
			if (!Leads(guild, account))
				return HttpReply.Error(StatusBadRequest);

			int result = StatusOk;
			if (!guild.Requests.Contains(asker))
				result = StatusNotFound;
			else if (accept && guild.Members.Count >= guild.MaxMembers)
				result = StatusGuildFull;
			if (result != StatusNotFound)
				guild.Requests.Remove(asker);
			if (accept && result == StatusOk)
				guild.Members.Add(asker);

			object ans = HttpAnswers.Blank(accept ? typeof(AcceptGuildMemberAns) : typeof(RejectGuildMemberAns));
			HttpAnswers.SetMember(ans, "result", result);
			HttpAnswers.SetMember(ans, "guildid", guildId);
			HttpAnswers.SetMember(ans, accept ? "acceptacctid" : "rejectacctid", asker);
			return HttpReply.Ok(ans);
		}

		HttpReply GuildMemberList(JsonData request, Account account)
		{
			Guild guild = Guilds.FindById(Read<GuildMemberListReq>(request).guildid);
			GuildMemberListAns ans = HttpAnswers.Blank<GuildMemberListAns>();
			if (guild == null)
				return HttpReply.Ok(ans);
			foreach (int id in guild.Members)
			{
				Account member = Store.FindById(id);
				if (member == null)
					continue;
				Character character = member.FindCharacter(member.ActiveJob) ?? new Character();
				tGuildMemberData data = HttpAnswers.Blank<tGuildMemberData>();
				data.id = member.Id;
				data.jcd = member.ActiveJob;
				data.lvl = character.Level;
				data.plvl = character.PvpLevel;
				data.nm = member.Nickname;
				data.kid = member.Key;
				ans.lists.Add(data);
			}
			return HttpReply.Ok(ans);
		}

		HttpReply JoinGuildMemberList(JsonData request, Account account)
		{
			Guild guild = Guilds.FindById(Read<JoinGuildMemberListReq>(request).guildid);
			JoinGuildMemberListAns ans = HttpAnswers.Blank<JoinGuildMemberListAns>();
			if (!Leads(guild, account))
				return HttpReply.Ok(ans);
			foreach (int id in guild.Requests)
			{
				Account asker = Store.FindById(id);
				if (asker == null)
					continue;
				Character character = asker.FindCharacter(asker.ActiveJob) ?? new Character();
				tJoinGuildMemberData data = HttpAnswers.Blank<tJoinGuildMemberData>();
				data.id = asker.Id;
				data.jcd = asker.ActiveJob;
				data.lvl = character.Level;
				data.plvl = character.PvpLevel;
				data.nm = asker.Nickname;
				data.kid = asker.Key;
				ans.lists.Add(data);
			}
			return HttpReply.Ok(ans);
		}

		HttpReply KickGuildMember(JsonData request, Account account)
		{
			KickGuildMemberReq req = Read<KickGuildMemberReq>(request);
			Guild guild = Guilds.FindById(req.guildid);
			if (!Leads(guild, account) || req.kickacctid == guild.MasterId || !guild.Members.Contains(req.kickacctid))
				return HttpReply.Error(StatusBadRequest);

			guild.Members.Remove(req.kickacctid);
			guild.SubMasters.Remove(req.kickacctid);
			KickGuildMemberAns ans = HttpAnswers.Blank<KickGuildMemberAns>();
			ans.kickacctid = req.kickacctid;
			ans.guildid = guild.Id;
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// A member leaves; the master must hand the guild over (or disband it) first.
		/// </summary>
		HttpReply LeaveGuild(JsonData request, Account account)
		{
			Guild guild = Guilds.FindById(Read<LeaveGuildReq>(request).guildid);
			if (guild == null || !guild.Members.Contains(account.Id))
				return HttpReply.Error(StatusBadRequest);
			if (guild.MasterId == account.Id)
				return HttpReply.Error(StatusMasterCannotLeave);

			guild.Members.Remove(account.Id);
			guild.SubMasters.Remove(account.Id);
			LeaveGuildAns ans = HttpAnswers.Blank<LeaveGuildAns>();
			ans.guildid = guild.Id;
			return HttpReply.Ok(ans);
		}

		HttpReply ChangeGuildMaster(JsonData request, Account account)
		{
			ChangeGuildMasterReq req = Read<ChangeGuildMasterReq>(request);
			Guild guild = Guilds.FindById(req.guildid);
			if (guild == null || guild.MasterId != account.Id || !guild.Members.Contains(req.masterid))
				return HttpReply.Error(StatusBadRequest);

			guild.MasterId = req.masterid;
			guild.SubMasters.Remove(req.masterid);
			ChangeGuildMasterAns ans = HttpAnswers.Blank<ChangeGuildMasterAns>();
			ans.guildid = guild.Id;
			ans.masterid = guild.MasterId;
			ans.masternm = NicknameOf(guild.MasterId);
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// The master makes a member a sub-master or a plain member again.
		/// </summary>
		HttpReply ChangeGuildMemLvl(JsonData request, Account account)
		{
			ChangeGuildMemLvlReq req = Read<ChangeGuildMemLvlReq>(request);
			Guild guild = Guilds.FindById(req.guildid);
			if (guild == null || guild.MasterId != account.Id || !guild.Members.Contains(req.memacctid) || req.memacctid == guild.MasterId)
				return HttpReply.Error(StatusBadRequest);

			guild.SubMasters.Remove(req.memacctid);
			if (req.lvl == (int)EnumDefine.GuildMemberT.SUB_GUILDMASTER)
				guild.SubMasters.Add(req.memacctid);
			ChangeGuildMemLvlAns ans = HttpAnswers.Blank<ChangeGuildMemLvlAns>();
			ans.guildid = guild.Id;
			ans.memacctid = req.memacctid;
			ans.lvl = req.lvl;
			return HttpReply.Ok(ans);
		}

		HttpReply SearchGuild(JsonData request)
		{
			Guild guild = Guilds.FindByName((Read<SearchGuildReq>(request).guildnm ?? string.Empty).Trim());
			if (guild == null)
				return HttpReply.Error(StatusNotFound);

			SearchGuildAns ans = HttpAnswers.Blank<SearchGuildAns>();
			ans.guildid = guild.Id;
			ans.name = guild.Name;
			ans.exp = guild.Exp;
			ans.lvl = guild.Level;
			ans.markcd1 = guild.Mark1;
			ans.markcd2 = guild.Mark2;
			ans.desc = guild.Desc;
			ans.rankno = Guilds.RankOf(guild);
			ans.masternm = NicknameOf(guild.MasterId);
			ans.maxpcnt = guild.MaxMembers;
			ans.curpcnt = guild.Members.Count;
			ans.donation = guild.Fund;
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// One page of the ranking from the asked rank on; past the last guild the page is empty.
		/// </summary>
		HttpReply GuildRankList(JsonData request)
		{
			GuildRankListReq req = Read<GuildRankListReq>(request);
			List<Guild> ranked = Guilds.Ranked();
			GuildRankListAns ans = HttpAnswers.Blank<GuildRankListAns>();
			ans.rankno = req.rankno;
			for (int rank = Math.Max(1, req.rankno); rank <= ranked.Count && rank < req.rankno + GuildRankPage; ++rank)
			{
				Guild guild = ranked[rank - 1];
				tGuildRankData row = HttpAnswers.Blank<tGuildRankData>();
				row.i = guild.Id;
				row.n = guild.Name;
				row.e = guild.Exp;
				row.l = guild.Level;
				row.m1 = guild.Mark1;
				row.m2 = guild.Mark2;
				row.d = guild.Desc;
				row.r = rank;
				row.m = NicknameOf(guild.MasterId);
				row.mc = guild.MaxMembers;
				row.cp = guild.Members.Count;
				row.damt = guild.Fund;
				ans.lists.Add(row);
			}
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// The skills a member's guild has learned and its skill points, used and left (each skill
		/// level holds one); none for one in no guild.
		/// </summary>
		HttpReply GuildSkillList(JsonData request, Account account)
		{
			GuildSkillListReq req = Read<GuildSkillListReq>(request);
			Guild guild = Guilds.FindById(req.guildid);
			GuildSkillListAns ans = HttpAnswers.Blank<GuildSkillListAns>();
			ans.type = req.type;
			if (guild == null || !guild.Members.Contains(account.Id))
				return HttpReply.Ok(ans);
			foreach (KeyValuePair<int, int> skill in guild.Skills)
			{
				tSkill row = new tSkill();
				row.scd = skill.Key;
				row.lvl = skill.Value;
				ans.skills.Add(row);
			}
			ans.usedskillpt = UsedSkillPoints(guild);
			ans.leftskillpt = guild.SkillPoints - ans.usedskillpt;
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// The next level of one guild skill (its skill tree's next GuildSkillBaseData step), learned
		/// by the master or a sub-master for one of the guild's skill points, once the guild has the
		/// level the step needs. With no point left it is refused, as the skill screen refuses it.
		/// The answer carries the guild's points (skillpt) and those used.
		/// </summary>
		HttpReply LearnGuildSkill(JsonData request, Account account)
		{
			LearnGuildSkillReq req = Read<LearnGuildSkillReq>(request);
			Guild guild = Guilds.FindById(req.guildid);
			if (!Leads(guild, account) || UsedSkillPoints(guild) >= guild.SkillPoints)
				return HttpReply.Error(StatusBadRequest);
			int level;
			guild.Skills.TryGetValue(req.skillcd, out level);
			GuildSkillTreeData tree = Program.ReadTable("GuildSkillTreeData", cells => new GuildSkillTreeData().setData(cells)).Find(r => r.SkillTreeID == req.skillcd);
			GuildSkillBaseData next = tree == null || level >= tree.SkillBaseID.Length ? null
				: Program.ReadTable("GuildSkillBaseData", cells => new GuildSkillBaseData().setData(cells)).Find(r => r.ID == tree.SkillBaseID[level]);
			if (next == null || next.NeedLv > guild.Level)
				return HttpReply.Error(StatusBadRequest);

			guild.Skills[req.skillcd] = level + 1;
			LearnGuildSkillAns ans = HttpAnswers.Blank<LearnGuildSkillAns>();
			ans.guildid = guild.Id;
			ans.skillcd = req.skillcd;
			ans.skilllvl = level + 1;
			ans.skillpt = guild.SkillPoints;
			ans.usedskillpt = UsedSkillPoints(guild);
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// The master unlearns all the guild's skills for the rubies GNRSR names: every point is left
		/// again (totalpt).
		/// </summary>
		HttpReply ResetGuildSkill(JsonData request, Account account)
		{
			Guild guild = Guilds.FindById(Read<ResetGuildSkillReq>(request).guildid);
			int price = (int)Program.GlobalRef("GNRSR").Min;
			if (guild == null || guild.MasterId != account.Id)
				return HttpReply.Error(StatusBadRequest);
			if (!Pay(account, EnumDefine.ShopPriceT.RUBY, price))
				return HttpReply.Error(StatusLackOfMoney);

			guild.Skills.Clear();
			ResetGuildSkillAns ans = HttpAnswers.Blank<ResetGuildSkillAns>();
			ans.guildid = guild.Id;
			ans.totalpt = guild.SkillPoints;
			ans.rubyamt = account.Ruby;
			return HttpReply.Ok(ans);
		}

		static int UsedSkillPoints(Guild guild)
		{
			int used = 0;
			foreach (int level in guild.Skills.Values)
				used += level;
			return used;
		}

		static bool Leads(Guild guild, Account account)
		{
			return guild != null && (guild.MasterId == account.Id || guild.SubMasters.Contains(account.Id));
		}

		string NicknameOf(int accountId)
		{
			Account account = Store.FindById(accountId);
			return account != null ? account.Nickname : string.Empty;
		}
	}
}
