using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Inventory queries and changes over the item lists PlayerDataManager holds: counts, stacks,
/// equipped items of each hero, sell prices and the option codes of the item table.
/// </summary>
public static class ItemHelper
{
	#region Inventory
	/// <summary>
	/// Slots used in the group's inventory: one per item, whatever its stack.
	/// </summary>
	public static int GetNumInvenItem(EnumDefine.ItemGroupT itemGroupT)
	{
		List<_BaseItem> itemList = PlayerDataManager.GetItemList(itemGroupT);
		return itemList != null ? itemList.Count : 0;
	}

	/// <summary>
	/// Total stack of the item id among items of that type.
	/// </summary>
	public static int GetNumInvenItemByItemID(EnumDefine.ItemT itemT, int itemID)
	{
		List<_BaseItem> itemList = PlayerDataManager.GetItemList(CommonHelper.GetItemGroupT(itemT));
		if (itemList == null)
		{
			return 0;
		}
		int num = 0;
		for (int i = 0; i < itemList.Count; ++i)
		{
			if (itemList[i].GetItemType() == itemT && itemList[i].GetId() == itemID)
			{
				num += itemList[i].GetStackCount();
			}
		}
		return num;
	}

	/// <summary>
	/// Total stack of the items of that type and sub type.
	/// </summary>
	public static int GetNumInvenItemByItemT(EnumDefine.ItemT itemT, int subType)
	{
		List<_BaseItem> itemList = PlayerDataManager.GetItemList(CommonHelper.GetItemGroupT(itemT));
		if (itemList == null)
		{
			return 0;
		}
		int num = 0;
		for (int i = 0; i < itemList.Count; ++i)
		{
			if (itemList[i].GetItemType() == itemT && (int)itemList[i].GetItemSubType() == subType)
			{
				num += itemList[i].GetStackCount();
			}
		}
		return num;
	}

	/// <summary>
	/// Room left in the existing stacks of the item id.
	/// </summary>
	public static int GetEmptyNumInInvenStack(int itemID)
	{
		EnumDefine.ItemGroupT itemGroupT = CommonHelper.GetItemGroupTbyItemID(itemID);
		List<_BaseItem> itemList = PlayerDataManager.GetItemList(itemGroupT);
		if (itemList == null)
		{
			return 0;
		}
		int emptyNum = 0;
		for (int i = 0; i < itemList.Count; ++i)
		{
			if (itemList[i].GetId() == itemID && itemList[i].GetMaxStackCount() > itemList[i].GetStackCount())
			{
				emptyNum += itemList[i].GetMaxStackCount() - itemList[i].GetStackCount();
			}
		}
		return emptyNum;
	}

	public static void RemoveItem(EnumDefine.ItemGroupT itemGroupT, int uid)
	{
		List<_BaseItem> itemList = PlayerDataManager.GetItemList(itemGroupT);
		if (itemList == null)
		{
			return;
		}
		int index = itemList.FindIndex(x => x.GetUid() == uid);
		if (index < 0)
		{
			SDebug.Log("Not Found Item Uid : " + uid);
			return;
		}
		itemList.RemoveAt(index);
	}

	/// <summary>
	/// Sets the stack of the item; a count of 0 or less removes it.
	/// </summary>
	public static void UpdateItemStackCountbyUid(EnumDefine.ItemGroupT itemGroupT, int uid, int count)
	{
		if (count <= 0)
		{
			RemoveItem(itemGroupT, uid);
			return;
		}
		_BaseItem item = PlayerDataManager.GetItem(itemGroupT, uid);
		if (item != null)
		{
			item.SetStackCount(count);
		}
	}

	/// <summary>
	/// Applies the server's new stack counts (uid and count pairs).
	/// </summary>
	public static void UpdateItemStackCountbyUidEx(EnumDefine.ItemGroupT itemGroupT, List<NetMessages.tUpdateItem> updateList)
	{
		if (updateList == null)
		{
			return;
		}
		for (int i = 0; i < updateList.Count; ++i)
		{
			UpdateItemStackCountbyUid(itemGroupT, updateList[i].iid, updateList[i].sc);
		}
	}

	/// <summary>
	/// Sets the stack of the first item with the id; 0 or less removes it.
	/// </summary>
	public static void UpdateItemStackCountbyID(EnumDefine.ItemGroupT itemGroupT, int itemID, int count)
	{
		List<_BaseItem> itemList = PlayerDataManager.GetItemList(itemGroupT);
		if (itemList == null)
		{
			return;
		}
		_BaseItem item = itemList.Find(x => x.GetId() == itemID);
		if (item == null)
		{
			return;
		}
		UpdateItemStackCountbyUid(itemGroupT, item.GetUid(), count);
	}

	public static void ClearSelectedInfo()
	{
		for (int group = (int)EnumDefine.ItemGroupT.Min; group < (int)EnumDefine.ItemGroupT.Max; ++group)
		{
			List<_BaseItem> itemList = PlayerDataManager.GetItemList((EnumDefine.ItemGroupT)group);
			if (itemList == null)
			{
				continue;
			}
			for (int i = 0; i < itemList.Count; ++i)
			{
				itemList[i].SetItemSelected(false);
			}
		}
	}

	public static bool IsExistNewMarkInItemList(EnumDefine.ItemGroupT itemGroupT)
	{
		List<_BaseItem> itemList = PlayerDataManager.GetItemList(itemGroupT);
		return itemList != null && itemList.Exists(x => x.IsNewMark());
	}

	public static void AllDisableNewMarkInItemList(EnumDefine.ItemGroupT itemGroupT)
	{
		List<_BaseItem> itemList = PlayerDataManager.GetItemList(itemGroupT);
		if (itemList == null)
		{
			return;
		}
		for (int i = 0; i < itemList.Count; ++i)
		{
			itemList[i].SetNewMark(false);
		}
	}

	/// <summary>
	/// Parts sell by grade and quality; every other item by its table price per unit.
	/// </summary>
	public static int GetSellPrice(_BaseItem item)
	{
		if (item == null)
		{
			return 0;
		}
		if (item.GetItemType() == EnumDefine.ItemT.Parts)
		{
			return FileManager.findPartsSellPrice(item.GetGrade(), item.GetQuality());
		}
		ItemData itemData = FileManager.findItemFromId(item.GetId());
		return itemData != null ? itemData.SellPrice : 0;
	}

	static int GetPortionNum(EnumDefine.ItemT itemT)
	{
		List<_BaseItem> itemList = PlayerDataManager.GetItemList(EnumDefine.ItemGroupT.Instance);
		if (itemList == null)
		{
			return 0;
		}
		int num = 0;
		for (int i = 0; i < itemList.Count; ++i)
		{
			if (itemList[i].GetItemType() == itemT)
			{
				num += itemList[i].GetStackCount();
			}
		}
		return num;
	}

	public static int GetHPPortionNum()
	{
		return GetPortionNum(EnumDefine.ItemT.HPPortion);
	}

	public static int GetMPPortionNum()
	{
		return GetPortionNum(EnumDefine.ItemT.MPPortion);
	}

	/// <summary>
	/// Extra item drop percent the battle reports: doubled drops while the drop event runs.
	/// </summary>
	public static int GetDropUpValue()
	{
		if (PlayerDataManager.IsOnTimeEvent(EnumDefine.TimeEventT.ITEMDROP_x2))
		{
			return 100;
		}
		return 0;
	}
	#endregion

	#region Equip
	/// <summary>
	/// The hero's main slot holding the part, or None.
	/// </summary>
	public static EnumDefine.ChEquipT FindEquiped(EnumDefine.JobT jobT, _BaseItem item)
	{
		PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(jobT);
		if (heroInfo == null || item == null || item.GetUid() <= 0)
		{
			return EnumDefine.ChEquipT.None;
		}
		for (int i = 0; i < heroInfo.m_Equip.Length; ++i)
		{
			if (heroInfo.m_Equip[i] == item.GetUid())
			{
				return (EnumDefine.ChEquipT)i;
			}
		}
		return EnumDefine.ChEquipT.None;
	}

	public static EnumDefine.ChEquipT FindCostumeEquiped(EnumDefine.JobT jobT, _BaseItem item)
	{
		PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(jobT);
		if (heroInfo == null || item == null || item.GetUid() <= 0)
		{
			return EnumDefine.ChEquipT.None;
		}
		for (int i = 0; i < heroInfo.m_CostumeEquip.Length; ++i)
		{
			if (heroInfo.m_CostumeEquip[i] == item.GetUid())
			{
				return (EnumDefine.ChEquipT)i;
			}
		}
		return EnumDefine.ChEquipT.None;
	}

	/// <summary>
	/// The hero's pet slot holding the pet, or -1.
	/// </summary>
	public static int FindPetEquiped(EnumDefine.JobT jobT, _BaseItem item)
	{
		PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(jobT);
		if (heroInfo == null || item == null || item.GetUid() <= 0)
		{
			return -1;
		}
		for (int i = 0; i < heroInfo.m_PetEquip.Length; ++i)
		{
			if (heroInfo.m_PetEquip[i] == item.GetUid())
			{
				return i;
			}
		}
		return -1;
	}

	public static _BaseItem GetEquipedItem(EnumDefine.JobT jobT, EnumDefine.ChEquipT equipT)
	{
		return PlayerDataManager.GetEquipItem(equipT, jobT);
	}

	public static _BaseItem GetEquipedCostumeItem(EnumDefine.JobT jobT, EnumDefine.ChEquipT equipT)
	{
		return PlayerDataManager.GetCostumeEquipItem(equipT, jobT);
	}

	public static _BaseItem GetEquipedPet(EnumDefine.JobT jobT, int slot)
	{
		return PlayerDataManager.GetPetEquipItem(slot, jobT);
	}

	/// <summary>
	/// Takes the pet off the hero.
	/// </summary>
	public static void LiftPet(EnumDefine.JobT jobT, _BaseItem petItem)
	{
		int slot = FindPetEquiped(jobT, petItem);
		if (slot < 0)
		{
			return;
		}
		PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(jobT);
		heroInfo.m_PetEquip[slot] = 0;
		petItem.SetEquip(EnumDefine.ChEquipT.None);
	}

	/// <summary>
	/// Sub parts carry the hero's sub slot (SUBPARTS plus the job) as their equip mark.
	/// </summary>
	static EnumDefine.ChEquipT GetSubPartsEquipT(EnumDefine.JobT jobT)
	{
		return (EnumDefine.ChEquipT)((int)EnumDefine.ChEquipT.SUBPARTS + (int)jobT);
	}

	public static bool IsSubParts(EnumDefine.JobT jobT, _BaseItem item)
	{
		return item != null && item.GetEquip() == GetSubPartsEquipT(jobT);
	}

	public static List<_BaseItem> GetEquipedSubPartsList(EnumDefine.JobT jobT)
	{
		EnumDefine.ChEquipT subEquipT = GetSubPartsEquipT(jobT);
		List<_BaseItem> subPartsList = new List<_BaseItem>();
		List<_BaseItem> partsList = PlayerDataManager.GetItemList(EnumDefine.ItemGroupT.Parts);
		for (int i = 0; i < partsList.Count; ++i)
		{
			if (partsList[i].GetEquip() == subEquipT)
			{
				subPartsList.Add(partsList[i]);
			}
		}
		return subPartsList;
	}

	/// <summary>
	/// True when some part of the player holds the rune in a rune slot.
	/// </summary>
	public static bool IsEquipedRune(_BaseItem runeItem)
	{
		if (runeItem == null || runeItem.GetUid() <= 0)
		{
			return false;
		}
		List<_BaseItem> partsList = PlayerDataManager.GetItemList(EnumDefine.ItemGroupT.Parts);
		for (int i = 0; i < partsList.Count; ++i)
		{
			for (int slot = (int)EnumDefine.RuneSlotT.Min; slot < (int)EnumDefine.RuneSlotT.RuneMax; ++slot)
			{
				if (partsList[i].GetRuneUid((EnumDefine.RuneSlotT)slot) == runeItem.GetUid())
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// A part may not grow past the level of the hero wearing it; an accessory nobody wears may not
	/// grow past the highest hero level.
	/// </summary>
	public static EnumDefine.PartsGrowthLimitT CheckLimitGrowth(_BaseItem item, int targetLv, ref EnumDefine.JobT limitJobT, ref int limitJobLv)
	{
		if (item == null)
		{
			return EnumDefine.PartsGrowthLimitT.None;
		}

		for (int i = (int)EnumDefine.JobT.Min; i < (int)EnumDefine.JobT.Max; ++i)
		{
			EnumDefine.JobT jobT = (EnumDefine.JobT)i;
			if (FindEquiped(jobT, item) == EnumDefine.ChEquipT.None && IsSubParts(jobT, item) == false)
			{
				continue;
			}
			PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(jobT);
			if (targetLv > heroInfo.m_Lv)
			{
				limitJobT = jobT;
				limitJobLv = heroInfo.m_Lv;
				return EnumDefine.PartsGrowthLimitT.LIMIT_BY_JOB_LV;
			}
			return EnumDefine.PartsGrowthLimitT.None;
		}

		if (item.GetPartsType() != EnumDefine.PartsT.RG)
		{
			return EnumDefine.PartsGrowthLimitT.None;
		}

		int maxHeroLv = 0;
		EnumDefine.JobT maxHeroJobT = EnumDefine.JobT.None;
		for (int i = (int)EnumDefine.JobT.Min; i < (int)EnumDefine.JobT.Max; ++i)
		{
			PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo((EnumDefine.JobT)i);
			if (heroInfo != null && heroInfo.m_bEnable && heroInfo.m_Lv > maxHeroLv)
			{
				maxHeroLv = heroInfo.m_Lv;
				maxHeroJobT = (EnumDefine.JobT)i;
			}
		}
		if (maxHeroJobT != EnumDefine.JobT.None && targetLv > maxHeroLv)
		{
			limitJobT = maxHeroJobT;
			limitJobLv = maxHeroLv;
			return EnumDefine.PartsGrowthLimitT.LIMIT_BY_NOEQUIP_ACC;
		}
		return EnumDefine.PartsGrowthLimitT.None;
	}
	#endregion

	#region Set option
	/// <summary>
	/// Set effects count the weapon and armour parts together and the accessories apart.
	/// </summary>
	public static bool IsPartsSetOptionGroup(EnumDefine.PartsT partsA, EnumDefine.PartsT partsB)
	{
		bool bAccA = (partsA == EnumDefine.PartsT.RG);
		bool bAccB = (partsB == EnumDefine.PartsT.RG);
		return bAccA == bAccB;
	}

	/// <summary>
	/// Equipped items of the wearer with the same set id (and, for parts, grade) in the same group.
	/// </summary>
	public static int GetActiveSetOptionNum(_BaseItem item)
	{
		if (item == null || item.GetSetOptionID() <= 0)
		{
			return 0;
		}

		bool bCostume = (item.GetItemType() == EnumDefine.ItemT.Costume);
		for (int i = (int)EnumDefine.JobT.Min; i < (int)EnumDefine.JobT.Max; ++i)
		{
			EnumDefine.JobT jobT = (EnumDefine.JobT)i;
			bool bWorn = bCostume ? FindCostumeEquiped(jobT, item) != EnumDefine.ChEquipT.None : FindEquiped(jobT, item) != EnumDefine.ChEquipT.None;
			if (bWorn == false)
			{
				continue;
			}

			int numActive = 0;
			int slotMax = bCostume ? (int)EnumDefine.ChCostumeEquipT.Max : (int)EnumDefine.ChEquipT.Max;
			for (int slot = 0; slot < slotMax; ++slot)
			{
				_BaseItem equipItem = bCostume ? PlayerDataManager.GetCostumeEquipItem((EnumDefine.ChEquipT)slot, jobT) : PlayerDataManager.GetEquipItem((EnumDefine.ChEquipT)slot, jobT);
				if (equipItem == null || equipItem.GetSetOptionID() != item.GetSetOptionID())
				{
					continue;
				}
				if (IsPartsSetOptionGroup(item.GetPartsType(), equipItem.GetPartsType()) == false)
				{
					continue;
				}
				if (bCostume == false && equipItem.GetGrade() != item.GetGrade())
				{
					continue;
				}
				++numActive;
			}
			return numActive;
		}
		return 0;
	}

	/// <summary>
	/// The costume set buff is on when the hero wears a costume in every costume slot.
	/// </summary>
	public static bool IsCostumeSetBuff(EnumDefine.JobT jobT)
	{
		if (GeneralDefine.m_UseCostumeSetBuff == false)
		{
			return false;
		}
		for (int slot = 0; slot < (int)EnumDefine.ChCostumeEquipT.Max; ++slot)
		{
			if (PlayerDataManager.GetCostumeEquipItem((EnumDefine.ChEquipT)slot, jobT) == null)
			{
				return false;
			}
		}
		return true;
	}
	#endregion

	#region Item table codes
	/// <summary>
	/// An option cell of the item table names one value, or with -1 every value of the kind.
	/// </summary>
	static void GetCodeInfos(int code, int min, int max, List<int> outList)
	{
		if (code == -1)
		{
			for (int i = min; i < max; ++i)
			{
				outList.Add(i);
			}
		}
		else if (code >= 0)
		{
			outList.Add(code);
		}
	}

	public static void GetItemPartsInfos(int partsCode, List<EnumDefine.PartsT> outList)
	{
		List<int> codes = new List<int>();
		GetCodeInfos(partsCode, (int)EnumDefine.PartsT.Min, (int)EnumDefine.PartsT.VisualMax, codes);
		for (int i = 0; i < codes.Count; ++i)
		{
			outList.Add((EnumDefine.PartsT)codes[i]);
		}
	}

	public static void GetItemQualityInfos(int qualityCode, List<EnumDefine.QualityT> outList)
	{
		List<int> codes = new List<int>();
		GetCodeInfos(qualityCode, (int)EnumDefine.QualityT.Min, (int)EnumDefine.QualityT.Max, codes);
		for (int i = 0; i < codes.Count; ++i)
		{
			outList.Add((EnumDefine.QualityT)codes[i]);
		}
	}

	public static void GetItemAttributeInfos(int attributeCode, List<EnumDefine.DmgAttT> outList)
	{
		List<int> codes = new List<int>();
		GetCodeInfos(attributeCode, (int)EnumDefine.DmgAttT.Min, (int)EnumDefine.DmgAttT.Max, codes);
		for (int i = 0; i < codes.Count; ++i)
		{
			outList.Add((EnumDefine.DmgAttT)codes[i]);
		}
	}

	/// <summary>
	/// Items for the active job take the player's current job.
	/// </summary>
	public static void GetItemJobInfos(int jobCode, List<EnumDefine.JobT> outList)
	{
		if (jobCode == (int)EnumDefine.JobT.Active || jobCode == (int)EnumDefine.JobT.ActiveNoBullet)
		{
			outList.Add(PlayerDataManager.GetActiveJobT());
			return;
		}
		List<int> codes = new List<int>();
		GetCodeInfos(jobCode, (int)EnumDefine.JobT.Min, (int)EnumDefine.JobT.Max, codes);
		for (int i = 0; i < codes.Count; ++i)
		{
			outList.Add((EnumDefine.JobT)codes[i]);
		}
	}

	public static EnumDefine.PartsT GetRandomItemParts(int partsCode)
	{
		List<EnumDefine.PartsT> parts = new List<EnumDefine.PartsT>();
		GetItemPartsInfos(partsCode, parts);
		return parts.Count > 0 ? parts[Random.Range(0, parts.Count)] : EnumDefine.PartsT.None;
	}

	public static EnumDefine.QualityT GetRandomItemQualitys(int qualityCode)
	{
		List<EnumDefine.QualityT> qualitys = new List<EnumDefine.QualityT>();
		GetItemQualityInfos(qualityCode, qualitys);
		return qualitys.Count > 0 ? qualitys[Random.Range(0, qualitys.Count)] : EnumDefine.QualityT.Min;
	}

	public static EnumDefine.DmgAttT GetRandomItemAttributes(int attributeCode)
	{
		List<EnumDefine.DmgAttT> attributes = new List<EnumDefine.DmgAttT>();
		GetItemAttributeInfos(attributeCode, attributes);
		return attributes.Count > 0 ? attributes[Random.Range(0, attributes.Count)] : EnumDefine.DmgAttT.None;
	}
	#endregion
}
