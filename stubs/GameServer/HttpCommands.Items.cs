// Stands in for the game server's skill, shop, item, costume and pet commands: learning skills
// (LearnSkill 390, SkillList 314), buying from the shop and the gacha (Shop 330), the login chain's
// item list of each inventory group (instance, rune, costume, pet), salvaging parts (SalvageItem)
// and putting costumes and pets on and off, over each account's ItemRecord and items. Prices,
// products and skill levels come from the client's tables in the data folder (SkillTreeJobData_<job>,
// SkillBaseData, ShopData, ItemData), as the real server reads the same sheets.
using System;
using System.Collections.Generic;
using LitJson;
using NetMessages;

namespace GameServer
{
	/// <summary>
	/// One account's learned skills: the level of each skill tree id per job.
	/// </summary>
	public class ItemRecord
	{
		public Dictionary<int, Dictionary<int, int>> SkillLevels = new Dictionary<int, Dictionary<int, int>>();

		public Dictionary<int, int> SkillsOf(int job)
		{
			Dictionary<int, int> skills;
			if (!SkillLevels.TryGetValue(job, out skills))
			{
				skills = new Dictionary<int, int>();
				SkillLevels[job] = skills;
			}
			return skills;
		}
	}

	public static class ItemStore
	{
		static readonly Dictionary<int, ItemRecord> s_Records = new Dictionary<int, ItemRecord>();

		public static ItemRecord Of(Account account)
		{
			ItemRecord record;
			if (!s_Records.TryGetValue(account.Id, out record))
			{
				record = new ItemRecord();
				s_Records[account.Id] = record;
			}
			return record;
		}
	}

	public partial class HttpCommands
	{
		// HttpHandler.ResultCode: the sheet has no such row, the account lacks the money.
		const int StatusNotInSheet = 204;
		const int StatusLackOfMoney = 302;

		// LearnSkillReq.buytype as WaitFor_LearnSkill reads it (2 is paid in ruby).
		const int BuyTypeGold = 1;
		const int BuyTypeRuby = 2;

		void AddItemHandlers()
		{
			m_Handlers[Command.SkillList] = WithAccount(SkillList);
			m_Handlers[Command.LearnSkill] = WithAccount(LearnSkill);
			m_Handlers[Command.InstanceItemList] = WithAccount(InstanceItemList);
			m_Handlers[Command.RuneItemList] = WithAccount(RuneItemList);
			m_Handlers[Command.CostumeItemList] = WithAccount(CostumeItemList);
			m_Handlers[Command.PetList] = WithAccount(PetList);
			m_Handlers[Command.Shop] = WithAccount(Shop);
			m_Handlers[Command.SalvageItem] = WithAccount(SalvageItem);
			m_Handlers[Command.EquipCostumeItem] = WithAccount(EquipCostumeItem);
			m_Handlers[Command.UnEquipCostumeItem] = WithAccount(UnEquipCostumeItem);
			m_Handlers[Command.EquipPet] = WithAccount(EquipPet);
			m_Handlers[Command.UnEquipPet] = WithAccount(UnEquipPet);
			m_Handlers[Command.StrengthItem] = WithAccount(StrengthItem);
			m_Handlers[Command.StrengthPet] = WithAccount(StrengthPet);
			m_Handlers[Command.SummonPet] = WithAccount(SummonPet);
			m_Handlers[Command.MixPet] = WithAccount(MixPet);
			m_Handlers[Command.RankUpItem] = WithAccount(RankUpItem);
			m_Handlers[Command.MixItem] = WithAccount(MixItem);
			m_Handlers[Command.SwapSubEquipItem] = WithAccount(SwapSubEquipItem);
			m_Handlers[Command.ItemSkillLevelUp] = WithAccount(ItemSkillLevelUp);
			m_Handlers[Command.LimitBreak] = WithAccount(LimitBreak);
			m_Handlers[Command.OpenRuneSlot] = WithAccount(OpenRuneSlot);
			m_Handlers[Command.EquipRuneItem] = WithAccount(EquipRuneItem);
			m_Handlers[Command.UnEquipRuneItem] = WithAccount(UnEquipRuneItem);
			m_Handlers[Command.RuneSynthsis] = WithAccount(RuneSynthsis);
		}

		// ---- item lists of the login chain: the account's items of each inventory group ---------

		HttpReply InstanceItemList(JsonData request, Account account)
		{
			InstanceItemListAns ans = HttpAnswers.Blank<InstanceItemListAns>();
			foreach (Item item in ItemsOf(account, EnumDefine.ItemGroupT.Instance))
			{
				tInstanceItemData data = HttpAnswers.Blank<tInstanceItemData>();
				data.iid = item.Id;
				data.icd = item.Code;
				data.parts = item.Parts;
				data.g = item.Grade;
				data.qcd = item.Quality;
				data.sc = item.Count;
				ans.lists.Add(data);
			}
			return HttpReply.Ok(ans);
		}

		HttpReply RuneItemList(JsonData request, Account account)
		{
			RuneItemListAns ans = HttpAnswers.Blank<RuneItemListAns>();
			foreach (Item item in ItemsOf(account, EnumDefine.ItemGroupT.Rune))
			{
				tRuneItemData data = HttpAnswers.Blank<tRuneItemData>();
				data.iid = item.Id;
				data.icd = item.Code;
				data.parts = item.Parts;
				data.g = item.Grade;
				data.qcd = item.Quality;
				data.lf = item.Locked ? 1 : 0;
				ans.lists.Add(data);
			}
			return HttpReply.Ok(ans);
		}

		HttpReply CostumeItemList(JsonData request, Account account)
		{
			CostumeItemListAns ans = HttpAnswers.Blank<CostumeItemListAns>();
			foreach (Item item in ItemsOf(account, EnumDefine.ItemGroupT.Costume))
			{
				tCostumeItemData data = HttpAnswers.Blank<tCostumeItemData>();
				data.iid = item.Id;
				data.icd = item.Code;
				data.cjcd = item.Job;
				data.job = item.Job;
				data.slot = item.Slot;
				data.parts = item.Parts;
				data.show = item.Shown ? 1 : 0;
				data.lf = item.Locked ? 1 : 0;
				ans.lists.Add(data);
			}
			return HttpReply.Ok(ans);
		}

		HttpReply PetList(JsonData request, Account account)
		{
			PetListAns ans = HttpAnswers.Blank<PetListAns>();
			foreach (Item item in ItemsOf(account, EnumDefine.ItemGroupT.Pet))
			{
				ans.lists.Add(PetInfo(item));
			}
			return HttpReply.Ok(ans);
		}

		static tPetData PetInfo(Item item)
		{
			tPetData data = HttpAnswers.Blank<tPetData>();
			data.pid = item.Id;
			data.icd = item.Code;
			data.cjcd = item.Job;
			data.slot = item.Slot;
			data.g = item.Grade;
			data.qcd = item.Quality;
			data.lvl = item.Level;
			data.exp = item.Exp;
			data.lf = item.Locked ? 1 : 0;
			return data;
		}

		// ---- skills ------------------------------------------------------------------------------

		HttpReply SkillList(JsonData request, Account account)
		{
			SkillListAns ans = HttpAnswers.Blank<SkillListAns>();
			foreach (KeyValuePair<int, Dictionary<int, int>> job in ItemStore.Of(account).SkillLevels)
			{
				foreach (KeyValuePair<int, int> skill in job.Value)
				{
					tSkillData data = HttpAnswers.Blank<tSkillData>();
					data.cjcd = job.Key;
					data.scd = skill.Key;
					data.lvl = skill.Value;
					ans.lists.Add(data);
				}
			}
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// The next level of one skill: its SkillBaseData row (by the job's skill tree) sets the
		/// price in gold or ruby and the hero level it needs (ten levels less when paid in ruby,
		/// as SkillUpgradeUI tells the player). The answer carries the new level and money total.
		/// </summary>
		HttpReply LearnSkill(JsonData request, Account account)
		{
			LearnSkillReq req = Read<LearnSkillReq>(request);
			Character character = account.FindCharacter(req.charjobcd);
			if (character == null)
				return HttpReply.Error(StatusBadRequest);

			Dictionary<int, int> skills = ItemStore.Of(account).SkillsOf(req.charjobcd);
			int level;
			skills.TryGetValue(req.skillcd, out level);

			SkillTreeJobData tree = Program.ReadTable("SkillTreeJobData_" + req.charjobcd, cells => new SkillTreeJobData().setData(cells)).Find(r => r.SkillTreeID == req.skillcd);
			if (tree == null || level >= tree.SkillBaseID.Length || tree.SkillBaseID[level] <= 0)
				return HttpReply.Error(StatusNotInSheet);
			int baseId = tree.SkillBaseID[level];
			SkillBaseData next = Program.ReadTable("SkillBaseData", cells => new SkillBaseData().setData(cells)).Find(r => r.ID == baseId);
			if (next == null)
				return HttpReply.Error(StatusNotInSheet);

			bool ruby = req.buytype == BuyTypeRuby;
			int needLevel = ruby ? Math.Max(1, next.NeedLv - 10) : next.NeedLv;
			if (character.Level < needLevel || (!ruby && req.buytype != BuyTypeGold))
				return HttpReply.Error(StatusBadRequest);
			if ((ruby ? account.Ruby : account.Gold) < (ruby ? next.Ruby : next.Gold))
				return HttpReply.Error(StatusLackOfMoney);

			if (ruby)
				account.Ruby -= next.Ruby;
			else
				account.Gold -= next.Gold;
			skills[req.skillcd] = level + 1;

			LearnSkillAns ans = HttpAnswers.Blank<LearnSkillAns>();
			ans.charjobcd = req.charjobcd;
			ans.skillcd = req.skillcd;
			ans.skilllvl = level + 1;
			ans.buytype = req.buytype;
			ans.money = ruby ? account.Ruby : account.Gold;
			return HttpReply.Ok(ans);
		}

		// ---- shop and gacha ------------------------------------------------------------------------

		/// <summary>
		/// One purchase of a ShopData row: its price is taken in the row's currency (gold, ruby,
		/// friend points, or a stack of the row's price item); currency products (gold, ruby, torches,
		/// horns) add to the account's total, the others give ProductNum of the row's item. Real-money rows are not
		/// sold here (not paid). The answer carries the new total of the price currency (inmoney),
		/// of the product currency (outmoney) and the items given.
		/// </summary>
		HttpReply Shop(JsonData request, Account account)
		{
			ShopReq req = Read<ShopReq>(request);
			ShopData row = Program.ReadTable("ShopData", cells => new ShopData().setData(cells)).Find(r => r.ID == req.shopid);
			if (row == null)
				return HttpReply.Error(StatusNotInSheet);
			if (row.PriceT == EnumDefine.ShopPriceT.MONEY)
				return HttpReply.Error(ResultNotPaid);

			int price = (int)row.Price;
			Item priceItem = null;
			if (row.PriceT == EnumDefine.ShopPriceT.GOLD || row.PriceT == EnumDefine.ShopPriceT.RUBY || row.PriceT == EnumDefine.ShopPriceT.FSPOINT)
			{
				if (!Pay(account, row.PriceT, price))
					return HttpReply.Error(StatusLackOfMoney);
			}
			else
			{
				priceItem = account.Items.Find(i => i.Code == row.PriceItemID);
				if (priceItem == null || priceItem.Count < price)
					return HttpReply.Error(StatusLackOfMoney);
				priceItem.Count -= price;
			}

			ShopAns ans = HttpAnswers.Blank<ShopAns>();
			switch (row.ProductT)
			{
				case EnumDefine.ShopProductT.Min:
					account.Gold += row.ProductNum + row.BonusNum;
					ans.outmoney = account.Gold;
					break;
				case EnumDefine.ShopProductT.RUBY:
					account.Ruby += row.ProductNum + row.BonusNum;
					ans.outmoney = account.Ruby;
					break;
				case EnumDefine.ShopProductT.TORCH:
					account.Torch += row.ProductNum;
					ans.outmoney = account.Torch;
					break;
				case EnumDefine.ShopProductT.HORN:
					account.Horn += row.ProductNum;
					ans.outmoney = account.Horn;
					break;
				default:
					global::ItemData product = ItemRow(row.ItemID);
					if (product == null)
						return HttpReply.Error(StatusNotInSheet);
					int count = Math.Max(1, row.ProductNum);
					foreach (Item item in GiveItems(account, product, count, req.charjobcd))
					{
						ans.outitem.Add(Given(item, product.StackC > 1 ? count : 1));
					}
					break;
			}
			if (priceItem != null && priceItem.Count <= 0)
				account.Items.Remove(priceItem);

			ans.shopid = row.ID;
			ans.intype = (int)row.PriceT;
			ans.inmoney = priceItem != null ? priceItem.Count : Money(account, row.PriceT);
			ans.outtype = (int)row.ProductT;
			return HttpReply.Ok(ans);
		}

		// The account's gold, rubies or friend points: the currency of a shop price type.
		static int Money(Account account, EnumDefine.ShopPriceT priceT)
		{
			return priceT == EnumDefine.ShopPriceT.GOLD ? account.Gold : priceT == EnumDefine.ShopPriceT.RUBY ? account.Ruby : account.FriendPoint;
		}

		// Takes the price in gold, rubies or friend points; false when the account lacks it.
		static bool Pay(Account account, EnumDefine.ShopPriceT priceT, int price)
		{
			if (priceT == EnumDefine.ShopPriceT.GOLD && account.Gold >= price)
				account.Gold -= price;
			else if (priceT == EnumDefine.ShopPriceT.RUBY && account.Ruby >= price)
				account.Ruby -= price;
			else if (priceT == EnumDefine.ShopPriceT.FSPOINT && account.FriendPoint >= price)
				account.FriendPoint -= price;
			else
				return false;
			return true;
		}

		// ---- item growth ---------------------------------------------------------------------------

		/// <summary>
		/// A salvaged part leaves the account and gives magic powder (the first MagicPowder row of
		/// the item sheet), as many as the part's grade.
		/// </summary>
		HttpReply SalvageItem(JsonData request, Account account)
		{
			SalvageItemReq req = Read<SalvageItemReq>(request);
			Item part = account.FindItem(req.itemid);
			if (part == null || GroupOf(part.Code) != EnumDefine.ItemGroupT.Parts || part.Locked || part.Slot >= 0)
				return HttpReply.Error(StatusBadRequest);
			global::ItemData powder = Program.ReadTable("ItemData", cells => new global::ItemData().setData(cells)).Find(r => r.Type == (int)EnumDefine.ItemT.MagicPowder);
			if (powder == null)
				return HttpReply.Error(StatusNotInSheet);

			account.Items.Remove(part);
			SalvageItemAns ans = HttpAnswers.Blank<SalvageItemAns>();
			ans.itemid = part.Id;
			foreach (Item item in GiveItems(account, powder, Math.Max(1, part.Grade)))
			{
				ans.ritems.Add(Given(item, Math.Max(1, part.Grade)));
			}
			return HttpReply.Ok(ans);
		}

		// ---- costumes and pets ---------------------------------------------------------------------

		HttpReply EquipCostumeItem(JsonData request, Account account)
		{
			EquipCostumeItemReq req = Read<EquipCostumeItemReq>(request);
			if (!Wear(account, EnumDefine.ItemGroupT.Costume, req.equipitemid, req.unequipitemid, req.slot, req.charjobcd))
				return HttpReply.Error(StatusBadRequest);

			EquipCostumeItemAns ans = HttpAnswers.Blank<EquipCostumeItemAns>();
			ans.equipitemid = req.equipitemid;
			ans.unequipitemid = req.unequipitemid;
			ans.slot = req.slot;
			ans.charjobcd = req.charjobcd;
			return HttpReply.Ok(ans);
		}

		HttpReply UnEquipCostumeItem(JsonData request, Account account)
		{
			UnEquipCostumeItemReq req = Read<UnEquipCostumeItemReq>(request);
			if (!Wear(account, EnumDefine.ItemGroupT.Costume, 0, req.equipitemid, -1, 0))
				return HttpReply.Error(StatusBadRequest);

			UnEquipCostumeItemAns ans = HttpAnswers.Blank<UnEquipCostumeItemAns>();
			ans.equipitemid = req.equipitemid;
			return HttpReply.Ok(ans);
		}

		HttpReply EquipPet(JsonData request, Account account)
		{
			EquipPetReq req = Read<EquipPetReq>(request);
			if (!Wear(account, EnumDefine.ItemGroupT.Pet, req.equippetid, req.unequippetid, req.slot, req.charjobcd))
				return HttpReply.Error(StatusBadRequest);

			EquipPetAns ans = HttpAnswers.Blank<EquipPetAns>();
			ans.equippetid = req.equippetid;
			ans.unequippetid = req.unequippetid;
			ans.slot = req.slot;
			ans.charjobcd = req.charjobcd;
			return HttpReply.Ok(ans);
		}

		HttpReply UnEquipPet(JsonData request, Account account)
		{
			UnEquipPetReq req = Read<UnEquipPetReq>(request);
			if (!Wear(account, EnumDefine.ItemGroupT.Pet, 0, req.equippetid, -1, 0))
				return HttpReply.Error(StatusBadRequest);

			UnEquipPetAns ans = HttpAnswers.Blank<UnEquipPetAns>();
			ans.equippetid = req.equippetid;
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// Takes the item off (unequipId, 0 for none) and puts the other on (equipId, 0 for none)
		/// in that slot of the job's hero; false when an id names no item of that group.
		/// </summary>
		static bool Wear(Account account, EnumDefine.ItemGroupT group, int equipId, int unequipId, int slot, int job)
		{
			Item off = unequipId > 0 ? account.FindItem(unequipId) : null;
			Item on = equipId > 0 ? account.FindItem(equipId) : null;
			if ((unequipId > 0 && (off == null || GroupOf(off.Code) != group)) || (equipId > 0 && (on == null || GroupOf(on.Code) != group)))
				return false;
			if (off != null)
				off.Slot = -1;
			if (on != null)
			{
				on.Slot = slot;
				on.Job = job;
			}
			return true;
		}

		// ---- items ---------------------------------------------------------------------------------

		static global::ItemData ItemRow(int code)
		{
			return Program.ReadTable("ItemData", cells => new global::ItemData().setData(cells)).Find(r => r.ID == code);
		}

		/// <summary>
		/// The inventory group of an item code, by its Type in the item sheet, as the client files
		/// it (CommonHelper.GetItemGroupT): materials and potions are instance items.
		/// </summary>
		static EnumDefine.ItemGroupT GroupOf(int code)
		{
			global::ItemData row = ItemRow(code);
			if (row == null)
				return EnumDefine.ItemGroupT.Parts;
			switch ((EnumDefine.ItemT)row.Type)
			{
				case EnumDefine.ItemT.Parts: return EnumDefine.ItemGroupT.Parts;
				case EnumDefine.ItemT.Costume: return EnumDefine.ItemGroupT.Costume;
				case EnumDefine.ItemT.Rune:
				case EnumDefine.ItemT.RuneEx: return EnumDefine.ItemGroupT.Rune;
				case EnumDefine.ItemT.Pet: return EnumDefine.ItemGroupT.Pet;
			}
			return EnumDefine.ItemGroupT.Instance;
		}

		static List<Item> ItemsOf(Account account, EnumDefine.ItemGroupT group)
		{
			return account.Items.FindAll(i => GroupOf(i.Code) == group);
		}

		/// <summary>
		/// Gives count of an item: a stackable one (StackC above 1) joins the account's stack of it,
		/// any other comes as count new items (one of the active job, JobT.Active, for job). Returns
		/// the items made or changed.
		/// </summary>
		static List<Item> GiveItems(Account account, global::ItemData row, int count, int job = -1)
		{
			List<Item> given = new List<Item>();
			if (row.StackC > 1)
			{
				Item stack = account.Items.Find(i => i.Code == row.ID);
				if (stack == null)
				{
					stack = NewItem(account, row);
					stack.Count = 0;
				}
				stack.Count += count;
				given.Add(stack);
				return given;
			}
			for (int i = 0; i < count; ++i)
			{
				Item item = NewItem(account, row);
				if (row.Job == (int)EnumDefine.JobT.Active)
					item.Job = job;
				given.Add(item);
			}
			return given;
		}

		/// <summary>
		/// An item as an answer lists what was given: dsc is how many of it came now.
		/// </summary>
		static tItemData Given(Item item, int count)
		{
			tItemData data = ItemData(item);
			data.dsc = count;
			return data;
		}

		static Item NewItem(Account account, global::ItemData row)
		{
			Item item = new Item();
			item.Id = account.NextItemId++;
			item.Code = row.ID;
			item.Job = row.Job;
			item.Parts = row.Parts;
			item.Grade = row.Grade;
			item.Quality = row.Quality;
			item.Level = Math.Max(1, row.MinLv);
			account.Items.Add(item);
			return item;
		}
	}
}
