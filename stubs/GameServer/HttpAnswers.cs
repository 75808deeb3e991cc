// Stands in for the game server's answer builder: which NetMessages answer type each command's
// reply carries (the type its HttpHandler/HttpHandler2 WaitFor_ handler reads), the result value that
// handler takes for success, and a plain answer of that type: blank lists and strings, the fields
// the request names copied back, and the account's totals (gold, ruby, keys...).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using LitJson;

namespace GameServer
{
	public static class HttpAnswers
	{
		/// <summary>
		/// Answer type per command. The handlers of FreeGatcha, updateAgeFlg, JoinGuildMember and
		/// GvGRequestCancel read nothing; they get an empty object.
		/// </summary>
		static readonly Dictionary<Command, Type> s_AnswerTypes = new Dictionary<Command, Type>
		{
			{ Command.DataCheck, typeof(NetMessages.DataCheckAns) },
			{ Command.MispRegister, typeof(NetMessages.MispRegisterAns) },
			{ Command.MispTransfer, typeof(NetMessages.MispTransferAns) },
			{ Command.AuthPlayPark, typeof(NetMessages.AuthPlayParkAns) },
			{ Command.AuthJalvaZa, typeof(NetMessages.AuthJalvaZaAns) },
			{ Command.RegisterJalvaZa, typeof(NetMessages.RegisterJalvaZaAns) },
			{ Command.AuthZalmeVia, typeof(NetMessages.ZalmeViaAuthAns) },
			{ Command.Version, typeof(NetMessages.VersionAns) },
			{ Command.PromotionCheck, typeof(NetMessages.PromotionCheckAns) },
			{ Command.NetworkStatus, typeof(NetMessages.NetStatusAns) },
			{ Command.CreateAccount, typeof(NetMessages.CreateAccountAns) },
			{ Command.CreateNickName, typeof(NetMessages.CreateNickNameAns) },
			{ Command.CountCharacter, typeof(NetMessages.CountCharacterAns) },
			{ Command.ChoiceCharacter, typeof(NetMessages.ChoiceCharacterAns) },
			{ Command.Login, typeof(NetMessages.LoinAns) },
			{ Command.BuyCharacter, typeof(NetMessages.BuyCharacterAns) },
			{ Command.LeaveGame, typeof(NetMessages.LeaveGameAns) },
			{ Command.ReturnGame, typeof(NetMessages.ReturnGameAns) },
			{ Command.KaKaoOption, typeof(NetMessages.KaKaoOptionAns) },
			{ Command.StageList, typeof(NetMessages.StageListAns) },
			{ Command.InstanceItemList, typeof(NetMessages.InstanceItemListAns) },
			{ Command.RuneItemList, typeof(NetMessages.RuneItemListAns) },
			{ Command.ItemList, typeof(NetMessages.ItemListAns) },
			{ Command.CostumeItemList, typeof(NetMessages.CostumeItemListAns) },
			{ Command.TimeEntList, typeof(NetMessages.TimeEntListAns) },
			{ Command.PetList, typeof(NetMessages.PetListAns) },
			{ Command.SkillList, typeof(NetMessages.SkillListAns) },
			{ Command.MissionList, typeof(NetMessages.MissionListAns) },
			{ Command.ChallengeList, typeof(NetMessages.ChallengeListAns) },
			{ Command.PlayCnt, typeof(NetMessages.PlayCntAns) },
			{ Command.PostBoxList, typeof(NetMessages.PostBoxListAns) },
			{ Command.PlayerInfo, typeof(NetMessages.PlayerInfoAns) },
			{ Command.CharacterInfo, typeof(NetMessages.CharacterInfoAns) },
			{ Command.Review, typeof(NetMessages.ReviewAns) },
			{ Command.EventDay, typeof(NetMessages.EventDayAns) },
			{ Command.ChallengeComplete, typeof(NetMessages.ChallengeCompleteAns) },
			{ Command.WaitRoomList, typeof(NetMessages.WaitRoomListAns) },
			{ Command.RubyHistory, typeof(NetMessages.RubyHistoryAns) },
			{ Command.TutorialStep, typeof(NetMessages.TutorialStepAns) },
			{ Command.KakaoFriendList, typeof(NetMessages.KakaoFriendListAns) },
			{ Command.FriendList, typeof(NetMessages.FriendListAns) },
			{ Command.RecommendFriends, typeof(NetMessages.RecommendFriendsAns) },
			{ Command.InviteFriend, typeof(NetMessages.InviteFriendAns) },
			{ Command.AcceptFriend, typeof(NetMessages.AcceptFriendAns) },
			{ Command.RejectFriend, typeof(NetMessages.RejectFriendAns) },
			{ Command.DeleteFriend, typeof(NetMessages.DeleteFriendAns) },
			{ Command.FindFriend, typeof(NetMessages.FindFriendAns) },
			{ Command.GiveFriendPt, typeof(NetMessages.GiveFriendPtAns) },
			{ Command.KakaoInviteFriend, typeof(NetMessages.KakaoInviteFriendAns) },
			{ Command.LindFriendPt, typeof(NetMessages.LineFriendPtAns) },
			{ Command.GiveFriendAllPt, typeof(NetMessages.GiveFriendAllPtAns) },
			{ Command.Shop, typeof(NetMessages.ShopAns) },
			{ Command.ShopPackage, typeof(NetMessages.ShopPackageAns) },
			{ Command.ShopPackageList, typeof(NetMessages.ShopPackageListAns) },
			{ Command.Verify_Billing_ForTW, typeof(NetMessages.VerifyBillingForTWAns) },
			{ Command.SellItem, typeof(NetMessages.SellItemAns) },
			{ Command.SellItemCnt, typeof(NetMessages.SellItemCntAns) },
			{ Command.EquipItem, typeof(NetMessages.EquipItemAns) },
			{ Command.UnEquipItem, typeof(NetMessages.UnEquipItemAns) },
			{ Command.StrengthItem, typeof(NetMessages.StrengthItemAns) },
			{ Command.MixItem, typeof(NetMessages.MixItemAns) },
			{ Command.ExpandSlot, typeof(NetMessages.ExpandSlotAns) },
			{ Command.BuyCash, typeof(NetMessages.BuyCashAns) },
			{ Command.Coupon, typeof(NetMessages.CouponAns) },
			{ Command.ChangePartsOption, typeof(NetMessages.ChangePartsOptionAns) },
			{ Command.ChangePartsGrowth, typeof(NetMessages.ChangePartsGrowthAns) },
			{ Command.EquipCostumeItem, typeof(NetMessages.EquipCostumeItemAns) },
			{ Command.UnEquipCostumeItem, typeof(NetMessages.UnEquipCostumeItemAns) },
			{ Command.ShowItem, typeof(NetMessages.ShowItemAns) },
			{ Command.PresentRuby, typeof(NetMessages.PresentRubyAns) },
			{ Command.PresentBox, typeof(NetMessages.PresentBoxAns) },
			{ Command.Roulette, typeof(NetMessages.RouletteAns) },
			{ Command.LockItem, typeof(NetMessages.LockItemAns) },
			{ Command.UseBuffItem, typeof(NetMessages.UseBuffItemAns) },
			{ Command.RuneSynthsis, typeof(NetMessages.RuneSynthsisAns) },
			{ Command.RankUpItem, typeof(NetMessages.RankUpItemAns) },
			{ Command.SwapSubEquipItem, typeof(NetMessages.SwapSubEquipItemAns) },
			{ Command.BlessingBuff, typeof(NetMessages.BuyBlessingBuffAns) },
			{ Command.ExitRoom, typeof(NetMessages.ExitRoomAns) },
			{ Command.ItemSkillLevelUp, typeof(NetMessages.ItemSkillLevelUpAns) },
			{ Command.OpenRuneSlot, typeof(NetMessages.OpenRuneSlotAns) },
			{ Command.EquipRuneItem, typeof(NetMessages.EquipRuneItemAns) },
			{ Command.UnEquipRuneItem, typeof(NetMessages.UnEquipRuneItemAns) },
			{ Command.SalvageItem, typeof(NetMessages.SalvageItemAns) },
			{ Command.LimitBreak, typeof(NetMessages.LimitBreakItemAns) },
			{ Command.EquipPet, typeof(NetMessages.EquipPetAns) },
			{ Command.UnEquipPet, typeof(NetMessages.UnEquipPetAns) },
			{ Command.StrengthPet, typeof(NetMessages.StrengthPetAns) },
			{ Command.MixPet, typeof(NetMessages.MixIPetAns) },
			{ Command.SummonPet, typeof(NetMessages.SummonPetAns) },
			{ Command.MissionReward, typeof(NetMessages.MissionRewardAns) },
			{ Command.MissionAllReward, typeof(NetMessages.MissionAllRewardAns) },
			{ Command.PostBoxReward, typeof(NetMessages.PostBoxRewardAns) },
			{ Command.PostBoxAllReward, typeof(NetMessages.PostBoxAllRewardAns) },
			{ Command.LearnSkill, typeof(NetMessages.LearnSkillAns) },
			{ Command.GuildInfo, typeof(NetMessages.GuildInfoAns) },
			{ Command.GuildSkillList, typeof(NetMessages.GuildSkillListAns) },
			{ Command.CreateGuild, typeof(NetMessages.CreateGuildAns) },
			{ Command.DisbandGuild, typeof(NetMessages.DisbandGuildAns) },
			{ Command.ChangeGuildMark, typeof(NetMessages.ChangeGuildMarkAns) },
			{ Command.ChangeGuildName, typeof(NetMessages.ChangeGuildNameAns) },
			{ Command.AcceptGuildMember, typeof(NetMessages.AcceptGuildMemberAns) },
			{ Command.RejectGuildMember, typeof(NetMessages.RejectGuildMemberAns) },
			{ Command.GuildMemberList, typeof(NetMessages.GuildMemberListAns) },
			{ Command.JoinGuildMemberList, typeof(NetMessages.JoinGuildMemberListAns) },
			{ Command.ChangeGuildDesc, typeof(NetMessages.ChangeGuildDescAns) },
			{ Command.KickGuildMember, typeof(NetMessages.KickGuildMemberAns) },
			{ Command.LeaveGuild, typeof(NetMessages.LeaveGuildAns) },
			{ Command.LearnGuildSkill, typeof(NetMessages.LearnGuildSkillAns) },
			{ Command.ResetGuildSkill, typeof(NetMessages.ResetGuildSkillAns) },
			{ Command.CancelJoinGuild, typeof(NetMessages.CancelJoinGuildAns) },
			{ Command.ExtendGuildMember, typeof(NetMessages.ExtendGuildMemberAns) },
			{ Command.ChangeGuildMemLvl, typeof(NetMessages.ChangeGuildMemLvlAns) },
			{ Command.DonationGuild, typeof(NetMessages.DonationGuildAns) },
			{ Command.LevelupGuild, typeof(NetMessages.LevelupGuildAns) },
			{ Command.SearchGuild, typeof(NetMessages.SearchGuildAns) },
			{ Command.GuildRankList, typeof(NetMessages.GuildRankListAns) },
			{ Command.GuildPvPRankList, typeof(NetMessages.GuildPvPRankListAns) },
			{ Command.ChangeGuildMaster, typeof(NetMessages.ChangeGuildMasterAns) },
			{ Command.ChargeGuildExp, typeof(NetMessages.ChargeGuildExpAns) },
			{ Command.GvGRequest, typeof(NetMessages.GvGRequestAns) },
			{ Command.GvGRequestView, typeof(NetMessages.GvGRequestViewAns) },
			{ Command.GvGMatchView, typeof(NetMessages.GvGMatchViewAns) },
			{ Command.GvGEnd, typeof(NetMessages.GvGEndAns) },
			{ Command.InfiniteTowerStart, typeof(NetMessages.InfiniteTowerStartAns) },
			{ Command.InfiniteTowerEnd, typeof(NetMessages.InfiniteTowerEndAns) },
			{ Command.InfiniteTowerReward, typeof(NetMessages.InfiniteTowerRewardAns) },
			{ Command.InfiniteTowerTotalRank, typeof(NetMessages.InfiniteTowerTotalRankAns) },
			{ Command.InfiniteTowerKaKaoRank, typeof(NetMessages.InfiniteTowerKaKaoRankAns) },
			{ Command.InfiniteTowerInstance, typeof(NetMessages.InfiniteTowerInstanceAns) },
			{ Command.RaidStart, typeof(NetMessages.RaidStartAns) },
			{ Command.RaidEnd, typeof(NetMessages.RaidEndAns) },
			{ Command.RaidList, typeof(NetMessages.RaidListAns) },
			{ Command.DailyStart, typeof(NetMessages.DailyStartAns) },
			{ Command.DailyEnd, typeof(NetMessages.DailyEndAns) },
			{ Command.DailyList, typeof(NetMessages.DailyListAns) },
			{ Command.AdventList, typeof(NetMessages.AdventListAns) },
			{ Command.AdventStart, typeof(NetMessages.AdventStartAns) },
			{ Command.AdventEnd, typeof(NetMessages.AdventEndAns) },
			{ Command.TrainingList, typeof(NetMessages.TrainingListAns) },
			{ Command.TrainingStart, typeof(NetMessages.TrainingStartAns) },
			{ Command.TrainingEnd, typeof(NetMessages.TrainingEndAns) },
			{ Command.TrainingInstance, typeof(NetMessages.TrainingInstanceAns) },
			{ Command.PvPPrivateGameEnd, typeof(NetMessages.PvPPrivateGameEndAns) },
			{ Command.PvPTeamGameEnd, typeof(NetMessages.PvPTeamGameEndAns) },
			{ Command.PvPBattlePtReward, typeof(NetMessages.PvPBattlePtRewardAns) },
			{ Command.PvPTeamBattlePtReward, typeof(NetMessages.PvPTeamBattlePtRewardAns) },
			{ Command.PvPVictoryMsg, typeof(NetMessages.PvPVictoryMsgAns) },
			{ Command.PvPTotalRank, typeof(NetMessages.PvPTotalRankAns) },
			{ Command.PvPKaKaoRank, typeof(NetMessages.PvPKaKaoRankAns) },
			{ Command.PvPTeamTotalRank, typeof(NetMessages.PvPTeamTotalRankAns) },
			{ Command.PvPTeamKaKaoRank, typeof(NetMessages.PvPTeamKaKaoRankAns) },
			{ Command.PvPBuyTicket, typeof(NetMessages.PvPBuyTicketAns) },
			{ Command.PvPPrivateReward, typeof(NetMessages.PvPPrivateRewardAns) },
			{ Command.PvPTeamReward, typeof(NetMessages.PvPTeamRewardAns) },
			{ Command.PvPPrivateInfo, typeof(NetMessages.PvPPrivateInfoAns) },
			{ Command.PvPTopRank, typeof(NetMessages.PvPTopRankAns) },
			{ Command.PosAdventInfo, typeof(NetMessages.PosAdventInfoAns) },
			{ Command.PosAdventSelect, typeof(NetMessages.PosAdventSelectAns) },
			{ Command.PosAdventStart, typeof(NetMessages.PosAdventStartAns) },
			{ Command.PosAdventEnd, typeof(NetMessages.PosAdventEndAns) },
			{ Command.PosAdventRank, typeof(NetMessages.PosAdventRankAns) },
			{ Command.PosAdventReward, typeof(NetMessages.PosAdventRewardAns) },
			{ Command.PosAdventFriendRank, typeof(NetMessages.PosAdventFriendRankAns) },
			{ Command.GvGSiegeStateInfo, typeof(NetMessages.GvGSiegeStateInfoAns) },
			{ Command.GvGSiegeReadyInfo, typeof(NetMessages.GvGSiegeReadyInfoAns) },
			{ Command.GvGSiegeSituationInfo, typeof(NetMessages.GvGSiegeSituationInfoAns) },
			{ Command.GvGSiegeLog, typeof(NetMessages.GvGSiegeLogAns) },
			{ Command.GvGSiegeStart, typeof(NetMessages.GvGSiegeStartAns) },
			{ Command.GvGSiegeEnd, typeof(NetMessages.GvGSiegeEndAns) },
			{ Command.GvGSiegeRankList, typeof(NetMessages.GvGSiegeRankListAns) },
			{ Command.GvGSiegeRankInfo, typeof(NetMessages.GvGSiegeRankInfoAns) },
			{ Command.GvGSiegeBuyFormation, typeof(NetMessages.GvGSiegeBuyFormationAns) },
			{ Command.GvGSiegeSelectFormation, typeof(NetMessages.GvGSiegeSelectFormationAns) },
			{ Command.GvGSiegeDisbandFormation, typeof(NetMessages.GvGSiegeDisbandFormationAns) },
			{ Command.GvGSiegeBuyBuff, typeof(NetMessages.GvGSiegeBuyBuffAns) },
			{ Command.GvGSiegeSelectBuff, typeof(NetMessages.GvGSiegeSelectBuffAns) },
			{ Command.GvGSiegeDisbandBuff, typeof(NetMessages.GvGSiegeDisbandBuffAns) },
			{ Command.GameStart, typeof(NetMessages.GameStartAns) },
			{ Command.GameEnd, typeof(NetMessages.GameEndAns) },
			{ Command.GameResultFail, typeof(NetMessages.GameResultFailAns) },
			{ Command.Revive, typeof(NetMessages.ReviveAns) },
		};

		static readonly Command[] s_EmptyAnswers =
		{
			Command.FreeGatcha, Command.updateAgeFlg, Command.JoinGuildMember, Command.GvGRequestCancel,
		};

		/// <summary>
		/// Result values the handlers take for success where it is not 200 (HttpErrorCode.SUCCEEDED).
		/// </summary>
		static readonly Dictionary<Command, int> s_SuccessResults = new Dictionary<Command, int>
		{
			{ Command.AuthPlayPark, 0 },
			{ Command.AuthJalvaZa, 0 },
			{ Command.AuthZalmeVia, 0 },
			{ Command.RaidStart, 0 },
			{ Command.DailyStart, 0 },
			{ Command.AdventStart, 0 },
			{ Command.GameStart, 0 },
			{ Command.NetworkStatus, 1 },
			{ Command.LeaveGame, 1 },
			{ Command.ReturnGame, 1 },
			{ Command.InviteFriend, 1 },
			{ Command.AcceptFriend, 1 },
		};

		// Answer fields that carry one of the account's totals, by name.
		static readonly string[] s_GoldNames = { "coin", "gold", "totalcoin" };
		static readonly string[] s_RubyNames = { "ruby", "rubyamt", "curruby" };
		static readonly string[] s_TorchNames = { "torch", "torchamt" };
		static readonly string[] s_HornNames = { "horn", "hornamt" };

		public static bool IsKnown(Command cmd)
		{
			return s_AnswerTypes.ContainsKey(cmd) || Array.IndexOf(s_EmptyAnswers, cmd) >= 0;
		}

		public static int SuccessResult(Command cmd)
		{
			int result;
			if (s_SuccessResults.TryGetValue(cmd, out result))
				return result;
			return (int)FenroNia.HttpErrorCode.SUCCEEDED;
		}

		/// <summary>
		/// The plain answer of a command: a blank answer with the request's same-named fields, the
		/// account's totals and the success result.
		/// </summary>
		public static object Generic(Command cmd, JsonData request, Account account)
		{
			Type type;
			if (!s_AnswerTypes.TryGetValue(cmd, out type))
				return new Dictionary<string, object>();

			object answer = Blank(type);
			CopyFromRequest(answer, request);
			if (account != null)
				FillTotals(answer, account, 0);
			SetMember(answer, "result", SuccessResult(cmd));
			return answer;
		}

		public static T Blank<T>()
		{
			return (T)Blank(typeof(T));
		}

		/// <summary>
		/// An answer object whose strings are empty and whose lists, arrays and nested objects exist,
		/// so a handler can read and loop over every member. Numbers stay 0, but for the seconds to
		/// the next key or horn (torchtm, horntm): the stand-in refills none itself, so an answer
		/// starts the client's count-down afresh (GlobalRef KCS: Min per key, Max per horn).
		/// </summary>
		public static object Blank(Type type)
		{
			return Blank(type, 0);
		}

		static object Blank(Type type, int depth)
		{
			object value = Activator.CreateInstance(type);
			foreach (MemberInfo member in Members(type))
			{
				Type memberType = MemberType(member);
				object blank = BlankMember(memberType, depth);
				if (member.Name == "torchtm" || member.Name == "horntm")
					blank = System.Convert.ChangeType(member.Name == "torchtm" ? Program.GlobalRef("KCS").Min : Program.GlobalRef("KCS").Max, memberType);
				if (blank != null)
					SetValue(value, member, blank);
			}
			return value;
		}

		static object BlankMember(Type type, int depth)
		{
			if (type == typeof(string))
				return string.Empty;
			if (type.IsArray)
				return Array.CreateInstance(type.GetElementType(), 0);
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
				return Activator.CreateInstance(type);
			if (type.IsPrimitive || type.IsEnum || type == typeof(decimal) || type == typeof(object))
				return null;
			if (typeof(Delegate).IsAssignableFrom(type) || typeof(IEnumerable).IsAssignableFrom(type))
				return null;
			// Nested records (tAcctData, tTorchNHornInfo...); a type that holds itself stops here.
			if (depth >= 4 || (!type.IsValueType && type.GetConstructor(Type.EmptyTypes) == null))
				return null;
			return Blank(type, depth + 1);
		}

		/// <summary>
		/// Copies the request's numbers, strings and number lists into the answer's members of the same name.
		/// </summary>
		static void CopyFromRequest(object answer, JsonData request)
		{
			if (request == null || !request.IsObject)
				return;

			IDictionary fields = request;
			foreach (MemberInfo member in Members(answer.GetType()))
			{
				if (!fields.Contains(member.Name))
					continue;
				JsonData field = request[member.Name];
				object converted = Convert(field, MemberType(member));
				if (converted != null)
					SetValue(answer, member, converted);
			}
		}

		/// <summary>
		/// Writes the account's gold, ruby, keys, horns, friend points and id into the answer's
		/// members (and its nested records') that carry them.
		/// </summary>
		static void FillTotals(object answer, Account account, int depth)
		{
			foreach (MemberInfo member in Members(answer.GetType()))
			{
				Type type = MemberType(member);
				string name = member.Name;
				if (type == typeof(int) || type == typeof(uint) || type == typeof(long))
				{
					if (Array.IndexOf(s_GoldNames, name) >= 0)
						SetValue(answer, member, System.Convert.ChangeType(account.Gold, type));
					else if (Array.IndexOf(s_RubyNames, name) >= 0)
						SetValue(answer, member, System.Convert.ChangeType(account.Ruby, type));
					else if (Array.IndexOf(s_TorchNames, name) >= 0)
						SetValue(answer, member, System.Convert.ChangeType(account.Torch, type));
					else if (Array.IndexOf(s_HornNames, name) >= 0)
						SetValue(answer, member, System.Convert.ChangeType(account.Horn, type));
					else if (name == "money")
						SetValue(answer, member, System.Convert.ChangeType(PaysInRuby(answer) ? account.Ruby : account.Gold, type));
					else if (name == "fp")
						SetValue(answer, member, System.Convert.ChangeType(account.FriendPoint, type));
					else if (name == "acctid" && System.Convert.ToInt64(GetValue(answer, member)) == 0)
						SetValue(answer, member, System.Convert.ChangeType(account.Id, type));
				}
				else if (depth < 2 && type.IsClass && type != typeof(string) && !typeof(IEnumerable).IsAssignableFrom(type))
				{
					object nested = GetValue(answer, member);
					if (nested != null)
						FillTotals(nested, account, depth + 1);
				}
			}
		}

		/// <summary>
		/// A "money" total is the ruby total when the answer's pay type says ruby (2, as
		/// WaitFor_OpenRuneSlot, WaitFor_LearnSkill and WaitFor_BlessingBuff read it), else gold.
		/// </summary>
		static bool PaysInRuby(object answer)
		{
			foreach (MemberInfo member in Members(answer.GetType()))
			{
				if (member.Name == "paytype" || member.Name == "buytype" || member.Name == "moneytype" || member.Name == "type")
				{
					object value = GetValue(answer, member);
					if (value != null && value.GetType().IsPrimitive && System.Convert.ToInt64(value) == 2)
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Sets a number member by name when the answer has it.
		/// </summary>
		public static void SetMember(object answer, string name, long number)
		{
			foreach (MemberInfo member in Members(answer.GetType()))
			{
				if (member.Name != name)
					continue;
				Type type = MemberType(member);
				if (type.IsPrimitive)
					SetValue(answer, member, System.Convert.ChangeType(number, type));
			}
		}

		/// <summary>
		/// Sets a string member by name when the answer has it.
		/// </summary>
		public static void SetText(object answer, string name, string text)
		{
			foreach (MemberInfo member in Members(answer.GetType()))
			{
				if (member.Name == name && MemberType(member) == typeof(string))
					SetValue(answer, member, text);
			}
		}

		static object Convert(JsonData field, Type type)
		{
			if (field == null)
				return null;
			try
			{
				if (type == typeof(string))
					return field.IsString ? (string)field : field.ToString();
				if (type == typeof(bool))
					return field.IsBoolean ? (bool)field : (object)null;
				if ((type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))) && field.IsArray)
				{
					Type elementType = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
					IList list = type.IsArray ? (IList)Array.CreateInstance(elementType, field.Count) : (IList)Activator.CreateInstance(type);
					for (int i = 0; i < field.Count; ++i)
					{
						object element = Convert(field[i], elementType);
						if (element == null)
							return null;
						if (type.IsArray)
							list[i] = element;
						else
							list.Add(element);
					}
					return list;
				}
				if (type.IsPrimitive && !type.IsPointer)
				{
					if (field.IsInt)
						return System.Convert.ChangeType((int)field, type);
					if (field.IsLong)
						return System.Convert.ChangeType((long)field, type);
					if (field.IsDouble)
						return System.Convert.ChangeType((double)field, type);
				}
			}
			catch (OverflowException)
			{
			}
			return null;
		}

		static IEnumerable<MemberInfo> Members(Type type)
		{
			foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (!field.IsInitOnly)
					yield return field;
			}
			foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
					yield return property;
			}
		}

		static Type MemberType(MemberInfo member)
		{
			FieldInfo field = member as FieldInfo;
			return field != null ? field.FieldType : ((PropertyInfo)member).PropertyType;
		}

		static object GetValue(object target, MemberInfo member)
		{
			FieldInfo field = member as FieldInfo;
			return field != null ? field.GetValue(target) : ((PropertyInfo)member).GetValue(target, null);
		}

		static void SetValue(object target, MemberInfo member, object value)
		{
			FieldInfo field = member as FieldInfo;
			if (field != null)
				field.SetValue(target, value);
			else
				((PropertyInfo)member).SetValue(target, value, null);
		}
	}
}
