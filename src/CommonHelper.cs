using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Game rules shared by the screens and the reply handlers: stage clear and open checks over the
/// clear lists PlayerDataManager holds, item records from server replies, exp curves, and the
/// small session values the send and reply sides hand to each other.
/// </summary>
public static class CommonHelper
{
	#region Session values
	/// <summary>
	/// Set by the shop request, read by its reply: the buy was the tutorial's free gacha.
	/// </summary>
	public static bool GetTutorialGacha = false;

	/// <summary>
	/// Set by the login request, read by its reply: the login follows an ID transfer.
	/// </summary>
	public static bool GetSetMispTrans { get; set; }

	/// <summary>
	/// Set by the event-day request, read by its reply: the request opened the wait window.
	/// </summary>
	public static bool GetShowWaitWnd = false;

	/// <summary>
	/// Set by the GvG match view request, read by its reply.
	/// </summary>
	public static EnumDefine.GvGMatchingViewType GetSetMvType { get; set; }

	/// <summary>
	/// The visited player is a friend.
	/// </summary>
	public static bool GetSetFriendVisitState = false;

	/// <summary>
	/// Account of the friend a ruby gift is bought for; 0 buys for oneself.
	/// </summary>
	public static int GetSetGiftFriendID = 0;

	static EnumDefine.ShopT m_CurShopT = EnumDefine.ShopT.Min;

	static GameObject m_StatusBoxUI = null;
	static UILabel m_LabelStatus = null;

	/// <summary>
	/// The last day number the server reported; a different one starts a new day.
	/// </summary>
	static int m_CurDay = -1;

	const string SERVER_SELECT_KEY = "SelectServerNo";
	#endregion

	#region Stage
	/// <summary>
	/// Forgets the session values of the previous player, as on a new sign-in.
	/// </summary>
	public static void SetNewPlay()
	{
		GetTutorialGacha = false;
		GetSetMispTrans = false;
		GetShowWaitWnd = false;
		GetSetFriendVisitState = false;
		GetSetGiftFriendID = 0;
		m_CurShopT = EnumDefine.ShopT.Min;
		m_CurDay = -1;
	}

	/// <summary>
	/// Marks every stage of every hero cleared (true) or not cleared (false).
	/// </summary>
	public static void StageAllOpenClose(bool bOpen)
	{
		for (int i = (int)EnumDefine.JobT.Min; i < (int)EnumDefine.JobT.Max; ++i)
		{
			PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo((EnumDefine.JobT)i);
			if (heroInfo == null)
			{
				continue;
			}

			int lastStageID = 0;
			for (int j = 0; j < heroInfo.m_StageClearInfoList.Count; ++j)
			{
				PlayerDataManager.StageClearInfo clearInfo = heroInfo.m_StageClearInfoList[j];
				clearInfo.m_bNClear = bOpen;
				if (bOpen && clearInfo.m_ID > lastStageID)
				{
					lastStageID = clearInfo.m_ID;
				}
			}
			heroInfo.m_ClearStageID = lastStageID;
		}
	}

	public static bool IsClearStage(int stageID)
	{
		return IsClearStage(PlayerDataManager.GetActiveJobT(), stageID);
	}

	/// <summary>
	/// A stage counts as cleared when the hero cleared it in normal or time attack mode. An id of 0
	/// or less names no stage, so whatever it gates is open.
	/// </summary>
	public static bool IsClearStage(EnumDefine.JobT jobT, int stageID)
	{
		if (stageID <= 0)
		{
			return true;
		}

		PlayerDataManager.StageClearInfo clearInfo = PlayerDataManager.GetStageClearInfo(jobT, stageID);
		if (clearInfo == null)
		{
			return false;
		}
		return clearInfo.m_bNClear || clearInfo.m_bTClear;
	}

	public static bool IsClearStage(int stageID, EnumDefine.JobT jobT)
	{
		return IsClearStage(jobT, stageID);
	}

	/// <summary>
	/// Cleared in that clear type (normal or time attack) by any hero of the account.
	/// </summary>
	public static bool IsClearStage(EnumDefine.StageClearT stageClearT, int stageID)
	{
		for (int i = (int)EnumDefine.JobT.Min; i < (int)EnumDefine.JobT.Max; ++i)
		{
			if (IsClearStage(stageClearT, (EnumDefine.JobT)i, stageID))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Cleared in that clear type (normal or time attack) by the hero of jobT; other clear types
	/// count as not cleared.
	/// </summary>
	public static bool IsClearStage(EnumDefine.StageClearT stageClearT, EnumDefine.JobT jobT, int stageID)
	{
		PlayerDataManager.StageClearInfo clearInfo = PlayerDataManager.GetStageClearInfo(jobT, stageID);
		if (clearInfo == null)
		{
			return false;
		}
		if (stageClearT == EnumDefine.StageClearT.NORMAL)
		{
			return clearInfo.m_bNClear;
		}
		if (stageClearT == EnumDefine.StageClearT.TIMEATTACK)
		{
			return clearInfo.m_bTClear;
		}
		return false;
	}

	/// <summary>
	/// Dungeons of every job (advent, daily, raid).
	/// </summary>
	public static bool IsClearStage(EnumDefine.GameModeT gameModeT, int dungeonID)
	{
		return IsClearedStage(EnumDefine.JobT.None, gameModeT, dungeonID);
	}

	public static bool IsClearStage(EnumDefine.GameModeT gameModeT, EnumDefine.JobT jobT, int dungeonID)
	{
		return IsClearedStage(jobT, gameModeT, dungeonID);
	}

	/// <summary>
	/// True when the dungeon's difficulty, or a harder one, was cleared in its chapter; JobT.None
	/// accepts a clear by any job.
	/// </summary>
	public static bool IsClearedStage(EnumDefine.JobT jobT, EnumDefine.GameModeT gameModeT, int dungeonID)
	{
		int chapter = 0;
		int difficulty = 0;
		if (GetDungeonChapterAndDiff(gameModeT, dungeonID, ref chapter, ref difficulty) == false)
		{
			return false;
		}
		return IsClearedDifficulty(jobT, gameModeT, chapter, difficulty);
	}

	static bool GetDungeonChapterAndDiff(EnumDefine.GameModeT gameModeT, int dungeonID, ref int chapter, ref int difficulty)
	{
		switch (gameModeT)
		{
			case EnumDefine.GameModeT.RAID:
			{
				RaidData raidData = FileManager.findRaidDataFromId(dungeonID);
				if (raidData == null)
				{
					return false;
				}
				chapter = raidData.Chapter;
				difficulty = raidData.Diff;
				return true;
			}
			case EnumDefine.GameModeT.ADVENT:
			{
				AdventData adventData = FileManager.findAdventDataFromId(dungeonID);
				if (adventData == null)
				{
					return false;
				}
				chapter = adventData.Chapter;
				difficulty = adventData.Diff;
				return true;
			}
			case EnumDefine.GameModeT.DAILY:
			{
				DailyDungeonData dailyData = FileManager.findDailyDungeonDataFromId(dungeonID);
				if (dailyData == null)
				{
					return false;
				}
				chapter = dailyData.Chapter;
				difficulty = dailyData.Diff;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// True when the first stageCount stages of the chapter at that difficulty are all cleared.
	/// </summary>
	public static bool IsClearStagebyChapter(EnumDefine.JobT jobT, EnumDefine.StageDifT stageDifT, int chapter, int stageCount)
	{
		for (int stage = 1; stage <= stageCount; ++stage)
		{
			StageData stageData = FileManager.findStageData(stageDifT, chapter, stage);
			if (stageData == null || IsClearStage(jobT, stageData.ID) == false)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// True when another hero of the player already cleared the stage.
	/// </summary>
	public static bool IsClearStageOtherCharacters(int stageID)
	{
		EnumDefine.JobT activeJobT = PlayerDataManager.GetActiveJobT();
		for (int i = (int)EnumDefine.JobT.Min; i < (int)EnumDefine.JobT.Max; ++i)
		{
			EnumDefine.JobT jobT = (EnumDefine.JobT)i;
			if (jobT == activeJobT)
			{
				continue;
			}
			PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(jobT);
			if (heroInfo == null || heroInfo.m_bEnable == false)
			{
				continue;
			}
			if (IsClearStage(jobT, stageID))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The stage with the next id, or 0 after the last stage.
	/// </summary>
	public static int GetNextStageID(int stageID)
	{
		StageData nextStageData = FileManager.findStageDataFromId(stageID + 1, false);
		return nextStageData != null ? nextStageData.ID : 0;
	}

	/// <summary>
	/// With chapter opening on, a chapter past the last open chapter is locked.
	/// </summary>
	public static bool IsLimitOpenChatper(int chapter)
	{
		if (GeneralDefine.m_bUseOpenChapter == false)
		{
			return false;
		}
		// The row that switches chapter opening on holds the last open chapter as its Max.
		GlobalRefData openChapterData = FileManager.findGlobalRefFromId("m_bUseOpenChapter");
		return openChapterData != null && chapter > (int)openChapterData.Max;
	}

	/// <summary>
	/// A mode opens once the stage before its open stage is cleared by the active hero.
	/// </summary>
	public static bool IsOpenMode(EnumDefine.OpenModeT openModeT)
	{
		OpenModeData openModeData = FileManager.findOpenModeFromId((int)openModeT);
		if (openModeData == null)
		{
			return true;
		}
		return IsClearStage(openModeData.Open_StageID - 1);
	}

	/// <summary>
	/// A dungeon can be played when its level requirement is met and, for a harder difficulty, the
	/// difficulty before it in the same chapter is cleared.
	/// </summary>
	public static bool IsPlayPossibleDungeon(EnumDefine.JobT jobT, EnumDefine.GameModeT gameModeT, int dungeonID)
	{
		PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(jobT);
		if (heroInfo == null)
		{
			return false;
		}

		switch (gameModeT)
		{
			case EnumDefine.GameModeT.RAID:
			{
				RaidData raidData = FileManager.findRaidDataFromId(dungeonID);
				if (raidData == null || heroInfo.m_Lv < raidData.ReqLevel)
				{
					return false;
				}
				return raidData.Diff == 0 || IsClearedDifficulty(jobT, gameModeT, raidData.Chapter, raidData.Diff - 1);
			}
			case EnumDefine.GameModeT.ADVENT:
			{
				AdventData adventData = FileManager.findAdventDataFromId(dungeonID);
				if (adventData == null || heroInfo.m_Lv < adventData.ReqLevel)
				{
					return false;
				}
				return adventData.Diff == 0 || IsClearedDifficulty(jobT, gameModeT, adventData.Chapter, adventData.Diff - 1);
			}
			case EnumDefine.GameModeT.DAILY:
			{
				DailyDungeonData dailyData = FileManager.findDailyDungeonDataFromId(dungeonID);
				if (dailyData == null || heroInfo.m_Lv < dailyData.ReqLevel)
				{
					return false;
				}
				return dailyData.Diff == 0 || IsClearedDifficulty(jobT, gameModeT, dailyData.Chapter, dailyData.Diff - 1);
			}
			case EnumDefine.GameModeT.TRAINING:
			{
				TrainingTowerStageData trainingData = FileManager.findTrainingTowerStageDataFromId(dungeonID, false);
				if (trainingData == null)
				{
					return false;
				}
				return dungeonID <= PlayerDataManager.GetTrainingClearStageID() + 1;
			}
		}

		// Story stages open when the stage that opens them is cleared.
		StageData stageData = FileManager.findStageDataFromId(dungeonID, false);
		if (stageData == null)
		{
			return false;
		}
		return IsClearStage(jobT, stageData.OpenStageID);
	}

	/// <summary>
	/// Same rule as IsPlayPossibleDungeon for the dungeon of the chapter at that difficulty.
	/// </summary>
	public static bool IsPlayPossibleDungeonbyChapter(EnumDefine.JobT jobT, EnumDefine.GameModeT gameModeT, int chapter, int difficulty, int stage)
	{
		int dungeonID = 0;
		switch (gameModeT)
		{
			case EnumDefine.GameModeT.RAID:
			{
				RaidData raidData = FileManager.findRaidData(difficulty, chapter);
				dungeonID = (raidData != null) ? raidData.ID : 0;
				break;
			}
			case EnumDefine.GameModeT.ADVENT:
			{
				AdventData adventData = FileManager.findAdventData(difficulty, chapter);
				dungeonID = (adventData != null) ? adventData.ID : 0;
				break;
			}
			case EnumDefine.GameModeT.DAILY:
			{
				DailyDungeonData dailyData = FileManager.findDailyDungeonData(difficulty, chapter);
				dungeonID = (dailyData != null) ? dailyData.ID : 0;
				break;
			}
			default:
			{
				StageData stageData = FileManager.findStageData((EnumDefine.StageDifT)difficulty, chapter, stage);
				dungeonID = (stageData != null) ? stageData.ID : 0;
				break;
			}
		}

		if (dungeonID <= 0)
		{
			return false;
		}
		return IsPlayPossibleDungeon(jobT, gameModeT, dungeonID);
	}

	static bool IsClearedDifficulty(EnumDefine.JobT jobT, EnumDefine.GameModeT gameModeT, int chapter, int difficulty)
	{
		int lastDifficulty = PlayerDataManager.GetLastDifficulty(chapter, gameModeT, jobT);
		return lastDifficulty >= difficulty;
	}

	/// <summary>
	/// A stage is playable when the active hero cleared the stage that opens it.
	/// </summary>
	public static EnumDefine.PGamePlay CheckPossibleGamePlay(EnumDefine.GameModeT gameModeT, int stageID)
	{
		if (IsPlayPossibleDungeon(PlayerDataManager.GetActiveJobT(), gameModeT, stageID))
		{
			// Any value but NotPlay_Normal lets the stage start.
			return default(EnumDefine.PGamePlay);
		}
		return EnumDefine.PGamePlay.NotPlay_Normal;
	}

	/// <summary>
	/// The shop opens once the stage before the shop's open stage is cleared.
	/// </summary>
	public static bool IsPossibleShop()
	{
		OpenModeData openModeData = FileManager.findOpenModeFromId((int)EnumDefine.InGameBtnT.Shop);
		if (openModeData == null || IsClearStage(openModeData.Open_StageID - 1))
		{
			return true;
		}
		PopupUI_OpenStage(openModeData);
		return false;
	}

	static void PopupUI_OpenStage(OpenModeData openModeData)
	{
		UIHelper.PopupUI_SmallOk(openModeData.Desc);
	}

	/// <summary>
	/// True while the player sits in a party room.
	/// </summary>
	public static bool IsPartyState()
	{
		return PlayerDataManager.GetGameRoomT() == EnumDefine.GameRoomT.PARTY && PlayerDataManager.GetRoomID() >= 0;
	}

	/// <summary>
	/// Starts the tutorial battle.
	/// </summary>
	public static void PlayTutorialMisison()
	{
		PlayerDataManager.SetGameModeT(EnumDefine.GameModeT.TUTORIAL);
		PlayerDataManager.SetGameRoomT(EnumDefine.GameRoomT.TUTORIAL);
		PlayerDataManager.SetStageClearT(EnumDefine.StageClearT.NORMAL);
		ResetScene.LoadLevel("04_GameScene", true);
	}

	/// <summary>
	/// A new day number from the server resets the day's counters.
	/// </summary>
	public static void ChengeDaily(int day)
	{
		if (m_CurDay != -1 && m_CurDay != day)
		{
			PlayerDataManager.SetChangeDay(true);
		}
		m_CurDay = day;
	}

	public static EnumDefine.ShopT GetCurShopT()
	{
		return m_CurShopT;
	}

	public static void SetCurShopT(EnumDefine.ShopT shopT)
	{
		m_CurShopT = shopT;
	}
	#endregion

	#region Item
	public static EnumDefine.ItemGroupT GetItemGroupT(EnumDefine.ItemT itemT)
	{
		switch (itemT)
		{
			case EnumDefine.ItemT.Parts:
				return EnumDefine.ItemGroupT.Parts;
			case EnumDefine.ItemT.Costume:
				return EnumDefine.ItemGroupT.Costume;
			case EnumDefine.ItemT.Rune:
			case EnumDefine.ItemT.RuneEx:
				return EnumDefine.ItemGroupT.Rune;
			case EnumDefine.ItemT.Pet:
				return EnumDefine.ItemGroupT.Pet;
			case EnumDefine.ItemT.None:
				return EnumDefine.ItemGroupT.None;
		}
		return EnumDefine.ItemGroupT.Instance;
	}

	public static EnumDefine.ItemGroupT GetItemGroupTbyItemID(int itemID)
	{
		ItemData itemData = FileManager.findItemFromId(itemID);
		if (itemData == null)
		{
			return EnumDefine.ItemGroupT.None;
		}
		return GetItemGroupT((EnumDefine.ItemT)itemData.Type);
	}

	/// <summary>
	/// Returns the first group whose inventory is full, or None when every group has room.
	/// </summary>
	public static EnumDefine.ItemGroupT CheckSpaceInven()
	{
		EnumDefine.ItemGroupT[] groups = { EnumDefine.ItemGroupT.Parts, EnumDefine.ItemGroupT.Rune, EnumDefine.ItemGroupT.Costume };
		for (int i = 0; i < groups.Length; ++i)
		{
			if (ItemHelper.GetNumInvenItem(groups[i]) >= PlayerDataManager.GetInvenSize(groups[i]))
			{
				return groups[i];
			}
		}
		return EnumDefine.ItemGroupT.None;
	}

	static void SetRuneSlots(_BaseItem item, IList<int> runeSlots)
	{
		if (runeSlots == null)
		{
			return;
		}
		for (int i = 0; i < runeSlots.Count && i < (int)EnumDefine.RuneSlotT.RuneMax; ++i)
		{
			if (runeSlots[i] == 0)
			{
				item.OpenRuneSlot((EnumDefine.RuneSlotT)i);
			}
			else if (runeSlots[i] > 0)
			{
				item.EquipRune((EnumDefine.RuneSlotT)i, runeSlots[i]);
			}
		}
	}

	/// <summary>
	/// Parses "index;index;" or "index:value;" lists. An entry without a value takes the option
	/// table's minimum.
	/// </summary>
	public static void AddOptions(string options, bool bRank, _BaseItem item)
	{
		if (string.IsNullOrEmpty(options))
		{
			return;
		}
		string[] entries = options.Split(';');
		for (int i = 0; i < entries.Length; ++i)
		{
			if (entries[i].Length == 0)
			{
				continue;
			}
			string[] parts = entries[i].Split(':');
			int index;
			if (int.TryParse(parts[0], out index) == false)
			{
				SDebug.Log("Error Option : " + options);
				continue;
			}

			float value = 0f;
			if (parts.Length > 1)
			{
				float.TryParse(parts[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value);
			}
			else
			{
				OptListData optData = FileManager.findOptListData(index);
				if (optData != null)
				{
					value = optData.ValueMin;
				}
			}

			if (bRank)
			{
				item.AddRankOption(index, value);
			}
			else
			{
				item.AddMainOption(index, value);
			}
		}
	}

	/// <summary>
	/// opt and optv are ';'-terminated lists of equal length: sub option indexes and their values.
	/// </summary>
	public static void AddSubOptions(string opt, string optv, _BaseItem item)
	{
		if (string.IsNullOrEmpty(opt) || string.IsNullOrEmpty(optv))
		{
			return;
		}
		string[] optStr = opt.Split(';');
		string[] optvStr = optv.Split(';');
		for (int i = 0; i < optStr.Length && i < optvStr.Length; ++i)
		{
			int index;
			float value;
			if (int.TryParse(optStr[i], out index) &&
				float.TryParse(optvStr[i], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value))
			{
				item.AddSubOption(index, value);
			}
		}
	}

	/// <summary>
	/// Builds an item record from a server item. The rune list, equip list and costume list give the
	/// owner's runes and worn items when the item belongs to another player; without them the
	/// player's own inventory is used.
	/// </summary>
	public static void SetBaseItemInfo(NetMessages.tItemData data, ref _BaseItem item, List<_BaseItem> runeList = null, List<_BaseItem> equipList = null, List<_BaseItem> costumeList = null)
	{
		if (data == null)
		{
			return;
		}
		if (item == null)
		{
			item = new _BaseItem();
		}

		item.SetItemInfo(data.iid, data.icd);
		if (data.job >= 0)
		{
			item.SetJobType((EnumDefine.JobT)data.job);
		}
		item.SetPartsType((EnumDefine.PartsT)data.parts);
		item.SetGrade(data.g);
		item.SetQuality((EnumDefine.QualityT)data.qcd);
		item.SetQualityAcumExp((ulong)Mathf.Max(0, data.rx));
		item.SetAttributeT((EnumDefine.DmgAttT)data.att);
		item.SetLimitBreakCnt(data.lb);
		item.SetStackCount(data.sc);
		item.SetLevel(data.lvl);
		item.SetExp((ulong)Mathf.Max(0, data.exp));
		item.SetItemLockInfo(data.lf == 1);
		item.SetShowVisual(data.sw == 1);
		item.SetRankOptOpenV((EnumDefine.QualityT)data.ro);
		item.SetItemSkillType(data.skc);
		item.SetItemSkillLevel(data.skl);
		if (data.slot > 0)
		{
			item.SetEquip((EnumDefine.ChEquipT)data.slot);
		}

		item.SetRuneList(runeList);
		item.SetEquipList(equipList);
		item.SetCostumeEquipList(costumeList);

		AddOptions(data.mo, false, item);
		AddOptions(data.ropt, true, item);
		AddSubOptions(data.opt, data.optv, item);

		item.SetLastInfo(false);
		SetRuneSlots(item, data.rs);
	}

	/// <summary>
	/// Same as SetBaseItemInfo for an item sent over the room socket.
	/// </summary>
	public static void SetBaseItemInfo_TCP(Packet.EquipItem data, ref _BaseItem item, List<_BaseItem> runeList = null, List<_BaseItem> equipList = null, List<_BaseItem> costumeList = null)
	{
		if (data == null)
		{
			return;
		}
		if (item == null)
		{
			item = new _BaseItem();
		}

		item.SetItemInfo((int)data.iid, (int)data.icd);
		item.SetJobType((EnumDefine.JobT)(int)data.job);
		item.SetPartsType((EnumDefine.PartsT)(int)data.parts);
		item.SetGrade((int)data.g);
		item.SetQuality((EnumDefine.QualityT)(int)data.qcd);
		item.SetQualityAcumExp(data.rx);
		item.SetAttributeT((EnumDefine.DmgAttT)(int)data.att);
		item.SetStackCount((int)data.sc);
		item.SetLevel((int)data.lvl);
		item.SetExp(data.exp);
		item.SetItemLockInfo(data.lf == 1);
		item.SetShowVisual(data.sw == 1);
		item.SetRankOptOpenV((EnumDefine.QualityT)(int)data.ro);
		item.SetItemSkillType((int)data.skc);
		item.SetItemSkillLevel((int)data.skl);
		item.SetEquip((EnumDefine.ChEquipT)(int)data.slot);

		item.SetRuneList(runeList);
		item.SetEquipList(equipList);
		item.SetCostumeEquipList(costumeList);

		AddOptions(data.mo, false, item);
		AddSubOptions(data.opt, string.Empty, item);

		item.SetLastInfo(false);

		if (data.rs != null)
		{
			List<int> runeSlots = new List<int>(data.rs.Count);
			for (int i = 0; i < data.rs.Count; ++i)
			{
				runeSlots.Add((int)data.rs[i]);
			}
			SetRuneSlots(item, runeSlots);
		}
	}

	public static void SetInstanceItemInfo(NetMessages.tInstanceItemData data, ref _BaseItem item)
	{
		if (data == null)
		{
			return;
		}
		if (item == null)
		{
			item = new _BaseItem();
		}

		item.SetItemInfo(data.iid, data.icd);
		item.SetPartsType((EnumDefine.PartsT)data.parts);
		item.SetGrade(data.g);
		item.SetQuality((EnumDefine.QualityT)data.qcd);
		item.SetStackCount(data.sc);
		item.SetLastInfo(false);
	}

	public static void SetRuneItemInfo(NetMessages.tRuneItemData data, ref _BaseItem item)
	{
		if (data == null)
		{
			return;
		}
		if (item == null)
		{
			item = new _BaseItem();
		}

		item.SetItemInfo(data.iid, data.icd);
		item.SetPartsType((EnumDefine.PartsT)data.parts);
		item.SetGrade(data.g);
		item.SetQuality((EnumDefine.QualityT)data.qcd);
		item.SetItemLockInfo(data.lf == 1);
		AddOptions(data.mo, false, item);
		AddOptions(data.ropt, true, item);
		AddSubOptions(data.opt, data.optv, item);
		item.SetLastInfo(false);
	}

	public static void SetCostumeItemInfo(NetMessages.tCostumeItemData data, ref _BaseItem item, List<_BaseItem> equipList = null, List<_BaseItem> costumeList = null)
	{
		if (data == null)
		{
			return;
		}
		if (item == null)
		{
			item = new _BaseItem();
		}

		item.SetItemInfo(data.iid, data.icd);
		if (data.job >= 0)
		{
			item.SetJobType((EnumDefine.JobT)data.job);
		}
		item.SetPartsType((EnumDefine.PartsT)data.parts);
		item.SetShowVisual(data.show == 1);
		item.SetItemLockInfo(data.lf == 1);
		item.SetEquipList(equipList);
		item.SetCostumeEquipList(costumeList);
		AddSubOptions(data.opt, data.optv, item);
		item.SetLastInfo(false);
	}

	public static void SetCostumeItemInfo_TCP(Packet.EquipCostumeItem data, ref _BaseItem item, List<_BaseItem> equipList = null, List<_BaseItem> costumeList = null)
	{
		if (data == null)
		{
			return;
		}
		if (item == null)
		{
			item = new _BaseItem();
		}

		item.SetItemInfo((int)data.iid, (int)data.icd);
		item.SetJobType((EnumDefine.JobT)(int)data.job);
		item.SetPartsType((EnumDefine.PartsT)(int)data.parts);
		item.SetShowVisual(data.show == 1);
		item.SetItemLockInfo(data.lf == 1);
		item.SetEquipList(equipList);
		item.SetCostumeEquipList(costumeList);
		AddSubOptions(data.opt, data.optv, item);
		item.SetLastInfo(false);
	}

	public static void SetPetItemInfo(NetMessages.tPetData data, ref _BaseItem item)
	{
		if (data == null)
		{
			return;
		}
		if (item == null)
		{
			item = new _BaseItem();
		}

		item.SetItemInfo(data.pid, data.icd);
		item.SetGrade(data.g);
		item.SetQuality((EnumDefine.QualityT)data.qcd);
		item.SetLevel(data.lvl);
		item.SetExp((ulong)Mathf.Max(0, data.exp));
		item.SetItemLockInfo(data.lf == 1);
		item.SetLastInfo(false);
	}

	public static void SetPetItemInfo_TCP(Packet.EquipPet data, ref _BaseItem item)
	{
		if (data == null)
		{
			return;
		}
		if (item == null)
		{
			item = new _BaseItem();
		}

		item.SetItemInfo((int)data.pid, (int)data.icd);
		item.SetGrade((int)data.g);
		item.SetQuality((EnumDefine.QualityT)(int)data.qcd);
		item.SetLevel((int)data.lvl);
		item.SetExp(data.exp);
		item.SetItemLockInfo(data.lf == 1);
		item.SetLastInfo(false);
	}

	/// <summary>
	/// A display item of the table id with the stack count, for material and reward slots.
	/// </summary>
	public static void SetBaseItembyItemID(int itemID, int stackCount, ref _BaseItem item)
	{
		if (item == null)
		{
			item = new _BaseItem();
		}
		item.SetItemInfo(0, itemID);
		item.SetStackCount(stackCount);
		item.SetAmount(stackCount);
		item.SetLevel(1);
		item.SetLastInfo(false);
	}

	/// <summary>
	/// Counts a newly gained item toward the item missions: pets, and parts of grade 6 and more.
	/// </summary>
	public static void CheckItemForMission(_BaseItem item, bool bGet = true)
	{
		if (item == null)
		{
			return;
		}

		if (item.GetItemType() == EnumDefine.ItemT.Pet)
		{
			if (bGet)
			{
				PlayerDataManager.MissionCheck(EnumDefine.MissionCategoryT.GETPET, 1);
			}
			return;
		}

		if (item.GetItemType() != EnumDefine.ItemT.Parts)
		{
			return;
		}

		if (item.GetGrade() >= 6)
		{
			PlayerDataManager.MissionCheck(EnumDefine.MissionCategoryT.GET6GRADEPARTS2, 1);
		}
		CheckPartsForMission_OnlyQuality(item);
	}

	/// <summary>
	/// Counts parts of legend quality with an attribute toward the attribute parts mission.
	/// </summary>
	public static void CheckPartsForMission_OnlyQuality(_BaseItem item)
	{
		if (item == null || item.GetItemType() != EnumDefine.ItemT.Parts)
		{
			return;
		}
		if (item.GetQuality() >= EnumDefine.QualityT.LEGEND && item.GetAttributeT() > EnumDefine.DmgAttT.CM)
		{
			PlayerDataManager.MissionCheck(EnumDefine.MissionCategoryT.ATTRIBUTE_PARTS_PLUS4, 1);
		}
	}

	/// <summary>
	/// Rebuilds the worn parts of the named hero from the active hero's equipment.
	/// </summary>
	public static void RefreshMyPartsInUI(string heroName)
	{
		GameObject heroObj = ObjectManager.FindObject(heroName);
		if (heroObj == null)
		{
			return;
		}
		heroObj.SendMessage("RefreshParts");
	}

	/// <summary>
	/// The lobby's hero wears the changed item again after an upgrade.
	/// </summary>
	public static void RefreshPartsItemInLobbyScene(_BaseItem item)
	{
		if (item == null || item.GetEquip() == EnumDefine.ChEquipT.None)
		{
			return;
		}
		// The lobby's hero of the active job, named as Inven_SimplePartsChange.EquipedAction names it.
		RefreshMyPartsInUI(PlayerDataManager.GetNickName() + "_" + ((int)PlayerDataManager.GetActiveJobT()).ToString());
	}

	/// <summary>
	/// Builds a sub hero of the player into the game player list: the given job with its equipment,
	/// costumes, pets and skill slots. Sub heroes use negative account ids so they stay apart from
	/// real players.
	/// </summary>
	public static void SetSubClassInGamePlayerInfo(EnumDefine.JobT jobT, int subAccountID, int subClassIndex, int spawnCount)
	{
		PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(jobT);
		if (heroInfo == null)
		{
			return;
		}
		heroInfo.m_SubClassSpawnCount = spawnCount;

		PlayerDataManager.GamePlayerInfo playerInfo = new PlayerDataManager.GamePlayerInfo();
		playerInfo.m_bSubHero = true;
		playerInfo.m_ParentAccountId = PlayerDataManager.GetAccountID();
		playerInfo.m_AccountId = subAccountID;
		playerInfo.m_BattleId = subClassIndex;
		playerInfo.m_JobT = jobT;
		playerInfo.m_HairIndex = heroInfo.m_HairIndex;
		playerInfo.m_FaceIndex = heroInfo.m_FaceIndex;
		playerInfo.m_Lv = heroInfo.m_Lv;
		playerInfo.m_PvpLevel = heroInfo.m_PvpLv;
		playerInfo.m_NickName = PlayerDataManager.GetNickName();
		playerInfo.m_bReady = true;

		for (int i = 0; i < (int)EnumDefine.ChEquipT.Max; ++i)
		{
			_BaseItem equipItem = PlayerDataManager.GetEquipItem((EnumDefine.ChEquipT)i, jobT);
			if (equipItem != null)
			{
				playerInfo.m_EquipInfo[i].Copy(equipItem);
			}
		}
		for (int i = 0; i < (int)EnumDefine.ChCostumeEquipT.Max; ++i)
		{
			_BaseItem costumeItem = PlayerDataManager.GetCostumeEquipItem((EnumDefine.ChEquipT)i, jobT);
			if (costumeItem != null)
			{
				playerInfo.m_CostumeEquipInfo[i].Copy(costumeItem);
			}
		}
		for (int i = 0; i < GeneralDefine.m_PetEquipCountMax; ++i)
		{
			_BaseItem petItem = PlayerDataManager.GetPetEquipItem(i, jobT);
			if (petItem != null)
			{
				playerInfo.m_PetEquipInfo[i].Copy(petItem);
			}
		}
		playerInfo.m_SubPartsInfo.AddRange(ItemHelper.GetEquipedSubPartsList(jobT));

		for (int i = 0; i < heroInfo.m_SkillInfoList.Count; ++i)
		{
			playerInfo.m_SkillInfo.Add(heroInfo.m_SkillInfoList[i]);
		}
		for (int i = 0; i < heroInfo.m_SkillSlotInfo.Length; ++i)
		{
			if (heroInfo.m_SkillSlotInfo[i].m_Id > 0)
			{
				playerInfo.m_EquipSkillInfo.Add(heroInfo.m_SkillSlotInfo[i]);
			}
		}

		PlayerDataManager.AddGamePlayerInfo(playerInfo);
	}
	#endregion

	#region Exp
	/// <summary>
	/// Fraction of the current hero level filled by the exp, 0..1.
	/// </summary>
	public static float GetValueForLvUpHero(int heroLv, ulong heroExp)
	{
		ulong curExp = 0;
		int needExp = 0;
		GetExpValueForLvUpHero(heroLv, heroExp, ref curExp, ref needExp);
		if (needExp <= 0)
		{
			return 1f;
		}
		return Mathf.Clamp01((float)curExp / (float)needExp);
	}

	/// <summary>
	/// Exp gained inside the current level and the exp the level needs. A level row holds the exp
	/// total at its start (AcumExp) and the exp to the next level (NeedExp).
	/// </summary>
	public static void GetExpValueForLvUpHero(int heroLv, ulong heroExp, ref ulong curExp, ref int needExp)
	{
		ChExpData chExpData = FileManager.findChExpFromId(heroLv);
		if (chExpData == null)
		{
			curExp = 0;
			needExp = 0;
			return;
		}
		curExp = (heroExp > chExpData.AcumExp) ? heroExp - chExpData.AcumExp : 0;
		needExp = chExpData.NeedExp;
	}

	/// <summary>
	/// Raises the level while the exp reaches the next level's start; true when it rose.
	/// </summary>
	public static bool HeroLevelUpCheck(ref int heroLv, ulong heroExp)
	{
		bool bLevelUp = false;
		while (true)
		{
			ChExpData nextExpData = FileManager.findChExpFromId(heroLv + 1);
			if (nextExpData == null || heroExp < nextExpData.AcumExp)
			{
				break;
			}
			++heroLv;
			bLevelUp = true;
		}
		return bLevelUp;
	}

	/// <summary>
	/// Part levels follow the equipment exp table, capped at the part's max level.
	/// </summary>
	public static bool PartsLevelUpCheck(EnumDefine.PartsT partsT, int grade, ref int partsLv, ulong acumExp, int maxLv)
	{
		bool bLevelUp = false;
		while (partsLv < maxLv)
		{
			EquipExpData nextExpData = FileManager.findEquipExpFromId(partsLv + 1);
			if (nextExpData == null || acumExp < nextExpData.AcumExp)
			{
				break;
			}
			++partsLv;
			bLevelUp = true;
		}
		return bLevelUp;
	}

	/// <summary>
	/// Fraction of the current part level filled by the exp, 0..1; full at the max level.
	/// </summary>
	public static float GetValueForLvUpParts(EnumDefine.PartsT partsT, int grade, int partsLv, ulong acumExp, int maxLv)
	{
		if (partsLv >= maxLv)
		{
			return 1f;
		}
		EquipExpData expData = FileManager.findEquipExpFromId(partsLv);
		if (expData == null || expData.NeedExp <= 0)
		{
			return 1f;
		}
		ulong curExp = (acumExp > expData.AcumExp) ? acumExp - expData.AcumExp : 0;
		return Mathf.Clamp01((float)curExp / (float)expData.NeedExp);
	}

	/// <summary>
	/// Raises the quality while the rank exp reaches the next quality's start.
	/// </summary>
	public static bool PartsRankUpCheck(ref EnumDefine.QualityT qualityT, ulong qualityAcumExp)
	{
		bool bRankUp = false;
		while (qualityT + 1 < EnumDefine.QualityT.Max)
		{
			PartsRankUpExpData nextExpData = FileManager.findPartsRankUpExpFromId(qualityT + 1);
			if (nextExpData == null || qualityAcumExp < nextExpData.AcumExp)
			{
				break;
			}
			++qualityT;
			bRankUp = true;
		}
		return bRankUp;
	}

	public static float GetValueForRankUpParts(EnumDefine.QualityT qualityT, ulong qualityAcumExp)
	{
		PartsRankUpExpData expData = FileManager.findPartsRankUpExpFromId(qualityT);
		if (expData == null || expData.NeedExp <= 0)
		{
			return 1f;
		}
		ulong curExp = (qualityAcumExp > expData.AcumExp) ? qualityAcumExp - expData.AcumExp : 0;
		return Mathf.Clamp01((float)curExp / (float)expData.NeedExp);
	}

	/// <summary>
	/// Pets use the equipment exp curve scaled by the pet exp rate (percent).
	/// </summary>
	static ulong GetPetAcumExp(EquipExpData expData)
	{
		return (ulong)(expData.AcumExp * GeneralDefine.m_PetExpRate / 100f);
	}

	static int GetPetNeedExp(EquipExpData expData)
	{
		return (int)(expData.NeedExp * GeneralDefine.m_PetExpRate / 100f);
	}

	public static int GetPetsMaxLv()
	{
		return GeneralDefine.m_PetLvMax;
	}

	public static bool PetLevelUpCheck(int grade, ref int petLv, ulong acumExp, int maxLv)
	{
		bool bLevelUp = false;
		while (petLv < maxLv)
		{
			EquipExpData nextExpData = FileManager.findEquipExpFromId(petLv + 1);
			if (nextExpData == null || acumExp < GetPetAcumExp(nextExpData))
			{
				break;
			}
			++petLv;
			bLevelUp = true;
		}
		return bLevelUp;
	}

	public static float GetValueForLvUpPet(int petLv, ulong acumExp, int maxLv)
	{
		if (petLv >= maxLv)
		{
			return 1f;
		}
		ulong curExp = 0;
		int needExp = 0;
		GetExpValueForLvUpPet(petLv, acumExp, ref curExp, ref needExp);
		if (needExp <= 0)
		{
			return 1f;
		}
		return Mathf.Clamp01((float)curExp / (float)needExp);
	}

	public static void GetExpValueForLvUpPet(int petLv, ulong acumExp, ref ulong curExp, ref int needExp)
	{
		EquipExpData expData = FileManager.findEquipExpFromId(petLv);
		if (expData == null)
		{
			curExp = 0;
			needExp = 0;
			return;
		}
		ulong levelStart = GetPetAcumExp(expData);
		curExp = (acumExp > levelStart) ? acumExp - levelStart : 0;
		needExp = GetPetNeedExp(expData);
	}

	/// <summary>
	/// A pet stat is its table rate for the stat times its level.
	/// </summary>
	public static float GetPetStat(EnumDefine.PetStatT statT, int petID, int grade, int level)
	{
		PetData petData = FileManager.findPetData(petID, grade);
		if (petData == null)
		{
			return 0f;
		}

		float rate = 0f;
		switch (statT)
		{
			case EnumDefine.PetStatT.Min: rate = petData.AttR; break;
			case EnumDefine.PetStatT.MAG: rate = petData.MagR; break;
			case EnumDefine.PetStatT.INT: rate = petData.IntR; break;
			case EnumDefine.PetStatT.ADDDMG: rate = petData.AddDmgR; break;
		}
		return rate * level;
	}
	#endregion

	#region Time and text
	/// <summary>
	/// Splits seconds into days, hours, minutes and seconds.
	/// </summary>
	public static void ConvertDateTime(int totalSec, ref int day, ref int hour, ref int minute, ref int second)
	{
		if (totalSec < 0)
		{
			totalSec = 0;
		}
		day = totalSec / 86400;
		hour = (totalSec % 86400) / 3600;
		minute = (totalSec % 3600) / 60;
		second = totalSec % 60;
	}

	/// <summary>
	/// Splits seconds into hours, minutes and seconds; the fraction is dropped.
	/// </summary>
	public static void ConvertTime(float totalSec, ref int hour, ref int minute, ref int second)
	{
		int sec = (totalSec > 0f) ? (int)totalSec : 0;
		hour = sec / 3600;
		minute = (sec % 3600) / 60;
		second = sec % 60;
	}

	/// <summary>
	/// The sprite of an attribute: the same names the parts' attribute options use.
	/// </summary>
	public static string GetAttributeSpriteName(EnumDefine.DmgAttT attributeT)
	{
		switch (attributeT)
		{
			case EnumDefine.DmgAttT.PS: return "Property_Poison";
			case EnumDefine.DmgAttT.IC: return "Property_Ice";
			case EnumDefine.DmgAttT.FR: return "Property_Fire";
			case EnumDefine.DmgAttT.TD: return "Property_Light";
		}
		return "Property_None";
	}

	/// <summary>
	/// The sprite of a part's main attack or defence option.
	/// </summary>
	public static string GetAttAttributeSpriteName(int optID)
	{
		if (optID == (int)EnumDefine.OptT.Poison_Resist || optID == (int)EnumDefine.OptT.Poison_Def)
		{
			return "Property_Poison";
		}
		if (optID == (int)EnumDefine.OptT.Icing_Resist || optID == (int)EnumDefine.OptT.Icing_Def)
		{
			return "Property_Ice";
		}
		if (optID == (int)EnumDefine.OptT.Burning_Resist || optID == (int)EnumDefine.OptT.Burning_Def)
		{
			return "Property_Fire";
		}
		if (optID == (int)EnumDefine.OptT.Holy_Resist || optID == (int)EnumDefine.OptT.Holy_Def)
		{
			return "Property_Light";
		}
		return "Property_None";
	}

	/// <summary>
	/// The gacha result message for a high grade: -1 below grade 5.
	/// </summary>
	public static int GetGachaResultTextID(bool bCostume, int grade)
	{
		if (grade < 5)
		{
			return -1;
		}
		return (bCostume ? 5290 : 5280) + (grade - 5);
	}

	/// <summary>
	/// Drops the characters a name may not hold and cuts it to the limit (0: no limit).
	/// </summary>
	public static string onChange_CheckName(string name, int limit)
	{
		if (string.IsNullOrEmpty(name))
		{
			return string.Empty;
		}

		System.Text.StringBuilder sb = new System.Text.StringBuilder(name.Length);
		for (int i = 0; i < name.Length; ++i)
		{
			char c = name[i];
			if (char.IsLetterOrDigit(c))
			{
				sb.Append(c);
			}
		}

		string result = sb.ToString();
		if (limit > 0 && result.Length > limit)
		{
			result = result.Substring(0, limit);
		}
		return result;
	}

	public static string GetVersionStr()
	{
		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("Ver {0}.{1}.{2}", PlayerDataManager.GetMajorVersion(), PlayerDataManager.GetMiddleVersion(), PlayerDataManager.GetMinorVersion());
		return GeneralDefine.m_SB.ToString();
	}

	public static string GetServerSelectKeyInPrefs()
	{
		return SERVER_SELECT_KEY;
	}

	/// <summary>
	/// The title and character select scenes hand over their status box for login progress lines.
	/// </summary>
	public static void SetStatusBoxUIInLogin(GameObject statusBoxUI, UILabel labelStatus)
	{
		m_StatusBoxUI = statusBoxUI;
		m_LabelStatus = labelStatus;
	}

	/// <summary>
	/// Shows a login progress line, with an optional suffix such as "1/3".
	/// </summary>
	public static void RefreshLoginStatusLabel(int textID, bool bDesc, string suffix = "")
	{
		if (m_StatusBoxUI != null)
		{
			m_StatusBoxUI.SetActive(true);
		}
		if (m_LabelStatus == null)
		{
			return;
		}

		string content = UIHelper.GetTextContent(textID, bDesc);
		if (string.IsNullOrEmpty(suffix) == false)
		{
			content = content + " " + suffix;
		}
		m_LabelStatus.text = content;
	}

	public static void PrintDeviceInfo()
	{
		SDebug.Log("Device : " + Application.platform + ", Screen : " + Screen.width + "x" + Screen.height + ", ID : " + SystemInfo.deviceUniqueIdentifier);
	}

	/// <summary>
	/// Copies the text to the system clipboard.
	/// </summary>
	public static void SetClipBoard(string text)
	{
		GUIUtility.systemCopyBuffer = text;
	}

	/// <summary>
	/// Adbrix first-time-experience event; sent only when Adbrix is on.
	/// </summary>
	public static void YDADBRIX_FTE(string eventName)
	{
		if (GeneralDefine.m_bUseADBRIX == false)
		{
			return;
		}
		SDebug.Log("ADBRIX FTE : " + eventName);
	}

	/// <summary>
	/// Adbrix retention event; sent only when Adbrix is on.
	/// </summary>
	public static void YDADBRIX_RET(string eventName)
	{
		if (GeneralDefine.m_bUseADBRIX == false)
		{
			return;
		}
		SDebug.Log("ADBRIX RET : " + eventName);
	}

	/// <summary>
	/// Adbrix purchase event; sent only when Adbrix is on.
	/// </summary>
	public static void YDADBRIX_BUY(string productInfo)
	{
		if (GeneralDefine.m_bUseADBRIX == false)
		{
			return;
		}
		SDebug.Log("ADBRIX BUY : " + productInfo);
	}
	#endregion

	#region Screen
	/// <summary>
	/// Keeps the designed 1280x800 layout on other aspect ratios: a wider screen widens the world
	/// camera's view, a taller one narrows it.
	/// </summary>
	public static void SetScreenAdjust(Camera uiCam, Camera worldCam)
	{
		if (GeneralDefine.m_bNeedScreenAdjust == false || worldCam == null)
		{
			return;
		}

		float designAspect = (float)GeneralDefine.m_UIDefaultW / (float)GeneralDefine.m_UIDefaultH;
		float screenAspect = (float)Screen.width / (float)Screen.height;
		worldCam.fieldOfView = worldCam.fieldOfView * designAspect / screenAspect;
	}
	#endregion
}
