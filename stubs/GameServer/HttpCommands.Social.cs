// Stands in for the game server's mailbox, friend, mission, roulette, coupon and 100th-day event commands
// over the SocialStore, answered with the message each WaitFor_ handler of the client reads. Rewards
// (mission rewards, friend points, prizes, coupons, a new account's welcome gift, a returning player's
// comeback gift) arrive as mail; taking a mail adds it to the account's totals or items.
using System;
using System.Collections.Generic;
using LitJson;
using NetMessages;

namespace GameServer
{
	public partial class HttpCommands
	{
		SocialStore Social
		{
			get { return Program.Social; }
		}

		void AddSocialHandlers()
		{
			m_Handlers[Command.PostBoxList] = WithAccount(PostBoxList);
			m_Handlers[Command.PostBoxReward] = WithAccount(PostBoxReward);
			m_Handlers[Command.PostBoxAllReward] = WithAccount(PostBoxAllReward);
			m_Handlers[Command.MissionList] = WithAccount(MissionList);
			m_Handlers[Command.MissionReward] = WithAccount(MissionReward);
			m_Handlers[Command.MissionAllReward] = WithAccount(MissionAllReward);
			m_Handlers[Command.FriendList] = WithAccount(FriendList);
			m_Handlers[Command.FindFriend] = WithAccount(FindFriend);
			m_Handlers[Command.InviteFriend] = WithAccount(InviteFriend);
			m_Handlers[Command.AcceptFriend] = WithAccount(AcceptFriend);
			m_Handlers[Command.RejectFriend] = WithAccount(RejectFriend);
			m_Handlers[Command.DeleteFriend] = WithAccount(DeleteFriend);
			m_Handlers[Command.GiveFriendPt] = WithAccount(GiveFriendPt);
			m_Handlers[Command.GiveFriendAllPt] = WithAccount(GiveFriendAllPt);
			m_Handlers[Command.Roulette] = WithAccount(Roulette);
			m_Handlers[Command.PresentBox] = WithAccount(PresentBox);
		}

		// ---- mailbox -----------------------------------------------------------------------------

		HttpReply PostBoxList(JsonData request, Account account)
		{
			PostBoxListAns ans = HttpAnswers.Blank<PostBoxListAns>();
			foreach (Mail mail in Social.Mails(account))
			{
				ans.lists.Add(PostBoxData(mail));
			}
			return HttpReply.Ok(ans);
		}

		static tPostBoxData PostBoxData(Mail mail)
		{
			tPostBoxData data = HttpAnswers.Blank<tPostBoxData>();
			data.id = mail.Id;
			data.ca = mail.Category;
			data.mt = mail.Type;
			data.rv = mail.Value;
			data.ct = mail.Count;
			data.jc = mail.FromJob;
			data.nm = mail.FromName;
			data.tm = Math.Max(1, (int)(mail.Expires - DateTime.UtcNow).TotalSeconds);
			return data;
		}

		/// <summary>
		/// Takes one mail: its amount joins the account's total of that kind (the answer carries
		/// the new total), an item mail gives the item.
		/// </summary>
		HttpReply PostBoxReward(JsonData request, Account account)
		{
			PostBoxRewardReq req = Read<PostBoxRewardReq>(request);
			Mail mail = Social.Mails(account).Find(m => m.Id == req.mailid);
			if (mail == null)
				return HttpReply.Error(StatusNotFound);

			PostBoxRewardAns ans = HttpAnswers.Blank<PostBoxRewardAns>();
			ans.mailid = mail.Id;
			Social.Of(account).Mails.Remove(mail);
			if (mail.Type == (int)EnumDefine.MailT.ITEM)
			{
				Item item = new Item();
				item.Id = account.NextItemId++;
				item.Code = mail.Value;
				item.Job = req.charjobcd;
				item.Count = mail.Count;
				account.Items.Add(item);
				ans.itemlist.Add(ItemData(item));
			}
			else
			{
				ans.plist.Add(TakeMail(account, mail));
			}
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// Takes every mail of one tab but the item mails, which wait to be taken one by one; the
		/// answer carries the new total of each kind taken.
		/// </summary>
		HttpReply PostBoxAllReward(JsonData request, Account account)
		{
			PostBoxAllRewardReq req = Read<PostBoxAllRewardReq>(request);
			PostBoxAllRewardAns ans = HttpAnswers.Blank<PostBoxAllRewardAns>();
			ans.category = req.category;
			foreach (Mail mail in Social.Mails(account).FindAll(m => m.Category == req.category && m.Type != (int)EnumDefine.MailT.ITEM))
			{
				Social.Of(account).Mails.Remove(mail);
				tPostBoxRewardData total = TakeMail(account, mail);
				ans.plist.RemoveAll(p => p.t == total.t);
				ans.plist.Add(total);
			}
			return HttpReply.Ok(ans);
		}

		// ---- friends -----------------------------------------------------------------------------

		// WaitFor_InviteFriend and WaitFor_AcceptFriend: 1 done; 2 a friend list is full (the
		// GlobalRefData GFMN cap); 3 already asked (invite) or the asker's list is full (accept);
		// 4 already friends (the text GameMakeFriend_UnitUI shows for a friend already listed).
		const int FriendDone = 1;
		const int FriendListFull = 2;
		const int FriendAlreadyAsked = 3;
		const int FriendOtherListFull = 3;
		const int FriendAlready = 4;
		// Friend points one gift brings.
		const int FriendPointsPerGift = 10;

		/// <summary>
		/// The friends (FRIEND, with the time left before points can go to them again) and the
		/// players waiting for an answer (READYACCEPT).
		/// </summary>
		HttpReply FriendList(JsonData request, Account account)
		{
			FriendListAns ans = HttpAnswers.Blank<FriendListAns>();
			SocialData social = Social.Of(account);
			foreach (int id in social.Friends)
			{
				Account friend = Store.FindById(id);
				if (friend != null)
					ans.lists.Add(FriendData(friend, EnumDefine.FriendStateT.FRIEND, PointCoolTime(social, id)));
			}
			foreach (int id in social.Requests)
			{
				Account asker = Store.FindById(id);
				if (asker != null)
					ans.lists.Add(FriendData(asker, EnumDefine.FriendStateT.READYACCEPT, 0));
			}
			return HttpReply.Ok(ans);
		}

		HttpReply FindFriend(JsonData request, Account account)
		{
			FindFriendReq req = Read<FindFriendReq>(request);
			FindFriendAns ans = HttpAnswers.Blank<FindFriendAns>();
			Account found = Store.FindByNickname(req.nicknm);
			if (found != null && found != account)
				ans.lists.Add(FoundData(found));
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// The invited player gets the account in its requests, to accept or reject.
		/// </summary>
		HttpReply InviteFriend(JsonData request, Account account)
		{
			InviteFriendReq req = Read<InviteFriendReq>(request);
			InviteFriendAns ans = HttpAnswers.Blank<InviteFriendAns>();
			ans.acctid = account.Id;
			ans.invitedid = req.invitedid;
			ans.invitednm = req.invitednm;
			Account invited = Store.FindById(req.invitedid);
			if (invited == null || invited == account)
				return HttpReply.Error(StatusNotFound);

			SocialData social = Social.Of(account);
			SocialData invitedSocial = Social.Of(invited);
			if (social.Friends.Contains(invited.Id))
				ans.result = FriendAlready;
			else if (invitedSocial.Requests.Contains(account.Id))
				ans.result = FriendAlreadyAsked;
			else if (social.Friends.Count >= FriendCap() || invitedSocial.Friends.Count >= FriendCap())
				ans.result = FriendListFull;
			else
			{
				invitedSocial.Requests.Add(account.Id);
				ans.result = FriendDone;
			}
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// A request the account received becomes a friendship of both.
		/// </summary>
		HttpReply AcceptFriend(JsonData request, Account account)
		{
			AcceptFriendReq req = Read<AcceptFriendReq>(request);
			SocialData social = Social.Of(account);
			Account asker = Store.FindById(req.acceptid);
			if (asker == null || !social.Requests.Contains(asker.Id))
				return HttpReply.Error(StatusNotFound);

			AcceptFriendAns ans = HttpAnswers.Blank<AcceptFriendAns>();
			ans.acceptid = asker.Id;
			SocialData askerSocial = Social.Of(asker);
			if (social.Friends.Count >= FriendCap())
				ans.result = FriendListFull;
			else if (askerSocial.Friends.Count >= FriendCap())
				ans.result = FriendOtherListFull;
			else
			{
				social.Requests.Remove(asker.Id);
				askerSocial.Requests.Remove(account.Id);
				social.Friends.Add(asker.Id);
				askerSocial.Friends.Add(account.Id);
				ans.result = FriendDone;
				ans.expiretm = PointCoolTime(social, asker.Id);
				ans.expiretm2 = PointCoolTime(askerSocial, account.Id);
			}
			return HttpReply.Ok(ans);
		}

		HttpReply RejectFriend(JsonData request, Account account)
		{
			RejectFriendReq req = Read<RejectFriendReq>(request);
			Social.Of(account).Requests.Remove(req.rejectid);
			RejectFriendAns ans = HttpAnswers.Blank<RejectFriendAns>();
			ans.acctid = account.Id;
			ans.rejectid = req.rejectid;
			return HttpReply.Ok(ans);
		}

		HttpReply DeleteFriend(JsonData request, Account account)
		{
			DeleteFriendReq req = Read<DeleteFriendReq>(request);
			Social.Of(account).Friends.Remove(req.deleteid);
			Account friend = Store.FindById(req.deleteid);
			if (friend != null)
				Social.Of(friend).Friends.Remove(account.Id);
			DeleteFriendAns ans = HttpAnswers.Blank<DeleteFriendAns>();
			ans.acctid = account.Id;
			ans.deleteid = req.deleteid;
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// Friend points go to the friend's mailbox, once a day per friend; the answer carries the
		/// time left before the next gift to that friend.
		/// </summary>
		HttpReply GiveFriendPt(JsonData request, Account account)
		{
			GiveFriendPtReq req = Read<GiveFriendPtReq>(request);
			SocialData social = Social.Of(account);
			Account friend = Store.FindById(req.recvid);
			if (friend == null || !social.Friends.Contains(friend.Id) || PointCoolTime(social, friend.Id) > 0)
				return HttpReply.Error(StatusNotFound);

			GivePoints(account, social, friend, req.charjobcd);
			GiveFriendPtAns ans = HttpAnswers.Blank<GiveFriendPtAns>();
			ans.recvid = friend.Id;
			ans.expiretm = PointCoolTime(social, friend.Id);
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// Friend points to every friend they may go to now; the answer lists them by id.
		/// </summary>
		HttpReply GiveFriendAllPt(JsonData request, Account account)
		{
			GiveFriendAllPtReq req = Read<GiveFriendAllPtReq>(request);
			SocialData social = Social.Of(account);
			GiveFriendAllPtAns ans = HttpAnswers.Blank<GiveFriendAllPtAns>();
			ans.snsflg = req.snsflg;
			foreach (int id in social.Friends)
			{
				Account friend = Store.FindById(id);
				if (friend == null || PointCoolTime(social, id) > 0)
					continue;
				GivePoints(account, social, friend, req.charjobcd);
				ans.recvlist.Add(id);
			}
			ans.recvlist.Sort();
			ans.expiretm = (int)SocialStore.FriendPointCoolTime.TotalSeconds;
			return HttpReply.Ok(ans);
		}

		void GivePoints(Account account, SocialData social, Account friend, int job)
		{
			Social.SendMail(friend, EnumDefine.MailCategoryT.FSPOINT, EnumDefine.MailT.FSPOINT, FriendPointsPerGift, 1, job, account.Nickname);
			social.PointCoolTimes[friend.Id] = DateTime.UtcNow + SocialStore.FriendPointCoolTime;
			Social.CountMission(account, EnumDefine.MissionCategoryT.SOCIALPOINT, 1);
		}

		/// <summary>
		/// Seconds before the account may send friend points to that friend again (0: now).
		/// </summary>
		static int PointCoolTime(SocialData social, int friendId)
		{
			DateTime next;
			if (!social.PointCoolTimes.TryGetValue(friendId, out next))
				return 0;
			return Math.Max(0, (int)Math.Ceiling((next - DateTime.UtcNow).TotalSeconds));
		}

		static int FriendCap()
		{
			return (int)Program.GlobalRef("GFMN").Max;
		}

		/// <summary>
		/// A player found by nickname, as the make-friend list shows it.
		/// </summary>
		static tRFriendData FoundData(Account other)
		{
			tFriendData friend = FriendData(other, EnumDefine.FriendStateT.RECOMMEND, 0);
			tRFriendData data = HttpAnswers.Blank<tRFriendData>();
			data.id = friend.id;
			data.jcd = friend.jcd;
			data.lvl = friend.lvl;
			data.plvl = friend.plvl;
			data.nm = friend.nm;
			data.mf = friend.mf;
			data.gnm = friend.gnm;
			data.m1 = friend.m1;
			data.m2 = friend.m2;
			return data;
		}

		/// <summary>
		/// A player as the friend lists show it: the active hero's job and levels, and the guild.
		/// </summary>
		static tFriendData FriendData(Account other, EnumDefine.FriendStateT state, int pointCoolTime)
		{
			tFriendData data = HttpAnswers.Blank<tFriendData>();
			data.fs = (int)state;
			data.id = other.Id;
			data.nm = other.Nickname;
			data.kid = other.Key;
			data.etm = pointCoolTime;
			// Messages are not blocked.
			data.mf = 1;
			Character hero = other.FindCharacter(other.ActiveJob);
			if (hero != null)
			{
				data.jcd = hero.Job;
				data.lvl = hero.Level;
				data.plvl = hero.PvpLevel;
			}
			Guild guild = Program.Guilds.OfMember(other.Id);
			if (guild != null)
			{
				data.gnm = guild.Name;
				data.m1 = guild.Mark1;
				data.m2 = guild.Mark2;
			}
			return data;
		}

		// ---- roulette ----------------------------------------------------------------------------

		/// <summary>
		/// One spin, free (type 0, while today's free spins last) or for the ruby price (type 1):
		/// the reward drawn goes to the mailbox; the answer's count is the free spins left or the
		/// ruby total (RouletteUI.Request_RouletteResult).
		/// </summary>
		HttpReply Roulette(JsonData request, Account account)
		{
			RouletteReq req = Read<RouletteReq>(request);
			RouletteRewardData reward = Social.Draw(Social.RouletteRewards, r => r.Percent);
			if (reward == null)
				return HttpReply.Error(StatusNotFound);
			if (req.type == (int)RouletteState.FREE)
			{
				if (Social.FreeSpins(account) <= 0)
					return HttpReply.Error(StatusBadRequest);
				Social.Of(account).FreeSpinDay = DateTime.UtcNow.Date;
			}
			else
			{
				int rubies = (int)Program.GlobalRef("RTINFO").Max;
				if (account.Ruby < rubies)
					return HttpReply.Error(StatusLackOfMoney);
				account.Ruby -= rubies;
			}

			SendReward(account, new Gift((EnumDefine.MailT)(int)reward.Type, reward.Value, reward.Count, reward.Name));
			Social.CountMission(account, EnumDefine.MissionCategoryT.ROULETTE_PLAY, 1);

			RouletteAns ans = HttpAnswers.Blank<RouletteAns>();
			ans.rewardid = reward.ID;
			ans.type = req.type;
			ans.count = req.type == (int)RouletteState.FREE ? Social.FreeSpins(account) : account.Ruby;
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// The 100th-day event's box: the GlobalRefData DENCFG row's Min of its coupons (the item of its
		/// Max) open it; the reward drawn from the Event100thDayRewardData table goes to the mailbox.
		/// </summary>
		HttpReply PresentBox(JsonData request, Account account)
		{
			GlobalRefData config = Program.GlobalRef("DENCFG");
			List<Item> coupons = account.Items.FindAll(i => i.Code == (int)config.Max);
			int need = (int)config.Min;
			int held = 0;
			coupons.ForEach(i => held += i.Count);
			Event100thDayRewardData reward = Social.Draw(Social.Event100thDayRewards, r => r.Percent);
			if (reward == null || need <= 0 || held < need)
				return HttpReply.Error(StatusLackOfMoney);
			for (int i = 0, left = need; left > 0; ++i)
			{
				int taken = Math.Min(left, coupons[i].Count);
				coupons[i].Count -= taken;
				left -= taken;
				if (coupons[i].Count == 0)
					account.Items.Remove(coupons[i]);
			}

			PresentBoxAns ans = HttpAnswers.Blank<PresentBoxAns>();
			ans.lists.Add(PostBoxData(SendReward(account, new Gift(reward.Type, reward.Value, reward.Count, reward.Name))));
			ans.rewardid = reward.ID;
			ans.leftstackcnt = held - need;
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// A reward as mail in its tab; an item mail brings Count of the item, others their Value.
		/// </summary>
		Mail SendReward(Account account, Gift gift)
		{
			bool item = gift.Type == EnumDefine.MailT.ITEM;
			return Social.SendMail(account, RewardCategory(gift.Type), gift.Type, gift.Value, item ? gift.Count : 1, 0, gift.Name);
		}

		/// <summary>
		/// A returning player (Program.Comeback) is back for one more day at its first login of a day,
		/// up to the ComeBackRewardData table's last day: that day's two items come as mail, and the
		/// day is the login's comeback day (0: not a comeback day).
		/// </summary>
		int ComebackDay(Account account)
		{
			SocialData social = Social.Of(account);
			if (account.Nickname != Program.Comeback || social.ComebackLoginDay == DateTime.UtcNow.Date || social.ComebackDay >= Social.ComebackRewards.Count)
				return 0;
			social.ComebackLoginDay = DateTime.UtcNow.Date;
			ComeBackRewardData day = Social.ComebackRewards[social.ComebackDay++];
			for (int i = 0; i < day.RewardID.Length; ++i)
			{
				SendReward(account, new Gift(EnumDefine.MailT.ITEM, day.RewardID[i], day.RewardNum[i], "Comeback"));
			}
			return social.ComebackDay;
		}

		/// <summary>
		/// The first login of a day is the account's next day of the daily login reward (DailyEventData's
		/// rows in turn, from the first again after the last): the day's rewards (amounts of an
		/// EnumDefine.MailT kind) join the account's totals at once, as their mails would when taken.
		/// False for a later login that day.
		/// </summary>
		bool DailyLogin(Account account)
		{
			SocialData social = Social.Of(account);
			if (social.DailyLoginDay == DateTime.UtcNow.Date || Social.DailyEvents.Count == 0)
				return false;
			social.DailyLoginDay = DateTime.UtcNow.Date;
			DailyEventData day = Social.DailyEvents[social.DailyDay % Social.DailyEvents.Count];
			social.DailyDay = day.ID;
			GiveDailyReward(account, day.RewardT_1, day.RewardV_1);
			GiveDailyReward(account, day.RewardT_2, day.RewardV_2);
			return true;
		}

		void GiveDailyReward(Account account, EnumDefine.DailyEventRewardT type, int value)
		{
			if (value <= 0)
				return;
			Mail reward = new Mail();
			reward.Type = (int)type;
			reward.Value = value;
			TakeMail(account, reward);
		}

		/// <summary>
		/// The mailbox tab a reward arrives in: torches and horns, friend points, else gifts.
		/// </summary>
		static EnumDefine.MailCategoryT RewardCategory(EnumDefine.MailT type)
		{
			if (type == EnumDefine.MailT.TORCH || type == EnumDefine.MailT.HORN)
				return EnumDefine.MailCategoryT.Min;
			if (type == EnumDefine.MailT.FSPOINT)
				return EnumDefine.MailCategoryT.FSPOINT;
			return EnumDefine.MailCategoryT.GIFT;
		}

		// ---- missions ----------------------------------------------------------------------------

		HttpReply MissionList(JsonData request, Account account)
		{
			MissionListAns ans = HttpAnswers.Blank<MissionListAns>();
			foreach (MissionTreeData tree in Social.MissionTrees)
			{
				MissionRecord record = Social.Mission(account, tree.ID);
				tMissionData data = HttpAnswers.Blank<tMissionData>();
				data.mcd = record.Tree;
				data.lvl = record.Level;
				data.pcnt = MissionCount(account, record);
				data.rflg = record.Rewarded ? 1 : 0;
				ans.lists.Add(data);
			}
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// The reward of one finished mission level goes to the mailbox, and the track moves to its
		/// next level (or stays rewarded at its last). A level the server has not seen finished,
		/// or not the track's current one, gets nothing.
		/// </summary>
		HttpReply MissionReward(JsonData request, Account account)
		{
			MissionRewardReq req = Read<MissionRewardReq>(request);
			MissionRecord record = Social.Mission(account, req.mcd);
			if (record.Level != req.lvl || !MissionDone(account, record))
				return HttpReply.Error(StatusNotFound);

			MissionRewardAns ans = HttpAnswers.Blank<MissionRewardAns>();
			ans.lists.Add(RewardMission(account, record));
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// Every finished, unrewarded mission of one kind (EnumDefine.MissionT) is rewarded.
		/// </summary>
		HttpReply MissionAllReward(JsonData request, Account account)
		{
			MissionAllRewardReq req = Read<MissionAllRewardReq>(request);
			MissionAllRewardAns ans = HttpAnswers.Blank<MissionAllRewardAns>();
			foreach (MissionTreeData tree in Social.MissionTrees)
			{
				MissionRecord record = Social.Mission(account, tree.ID);
				if ((int)tree.MissionT == req.missiontype && MissionDone(account, record))
					ans.lists.Add(RewardMission(account, record));
			}
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// A track's progress at its level: the hero level missions read the best character's
		/// level, the others what the server counted.
		/// </summary>
		int MissionCount(Account account, MissionRecord record)
		{
			MissionBaseData baseData = Social.MissionBase(record.Tree, record.Level);
			if (baseData != null && baseData.MissionCategoryT == EnumDefine.MissionCategoryT.HEROLEVEL)
			{
				int level = 0;
				foreach (Character character in account.Characters)
				{
					level = Math.Max(level, character.Level);
				}
				return level;
			}
			return record.Count;
		}

		bool MissionDone(Account account, MissionRecord record)
		{
			MissionBaseData baseData = Social.MissionBase(record.Tree, record.Level);
			return !record.Rewarded && baseData != null && MissionCount(account, record) >= baseData.GoalCount;
		}

		tMissionReward RewardMission(Account account, MissionRecord record)
		{
			MissionBaseData baseData = Social.MissionBase(record.Tree, record.Level);
			EnumDefine.MailCategoryT category = RewardCategory(baseData.MissionRewardT);
			int value = baseData.MissionRewardT == EnumDefine.MailT.ITEM ? baseData.Reward_ID : baseData.RewardValue;
			int count = baseData.MissionRewardT == EnumDefine.MailT.ITEM ? baseData.RewardValue : 1;
			Mail mail = Social.SendMail(account, category, baseData.MissionRewardT, value, count, 0, baseData.Name);

			tMissionReward reward = new tMissionReward();
			reward.mcd = record.Tree;
			reward.lvl = record.Level;
			reward.data = PostBoxData(mail);
			if (Social.MissionBase(record.Tree, record.Level + 1) != null)
			{
				record.Level++;
				record.Count = 0;
			}
			else
			{
				record.Rewarded = true;
			}
			return reward;
		}

		/// <summary>
		/// Adds a mail's amount to the account and gives the new total of its kind.
		/// </summary>
		tPostBoxRewardData TakeMail(Account account, Mail mail)
		{
			tPostBoxRewardData total = new tPostBoxRewardData();
			total.t = mail.Type;
			switch ((EnumDefine.MailT)mail.Type)
			{
			case EnumDefine.MailT.GOLD:
				total.v = account.Gold += mail.Value;
				break;
			case EnumDefine.MailT.RUBY:
				total.v = account.Ruby += mail.Value;
				break;
			case EnumDefine.MailT.TORCH:
				total.v = account.Torch += mail.Value;
				break;
			case EnumDefine.MailT.HORN:
				total.v = account.Horn += mail.Value;
				break;
			case EnumDefine.MailT.FSPOINT:
				total.v = account.FriendPoint += mail.Value;
				break;
			case EnumDefine.MailT.INSTANTCLEARTICKET:
				total.v = ModeStore.Of(account).InstantClearTickets += mail.Value;
				break;
			}
			return total;
		}
	}
}
