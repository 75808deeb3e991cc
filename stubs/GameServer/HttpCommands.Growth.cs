// Stands in for the game server's growth commands: materials fed to a part (StrengthItem 346) or to
// a pet (StrengthPet 572). The exp and the gold each material brings come from the client's growth
// tables (PartsUpPartsExpData, GrowthStoneExpData, PartsUpGrowthPriceData, PetGrowthExpData_Pet/
// _Resource, PetGrowthPriceData_Pet/_Resource), the level from the exp curve EquipExpData (a pet's
// scaled by GlobalRef m_PetExpRate), up to the part's ItemPartsMaxLvData level or GlobalRef
// m_PetLvMax, as the client's Inven_LvGrowthUI, Pet_LvGrowthUI and CommonHelper reckon them. Also
// a part's rank-up (RankUpItem 362: PartsRankUpAddExpData, PartsRankUpPriceData, the rank curve
// PartsRankUpExpData, as Inven_RankUpUI reckons them) and its mix into the next grade (MixItem 347:
// PartsEvoPriceData, the grades ItemPartsMaxLvData has), and a pet's summon (SummonPet 574:
// PetSummonData) and evolution (MixPet 573: PetUpgradeData).
using System;
using System.Collections.Generic;
using LitJson;
using NetMessages;

namespace GameServer
{
	public partial class HttpCommands
	{
		/// <summary>
		/// One material of a growth request: the item, how many of it are spent, and the answer list
		/// that tells the client the stack left.
		/// </summary>
		sealed class Material
		{
			public Item Item;
			public int Count;
			public List<tUpdateItem> Left;
		}

		/// <summary>
		/// Materials fed to a part: its exp grows by what each brings (a part by its grade and
		/// quality, a costume as the part of GlobalRef CGAQIGrowth's grade and quality, a growth stone
		/// by its own), for the main part's price per material; refused at the part's top level.
		/// </summary>
		HttpReply StrengthItem(JsonData request, Account account)
		{
			StrengthItemReq req = Read<StrengthItemReq>(request);
			Item main = account.FindItem(req.srcitemid);
			if (main == null || GroupOf(main.Code) != EnumDefine.ItemGroupT.Parts)
				return HttpReply.Error(StatusBadRequest);
			ItemPartsMaxLvData maxRow = Program.ReadTable("ItemPartsMaxLvData", cells => new ItemPartsMaxLvData().setData(cells)).Find(r => r.Grade == main.Grade);
			int maxLv = maxRow == null ? 0 : ByQuality(maxRow.Quality, main.Quality);
			if (main.Level >= maxLv)
				return HttpReply.Error(StatusBadRequest);

			StrengthItemAns ans = HttpAnswers.Blank<StrengthItemAns>();
			List<Material> materials = new List<Material>();
			if (!ReadMaterials(account, req.eid, req.ecnt, EnumDefine.ItemGroupT.Parts, main.Id, ans.deitems, materials)
				|| !ReadMaterials(account, req.iid, req.icnt, EnumDefine.ItemGroupT.Instance, main.Id, ans.diitems, materials)
				|| !ReadMaterials(account, req.cid, req.ccnt, EnumDefine.ItemGroupT.Costume, main.Id, ans.dcitems, materials)
				|| materials.Count == 0)
				return HttpReply.Error(StatusBadRequest);

			List<PartsUpPartsExpData> partsExp = Program.ReadTable("PartsUpPartsExpData", cells => new PartsUpPartsExpData().setData(cells));
			List<GrowthStoneExpData> stoneExp = Program.ReadTable("GrowthStoneExpData", cells => new GrowthStoneExpData().setData(cells));
			PartsUpGrowthPriceData priceRow = Program.ReadTable("PartsUpGrowthPriceData", cells => new PartsUpGrowthPriceData().setData(cells)).Find(r => r.grade == main.Grade);
			GlobalRefData costumeAs = Program.GlobalRef("CGAQIGrowth");
			int exp = 0;
			int count = 0;
			foreach (Material m in materials)
			{
				int grade = m.Item.Grade;
				int quality = m.Item.Quality;
				if (m.Left == ans.dcitems)
				{
					grade = (int)costumeAs.Min;
					quality = (int)costumeAs.Max;
				}
				int[] values = null;
				if (m.Left == ans.diitems)
				{
					GrowthStoneExpData stone = stoneExp.Find(r => r.grade == grade);
					values = stone == null ? null : stone.exp;
				}
				else
				{
					PartsUpPartsExpData part = partsExp.Find(r => r.grade == grade);
					values = part == null ? null : part.exp;
				}
				exp += ByQuality(values, quality) * m.Count;
				count += m.Count;
			}
			int price = (priceRow == null ? 0 : ByQuality(priceRow.price, main.Quality)) * count;
			if (account.Gold < price)
				return HttpReply.Error(StatusLackOfMoney);

			account.Gold -= price;
			UseMaterials(account, materials);
			main.Exp += exp;
			main.Level = LevelOnCurve(main.Level, main.Exp, maxLv, 100f);

			ans.gold = account.Gold;
			ans.srcitemid = main.Id;
			ans.srcitemlvl = main.Level;
			ans.srcitemexp = main.Exp;
			// One strengthening done (the client's STENGTHAPPLY mission counts it).
			ans.additemcnt = 1;
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// Pets and pet materials fed to a pet: exp and gold by each material's grade and quality
		/// (PetGrowth*Data_Pet for pets, _Resource for materials); refused at GlobalRef m_PetLvMax.
		/// </summary>
		HttpReply StrengthPet(JsonData request, Account account)
		{
			StrengthPetReq req = Read<StrengthPetReq>(request);
			Item main = account.FindItem(req.srcpetid);
			int maxLv = (int)Program.GlobalRef("m_PetLvMax").Min;
			if (main == null || GroupOf(main.Code) != EnumDefine.ItemGroupT.Pet || main.Level >= maxLv)
				return HttpReply.Error(StatusBadRequest);

			StrengthPetAns ans = HttpAnswers.Blank<StrengthPetAns>();
			List<Material> materials = new List<Material>();
			if (!ReadMaterials(account, req.pid, req.pcnt, EnumDefine.ItemGroupT.Pet, main.Id, ans.dpets, materials)
				|| !ReadMaterials(account, req.iid, req.icnt, EnumDefine.ItemGroupT.Instance, main.Id, ans.diitems, materials)
				|| materials.Count == 0)
				return HttpReply.Error(StatusBadRequest);

			int exp = 0;
			int price = 0;
			foreach (Material m in materials)
			{
				string by = m.Left == ans.dpets ? "_Pet" : "_Resource";
				PetGrowthExpData expRow = Program.ReadTable("PetGrowthExpData" + by, cells => new PetGrowthExpData().setData(cells)).Find(r => r.grade == m.Item.Grade);
				PetGrowthPriceData priceRow = Program.ReadTable("PetGrowthPriceData" + by, cells => new PetGrowthPriceData().setData(cells)).Find(r => r.grade == m.Item.Grade);
				exp += (expRow == null ? 0 : ByQuality(expRow.exp, m.Item.Quality)) * m.Count;
				price += (priceRow == null ? 0 : ByQuality(priceRow.price, m.Item.Quality)) * m.Count;
			}
			if (account.Gold < price)
				return HttpReply.Error(StatusLackOfMoney);

			account.Gold -= price;
			UseMaterials(account, materials);
			main.Exp += exp;
			main.Level = LevelOnCurve(main.Level, main.Exp, maxLv, Program.GlobalRef("m_PetExpRate").Min);

			ans.gold = account.Gold;
			ans.srcpetid = main.Id;
			ans.srcpetlvl = main.Level;
			ans.srcpetexp = main.Exp;
			return HttpReply.Ok(ans);
		}

		// The top quality (QualityT.LEGEND): Inven_RankUpUI.PushStrengthBtn refuses a rank-up there.
		const int TopRankQuality = 4;

		/// <summary>
		/// Rank-up materials fed to a part: its rank exp grows by each material's PartsRankUpAddExpData
		/// exp (GlobalRef BRRIR Min percent of it for a material of the part's own family), for
		/// PartsRankUpPriceData's gold of the part's quality per material of its quality; the quality
		/// follows the rank curve PartsRankUpExpData (CommonHelper.PartsRankUpCheck).
		/// </summary>
		HttpReply RankUpItem(JsonData request, Account account)
		{
			RankUpItemReq req = Read<RankUpItemReq>(request);
			Item main = account.FindItem(req.srcitemid);
			if (main == null || GroupOf(main.Code) != EnumDefine.ItemGroupT.Parts || main.Quality >= TopRankQuality)
				return HttpReply.Error(StatusBadRequest);

			RankUpItemAns ans = HttpAnswers.Blank<RankUpItemAns>();
			List<Material> materials = new List<Material>();
			if (!ReadMaterials(account, req.eid, req.ecnt, EnumDefine.ItemGroupT.Parts, main.Id, ans.deitems, materials)
				|| !ReadMaterials(account, req.iid, req.icnt, EnumDefine.ItemGroupT.Instance, main.Id, ans.diitems, materials)
				|| materials.Count == 0)
				return HttpReply.Error(StatusBadRequest);

			List<PartsRankUpAddExpData> addExp = Program.ReadTable("PartsRankUpAddExpData", cells => new PartsRankUpAddExpData().setData(cells));
			PartsRankUpPriceData priceRow = Program.ReadTable("PartsRankUpPriceData", cells => new PartsRankUpPriceData().setData(cells)).Find(r => (int)r.Quality == main.Quality);
			float sameFamilyRate = Program.GlobalRef("BRRIR").Min;
			int exp = 0;
			int price = 0;
			foreach (Material m in materials)
			{
				PartsRankUpAddExpData row = addExp.Find(r => (int)r.Quality == m.Item.Quality);
				int each = row == null ? 0 : (int)row.AddExp;
				if (PartsFamily(main.Parts) >= 0 && PartsFamily(m.Item.Parts) == PartsFamily(main.Parts))
					each = (int)(each * (sameFamilyRate / 100f));
				exp += each * m.Count;
				price += (priceRow == null ? 0 : ByQuality(priceRow.price, m.Item.Quality)) * m.Count;
			}
			if (account.Gold < price)
				return HttpReply.Error(StatusLackOfMoney);

			account.Gold -= price;
			UseMaterials(account, materials);
			main.RankExp += exp;
			List<PartsRankUpExpData> curve = Program.ReadTable("PartsRankUpExpData", cells => new PartsRankUpExpData().setData(cells));
			while (main.Quality + 1 < (int)EnumDefine.QualityT.Max)
			{
				PartsRankUpExpData next = curve.Find(r => (int)r.Quality == main.Quality + 1);
				if (next == null || (ulong)main.RankExp < next.AcumExp)
					break;
				++main.Quality;
			}

			ans.gold = account.Gold;
			ans.srcitemid = main.Id;
			ans.qualitycd = main.Quality;
			ans.rankupexp = main.RankExp;
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// The family of parts a rank-up material loses exp in (Inven_RankUpUI.RefreshExp): the
		/// weapon, the armour (HM, FC, UP, LW, BK) or VisualMax and RG; -1 for none.
		/// </summary>
		static int PartsFamily(int parts)
		{
			switch ((EnumDefine.PartsT)parts)
			{
				case EnumDefine.PartsT.WP:
					return 0;
				case EnumDefine.PartsT.HM:
				case EnumDefine.PartsT.FC:
				case EnumDefine.PartsT.UP:
				case EnumDefine.PartsT.LW:
				case EnumDefine.PartsT.BK:
					return 1;
				case EnumDefine.PartsT.VisualMax:
				case EnumDefine.PartsT.RG:
					return 2;
			}
			return -1;
		}

		/// <summary>
		/// Parts, costumes and evolution materials mixed into a part: its grade rises by one, for
		/// PartsEvoPriceData's gold of its grade and quality. Every material has the part's grade (a
		/// costume counts as GlobalRef CGAQIMix's), as the mix list (Inven_InventoryUI EVOLUTION)
		/// offers them; refused at the last grade ItemPartsMaxLvData has. The part keeps its options.
		/// </summary>
		HttpReply MixItem(JsonData request, Account account)
		{
			MixItemReq req = Read<MixItemReq>(request);
			Item main = account.FindItem(req.srcitemid);
			if (main == null || GroupOf(main.Code) != EnumDefine.ItemGroupT.Parts
				|| Program.ReadTable("ItemPartsMaxLvData", cells => new ItemPartsMaxLvData().setData(cells)).Find(r => r.Grade == main.Grade + 1) == null)
				return HttpReply.Error(StatusBadRequest);

			MixItemAns ans = HttpAnswers.Blank<MixItemAns>();
			List<Material> materials = new List<Material>();
			if (!ReadMaterials(account, req.eid, req.ecnt, EnumDefine.ItemGroupT.Parts, main.Id, ans.deitems, materials)
				|| !ReadMaterials(account, req.iid, req.icnt, EnumDefine.ItemGroupT.Instance, main.Id, ans.diitems, materials)
				|| !ReadMaterials(account, req.cid, req.ccnt, EnumDefine.ItemGroupT.Costume, main.Id, ans.dcitems, materials)
				|| materials.Count == 0)
				return HttpReply.Error(StatusBadRequest);

			int costumeGrade = (int)Program.GlobalRef("CGAQIMix").Min;
			foreach (Material m in materials)
			{
				int grade = m.Left == ans.dcitems ? costumeGrade : m.Item.Grade;
				if (grade != main.Grade || (m.Left == ans.diitems && (EnumDefine.ItemT)ItemRow(m.Item.Code).Type != EnumDefine.ItemT.GradeUpMat))
					return HttpReply.Error(StatusBadRequest);
			}
			PartsEvoPriceData priceRow = Program.ReadTable("PartsEvoPriceData", cells => new PartsEvoPriceData().setData(cells)).Find(r => r.grade == main.Grade);
			int price = priceRow == null ? 0 : ByQuality(priceRow.price, main.Quality);
			if (account.Gold < price)
				return HttpReply.Error(StatusLackOfMoney);

			account.Gold -= price;
			UseMaterials(account, materials);
			++main.Grade;

			ans.gold = account.Gold;
			ans.srcitemid = main.Id;
			ans.grade = main.Grade;
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// A pet summoned by its PetSummonData row: the row's materials are taken and its pet given;
		/// refused when the account lacks them.
		/// </summary>
		HttpReply SummonPet(JsonData request, Account account)
		{
			SummonPetReq req = Read<SummonPetReq>(request);
			PetSummonData row = Program.ReadTable("PetSummonData", cells => new PetSummonData().setData(cells)).Find(r => r.ID == req.petcd);
			global::ItemData pet = row == null ? null : ItemRow(row.PetItemID);
			if (pet == null)
				return HttpReply.Error(StatusNotInSheet);
			if (!HoldsMaterials(account, row.ItemID, row.ItemNum))
				return HttpReply.Error(StatusBadRequest);

			SummonPetAns ans = HttpAnswers.Blank<SummonPetAns>();
			TakeMaterials(account, row.ItemID, row.ItemNum, ans.diitems);
			ans.petcd = row.ID;
			ans.pet = PetInfo(GiveItems(account, pet, 1, req.charjobcd)[0]);
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// A pet evolved into its next grade by the PetUpgradeData row of its kind (the item's sub
		/// type) and grade: the row's materials and gold are taken and the pet starts again at level
		/// 1 (Popup_PetInfoUI.RecvUpgradeBtn); refused at GlobalRef m_MaxOpenPetGrade.
		/// </summary>
		HttpReply MixPet(JsonData request, Account account)
		{
			MixPetReq req = Read<MixPetReq>(request);
			Item main = account.FindItem(req.srcpetid);
			if (main == null || GroupOf(main.Code) != EnumDefine.ItemGroupT.Pet || main.Grade >= (int)Program.GlobalRef("m_MaxOpenPetGrade").Min)
				return HttpReply.Error(StatusBadRequest);
			int kind = (int)ItemRow(main.Code).SubType;
			PetUpgradeData row = Program.ReadTable("PetUpgradeData", cells => new PetUpgradeData().setData(cells)).Find(r => r.ID == kind && r.Grade == main.Grade);
			if (row == null)
				return HttpReply.Error(StatusNotInSheet);
			if (!HoldsMaterials(account, row.ItemID, row.ItemNum))
				return HttpReply.Error(StatusBadRequest);
			if (account.Gold < row.Gold)
				return HttpReply.Error(StatusLackOfMoney);

			MixIPetAns ans = HttpAnswers.Blank<MixIPetAns>();
			account.Gold -= row.Gold;
			TakeMaterials(account, row.ItemID, row.ItemNum, ans.diitems);
			++main.Grade;
			main.Level = 1;
			main.Exp = 0;

			ans.srcpetid = main.Id;
			ans.grade = main.Grade;
			ans.gold = account.Gold;
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// Reads one id/count array pair of a growth request: items of that group the account holds,
		/// not the main item, not worn or locked, no more than it has. False on any other.
		/// </summary>
		static bool ReadMaterials(Account account, int[] ids, int[] counts, EnumDefine.ItemGroupT group, int mainId, List<tUpdateItem> left, List<Material> materials)
		{
			if (ids == null)
				return true;
			if (counts == null || counts.Length != ids.Length)
				return false;
			for (int i = 0; i < ids.Length; ++i)
			{
				Item item = account.FindItem(ids[i]);
				if (item == null || item.Id == mainId || GroupOf(item.Code) != group || item.Slot >= 0 || item.Locked || counts[i] <= 0 || counts[i] > item.Count)
					return false;
				Material material = new Material();
				material.Item = item;
				material.Count = counts[i];
				material.Left = left;
				materials.Add(material);
			}
			return true;
		}

		/// <summary>
		/// Takes the materials from the account; each answer list gets the stack left (0: gone).
		/// </summary>
		static void UseMaterials(Account account, List<Material> materials)
		{
			foreach (Material m in materials)
			{
				m.Item.Count -= m.Count;
				if (m.Item.Count <= 0)
					account.Items.Remove(m.Item);
				tUpdateItem left = HttpAnswers.Blank<tUpdateItem>();
				left.iid = m.Item.Id;
				left.sc = Math.Max(0, m.Item.Count);
				m.Left.Add(left);
			}
		}

		/// <summary>
		/// The level an exp total reaches from a level on the curve EquipExpData (each level's start
		/// scaled by rate percent), up to maxLv: CommonHelper.PartsLevelUpCheck / PetLevelUpCheck.
		/// </summary>
		static int LevelOnCurve(int level, int exp, int maxLv, float rate)
		{
			List<EquipExpData> curve = Program.ReadTable("EquipExpData", cells => new EquipExpData().setData(cells));
			while (level < maxLv)
			{
				EquipExpData next = curve.Find(r => r.Lv == level + 1);
				if (next == null || (ulong)exp < (ulong)(next.AcumExp * rate / 100f))
					break;
				++level;
			}
			return level;
		}

		/// <summary>
		/// The value of a quality column (QualityT as index); 0 without one.
		/// </summary>
		static int ByQuality(int[] values, int quality)
		{
			return (values == null || quality < 0 || quality >= values.Length) ? 0 : values[quality];
		}
	}
}
