using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Static state of the battle in progress and of its result.
/// InitBattleInfo_* start a battle from its table row: the gold the monsters carry is shared out
/// over the stage's reward monsters (by grade weight) and paid on each kill, the row's clear gold
/// is the reward when no item drops, and its exp is the battle's exp. Update (once per frame from
/// the scene) keeps the play time and the time-attack, PvP and monster-up clocks.
/// The server's end reply fills the result (total gold and exp, level, parts, reward items), and
/// ApplyRewardGoldAndExp writes it into the player data once.
/// </summary>
public static class BattleManager
{
	/// <summary>
	/// Length of a PvP match in seconds.
	/// </summary>
	public const float m_PvpModeTimeMax = 180f;

	// Gold bonus in percent by the rank of the clear (D, A, SS), and per party member.
	static float[] m_GoldUpPercentByRanks = { 0f, 0f, 10f, 20f };
	const float m_GoldUpPercentPerPartyMember = 10f;
	const float m_GoldUpPercentByEvent = 100f;
	const float m_ExpUpPercentByEvent = 100f;

	// Reward weight of one kill by grade: an elite counts as two normal monsters, a boss as four.
	const float m_NormalKillWeight = 1f;
	const float m_EliteKillWeight = 2f;
	const float m_BossKillWeight = 4f;

	// Stage
	static int m_StageMobLv = -1;
	static float m_StageTimeSec = 0f;

	// Time
	static float m_PlayTime = 0f;
	static bool m_bBattleTimeStop = false;
	static float m_TAModeTime = 0f;
	static float m_PvpModeTime = 0f;
	static bool m_bPvpModeStop = false;
	static float m_MonsterUpTimer = 0f;
	static bool m_bMonsterUpTimeStop = false;

	// Gain
	static float m_GainGold = 0f;
	static float m_GainExp = 0f;
	static float m_KillGoldTotal = 0f;
	static float m_KillGoldUnit = 0f;
	static int m_KillCount = 0;
	static float m_RewardGoldInNoItemResult = 0f;
	static int m_HeroLvInBattle = 0;
	static int m_IFTowerScore = 0;
	static int m_RebirthCount = 0;
	static EnumDefine.StageRankT m_Rank = EnumDefine.StageRankT.None;

	// Result (from the end reply); -1 means not set.
	static int m_TotalGold = -1;
	static int m_TotalExp = -1;
	static EnumDefine.JobT m_ResultJobT = EnumDefine.JobT.None;
	static int m_ResultCharLv = -1;
	static int[] m_ResultPartsLv = new int[(int)EnumDefine.ChEquipT.Max];
	static ulong[] m_ResultPartsExp = new ulong[(int)EnumDefine.ChEquipT.Max];
	static bool[] m_bResultParts = new bool[(int)EnumDefine.ChEquipT.Max];

	static List<_BaseItem> m_ResultRewardItems = new List<_BaseItem>();
	static List<_BaseItem> m_RandomRewardItems = new List<_BaseItem>();
	static List<_BaseItem> m_MaxRankRewardItems = new List<_BaseItem>();
	static List<_BaseItem> m_FirstRewardItems = new List<_BaseItem>();
	static int m_SSRankRubyRewardNum = 0;

	// Party members met for the first time in this battle, with the rubies each brought.
	static int[] m_FirstMeetingAccountIds = new int[GeneralDefine.m_PartyUserCntMax];
	static int[] m_FirstMeetingRubyCnts = new int[GeneralDefine.m_PartyUserCntMax];

	//--------------------------------------------------------------------------------
	// Init
	//--------------------------------------------------------------------------------
	static void ResetBattleInfo()
	{
		m_StageTimeSec = 0f;

		m_PlayTime = 0f;
		m_bBattleTimeStop = false;
		m_TAModeTime = 0f;
		m_PvpModeTime = 0f;
		m_bPvpModeStop = false;
		m_MonsterUpTimer = 0f;
		m_bMonsterUpTimeStop = false;

		m_GainGold = 0f;
		m_GainExp = 0f;
		m_KillGoldTotal = 0f;
		m_KillGoldUnit = 0f;
		m_KillCount = 0;
		m_RewardGoldInNoItemResult = 0f;
		m_IFTowerScore = 0;
		m_RebirthCount = 0;
		m_Rank = EnumDefine.StageRankT.None;

		m_HeroLvInBattle = 0;
		PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(PlayerDataManager.GetActiveJobT());
		if (heroInfo != null)
		{
			m_HeroLvInBattle = heroInfo.m_Lv;
		}

		ResetResult();
	}

	static void ResetResult()
	{
		m_TotalGold = -1;
		m_TotalExp = -1;
		m_ResultJobT = EnumDefine.JobT.None;
		m_ResultCharLv = -1;
		for (int i = 0; i < m_bResultParts.Length; i++)
		{
			m_ResultPartsLv[i] = 0;
			m_ResultPartsExp[i] = 0;
			m_bResultParts[i] = false;
		}

		m_ResultRewardItems.Clear();
		m_RandomRewardItems.Clear();
		m_MaxRankRewardItems.Clear();
		m_FirstRewardItems.Clear();
		m_SSRankRubyRewardNum = 0;

		for (int i = 0; i < m_FirstMeetingAccountIds.Length; i++)
		{
			m_FirstMeetingAccountIds[i] = 0;
			m_FirstMeetingRubyCnts[i] = 0;
		}
	}

	/// <summary>
	/// Shares killGold out over the reward monsters the stage spawns (counts by grade from the
	/// stage manager of the mode), weighted by grade.
	/// </summary>
	static void SetKillGold(float killGold, int normalCnt, int eliteCnt, int bossCnt)
	{
		m_KillGoldTotal = killGold;

		float weight = normalCnt * m_NormalKillWeight + eliteCnt * m_EliteKillWeight + bossCnt * m_BossKillWeight;
		m_KillGoldUnit = (weight > 0f) ? (killGold / weight) : 0f;
	}

	static void SetKillGoldInStage(float killGold)
	{
		SetKillGold(killGold,
			StageManager.GetMonNum(EnumDefine.MonGrade.NORMAL),
			StageManager.GetMonNum(EnumDefine.MonGrade.ELITE),
			StageManager.GetMonNum(EnumDefine.MonGrade.BOSS));
	}

	public static void InitBattleInfo(EnumDefine.StageDifT stageDifT, int chapter, int stage)
	{
		ResetBattleInfo();

		StageData data = FileManager.findStageData(stageDifT, chapter, stage);
		if (data == null)
		{
			Debug.LogError("Not Found StageData - Ch: " + chapter + ", stage: " + stage);
			return;
		}

		m_StageTimeSec = data.TimeAttSec;
		if (PlayerDataManager.GetStageClearT() == EnumDefine.StageClearT.TIMEATTACK)
		{
			m_TAModeTime = data.TimeAttSec;
		}

		m_GainExp = data.GetExp();
		m_RewardGoldInNoItemResult = data.GetGold();
		SetKillGoldInStage(Mathf.Max(0, data.GetOGold() - data.GetGold()));
	}

	public static void InitBattleInfo_Raid(int diff, int chapter)
	{
		ResetBattleInfo();

		RaidData data = FileManager.findRaidData(diff, chapter);
		if (data == null)
		{
			Debug.LogError("Not Found RaidData - diff: " + diff + ", Ch: " + chapter);
			return;
		}

		m_GainExp = data.GetExp();
		m_RewardGoldInNoItemResult = data.GetGold();
		SetKillGoldInStage(Mathf.Max(0, data.GetOGold() - data.GetGold()));
	}

	public static void InitBattleInfo_Advent(int diff, int chapter)
	{
		ResetBattleInfo();

		AdventData data = FileManager.findAdventData(diff, chapter);
		if (data == null)
		{
			Debug.LogError("Not Found AdventData - diff: " + diff + ", Ch: " + chapter);
			return;
		}

		// An advent has no monster gold; its gold is the clear reward.
		m_GainExp = data.GetExp();
		m_RewardGoldInNoItemResult = data.GetGold();
	}

	public static void InitBattleInfo_Daily(int diff, int chapter)
	{
		ResetBattleInfo();

		DailyDungeonData data = FileManager.findDailyDungeonData(diff, chapter);
		if (data == null)
		{
			Debug.LogError("Not Found DailyDungeonData - diff: " + diff + ", Ch: " + chapter);
			return;
		}

		m_GainExp = data.GetExp();
		m_RewardGoldInNoItemResult = data.GetGold();
		SetKillGoldInStage(Mathf.Max(0, data.GetOGold() - data.GetGold()));
	}

	public static void InitBattleInfo_Training(int stageId)
	{
		ResetBattleInfo();

		TrainingTowerStageData data = FileManager.findTrainingTowerStageDataFromId(stageId, true);
		if (data == null)
		{
			return;
		}

		m_GainExp = data.GetExp();
		m_RewardGoldInNoItemResult = data.GetGold();
		SetKillGoldInStage(Mathf.Max(0, data.GetOGold() - data.GetGold()));
	}

	/// <summary>
	/// Post-advent rewards come from its own result (score and rank tables), not from the battle.
	/// </summary>
	public static void InitBattleInfo_PosAdvent(int diff, int chapter)
	{
		ResetBattleInfo();
	}

	/// <summary>
	/// Each floor of the tower starts here: the first (bStart) resets the run, every later one
	/// first credits the floor just cleared with its gold and 100 score points.
	/// </summary>
	public static void InitBattleInfo_InfinityTower(int stageId, bool bStart)
	{
		if (bStart)
		{
			ResetBattleInfo();
		}
		else
		{
			IfTowerData clearData = FileManager.findIfTowerDataFromId(stageId - 1);
			if (clearData != null)
			{
				m_GainGold += clearData.GetGold();
			}
			m_IFTowerScore += 100;
		}

		SetKillGold(0f, 0, 0, 0);
	}

	/// <summary>
	/// A town has no battle: everything is cleared and the clocks stand still.
	/// </summary>
	public static void InitBattleInfo_Town()
	{
		ResetBattleInfo();

		m_bBattleTimeStop = true;
		m_bMonsterUpTimeStop = true;
	}

	/// <summary>
	/// A PvP match runs for m_PvpModeTimeMax seconds; it gives no battle gold or exp.
	/// </summary>
	public static void InitBattleInfo_PvP()
	{
		ResetBattleInfo();

		m_PvpModeTime = m_PvpModeTimeMax;
		m_bMonsterUpTimeStop = true;
	}

	//--------------------------------------------------------------------------------
	// Update
	//--------------------------------------------------------------------------------
	public static void Update()
	{
		float delta = Time.deltaTime;

		if (!m_bBattleTimeStop)
		{
			m_PlayTime += delta;

			if (PlayerDataManager.GetStageClearT() == EnumDefine.StageClearT.TIMEATTACK)
			{
				m_TAModeTime -= delta;
				// Stops at exactly 0, which is what the time-over check looks for.
				if (m_TAModeTime < 0f)
				{
					m_TAModeTime = 0f;
				}
			}
		}

		if (PlayHelper.IsPvPMode() && !m_bPvpModeStop)
		{
			m_PvpModeTime -= delta;
			if (m_PvpModeTime < 0f)
			{
				m_PvpModeTime = 0f;
			}
		}

		if (!m_bMonsterUpTimeStop)
		{
			m_MonsterUpTimer += delta;
		}
	}

	public static void SetBattleTimeStop(bool flag)
	{
		m_bBattleTimeStop = flag;
	}

	public static float GetPlayTime()
	{
		return m_PlayTime;
	}

	public static float GetTAModeTime()
	{
		return m_TAModeTime;
	}

	/// <summary>
	/// Seconds a stuff buff adds to the time-attack clock.
	/// </summary>
	public static void AddStuffBuffTime(float sec)
	{
		m_TAModeTime += sec;
	}

	public static float GetPvpModeTime()
	{
		return m_PvpModeTime;
	}

	public static void SetPvpModeStop(bool flag)
	{
		m_bPvpModeStop = flag;
	}

	//--------------------------------------------------------------------------------
	// Monster up time: monsters set up after GeneralDefine.m_MUStartTime seconds of battle are
	// stronger. Story scenes hold the clock.
	//--------------------------------------------------------------------------------
	public static void MonsterUpTimeStop()
	{
		m_bMonsterUpTimeStop = true;
	}

	public static void MonsterUpTimeStart()
	{
		m_bMonsterUpTimeStop = false;
	}

	public static bool IsMonsterUpTime()
	{
		if (GeneralDefine.m_MUStartTime <= 0f)
		{
			return false;
		}

		return m_MonsterUpTimer >= GeneralDefine.m_MUStartTime;
	}

	//--------------------------------------------------------------------------------
	// Stage
	//--------------------------------------------------------------------------------
	/// <summary>
	/// Level every monster of the stage takes; -1 (or 0) lets each spawn use its own level.
	/// </summary>
	public static void SetStageMobLv(int level)
	{
		m_StageMobLv = level;
	}

	public static int GetStageMobLv()
	{
		return m_StageMobLv;
	}

	public static int GetHeroLvInBattle()
	{
		return m_HeroLvInBattle;
	}

	public static int GetIFTowerScore()
	{
		return m_IFTowerScore;
	}

	public static void SetRebirthCount(int count)
	{
		m_RebirthCount = count;
	}

	public static int GetRebirthCount()
	{
		return m_RebirthCount;
	}

	/// <summary>
	/// The rank of the clear: SS without a rebirth and within the stage's time (when it has one),
	/// A with at most one rebirth, else D.
	/// </summary>
	public static EnumDefine.StageRankT CalcRank()
	{
		if (m_RebirthCount == 0 && (m_StageTimeSec <= 0f || m_PlayTime <= m_StageTimeSec))
		{
			m_Rank = EnumDefine.StageRankT.SS;
		}
		else if (m_RebirthCount <= 1)
		{
			m_Rank = EnumDefine.StageRankT.A;
		}
		else
		{
			m_Rank = EnumDefine.StageRankT.D;
		}

		return m_Rank;
	}

	public static EnumDefine.StageRankT GetRank()
	{
		return m_Rank;
	}

	//--------------------------------------------------------------------------------
	// Gold
	//--------------------------------------------------------------------------------
	/// <summary>
	/// Pays the kill of a reward monster of this grade: gold is its share of the stage's monster
	/// gold, killCount the number of kills paid so far.
	/// </summary>
	public static void GetRewardbyKill(EnumDefine.MonGrade grade, out float gold, out int killCount)
	{
		float weight = m_NormalKillWeight;
		if (grade == EnumDefine.MonGrade.ELITE)
		{
			weight = m_EliteKillWeight;
		}
		else if (grade == EnumDefine.MonGrade.BOSS)
		{
			weight = m_BossKillWeight;
		}

		gold = m_KillGoldUnit * weight;
		// The monsters never pay out more than the stage's monster gold.
		float paid = m_GainGold;
		if (paid + gold > m_KillGoldTotal)
		{
			gold = Mathf.Max(0f, m_KillGoldTotal - paid);
		}

		m_GainGold += gold;
		m_KillCount++;
		killCount = m_KillCount;
	}

	public static void AddStuffBuffGold(float gold)
	{
		m_GainGold += gold;
		m_KillGoldTotal += gold;
	}

	public static void SetGainGoldForInstantClear(int gold)
	{
		m_GainGold = gold;
	}

	public static float GetGainGoldInBattle()
	{
		return m_GainGold;
	}

	public static float GetRewardGoldInNoItemResult()
	{
		return m_RewardGoldInNoItemResult;
	}

	/// <summary>
	/// Percent from the shop: gold bonuses are not sold, so 0.
	/// </summary>
	public static float GetGoldUpPercentByOption()
	{
		return 0f;
	}

	public static float GetGoldUpPercentByRank()
	{
		int rankIdx = (int)m_Rank + 1;
		if (rankIdx < 0 || rankIdx >= m_GoldUpPercentByRanks.Length)
		{
			return 0f;
		}
		return m_GoldUpPercentByRanks[rankIdx];
	}

	public static float GetGoldUpPercentByParty()
	{
		return PlayerDataManager.GetPartyPlayerAccountList().Count * m_GoldUpPercentPerPartyMember;
	}

	public static float GetGoldUpPercentByEvent()
	{
		if (PlayerDataManager.IsOnTimeEvent(EnumDefine.TimeEventT.GOLD_x2))
		{
			return m_GoldUpPercentByEvent;
		}
		return 0f;
	}

	/// <summary>
	/// Battle gold with every bonus: gold * (100 + option + rank + party + event) / 100.
	/// </summary>
	public static float GetGoldInBattleApplyAddPercent()
	{
		float percent = GetGoldUpPercentByOption() + GetGoldUpPercentByRank() + GetGoldUpPercentByParty() + GetGoldUpPercentByEvent();
		return m_GainGold * (1f + percent / 100f);
	}

	//--------------------------------------------------------------------------------
	// Exp
	//--------------------------------------------------------------------------------
	public static void SetGainExpForInstantClear(int exp)
	{
		m_GainExp = exp;
	}

	public static float GetGainExpInBattle()
	{
		return m_GainExp;
	}

	public static float GetExpUpPercentByOption()
	{
		return 0f;
	}

	/// <summary>
	/// Percent from the exp buffs bought in the battle shop and the exp potion.
	/// </summary>
	public static float GetExpUpPercentByBattleShop()
	{
		return PlayerDataManager.GetExpUpInBattleShop();
	}

	/// <summary>
	/// The double exp event of the mode being played.
	/// </summary>
	public static float GetExpUpPercentByEvent()
	{
		EnumDefine.TimeEventT eventT = EnumDefine.TimeEventT.None;
		EnumDefine.GameModeT gameMode = PlayerDataManager.GetGameModeT();
		if (gameMode == EnumDefine.GameModeT.DAILY)
		{
			eventT = EnumDefine.TimeEventT.EXP_X2_DAILY;
		}
		else if (gameMode == EnumDefine.GameModeT.RAID)
		{
			eventT = EnumDefine.TimeEventT.EXP_X2_RAID;
		}
		else if (gameMode == EnumDefine.GameModeT.TRAINING)
		{
			eventT = EnumDefine.TimeEventT.EXP_X2_TRAINING;
		}
		else if (PlayerDataManager.GetStageClearT() == EnumDefine.StageClearT.TIMEATTACK)
		{
			eventT = EnumDefine.TimeEventT.EXP_X2_TIMEATTACK;
		}
		else
		{
			eventT = EnumDefine.TimeEventT.EXP_X2_NOMAL;
		}

		if (PlayerDataManager.IsOnTimeEvent(eventT) || PlayerDataManager.IsOnTimeEvent(EnumDefine.TimeEventT.EXP_X2_EXTRA))
		{
			return m_ExpUpPercentByEvent;
		}
		return 0f;
	}

	/// <summary>
	/// Battle exp with every bonus: exp * (100 + option + battle shop + event) / 100.
	/// </summary>
	public static float GetExpInBattleApplyAddPercent()
	{
		float percent = GetExpUpPercentByOption() + GetExpUpPercentByBattleShop() + GetExpUpPercentByEvent();
		return m_GainExp * (1f + percent / 100f);
	}

	/// <summary>
	/// Exp of the equipped parts: the battle exp with the option bonus only (shop buffs and
	/// events raise the hero's exp, not the parts').
	/// </summary>
	public static float GetExpInBattleApplyAddPercent_Parts()
	{
		return m_GainExp * (1f + GetExpUpPercentByOption() / 100f);
	}

	//--------------------------------------------------------------------------------
	// Result
	//--------------------------------------------------------------------------------
	public static void SetTotalGold(int gold)
	{
		m_TotalGold = gold;
	}

	public static void SetTotalExp(int exp)
	{
		m_TotalExp = exp;
	}

	public static void SetResultJobT(EnumDefine.JobT jobT)
	{
		m_ResultJobT = jobT;
	}

	public static void SetResultCharLv(int level)
	{
		m_ResultCharLv = level;
	}

	public static void SetResultPartsLv(EnumDefine.ChEquipT equipT, int level)
	{
		int idx = (int)equipT;
		if (idx < 0 || idx >= m_bResultParts.Length)
		{
			return;
		}
		m_ResultPartsLv[idx] = level;
		m_bResultParts[idx] = true;
	}

	public static void SetResultPartsExp(EnumDefine.ChEquipT equipT, ulong exp)
	{
		int idx = (int)equipT;
		if (idx < 0 || idx >= m_bResultParts.Length)
		{
			return;
		}
		m_ResultPartsExp[idx] = exp;
		m_bResultParts[idx] = true;
	}

	/// <summary>
	/// Accumulated exp of the equipped part after the battle.
	/// </summary>
	public static ulong GetResultPartsExp(EnumDefine.ChEquipT equipT)
	{
		int idx = (int)equipT;
		if (idx < 0 || idx >= m_ResultPartsExp.Length)
		{
			return 0;
		}
		return m_ResultPartsExp[idx];
	}

	/// <summary>
	/// A local test has no end reply: the result is made here from the player's own data, the
	/// battle exp added to the active hero's equipped parts.
	/// </summary>
	public static void SetHeroAndPartsExpForLocalTest()
	{
		EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();
		PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(jobT);
		if (heroInfo == null)
		{
			return;
		}

		m_ResultJobT = jobT;
		m_ResultCharLv = heroInfo.m_Lv;

		ulong partsExp = (ulong)GetExpInBattleApplyAddPercent_Parts();
		for (int i = 0; i < m_bResultParts.Length; i++)
		{
			_BaseItem item = PlayerDataManager.GetEquipItem((EnumDefine.ChEquipT)i, jobT);
			if (item == null)
			{
				continue;
			}

			m_ResultPartsLv[i] = item.GetLevel();
			m_ResultPartsExp[i] = item.GetAcumExp() + partsExp;
			m_bResultParts[i] = true;
		}
	}

	/// <summary>
	/// Writes the result into the player data: gold, the hero's level (which the hero level missions
	/// count) and exp, and the level and exp of each equipped part. Only values the result holds are
	/// written, and only once; later calls find nothing to apply.
	/// </summary>
	public static void ApplyRewardGoldAndExp()
	{
		if (m_TotalGold >= 0)
		{
			PlayerDataManager.SetGold(m_TotalGold);
		}

		if (m_ResultJobT != EnumDefine.JobT.None)
		{
			PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(m_ResultJobT);
			if (heroInfo != null)
			{
				if (m_ResultCharLv > 0)
				{
					heroInfo.m_Lv = m_ResultCharLv;
					PlayerDataManager.MissionCheck(EnumDefine.MissionCategoryT.HEROLEVEL, m_ResultCharLv);
				}
				if (m_TotalExp >= 0)
				{
					heroInfo.m_Exp = (ulong)m_TotalExp;
				}
			}

			for (int i = 0; i < m_bResultParts.Length; i++)
			{
				if (!m_bResultParts[i])
				{
					continue;
				}

				_BaseItem item = PlayerDataManager.GetEquipItem((EnumDefine.ChEquipT)i, m_ResultJobT);
				if (item == null)
				{
					continue;
				}

				item.SetLevel(m_ResultPartsLv[i]);
				item.SetExp(m_ResultPartsExp[i]);
			}
		}

		m_TotalGold = -1;
		m_TotalExp = -1;
		m_ResultJobT = EnumDefine.JobT.None;
		m_ResultCharLv = -1;
		for (int i = 0; i < m_bResultParts.Length; i++)
		{
			m_bResultParts[i] = false;
		}
	}

	//--------------------------------------------------------------------------------
	// Reward items
	//--------------------------------------------------------------------------------
	public static void SetResultRewardItem(_BaseItem item)
	{
		m_ResultRewardItems.Add(item);
	}

	public static int GetResultRewardItemNum()
	{
		return m_ResultRewardItems.Count;
	}

	public static _BaseItem GetResultRewardItem(int idx)
	{
		if (idx < 0 || idx >= m_ResultRewardItems.Count)
		{
			return null;
		}
		return m_ResultRewardItems[idx];
	}

	public static void SetRandomRewardItem(_BaseItem item)
	{
		m_RandomRewardItems.Add(item);
	}

	public static int GetRandomRewardItemNum()
	{
		return m_RandomRewardItems.Count;
	}

	public static _BaseItem GetRandomRewardItem(int idx)
	{
		if (idx < 0 || idx >= m_RandomRewardItems.Count)
		{
			return null;
		}
		return m_RandomRewardItems[idx];
	}

	public static void SetMaxRankRewardItem(_BaseItem item)
	{
		m_MaxRankRewardItems.Add(item);
	}

	public static int GetMaxRankRewardItemNum()
	{
		return m_MaxRankRewardItems.Count;
	}

	public static _BaseItem GetMaxRankRewardItem(int idx)
	{
		if (idx < 0 || idx >= m_MaxRankRewardItems.Count)
		{
			return null;
		}
		return m_MaxRankRewardItems[idx];
	}

	public static void SetFirstRewardItem(_BaseItem item)
	{
		m_FirstRewardItems.Add(item);
	}

	public static int GetFirstRewardItemNum()
	{
		return m_FirstRewardItems.Count;
	}

	public static _BaseItem GetFirstRewardItem(int idx)
	{
		if (idx < 0 || idx >= m_FirstRewardItems.Count)
		{
			return null;
		}
		return m_FirstRewardItems[idx];
	}

	public static void SetSSRankRubyRewardNum(int num)
	{
		m_SSRankRubyRewardNum = num;
	}

	public static int GetSSRankRubyRewardNum()
	{
		return m_SSRankRubyRewardNum;
	}

	//--------------------------------------------------------------------------------
	// First meeting
	//--------------------------------------------------------------------------------
	public static void SetFirstMeetingAccountId(int accountId, int idx)
	{
		if (idx < 0 || idx >= m_FirstMeetingAccountIds.Length)
		{
			return;
		}
		m_FirstMeetingAccountIds[idx] = accountId;
	}

	public static int[] GetFirstMeetingAccountId()
	{
		return m_FirstMeetingAccountIds;
	}

	public static void SetFirstMeetingRubyCnt(int rubyCnt, int idx)
	{
		if (idx < 0 || idx >= m_FirstMeetingRubyCnts.Length)
		{
			return;
		}
		m_FirstMeetingRubyCnts[idx] = rubyCnt;
	}

	public static int[] GetFirstMeetingRubyCnt()
	{
		return m_FirstMeetingRubyCnts;
	}

	public static bool IsExistFirstMeetingAccount()
	{
		for (int i = 0; i < m_FirstMeetingAccountIds.Length; i++)
		{
			if (m_FirstMeetingAccountIds[i] > 0)
			{
				return true;
			}
		}
		return false;
	}
}
