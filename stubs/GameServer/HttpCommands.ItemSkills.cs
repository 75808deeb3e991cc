// Stands in for the game server's part commands beside growth: a part put into a sub-part slot
// (SwapSubEquipItem 363, PopUp_ItemUI.PushSubEquipBtn), a part's item skill raised by another part
// (ItemSkillLevelUp 700: ItemSkillUpgradeInfoData's price and chance of the skill's level, times
// ItmeskilladditionalfeeData's factor of the part's grade, and its material items, as
// Inven_WeaponSkillLevelUpUI reckons them) and a part's limit break by another part of its group
// (LimitBreak 703: ItemLimitBreakPriceData's gold of its break count, up to GlobalRef
// m_LimitBreakMaxCnt, as Inven_LimitBreakUI reckons it).
using System;
using System.Collections.Generic;
using LitJson;
using NetMessages;

namespace GameServer
{
	public partial class HttpCommands
	{
		// ItemSkillLevelUpReq.mt as Inven_WeaponSkillLevelUpUI sends it (1: paid in rubies).
		const int SkillUpByRuby = 1;

		readonly Random m_ItemSkillRandom = new Random();

		/// <summary>
		/// The item skill of a part (ItemData SkillType, an ItemSkillData id); 0 for none.
		/// </summary>
		static int ItemSkillOf(Item item)
		{
			global::ItemData row = ItemRow(item.Code);
			return row == null ? 0 : row.SkillType;
		}

		/// <summary>
		/// A part of the account that lies in the inventory (not worn, not locked) and is not the
		/// main part; null for any other.
		/// </summary>
		static Item FreePart(Account account, int id, int mainId)
		{
			Item item = account.FindItem(id);
			if (item == null || item.Id == mainId || GroupOf(item.Code) != EnumDefine.ItemGroupT.Parts || item.Slot >= 0 || item.Locked)
				return null;
			return item;
		}

		/// <summary>
		/// The part joins the job's sub parts (all carry the job's one sub-part mark, as
		/// Inven_CharSubPartsUI lists them); none comes off, as the answer names only the part put on.
		/// </summary>
		HttpReply SwapSubEquipItem(JsonData request, Account account)
		{
			SwapSubEquipItemReq req = Read<SwapSubEquipItemReq>(request);
			Item part = FreePart(account, req.itemid, 0);
			if (part == null || req.slot < (int)EnumDefine.ChEquipT.SubParts_Min || account.FindCharacter(req.charjobcd) == null)
				return HttpReply.Error(StatusBadRequest);

			part.Slot = req.slot;
			part.Job = req.charjobcd;

			SwapSubEquipItemAns ans = HttpAnswers.Blank<SwapSubEquipItemAns>();
			ans.itemid = part.Id;
			ans.slot = part.Slot;
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// A part's item skill tried one level up for gold or rubies with another part (spent either
		/// way) and the level's material items (ItemSkillUpgradeInfoData MaterialItemId, -1 for none);
		/// it rises by the level's chance of that money. Refused at the top level (GlobalRef
		/// m_ItemSkillMax, plus m_ItemSkillMaxLvPerLB per limit break with LIMITBREAK_ON).
		/// </summary>
		HttpReply ItemSkillLevelUp(JsonData request, Account account)
		{
			ItemSkillLevelUpReq req = Read<ItemSkillLevelUpReq>(request);
			Item main = account.FindItem(req.siid);
			Item material = FreePart(account, req.diid, req.siid);
			if (main == null || GroupOf(main.Code) != EnumDefine.ItemGroupT.Parts || material == null)
				return HttpReply.Error(StatusBadRequest);
			int skill = ItemSkillOf(main);
			ItemSkillUpgradeInfoData level = Program.ReadTable("ItemSkillUpgradeInfoData", cells => new ItemSkillUpgradeInfoData().setData(cells)).Find(r => r.ID == skill && r.Level == main.SkillLevel);
			int maxLv = (int)Program.GlobalRef("m_ItemSkillMax").Min;
			if ((int)Program.GlobalRef("LIMITBREAK_ON").Min == 1)
				maxLv += (int)Program.GlobalRef("m_ItemSkillMaxLvPerLB").Min * main.LimitBreak;
			if (level == null || main.SkillLevel >= maxLv)
				return HttpReply.Error(StatusBadRequest);

			ItemSkillLevelUpAns ans = HttpAnswers.Blank<ItemSkillLevelUpAns>();
			List<Material> materials = new List<Material>();
			if (level.MaterialItemId != -1)
			{
				int need = level.MaterialItemCnt;
				foreach (int id in req.mitem ?? new List<int>())
				{
					Item stack = account.FindItem(id);
					if (need <= 0 || stack == null || stack.Code != level.MaterialItemId)
						continue;
					Material m = new Material();
					m.Item = stack;
					m.Count = Math.Min(need, stack.Count);
					m.Left = ans.ditem;
					materials.Add(m);
					need -= m.Count;
				}
				if (need > 0)
					return HttpReply.Error(StatusBadRequest);
			}
			ItmeskilladditionalfeeData fee = Program.ReadTable("ItmeskilladditionalfeeData", cells => new ItmeskilladditionalfeeData().setData(cells)).Find(r => r.grade == main.Grade);
			bool ruby = req.mt == SkillUpByRuby;
			int price = (int)Math.Floor((ruby ? level.Ruby_Price : level.Gold_Price) * (fee == null ? 0f : (ruby ? fee.ruby : fee.gold)));
			if ((ruby ? account.Ruby : account.Gold) < price)
				return HttpReply.Error(StatusLackOfMoney);

			if (ruby)
				account.Ruby -= price;
			else
				account.Gold -= price;
			UseMaterials(account, materials);
			account.Items.Remove(material);
			bool success = m_ItemSkillRandom.NextDouble() * 100.0 < (ruby ? level.Ruby_Prob : level.Gold_Prob);
			if (success)
				++main.SkillLevel;

			ans.result = success ? 1 : 0;
			ans.siid = main.Id;
			ans.diid = material.Id;
			ans.ruby = account.Ruby;
			ans.gold = account.Gold;
			ans.skc = skill;
			ans.skl = main.SkillLevel;
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// A part's limit break by another part of its PartsGroup, both of GlobalRef LIMITBREAK_TURMS'
		/// grade (Min) and quality (Max) at least (_BaseItem.IsLimitBreakOK), for
		/// ItemLimitBreakPriceData's gold of its break count; refused past m_LimitBreakMaxCnt (Max).
		/// </summary>
		HttpReply LimitBreak(JsonData request, Account account)
		{
			LimitBreakItemReq req = Read<LimitBreakItemReq>(request);
			Item main = account.FindItem(req.siid);
			Item material = FreePart(account, req.diid, req.siid);
			if (main == null || GroupOf(main.Code) != EnumDefine.ItemGroupT.Parts || material == null
				|| !LimitBreakOk(main) || !LimitBreakOk(material) || ItemRow(main.Code).PartsGroup != ItemRow(material.Code).PartsGroup
				|| main.LimitBreak >= (int)Program.GlobalRef("m_LimitBreakMaxCnt").Max)
				return HttpReply.Error(StatusBadRequest);
			ItemLimitBreakPriceData priceRow = Program.ReadTable("ItemLimitBreakPriceData", cells => new ItemLimitBreakPriceData().setData(cells)).Find(r => r.LimitBreakCnt == main.LimitBreak);
			int price = priceRow == null ? 0 : priceRow.GoldPrice;
			if (account.Gold < price)
				return HttpReply.Error(StatusLackOfMoney);

			account.Gold -= price;
			account.Items.Remove(material);
			++main.LimitBreak;

			LimitBreakItemAns ans = HttpAnswers.Blank<LimitBreakItemAns>();
			ans.siid = main.Id;
			ans.diid = material.Id;
			ans.coin = account.Gold;
			return HttpReply.Ok(ans);
		}

		static bool LimitBreakOk(Item item)
		{
			GlobalRefData terms = Program.GlobalRef("LIMITBREAK_TURMS");
			return (int)Program.GlobalRef("LIMITBREAK_ON").Min == 1 && item.Grade >= (int)terms.Min && item.Quality >= (int)terms.Max;
		}
	}
}
