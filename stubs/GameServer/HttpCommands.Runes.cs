// Stands in for the game server's rune commands: opening a part's rune slot (OpenRuneSlot 367: the
// gold or ruby and the material of the client's RuneSlotOpenData row for the part's grade, quality
// and count of open slots, as Inven_RuneInfoSlotOpenUI reckons them), putting a rune in an open slot
// (EquipRuneItem 368: a rune in the slot of its parts, an extension rune in the seventh slot of a
// part of its family, as PopUp_ItemRuneUI.PushEquipBtn checks), taking it out (UnEquipRuneItem 369:
// RuneLiftData's gold or ruby for the rune's type and quality, Inven_RuneInfoSlotEmptyUI) and
// synthesising three like runes into one of the next quality (RuneSynthsis 702: RuneSynthesisProbData
// of the runes' quality, Inven_SynthesisRuneUI). The slots are kept on each part (Item.RuneSlots);
// the handlers are registered with the growth ones (AddItemHandlers).
using System;
using System.Collections.Generic;
using LitJson;
using NetMessages;

namespace GameServer
{
	public partial class HttpCommands
	{
		// The pay types of the rune requests (Inven_RuneInfoSlotOpenUI, Inven_RuneInfoSlotEmptyUI).
		const int PayTypeGold = 1;
		const int PayTypeRuby = 2;

		// The synthesis takes three runes (Inven_SynthesisRuneUI's Top, Left and Right).
		const int SynthesisRuneCount = 3;

		readonly Random m_RuneRandom = new Random();

		/// <summary>
		/// Opens a closed rune slot of a part for the RuneSlotOpenData row of the slot it would be
		/// (one more than the open ones), the part's grade and quality: its gold or ruby and its
		/// material, counted over the stacks of the material's type and sub type as the client counts.
		/// </summary>
		HttpReply OpenRuneSlot(JsonData request, Account account)
		{
			OpenRuneSlotReq req = Read<OpenRuneSlotReq>(request);
			Item part = account.FindItem(req.itemid);
			if (part == null || GroupOf(part.Code) != EnumDefine.ItemGroupT.Parts || req.slot < 0 || req.slot >= part.RuneSlots.Length
				|| part.RuneSlots[req.slot] != -1 || (req.paytype != PayTypeGold && req.paytype != PayTypeRuby))
				return HttpReply.Error(StatusBadRequest);

			int opened = Array.FindAll(part.RuneSlots, s => s != -1).Length;
			RuneSlotOpenData row = Program.ReadTable("RuneSlotOpenData", cells => new RuneSlotOpenData().setData(cells))
				.Find(r => r.SlotNum == opened + 1 && r.Grade == part.Grade && (int)r.QualityT == part.Quality);
			if (row == null)
				return HttpReply.Error(StatusNotInSheet);

			bool ruby = req.paytype == PayTypeRuby;
			int price = ruby ? row.NeedRuby : row.NeedGold;
			int[] material = { ruby ? row.NeedItemID_InRuby : row.NeedItemID_InGold };
			int[] need = { ruby ? row.NeedItemNum_InRuby : row.NeedItemNum_InGold };
			if (!HoldsMaterials(account, material, need))
				return HttpReply.Error(StatusBadRequest);
			if ((ruby ? account.Ruby : account.Gold) < price)
				return HttpReply.Error(StatusLackOfMoney);

			OpenRuneSlotAns ans = HttpAnswers.Blank<OpenRuneSlotAns>();
			if (ruby)
				account.Ruby -= price;
			else
				account.Gold -= price;
			TakeMaterials(account, material, need, ans.ditems);
			part.RuneSlots[req.slot] = 0;

			ans.money = ruby ? account.Ruby : account.Gold;
			ans.paytype = req.paytype;
			ans.itemid = part.Id;
			ans.slot = req.slot;
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// The account's stacks of the material of that code: items of its type and sub type (none
		/// when the code is not in the item sheet).
		/// </summary>
		static List<Item> MaterialStacks(Account account, int code)
		{
			global::ItemData material = ItemRow(code);
			if (material == null)
				return new List<Item>();
			return account.Items.FindAll(i =>
			{
				global::ItemData row = ItemRow(i.Code);
				return row != null && row.Type == material.Type && row.SubType == material.SubType;
			});
		}

		/// <summary>
		/// Whether the account's stacks of each listed material (MaterialStacks) hold its count.
		/// </summary>
		static bool HoldsMaterials(Account account, int[] codes, int[] counts)
		{
			for (int i = 0; i < codes.Length; ++i)
			{
				int have = 0;
				foreach (Item stack in MaterialStacks(account, codes[i]))
				{
					have += stack.Count;
				}
				if (have < counts[i])
					return false;
			}
			return true;
		}

		/// <summary>
		/// Takes each listed material's count from the account's stacks of it; left gets each stack
		/// touched with the count it keeps (0: gone).
		/// </summary>
		static void TakeMaterials(Account account, int[] codes, int[] counts, List<tUpdateItem> left)
		{
			for (int i = 0; i < codes.Length; ++i)
			{
				int need = counts[i];
				foreach (Item stack in MaterialStacks(account, codes[i]))
				{
					if (need <= 0)
						break;
					int used = Math.Min(need, stack.Count);
					need -= used;
					stack.Count -= used;
					if (stack.Count <= 0)
						account.Items.Remove(stack);
					tUpdateItem kept = HttpAnswers.Blank<tUpdateItem>();
					kept.iid = stack.Id;
					kept.sc = stack.Count;
					left.Add(kept);
				}
			}
		}

		/// <summary>
		/// Puts a rune in an open, empty slot of a part: a rune in the slot of its parts, an
		/// extension rune in the seventh slot of a part of its family (weapon: weapon; helmet: the
		/// armour; face: VisualMax and RG). A rune already in a slot goes in no other.
		/// </summary>
		HttpReply EquipRuneItem(JsonData request, Account account)
		{
			EquipRuneItemReq req = Read<EquipRuneItemReq>(request);
			Item part = account.FindItem(req.itemid);
			Item rune = account.FindItem(req.runeitemid);
			if (part == null || rune == null || GroupOf(part.Code) != EnumDefine.ItemGroupT.Parts || GroupOf(rune.Code) != EnumDefine.ItemGroupT.Rune
				|| req.slot < 0 || req.slot >= part.RuneSlots.Length || part.RuneSlots[req.slot] != 0 || RuneWornBy(account, rune.Id) != null)
				return HttpReply.Error(StatusBadRequest);

			bool extension = (EnumDefine.ItemT)ItemRow(rune.Code).Type == EnumDefine.ItemT.RuneEx;
			int slot = extension ? (int)EnumDefine.RuneSlotT.SLOT_07 : rune.Parts;
			if (req.slot != slot || (extension && !ExtensionRuneFits((EnumDefine.PartsT)rune.Parts, (EnumDefine.PartsT)part.Parts)))
				return HttpReply.Error(StatusBadRequest);

			part.RuneSlots[req.slot] = rune.Id;

			EquipRuneItemAns ans = HttpAnswers.Blank<EquipRuneItemAns>();
			ans.itemid = part.Id;
			ans.runeitemid = rune.Id;
			ans.slot = req.slot;
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// Whether an extension rune of those parts fits a part (PopUp_ItemRuneUI.PushEquipBtn).
		/// </summary>
		static bool ExtensionRuneFits(EnumDefine.PartsT rune, EnumDefine.PartsT part)
		{
			switch (rune)
			{
				case EnumDefine.PartsT.WP:
					return part == EnumDefine.PartsT.WP;
				case EnumDefine.PartsT.HM:
					return part == EnumDefine.PartsT.HM || part == EnumDefine.PartsT.UP || part == EnumDefine.PartsT.LW || part == EnumDefine.PartsT.BK;
				case EnumDefine.PartsT.FC:
					return part == EnumDefine.PartsT.VisualMax || part == EnumDefine.PartsT.RG;
			}
			return false;
		}

		/// <summary>
		/// The part that has the rune in one of its slots; null for none.
		/// </summary>
		static Item RuneWornBy(Account account, int runeId)
		{
			return account.Items.Find(i => Array.IndexOf(i.RuneSlots, runeId) >= 0);
		}

		/// <summary>
		/// Takes the rune out of a part's slot (the slot stays open) for RuneLiftData's gold or ruby
		/// of the rune's type and quality; the rune goes back to the rune inventory.
		/// </summary>
		HttpReply UnEquipRuneItem(JsonData request, Account account)
		{
			UnEquipRuneItemReq req = Read<UnEquipRuneItemReq>(request);
			Item part = account.FindItem(req.itemid);
			if (part == null || req.slot < 0 || req.slot >= part.RuneSlots.Length || part.RuneSlots[req.slot] <= 0
				|| (req.paytype != PayTypeGold && req.paytype != PayTypeRuby))
				return HttpReply.Error(StatusBadRequest);
			Item rune = account.FindItem(part.RuneSlots[req.slot]);
			if (rune == null)
				return HttpReply.Error(StatusBadRequest);

			int runeType = ItemRow(rune.Code).Type;
			RuneLiftData row = Program.ReadTable("RuneLiftData", cells => new RuneLiftData().setData(cells))
				.Find(r => (int)r.ItemT == runeType && (int)r.QualityT == rune.Quality);
			if (row == null)
				return HttpReply.Error(StatusNotInSheet);
			bool ruby = req.paytype == PayTypeRuby;
			int price = ruby ? row.NeedRuby : row.NeedGold;
			if ((ruby ? account.Ruby : account.Gold) < price)
				return HttpReply.Error(StatusLackOfMoney);

			if (ruby)
				account.Ruby -= price;
			else
				account.Gold -= price;
			part.RuneSlots[req.slot] = 0;

			UnEquipRuneItemAns ans = HttpAnswers.Blank<UnEquipRuneItemAns>();
			ans.paytype = req.paytype;
			ans.itemid = part.Id;
			ans.money = ruby ? account.Ruby : account.Gold;
			ans.slot = req.slot;
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// Three runes of one code (in no slot, not locked) synthesised: the RuneSynthesisProbData row
		/// of their quality takes its count of its magic powder, and for rubies (paid) its Ruby; the
		/// synthesis succeeds at NProb percent, always when paid. The runes are used either way; a
		/// success gives the rune of the same type, sub type and parts one quality higher.
		/// </summary>
		HttpReply RuneSynthsis(JsonData request, Account account)
		{
			RuneSynthsisReq req = Read<RuneSynthsisReq>(request);
			if (req.useitems == null || req.useitems.Length != SynthesisRuneCount)
				return HttpReply.Error(StatusBadRequest);
			List<Item> runes = new List<Item>();
			foreach (int id in req.useitems)
			{
				Item rune = account.FindItem(id);
				if (rune == null || runes.Contains(rune) || GroupOf(rune.Code) != EnumDefine.ItemGroupT.Rune || rune.Locked
					|| RuneWornBy(account, rune.Id) != null || rune.Code != account.FindItem(req.useitems[0]).Code)
					return HttpReply.Error(StatusBadRequest);
				runes.Add(rune);
			}

			Item main = runes[0];
			RuneSynthesisProbData row = Program.ReadTable("RuneSynthesisProbData", cells => new RuneSynthesisProbData().setData(cells))
				.Find(r => (int)r.Quality == main.Quality);
			if (row == null)
				return HttpReply.Error(StatusNotInSheet);
			bool paid = req.paid != 0;
			Item powder = account.Items.Find(i => i.Code == row.NMaterialCd);
			if (row.NMaterialCnt > 0 && (powder == null || powder.Count < row.NMaterialCnt))
				return HttpReply.Error(StatusBadRequest);
			if (paid && account.Ruby < row.Ruby)
				return HttpReply.Error(StatusLackOfMoney);

			RuneSynthsisAns ans = HttpAnswers.Blank<RuneSynthsisAns>();
			if (paid)
				account.Ruby -= row.Ruby;
			if (powder != null && row.NMaterialCnt > 0)
			{
				powder.Count -= row.NMaterialCnt;
				if (powder.Count <= 0)
					account.Items.Remove(powder);
				tUpdateItem powderLeft = HttpAnswers.Blank<tUpdateItem>();
				powderLeft.iid = powder.Id;
				powderLeft.sc = powder.Count;
				ans.diitems.Add(powderLeft);
			}
			foreach (Item rune in runes)
			{
				account.Items.Remove(rune);
				tUpdateItem runeLeft = HttpAnswers.Blank<tUpdateItem>();
				runeLeft.iid = rune.Id;
				runeLeft.sc = 0;
				ans.dritems.Add(runeLeft);
			}

			global::ItemData mainRow = ItemRow(main.Code);
			global::ItemData next = Program.ReadTable("ItemData", cells => new global::ItemData().setData(cells))
				.Find(r => r.Type == mainRow.Type && r.SubType == mainRow.SubType && r.Parts == mainRow.Parts && r.Quality == mainRow.Quality + 1);
			bool success = next != null && (paid || m_RuneRandom.NextDouble() * 100.0 < row.NProb);
			if (success)
			{
				foreach (Item made in GiveItems(account, next, 1))
				{
					ans.newrune.Add(Given(made, 1));
				}
			}
			ans.success = success ? 1 : 0;
			ans.curruby = account.Ruby;
			return HttpReply.Ok(ans);
		}
	}
}
