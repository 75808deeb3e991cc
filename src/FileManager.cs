using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Game data tables. init() loads every table once from Resources "data/&lt;Name&gt;" (format in
/// BaseTraits.cs); the find*/Get* members look rows up in the loaded lists. A lookup that finds no
/// row returns null, 0 or an empty result as its callers expect.
/// </summary>
public static class FileManager
{
	/// <summary>
	/// Sound ids played directly by FileManager users; the value is the SndManager clip index.
	/// </summary>
	public enum eSND
	{
		ETC_COIN,
	}

	static bool m_bInit = false;

	// Table folder under the Resources root.
	const string m_DataPath = "data/";

	//------------------------------------------------------------------------------------------
	// Tables
	//------------------------------------------------------------------------------------------
	static TextTraits						m_TextTraits				= new TextTraits();
	static GlobalRefTraits					m_GlobalRefTraits			= new GlobalRefTraits();
	static ServerAddressDataTraits			m_ServerAddressTraits		= new ServerAddressDataTraits();

	static StageTraits						m_StageTraits				= new StageTraits();
	static AdventTraits						m_AdventTraits				= new AdventTraits();
	static RaidTraits						m_RaidTraits				= new RaidTraits();
	static DailyDungeonTraits				m_DailyDungeonTraits		= new DailyDungeonTraits();
	static StageRewardTraits				m_StageRewardTraits			= new StageRewardTraits();
	static TimeAttackRewardTraits			m_TimeAttackRewardTraits	= new TimeAttackRewardTraits();
	static BaseTraits<AdventRewardList>		m_AdventRewardTraits		= new BaseTraits<AdventRewardList>();
	static BaseTraits<RaidRewardList>		m_RaidRewardTraits			= new BaseTraits<RaidRewardList>();
	static BaseTraits<DailyDungeonRewardList>	m_DailyDungeonRewardTraits	= new BaseTraits<DailyDungeonRewardList>();
	static BaseTraits<BossInfoData>			m_BossInfoTraits			= new BaseTraits<BossInfoData>();
	static BaseTraits<OpenModeData>			m_OpenModeTraits			= new BaseTraits<OpenModeData>();
	static BaseTraits<ConvertItemInGSEventData>	m_ConvertItemInGSEventTraits	= new BaseTraits<ConvertItemInGSEventData>();
	static BaseTraits<StuffBuffData>		m_StuffBuffTraits			= new BaseTraits<StuffBuffData>();

	static IfTowerTraits					m_IfTowerTraits				= new IfTowerTraits();
	static IfTowerWeekRewardTraits			m_IfTowerWeekRewardTraits	= new IfTowerWeekRewardTraits();
	static TrainingTowerStageTraits			m_TrainingTowerStageTraits	= new TrainingTowerStageTraits();
	static TrainingTowerStageRewardTraits	m_TrainingTowerStageRewardTraits	= new TrainingTowerStageRewardTraits();
	static TrainingTowerRandomRewardTraits	m_TrainingTowerRandomRewardTraits	= new TrainingTowerRandomRewardTraits();

	static PosAdventDataTraits				m_PosAdventTraits			= new PosAdventDataTraits();
	static PosAdventPowerDataTraits			m_PosAdventPowerTraits		= new PosAdventPowerDataTraits();
	/// <summary>
	/// There are three instances of one type, one per difficulty, each loaded from its own file.
	/// </summary>
	static PosAdventRankRewardDataTraits	m_PosAdventRewardEasyTraits		= new PosAdventRankRewardDataTraits();
	static PosAdventRankRewardDataTraits	m_PosAdventRewardNormalTraits	= new PosAdventRankRewardDataTraits();
	static PosAdventRankRewardDataTraits	m_PosAdventRewardHardTraits		= new PosAdventRankRewardDataTraits();
	static PosAdventUnitRewardDataTraits	m_PosAdventUnitRewardTraits	= new PosAdventUnitRewardDataTraits();

	static ItemTraits						m_ItemTraits				= new ItemTraits();
	static ItemRefTraits					m_ItemRefTraits				= new ItemRefTraits();
	static ItemRefPartsTraits				m_ItemRefPartsTraits		= new ItemRefPartsTraits();
	static BaseTraits<ItemSkillData>		m_ItemSkillTraits			= new BaseTraits<ItemSkillData>();
	static BaseTraits<ItemSkillUpgradeInfoData>	m_ItemSkillUpgradeInfoTraits	= new BaseTraits<ItemSkillUpgradeInfoData>();
	static BaseTraits<ItmeskilladditionalfeeData>	m_ItemSkillAdditionalFeeTraits	= new BaseTraits<ItmeskilladditionalfeeData>();
	static ItemTrainingBonusDataTraits		m_ItemTrainingBonusTraits	= new ItemTrainingBonusDataTraits();
	static ItemPartsMaxLvTraits				m_ItemPartsMaxLvTraits		= new ItemPartsMaxLvTraits();
	static ItemPartsMinRefLvTraits			m_ItemPartsMinRefLvTraits	= new ItemPartsMinRefLvTraits();
	static ItemLimitBreakPriceDataTraits	m_ItemLimitBreakPriceTraits	= new ItemLimitBreakPriceDataTraits();
	static BaseTraits<ItemGrowthStoneCheckLevelData>	m_ItemGrowthStoneCheckLevelTraits	= new BaseTraits<ItemGrowthStoneCheckLevelData>();
	static ItemGainGuideDataTraits			m_ItemGainGuideTraits		= new ItemGainGuideDataTraits();
	static BaseTraits<GrowthStoneExpData>	m_GrowthStoneExpTraits		= new BaseTraits<GrowthStoneExpData>();
	static BaseTraits<PartsUpPartsExpData>	m_PartsUpPartsExpTraits		= new BaseTraits<PartsUpPartsExpData>();
	static BaseTraits<PartsUpGrowthPriceData>	m_PartsUpGrowthPriceTraits	= new BaseTraits<PartsUpGrowthPriceData>();
	static BaseTraits<PartsRankUpAddExpData>	m_PartsRankUpAddExpTraits	= new BaseTraits<PartsRankUpAddExpData>();
	static BaseTraits<PartsRankUpPriceData>	m_PartsRankUpPriceTraits	= new BaseTraits<PartsRankUpPriceData>();
	static BaseTraits<PartsRankUpExpData>	m_PartsRankUpExpTraits		= new BaseTraits<PartsRankUpExpData>();
	static EquipExpTraits					m_EquipExpTraits			= new EquipExpTraits();
	static PartsSellPriceTraits				m_PartsSellPriceTraits		= new PartsSellPriceTraits();
	static BaseTraits<PartsSetEffectData>	m_PartsSetEffectTraits		= new BaseTraits<PartsSetEffectData>();
	static BaseTraits<OptListData>			m_OptListTraits				= new BaseTraits<OptListData>();
	static BaseTraits<OptMainOptAttData>	m_OptMainOptAttTraits		= new BaseTraits<OptMainOptAttData>();
	static BaseTraits<OptMainOptDefData>	m_OptMainOptDefTraits		= new BaseTraits<OptMainOptDefData>();
	static BaseTraits<RuneOptionData>		m_RuneOptionTraits			= new BaseTraits<RuneOptionData>();
	static BaseTraits<RuneSlotOpenData>		m_RuneSlotOpenTraits		= new BaseTraits<RuneSlotOpenData>();
	static BaseTraits<RuneLiftData>			m_RuneLiftTraits			= new BaseTraits<RuneLiftData>();
	static BaseTraits<RuneSynthesisProbData>	m_RuneSynthesisProbTraits	= new BaseTraits<RuneSynthesisProbData>();
	static BaseTraits<CostumePartsopt_wp>	m_CostumePartsOptWPTraits	= new BaseTraits<CostumePartsopt_wp>();
	static BaseTraits<CostumePartsopt_hm>	m_CostumePartsOptHMTraits	= new BaseTraits<CostumePartsopt_hm>();
	static BaseTraits<CostumePartsopt_up>	m_CostumePartsOptUPTraits	= new BaseTraits<CostumePartsopt_up>();
	static BaseTraits<CostumePartsopt_lw>	m_CostumePartsOptLWTraits	= new BaseTraits<CostumePartsopt_lw>();
	static BaseTraits<CostumePartsopt_bk>	m_CostumePartsOptBKTraits	= new BaseTraits<CostumePartsopt_bk>();
	static BaseTraits<CostumeOptlist>		m_CostumeOptTraits			= new BaseTraits<CostumeOptlist>();

	static ShopTraits						m_ShopTraits				= new ShopTraits();
	static BaseTraits<OpenCostumeData>		m_OpenCostumeTraits			= new BaseTraits<OpenCostumeData>();
	static BaseTraits<PackageItemData>		m_PackageItemTraits			= new BaseTraits<PackageItemData>();
	static BaseTraits<StepUpGachaData>		m_StepUpGachaTraits			= new BaseTraits<StepUpGachaData>();
	static MiniShopBuffTraits				m_MiniShopBuffTraits		= new MiniShopBuffTraits();
	static MiniShopBlessingBuffTraits		m_MiniShopBlessingBuffTraits	= new MiniShopBlessingBuffTraits();
	static BaseTraits<RouletteRewardData>	m_RouletteRewardTraits		= new BaseTraits<RouletteRewardData>();
	static BaseTraits<ComeBackRewardData>	m_ComeBackRewardTraits		= new BaseTraits<ComeBackRewardData>();
	static DailyEventTraits					m_DailyEventTraits			= new DailyEventTraits();
	static BaseTraits<Event100thDayRewardData>	m_Event100thDayRewardTraits	= new BaseTraits<Event100thDayRewardData>();
	static BaseTraits<ChallengeModeData>	m_ChallengeModeTraits		= new BaseTraits<ChallengeModeData>();

	static ChBasicStatTraits				m_ChBasicStatTraits			= new ChBasicStatTraits();
	static ChExpTraits						m_ChExpTraits				= new ChExpTraits();
	static ChPartsStatTraits				m_ChPartsStatTraits			= new ChPartsStatTraits();
	static BaseTraits<ChFaceData>			m_ChFaceTraits				= new BaseTraits<ChFaceData>();
	static BaseTraits<ChHairFaceUIData>		m_ChHairFaceUITraits		= new BaseTraits<ChHairFaceUIData>();
	static SkillBaseTraits					m_SkillBaseTraits			= new SkillBaseTraits();

	static MobListTraits					m_MobListTraits				= new MobListTraits();
	static MobRefTraits						m_MobRefTraits				= new MobRefTraits();
	static MobBasicStatTraits				m_MobBasicStatTraits		= new MobBasicStatTraits();

	static PetSummonDataTraits				m_PetSummonTraits			= new PetSummonDataTraits();
	static PetUpgradeDataTraits				m_PetUpgradeTraits			= new PetUpgradeDataTraits();
	/// <summary>
	/// One row type is loaded from two files, priced by pet material and by resource material.
	/// </summary>
	static PetGrowthPriceDataTraits			m_PetGrowthPriceByPetTraits			= new PetGrowthPriceDataTraits();
	static PetGrowthPriceDataTraits			m_PetGrowthPriceByResourceTraits	= new PetGrowthPriceDataTraits();
	/// <summary>
	/// One row type is loaded from two files, giving exp by pet material and by resource material.
	/// </summary>
	static BaseTraits<PetGrowthExpData>		m_PetGrowthExpByPetTraits			= new BaseTraits<PetGrowthExpData>();
	static BaseTraits<PetGrowthExpData>		m_PetGrowthExpByResourceTraits		= new BaseTraits<PetGrowthExpData>();
	static BaseTraits<PetData>				m_PetTraits					= new BaseTraits<PetData>();
	static BaseTraits<PetSkillData>			m_PetSkillTraits			= new BaseTraits<PetSkillData>();
	static BaseTraits<PetSkillLibData>		m_PetSkillLibTraits			= new BaseTraits<PetSkillLibData>();

	static PvpExpTraits						m_PvpExpTraits				= new PvpExpTraits();
	static PvpRankRewardTraits				m_Pvp11RankRewardTraits		= new PvpRankRewardTraits();
	static PvpPointRewardTraits				m_Pvp11PointRewardTraits	= new PvpPointRewardTraits();
	static PvpPointRewardTraits				m_Pvp33PointRewardTraits	= new PvpPointRewardTraits();
	/// <summary>
	/// The PvP week reward tables use the tower's week reward row type but load from their own
	/// files.
	/// </summary>
	static IfTowerWeekRewardTraits			m_PvpPrivateWeekRewardTraits	= new IfTowerWeekRewardTraits();
	static IfTowerWeekRewardTraits			m_PvpTeamWeekRewardTraits		= new IfTowerWeekRewardTraits();

	static MissionBaseTraits				m_MissionBaseTraits			= new MissionBaseTraits();
	static MissionTreeTraits				m_MissionTreeTraits			= new MissionTreeTraits();
	static NoRegistNickTraits				m_NoRegistNickTraits		= new NoRegistNickTraits();
	static BaseTraits<StoryActorData>		m_StoryActorTraits			= new BaseTraits<StoryActorData>();
	static BaseTraits<StoryModeData>		m_StoryModeTraits			= new BaseTraits<StoryModeData>();

	static BaseTraits<GuildLevelInfoData>	m_GuildLevelInfoTraits		= new BaseTraits<GuildLevelInfoData>();
	static BaseTraits<GuildMemberLevelInfoData>	m_GuildMemberLevelInfoTraits	= new BaseTraits<GuildMemberLevelInfoData>();
	static BaseTraits<GuildMemberAuthorityInfoData>	m_GuildMemberAuthorityInfoTraits	= new BaseTraits<GuildMemberAuthorityInfoData>();
	static BaseTraits<GuildSkillBaseData>	m_GuildSkillBaseTraits		= new BaseTraits<GuildSkillBaseData>();
	static BaseTraits<GuildSkillTreeData>	m_GuildSkillTreeTraits		= new BaseTraits<GuildSkillTreeData>();
	static GVGSiegeFormationDataTraits		m_GVGSiegeFormationTraits	= new GVGSiegeFormationDataTraits();
	static GVGSiegeBuffDataTraits			m_GVGSiegeBuffTraits		= new GVGSiegeBuffDataTraits();
	static GvGSiegeDailyRewardDataTraits	m_GvGSiegeDailyRewardTraits	= new GvGSiegeDailyRewardDataTraits();
	static GvGSiegeDummyDataTraits			m_GvGSiegeDummyTraits		= new GvGSiegeDummyDataTraits();
	static GvGSiegeMonthlyRewardDataTraits	m_GvGSiegeMonthlyRewardTraits	= new GvGSiegeMonthlyRewardDataTraits();

	// Per-job tables, indexed by (int)EnumDefine.JobT; the file name ends in that index.
	static SkillTreeJobTraits[]				m_SkillTreeJobTraits		= new SkillTreeJobTraits[(int)EnumDefine.JobT.Max];
	/// <summary>
	/// The entries are created in init, one per job, and stay null until then.
	/// </summary>
	static PartsJobSrcTraits[]				m_PartsJobSrcTraits			= new PartsJobSrcTraits[(int)EnumDefine.JobT.Max];
	static BaseTraits<OptPartsListData>[]	m_OptPartsListTraits		= new BaseTraits<OptPartsListData>[(int)EnumDefine.JobT.Max];

	// Monster extra-skill tables, one per game mode and monster grade.
	static BaseTraits<MonExSkillData>		m_NorNorMonExSkillTraits		= new BaseTraits<MonExSkillData>();
	static BaseTraits<MonExSkillData>		m_NorEliteMonExSkillTraits		= new BaseTraits<MonExSkillData>();
	static BaseTraits<MonExSkillData>		m_NorBossMonExSkillTraits		= new BaseTraits<MonExSkillData>();
	static BaseTraits<MonExSkillData>		m_ExDgNorMonExSkillTraits		= new BaseTraits<MonExSkillData>();
	static BaseTraits<MonExSkillData>		m_ExDgEliteMonExSkillTraits		= new BaseTraits<MonExSkillData>();
	static BaseTraits<MonExSkillData>		m_ExDgBossMonExSkillTraits		= new BaseTraits<MonExSkillData>();
	static BaseTraits<MonExSkillData>		m_AdventNorMonExSkillTraits		= new BaseTraits<MonExSkillData>();
	static BaseTraits<MonExSkillData>		m_AdventEliteMonExSkillTraits	= new BaseTraits<MonExSkillData>();
	static BaseTraits<MonExSkillData>		m_AdventBossMonExSkillTraits	= new BaseTraits<MonExSkillData>();
	static BaseTraits<MonExSkillData>		m_AdventBossMonExSkillTraits_2	= new BaseTraits<MonExSkillData>();
	static BaseTraits<MonExSkillData>		m_DailyNorMonExSkillTraits		= new BaseTraits<MonExSkillData>();
	static BaseTraits<MonExSkillData>		m_DailyEliteMonExSkillTraits	= new BaseTraits<MonExSkillData>();
	static BaseTraits<MonExSkillData>		m_DailyBossMonExSkillTraits		= new BaseTraits<MonExSkillData>();
	static BaseTraits<MonExSkillData>		m_TrainNorMonExSkillTraits		= new BaseTraits<MonExSkillData>();
	static BaseTraits<MonExSkillData>		m_TrainEliteMonExSkillTraits	= new BaseTraits<MonExSkillData>();
	static BaseTraits<MonExSkillData>		m_TrainBossMonExSkillTraits		= new BaseTraits<MonExSkillData>();
	static BaseTraits<MonExSkillData>		m_IfTowerNorMonExSkillTraits	= new BaseTraits<MonExSkillData>();
	static BaseTraits<MonExSkillData>		m_IfTowerEliteMonExSkillTraits	= new BaseTraits<MonExSkillData>();
	static BaseTraits<MonExSkillData>		m_PosAdventNorMonExSkillTraits	= new BaseTraits<MonExSkillData>();
	static BaseTraits<MonExSkillData>		m_PosAdventEliteMonExSkillTraits	= new BaseTraits<MonExSkillData>();
	static BaseTraits<MonExSkillData>		m_PosAdventBossMonExSkillTraits	= new BaseTraits<MonExSkillData>();
	static BaseTraits<MonExSkillData>		m_EtcMonExSkillTraits			= new BaseTraits<MonExSkillData>();

	// Fast lookups for the two most used tables.
	static Dictionary<int, TextData>		m_TextDic					= new Dictionary<int, TextData>();
	static Dictionary<string, GlobalRefData>	m_GlobalRefDic			= new Dictionary<string, GlobalRefData>();

	//==========================================================================================
	// Loading
	//==========================================================================================

	/// <summary>
	/// Loads every table once. GlobalRef comes first and GeneralDefine.Init_BalanceData runs right
	/// after it, because some row classes size their arrays from the balance values
	/// (ItemPartsMaxLvData, CostumePartsopt_*). With the sub-language option on, the player's
	/// language is laid over the base text last.
	/// </summary>
	public static void init()
	{
		if (m_bInit == true)
		{
			return;
		}
		// The flag is set before anything loads. A call made while loading is still running
		// returns at once, and if a load throws part way, no later call retries it.
		m_bInit = true;

		m_GlobalRefTraits.LoadFile(m_DataPath + "GlobalRefData");
		m_GlobalRefDic.Clear();
		for (int i = 0; i < m_GlobalRefTraits.m_List.Count; ++i)
		{
			GlobalRefData data = m_GlobalRefTraits.m_List[i];
			// When names repeat, the first row keeps the name. Later rows stay in m_List but are
			// left out of the lookup.
			if (m_GlobalRefDic.ContainsKey(data.Name) == false)
			{
				m_GlobalRefDic.Add(data.Name, data);
			}
		}
		GeneralDefine.Init_BalanceData();

		LoadTextTable();
		m_ServerAddressTraits.LoadFile(m_DataPath + "ServerAddressData");

		m_StageTraits.LoadFile(m_DataPath + "StageData");
		m_AdventTraits.LoadFile(m_DataPath + "AdventData");
		m_RaidTraits.LoadFile(m_DataPath + "RaidData");
		m_DailyDungeonTraits.LoadFile(m_DataPath + "DailyDungeonData");
		m_StageRewardTraits.LoadFile(m_DataPath + "StageRewardData");
		m_TimeAttackRewardTraits.LoadFile(m_DataPath + "TimeAttackRewardData");
		m_AdventRewardTraits.LoadFile(m_DataPath + "AdventRewardList");
		m_RaidRewardTraits.LoadFile(m_DataPath + "RaidRewardList");
		m_DailyDungeonRewardTraits.LoadFile(m_DataPath + "DailyDungeonRewardList");
		m_BossInfoTraits.LoadFile(m_DataPath + "BossInfoData");
		m_OpenModeTraits.LoadFile(m_DataPath + "OpenModeData");
		m_ConvertItemInGSEventTraits.LoadFile(m_DataPath + "ConvertItemInGSEventData");
		m_StuffBuffTraits.LoadFile(m_DataPath + "StuffBuffData");

		m_IfTowerTraits.LoadFile(m_DataPath + "IfTowerData");
		m_IfTowerWeekRewardTraits.LoadFile(m_DataPath + "IfTowerWeekRewardData");
		m_TrainingTowerStageTraits.LoadFile(m_DataPath + "TrainingTowerStageData");
		m_TrainingTowerStageRewardTraits.LoadFile(m_DataPath + "TrainingTowerStageRewardData");
		m_TrainingTowerRandomRewardTraits.LoadFile(m_DataPath + "TrainingTowerRandomRewardData");
		// This must run right after the random reward table loads and before any lookup.
		// findTrainingTowerRandomRewardData returns the first row of an ID, and that row holds the
		// whole reward list only once the later rows are merged into it.
		MergeTrainingTowerRandomReward();

		m_PosAdventTraits.LoadFile(m_DataPath + "PosAdventData");
		m_PosAdventPowerTraits.LoadFile(m_DataPath + "PosAdventPowerData");
		m_PosAdventRewardEasyTraits.LoadFile(m_DataPath + "PosAdventRankRewardData_Easy");
		m_PosAdventRewardNormalTraits.LoadFile(m_DataPath + "PosAdventRankRewardData_Normal");
		m_PosAdventRewardHardTraits.LoadFile(m_DataPath + "PosAdventRankRewardData_Hard");
		m_PosAdventUnitRewardTraits.LoadFile(m_DataPath + "PosAdventUnitRewardData");

		m_ItemTraits.LoadFile(m_DataPath + "ItemData");
		m_ItemRefTraits.LoadFile(m_DataPath + "ItemRefData");
		m_ItemRefPartsTraits.LoadFile(m_DataPath + "ItemRefPartsData");
		m_ItemSkillTraits.LoadFile(m_DataPath + "ItemSkillData");
		m_ItemSkillUpgradeInfoTraits.LoadFile(m_DataPath + "ItemSkillUpgradeInfoData");
		m_ItemSkillAdditionalFeeTraits.LoadFile(m_DataPath + "ItmeskilladditionalfeeData");
		m_ItemTrainingBonusTraits.LoadFile(m_DataPath + "ItemTrainingBonusData");
		m_ItemPartsMaxLvTraits.LoadFile(m_DataPath + "ItemPartsMaxLvData");
		m_ItemPartsMinRefLvTraits.LoadFile(m_DataPath + "ItemPartsMinRefLvData");
		m_ItemLimitBreakPriceTraits.LoadFile(m_DataPath + "ItemLimitBreakPriceData");
		m_ItemGrowthStoneCheckLevelTraits.LoadFile(m_DataPath + "ItemGrowthStoneCheckLevelData");
		m_ItemGainGuideTraits.LoadFile(m_DataPath + "ItemGainGuideData");
		m_GrowthStoneExpTraits.LoadFile(m_DataPath + "GrowthStoneExpData");
		m_PartsUpPartsExpTraits.LoadFile(m_DataPath + "PartsUpPartsExpData");
		m_PartsUpGrowthPriceTraits.LoadFile(m_DataPath + "PartsUpGrowthPriceData");
		m_PartsRankUpAddExpTraits.LoadFile(m_DataPath + "PartsRankUpAddExpData");
		m_PartsRankUpPriceTraits.LoadFile(m_DataPath + "PartsRankUpPriceData");
		m_PartsRankUpExpTraits.LoadFile(m_DataPath + "PartsRankUpExpData");
		m_EquipExpTraits.LoadFile(m_DataPath + "EquipExpData");
		m_PartsSellPriceTraits.LoadFile(m_DataPath + "PartsSellPriceData");
		m_PartsSetEffectTraits.LoadFile(m_DataPath + "PartsSetEffectData");
		m_OptListTraits.LoadFile(m_DataPath + "OptListData");
		m_OptMainOptAttTraits.LoadFile(m_DataPath + "OptMainOptAttData");
		m_OptMainOptDefTraits.LoadFile(m_DataPath + "OptMainOptDefData");
		m_RuneOptionTraits.LoadFile(m_DataPath + "RuneOptionData");
		m_RuneSlotOpenTraits.LoadFile(m_DataPath + "RuneSlotOpenData");
		m_RuneLiftTraits.LoadFile(m_DataPath + "RuneLiftData");
		m_RuneSynthesisProbTraits.LoadFile(m_DataPath + "RuneSynthesisProbData");
		m_CostumePartsOptWPTraits.LoadFile(m_DataPath + "CostumePartsopt_wp");
		m_CostumePartsOptHMTraits.LoadFile(m_DataPath + "CostumePartsopt_hm");
		m_CostumePartsOptUPTraits.LoadFile(m_DataPath + "CostumePartsopt_up");
		m_CostumePartsOptLWTraits.LoadFile(m_DataPath + "CostumePartsopt_lw");
		m_CostumePartsOptBKTraits.LoadFile(m_DataPath + "CostumePartsopt_bk");
		m_CostumeOptTraits.LoadFile(m_DataPath + "CostumeOptlist");

		m_ShopTraits.LoadFile(m_DataPath + "ShopData");
		m_OpenCostumeTraits.LoadFile(m_DataPath + "OpenCostumeData");
		m_PackageItemTraits.LoadFile(m_DataPath + "PackageItemData");
		m_StepUpGachaTraits.LoadFile(m_DataPath + "StepUpGachaData");
		m_MiniShopBuffTraits.LoadFile(m_DataPath + "MiniShopBuffData");
		m_MiniShopBlessingBuffTraits.LoadFile(m_DataPath + "MiniShopBlessingBuffData");
		m_RouletteRewardTraits.LoadFile(m_DataPath + "RouletteRewardData");
		m_ComeBackRewardTraits.LoadFile(m_DataPath + "ComeBackRewardData");
		m_DailyEventTraits.LoadFile(m_DataPath + "DailyEventData");
		m_Event100thDayRewardTraits.LoadFile(m_DataPath + "Event100thDayRewardData");
		m_ChallengeModeTraits.LoadFile(m_DataPath + "ChallengeModeData");

		m_ChBasicStatTraits.LoadFile(m_DataPath + "ChBasicStatData");
		m_ChExpTraits.LoadFile(m_DataPath + "ChExpData");
		m_ChPartsStatTraits.LoadFile(m_DataPath + "ChPartsStatData");
		m_ChFaceTraits.LoadFile(m_DataPath + "ChFaceData");
		m_ChHairFaceUITraits.LoadFile(m_DataPath + "ChHairFaceUIData");
		m_SkillBaseTraits.LoadFile(m_DataPath + "SkillBaseData");
		// The active skills' level settings are built from the skill table just loaded.
		SkillDefine.Init();

		m_MobListTraits.LoadFile(m_DataPath + "MobListData");
		m_MobRefTraits.LoadFile(m_DataPath + "MobRefData");
		m_MobBasicStatTraits.LoadFile(m_DataPath + "MobBasicStatData");

		m_PetTraits.LoadFile(m_DataPath + "PetData");
		m_PetSkillTraits.LoadFile(m_DataPath + "PetSkillData");
		m_PetSkillLibTraits.LoadFile(m_DataPath + "PetSkillLibData");
		m_PetSummonTraits.LoadFile(m_DataPath + "PetSummonData");
		m_PetUpgradeTraits.LoadFile(m_DataPath + "PetUpgradeData");
		m_PetGrowthPriceByPetTraits.LoadFile(m_DataPath + "PetGrowthPriceData_Pet");
		m_PetGrowthPriceByResourceTraits.LoadFile(m_DataPath + "PetGrowthPriceData_Resource");
		m_PetGrowthExpByPetTraits.LoadFile(m_DataPath + "PetGrowthExpData_Pet");
		m_PetGrowthExpByResourceTraits.LoadFile(m_DataPath + "PetGrowthExpData_Resource");

		m_PvpExpTraits.LoadFile(m_DataPath + "PvpExpData");
		m_Pvp11RankRewardTraits.LoadFile(m_DataPath + "PvpRankRewardData");
		m_Pvp11PointRewardTraits.LoadFile(m_DataPath + "PvpPointRewardData_11");
		m_Pvp33PointRewardTraits.LoadFile(m_DataPath + "PvpPointRewardData_33");
		m_PvpPrivateWeekRewardTraits.LoadFile(m_DataPath + "IfTowerWeekRewardData_PvpPrivate");
		m_PvpTeamWeekRewardTraits.LoadFile(m_DataPath + "IfTowerWeekRewardData_PvpTeam");

		m_MissionBaseTraits.LoadFile(m_DataPath + "MissionBaseData");
		m_MissionTreeTraits.LoadFile(m_DataPath + "MissionTreeData");
		m_NoRegistNickTraits.LoadFile(m_DataPath + "NoRegistNickData");
		m_StoryActorTraits.LoadFile(m_DataPath + "StoryActorData");
		m_StoryModeTraits.LoadFile(m_DataPath + "StoryModeData");

		m_GuildLevelInfoTraits.LoadFile(m_DataPath + "GuildLevelInfoData");
		m_GuildMemberLevelInfoTraits.LoadFile(m_DataPath + "GuildMemberLevelInfoData");
		m_GuildMemberAuthorityInfoTraits.LoadFile(m_DataPath + "GuildMemberAuthorityInfoData");
		m_GuildSkillBaseTraits.LoadFile(m_DataPath + "GuildSkillBaseData");
		m_GuildSkillTreeTraits.LoadFile(m_DataPath + "GuildSkillTreeData");
		m_GVGSiegeFormationTraits.LoadFile(m_DataPath + "GVGSiegeFormationData");
		m_GVGSiegeBuffTraits.LoadFile(m_DataPath + "GVGSiegeBuffData");
		m_GvGSiegeDailyRewardTraits.LoadFile(m_DataPath + "GvGSiegeDailyRewardData");
		m_GvGSiegeDummyTraits.LoadFile(m_DataPath + "GvGSiegeDummyData");
		m_GvGSiegeMonthlyRewardTraits.LoadFile(m_DataPath + "GvGSiegeMonthlyRewardData");

		for (int jobT = 0; jobT < (int)EnumDefine.JobT.Max; ++jobT)
		{
			// The per-job tables are created only in this loop. Before init every entry of these
			// arrays is null, which is why GetJobTable's callers and LoadMultiLanguageScript test
			// for null.
			m_SkillTreeJobTraits[jobT] = new SkillTreeJobTraits();
			m_SkillTreeJobTraits[jobT].LoadFile(m_DataPath + "SkillTreeJobData_" + jobT);

			// PartsJobSrcData.Count numbers the rows of one job's file from 0.
			PartsJobSrcData.ResetCheckCount();
			// This file has to load right after the reset. Without the reset, the row numbers
			// would carry on from the previous job's file and findPartsJobSrcFromCount would miss.
			m_PartsJobSrcTraits[jobT] = new PartsJobSrcTraits();
			m_PartsJobSrcTraits[jobT].LoadFile(m_DataPath + "PartsJobSrcData_" + jobT);

			m_OptPartsListTraits[jobT] = new BaseTraits<OptPartsListData>();
			m_OptPartsListTraits[jobT].LoadFile(m_DataPath + "OptPartsListData_" + jobT);
		}
		// The parts source slots are sized from the parts tables just loaded.
		PartsManager.Init();

		m_NorNorMonExSkillTraits.LoadFile(m_DataPath + "MonExSkillData_NorNor");
		m_NorEliteMonExSkillTraits.LoadFile(m_DataPath + "MonExSkillData_NorElite");
		m_NorBossMonExSkillTraits.LoadFile(m_DataPath + "MonExSkillData_NorBoss");
		m_ExDgNorMonExSkillTraits.LoadFile(m_DataPath + "MonExSkillData_ExDgNor");
		m_ExDgEliteMonExSkillTraits.LoadFile(m_DataPath + "MonExSkillData_ExDgElite");
		m_ExDgBossMonExSkillTraits.LoadFile(m_DataPath + "MonExSkillData_ExDgBoss");
		m_AdventNorMonExSkillTraits.LoadFile(m_DataPath + "MonExSkillData_AdventNor");
		m_AdventEliteMonExSkillTraits.LoadFile(m_DataPath + "MonExSkillData_AdventElite");
		m_AdventBossMonExSkillTraits.LoadFile(m_DataPath + "MonExSkillData_AdventBoss");
		m_AdventBossMonExSkillTraits_2.LoadFile(m_DataPath + "MonExSkillData_AdventBoss_2");
		m_DailyNorMonExSkillTraits.LoadFile(m_DataPath + "MonExSkillData_DailyNor");
		m_DailyEliteMonExSkillTraits.LoadFile(m_DataPath + "MonExSkillData_DailyElite");
		m_DailyBossMonExSkillTraits.LoadFile(m_DataPath + "MonExSkillData_DailyBoss");
		m_TrainNorMonExSkillTraits.LoadFile(m_DataPath + "MonExSkillData_TrainNor");
		m_TrainEliteMonExSkillTraits.LoadFile(m_DataPath + "MonExSkillData_TrainElite");
		m_TrainBossMonExSkillTraits.LoadFile(m_DataPath + "MonExSkillData_TrainBoss");
		m_IfTowerNorMonExSkillTraits.LoadFile(m_DataPath + "MonExSkillData_IfTowerNor");
		m_IfTowerEliteMonExSkillTraits.LoadFile(m_DataPath + "MonExSkillData_IfTowerElite");
		m_PosAdventNorMonExSkillTraits.LoadFile(m_DataPath + "MonExSkillData_PosAdventNor");
		m_PosAdventEliteMonExSkillTraits.LoadFile(m_DataPath + "MonExSkillData_PosAdventElite");
		m_PosAdventBossMonExSkillTraits.LoadFile(m_DataPath + "MonExSkillData_PosAdventBoss");
		m_EtcMonExSkillTraits.LoadFile(m_DataPath + "MonExSkillData_Etc");

		if (GeneralDefine.m_UseSubLanguage == true)
		{
			// The sub-language files are laid over tables that were just loaded from their base
			// files, so both calls pass false and nothing is loaded twice.
			EnumDefine.SubLanguage subLang = PlayerDataManager.GetSubLanguage();
			LoadBaseMultiLanguageScript(subLang, false);
			LoadMultiLanguageScript(subLang, false);
		}
	}

	static void LoadTextTable()
	{
		m_TextTraits.LoadFile(m_DataPath + "TextData");
		// The dictionary is rebuilt from the rows just loaded, so after a reload it holds none of
		// the rows of the earlier load.
		m_TextDic.Clear();
		for (int i = 0; i < m_TextTraits.m_List.Count; ++i)
		{
			TextData data = m_TextTraits.m_List[i];
			// The same rule holds for text ids: findTextDataFromId returns the first row of an id.
			if (m_TextDic.ContainsKey(data.id) == false)
			{
				m_TextDic.Add(data.id, data);
			}
		}
	}

	/// <summary>
	/// Rows of the random reward table that share an ID are one reward list: later rows are merged
	/// into the first and then dropped.
	/// </summary>
	static void MergeTrainingTowerRandomReward()
	{
		List<TrainingTowerRandomRewardData> list = m_TrainingTowerRandomRewardTraits.m_List;
		for (int i = 0; i < list.Count; ++i)
		{
			// A row that was already merged into an earlier one is not used as a merge target.
			if (list[i].bReserveDelete == true)
			{
				continue;
			}
			for (int j = i + 1; j < list.Count; ++j)
			{
				// Rows of one ID fold into the first of them in the order they appear in the
				// table. The scan is quadratic in the table size and runs once per load.
				if (list[j].bReserveDelete == false && list[j].ID == list[i].ID)
				{
					list[i].MergeData(list[j]);
					list[j].bReserveDelete = true;
				}
			}
		}
		// Rows are only flagged inside the loops and removed afterwards, so i and j stay valid
		// while the list is scanned.
		list.RemoveAll(x => x.bReserveDelete == true);
	}

	/// <summary>
	/// Lays the language's text file ("data/TextData_&lt;language&gt;") over the text table. With
	/// bReload the base text is loaded again first, so nothing of an earlier language stays. A
	/// language without its own file keeps the base text.
	/// </summary>
	public static void LoadBaseMultiLanguageScript(EnumDefine.SubLanguage subLang, bool bReload)
	{
		if (bReload == true)
		{
			LoadTextTable();
		}
		// Enum ToString gives the member name, so the file is "TextData_" followed by the name of
		// the language's member.
		m_TextTraits.LoadLangFile(m_DataPath + "TextData_" + subLang.ToString());
	}

	/// <summary>
	/// Lays the language's files over every other table that has translated columns (names and
	/// descriptions of items, skills, missions, monsters, shop goods, ...), the same way as
	/// LoadBaseMultiLanguageScript does for the text table.
	/// </summary>
	public static void LoadMultiLanguageScript(EnumDefine.SubLanguage subLang, bool bReload)
	{
		// The suffix uses the enum member name, so each table's language file is its base name
		// followed by "_" and that name.
		string suffix = "_" + subLang.ToString();

		LoadLanguage(m_ItemTraits, "ItemData", suffix, bReload);
		LoadLanguage(m_ItemRefTraits, "ItemRefData", suffix, bReload);
		LoadLanguage(m_ItemGainGuideTraits, "ItemGainGuideData", suffix, bReload);
		LoadLanguage(m_SkillBaseTraits, "SkillBaseData", suffix, bReload);
		LoadLanguage(m_MissionBaseTraits, "MissionBaseData", suffix, bReload);
		LoadLanguage(m_MobRefTraits, "MobRefData", suffix, bReload);
		LoadLanguage(m_MiniShopBuffTraits, "MiniShopBuffData", suffix, bReload);
		LoadLanguage(m_DailyEventTraits, "DailyEventData", suffix, bReload);
		LoadLanguage(m_IfTowerTraits, "IfTowerData", suffix, bReload);
		LoadLanguage(m_ShopTraits, "ShopData", suffix, bReload);
		LoadLanguage(m_Pvp11RankRewardTraits, "PvpRankRewardData", suffix, bReload);
		LoadLanguage(m_Pvp11PointRewardTraits, "PvpPointRewardData_11", suffix, bReload);
		LoadLanguage(m_Pvp33PointRewardTraits, "PvpPointRewardData_33", suffix, bReload);
		// Entries are null until init has run, and those jobs are skipped.
		for (int jobT = 0; jobT < m_SkillTreeJobTraits.Length; ++jobT)
		{
			if (m_SkillTreeJobTraits[jobT] != null)
			{
				LoadLanguage(m_SkillTreeJobTraits[jobT], "SkillTreeJobData_" + jobT, suffix, bReload);
			}
		}
	}

	static void LoadLanguage<T>(BaseTraits<T> traits, string tableName, string suffix, bool bReload)
	{
		if (bReload == true)
		{
			// The base file is loaded again first for this table. A row that the new language file
			// lacks then falls back to base text instead of keeping an earlier language's
			// translation.
			traits.LoadFile(m_DataPath + tableName);
		}
		traits.LoadLangFile(m_DataPath + tableName + suffix);
	}

	/// <summary>
	/// Puts a whole text file ("data/stipulation_left") into GeneralDefine.m_SB. Without bAppend
	/// the builder is emptied first; a missing file leaves it empty (or as it was, with bAppend).
	/// </summary>
	public static void LoadTxtFile(string fileName, bool bAppend)
	{
		if (bAppend == false)
		{
			// Setting Length to 0 empties the shared builder in place. This happens before the
			// read, so without bAppend a missing file still leaves the builder empty.
			GeneralDefine.m_SB.Length = 0;
		}

		// A null text marks a missing file. The error is logged and nothing is appended.
		string text = BaseTraits<TextData>.ReadText(fileName);
		if (text == null)
		{
			Debug.LogError("Not Found Text File : " + fileName);
			return;
		}
		GeneralDefine.m_SB.Append(text);
	}

	//==========================================================================================
	// Banned words
	//==========================================================================================

	/// <summary>
	/// The first banned word that the text contains (case ignored), or string.Empty when it has
	/// none.
	/// </summary>
	public static string NoRegistNick_Check(string text)
	{
		// Null or empty text is never checked against the list and gives string.Empty.
		if (string.IsNullOrEmpty(text))
		{
			return string.Empty;
		}

		List<NoRegistNickData> list = m_NoRegistNickTraits.m_List;
		for (int i = 0; i < list.Count; ++i)
		{
			string word = list[i].Str;
			// An empty word would match at position 0 of every text and make every name look
			// banned, so such rows are passed over.
			if (string.IsNullOrEmpty(word))
			{
				continue;
			}
			// The result is the first banned word in table order, not the word that comes first in
			// the text.
			if (text.IndexOf(word, System.StringComparison.OrdinalIgnoreCase) >= 0)
			{
				return word;
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Replaces every banned word in a chat line with as many '*' (case ignored).
	/// </summary>
	public static void ChatCheck(ref string text)
	{
		// Null or empty text is left as it is.
		if (string.IsNullOrEmpty(text))
		{
			return;
		}

		List<NoRegistNickData> list = m_NoRegistNickTraits.m_List;
		for (int i = 0; i < list.Count; ++i)
		{
			string word = list[i].Str;
			// An empty word has to be skipped here. IndexOf of an empty string returns the start
			// index, so pos would never move and this loop would not end.
			if (string.IsNullOrEmpty(word))
			{
				continue;
			}

			int pos = text.IndexOf(word, System.StringComparison.OrdinalIgnoreCase);
			while (pos >= 0)
			{
				// Each match is replaced by the same number of '*', so the text keeps its length
				// and pos stays a valid index into the new string. Example: "abXYcd" with the word
				// "xy" becomes "ab**cd", because case is ignored. Words later in the list are
				// searched in the text that already holds the earlier replacements.
				text = text.Substring(0, pos) + new string('*', word.Length) + text.Substring(pos + word.Length);
				// The search resumes right after the stars, so an occurrence that overlaps the one
				// just replaced is not masked: "aaa" with the word "aa" gives "**a". A start index
				// equal to the text length is allowed and returns -1, which ends the loop.
				pos = text.IndexOf(word, pos + word.Length, System.StringComparison.OrdinalIgnoreCase);
			}
		}
	}

	//==========================================================================================
	// Text, balance values, servers
	//==========================================================================================

	public static TextData findTextDataFromId(int id)
	{
		TextData data = null;
		// A miss is logged and gives null.
		if (m_TextDic.TryGetValue(id, out data) == false)
		{
			SDebug.Log("Not Found TextData : " + id);
			return null;
		}
		return data;
	}

	public static GlobalRefData findGlobalRefFromId(string id)
	{
		GlobalRefData data = null;
		// Dictionary.TryGetValue throws on a null key, so a null id is caught first and treated as
		// a miss.
		if (id == null || m_GlobalRefDic.TryGetValue(id, out data) == false)
		{
			SDebug.Log("Not Found GlobalRefData : " + id);
			return null;
		}
		return data;
	}

	public static ServerAddressData findServerAddressData(int id)
	{
		return m_ServerAddressTraits.m_List.Find(x => x.ID == id);
	}

	public static ServerAddressData findServerAddressDatabyKey(string key)
	{
		return m_ServerAddressTraits.m_List.Find(x => x.Key == key);
	}

	/// <summary>
	/// Fills the list with the servers that are switched on, in table order.
	/// </summary>
	public static void findServerAddressDataList(List<ServerAddressData> list)
	{
		// The caller's list is emptied first, so it holds only the result of this call.
		list.Clear();
		List<ServerAddressData> src = m_ServerAddressTraits.m_List;
		for (int i = 0; i < src.Count; ++i)
		{
			if (src[i].On == true)
			{
				list.Add(src[i]);
			}
		}
	}

	//==========================================================================================
	// Stages
	//==========================================================================================

	/// <summary>
	/// bShowLog false is for ids that may not exist (neighbour stages); the miss is then silent.
	/// </summary>
	public static StageData findStageDataFromId(int id, bool bShowLog = true)
	{
		StageData data = m_StageTraits.m_List.Find(x => x.ID == id);
		// A miss is logged only when bShowLog is set; either way the result is null.
		if (data == null && bShowLog == true)
		{
			SDebug.Log("Not Found StageData : " + id);
		}
		return data;
	}

	public static StageData findStageData(EnumDefine.StageDifT stageDifT, int chapter, int stage)
	{
		return m_StageTraits.m_List.Find(x => x.StageDifT == stageDifT && x.Chapter == chapter && x.Stage == stage);
	}

	public static int GetNumStageData()
	{
		return m_StageTraits.m_List.Count;
	}

	public static StageRewardData findStageRewardDataFromId(int id)
	{
		return m_StageRewardTraits.m_List.Find(x => x.ID == id);
	}

	public static TimeAttackRewardData findTimeAttackRewardDataFromId(int id)
	{
		return m_TimeAttackRewardTraits.m_List.Find(x => x.ID == id);
	}

	public static AdventData findAdventDataFromId(int id)
	{
		return m_AdventTraits.m_List.Find(x => x.ID == id);
	}

	public static AdventData findAdventData(int diff, int chapter)
	{
		return m_AdventTraits.m_List.Find(x => x.Diff == diff && x.Chapter == chapter);
	}

	public static AdventRewardList findAdventRewardData(int id)
	{
		return m_AdventRewardTraits.m_List.Find(x => x.ID == id);
	}

	public static RaidData findRaidDataFromId(int id)
	{
		return m_RaidTraits.m_List.Find(x => x.ID == id);
	}

	public static RaidData findRaidData(int diff, int chapter)
	{
		return m_RaidTraits.m_List.Find(x => x.Diff == diff && x.Chapter == chapter);
	}

	public static RaidRewardList findRaidRewardData(int id)
	{
		return m_RaidRewardTraits.m_List.Find(x => x.ID == id);
	}

	public static DailyDungeonData findDailyDungeonDataFromId(int id)
	{
		return m_DailyDungeonTraits.m_List.Find(x => x.ID == id);
	}

	public static DailyDungeonData findDailyDungeonData(int diff, int chapter)
	{
		return m_DailyDungeonTraits.m_List.Find(x => x.Diff == diff && x.Chapter == chapter);
	}

	public static DailyDungeonRewardList findDailyDungeonRewardData(int id)
	{
		return m_DailyDungeonRewardTraits.m_List.Find(x => x.ID == id);
	}

	public static BossInfoData findBossInfoFromeId(EnumDefine.GameModeT gameModeT, int stageId)
	{
		return m_BossInfoTraits.m_List.Find(x => x.gameModeT == gameModeT && x.StageID == stageId);
	}

	public static OpenModeData findOpenModeFromId(int id)
	{
		return m_OpenModeTraits.m_List.Find(x => x.ID == id);
	}

	/// <summary>
	/// Reward item swap for an event: when the conversion table has a row for the item whose flag
	/// for this kind of stage is set, its converted id (CID) is returned, otherwise the item id
	/// itself. Stage kinds: Min/NORMAL normal, TIMEATTACK, DAILY, ADVENT and POSADVENT (the
	/// Extra column), TRAINING.
	/// </summary>
	public static int GetConvertItemInGsEvent(int itemId, EnumDefine.StageClearT stageClearT)
	{
		// Only the first row with the item id is used, even if the table repeats the id.
		ConvertItemInGSEventData data = m_ConvertItemInGSEventTraits.m_List.Find(x => x.ID == itemId);
		if (data == null)
		{
			return itemId;
		}

		bool bConvert = false;
		// Min is treated like NORMAL. Any stage kind not listed in this chain leaves bConvert
		// false, so the item id comes back unchanged.
		if (stageClearT == EnumDefine.StageClearT.Min || stageClearT == EnumDefine.StageClearT.NORMAL)
		{
			bConvert = data.Normal;
		}
		else if (stageClearT == EnumDefine.StageClearT.TIMEATTACK)
		{
			bConvert = data.TimeAttack;
		}
		else if (stageClearT == EnumDefine.StageClearT.DAILY)
		{
			bConvert = data.Daily;
		}
		else if (stageClearT == EnumDefine.StageClearT.ADVENT || stageClearT == EnumDefine.StageClearT.POSADVENT)
		{
			bConvert = data.Extra;
		}
		else if (stageClearT == EnumDefine.StageClearT.TRAINING)
		{
			bConvert = data.Training;
		}

		return bConvert == true ? data.CID : itemId;
	}

	/// <summary>
	/// The raid form of the event reward swap (Raid column).
	/// </summary>
	public static int GetConvertItemInGsEvent(int itemId)
	{
		ConvertItemInGSEventData data = m_ConvertItemInGSEventTraits.m_List.Find(x => x.ID == itemId);
		// This overload reads only the Raid column. The stage-kind columns of the other overload
		// play no part here.
		if (data == null || data.Raid == false)
		{
			return itemId;
		}
		return data.CID;
	}

	public static StuffBuffData findStuffBuffData(EnumDefine.StuffBuffID id)
	{
		return m_StuffBuffTraits.m_List.Find(x => x.ID == id);
	}

	public static List<StuffBuffData> GetStuffBuffDataList()
	{
		// This is the table's own list, not a copy. Adding, removing or sorting through it changes
		// what every lookup sees, and the same holds for the other Get*List members.
		return m_StuffBuffTraits.m_List;
	}

	//==========================================================================================
	// Infinity tower, training tower
	//==========================================================================================

	public static IfTowerData findIfTowerDataFromId(int stageId)
	{
		return m_IfTowerTraits.m_List.Find(x => x.StageID == stageId);
	}

	public static int GetIfTowerDataCount()
	{
		return m_IfTowerTraits.m_List.Count;
	}

	/// <summary>
	/// The highest tower stage id (stage ids run from 1).
	/// </summary>
	public static int GetIfTowerMaxCount()
	{
		// An empty table gives 0. The maximum is taken from the rows' stage ids and not from the
		// row count.
		int max = 0;
		List<IfTowerData> list = m_IfTowerTraits.m_List;
		for (int i = 0; i < list.Count; ++i)
		{
			if (list[i].StageID > max)
			{
				max = list[i].StageID;
			}
		}
		return max;
	}

	public static List<IfTowerWeekRewardData> GetIfTowerWeekRewardDataList()
	{
		return m_IfTowerWeekRewardTraits.m_List;
	}

	public static TrainingTowerStageData findTrainingTowerStageDataFromId(int id, bool bShowLog = true)
	{
		TrainingTowerStageData data = m_TrainingTowerStageTraits.m_List.Find(x => x.ID == id);
		// A miss is logged only when bShowLog is set; either way the result is null.
		if (data == null && bShowLog == true)
		{
			SDebug.Log("Not Found TrainingTowerStageData : " + id);
		}
		return data;
	}

	/// <summary>
	/// The id of the top stage, the last one of the highest layer (ten stages per layer).
	/// </summary>
	public static int GetTrainingTowerMaxLayer()
	{
		int maxLayer = 0;
		int maxId = 0;
		List<TrainingTowerStageData> list = m_TrainingTowerStageTraits.m_List;
		for (int i = 0; i < list.Count; ++i)
		{
			// Layer decides first, and ID only breaks ties inside one layer, so a row of a higher
			// layer wins even with a smaller ID. Example: a row with layer 3 and ID 30, and rows
			// with layer 4 and IDs 31..40, give 40. An empty table gives 0.
			if (list[i].Layer > maxLayer || (list[i].Layer == maxLayer && list[i].ID > maxId))
			{
				maxLayer = list[i].Layer;
				maxId = list[i].ID;
			}
		}
		// The result is a stage ID, not a layer number.
		return maxId;
	}

	public static int GetTrainingTowerStageDataCount()
	{
		return m_TrainingTowerStageTraits.m_List.Count;
	}

	public static TrainingTowerStageRewardData findTrainingTowerStageRewardData(int id)
	{
		return m_TrainingTowerStageRewardTraits.m_List.Find(x => x.ID == id);
	}

	public static TrainingTowerRandomRewardData findTrainingTowerRandomRewardData(int id)
	{
		return m_TrainingTowerRandomRewardTraits.m_List.Find(x => x.ID == id);
	}

	//==========================================================================================
	// Post-advent
	//==========================================================================================

	public static PosAdventData findPosAdventData(int stageId)
	{
		return m_PosAdventTraits.m_List.Find(x => x.ID == stageId);
	}

	public static PosAdventData findPosAdventData(int chapter, EnumDefine.PosAdventDiffT diff)
	{
		return m_PosAdventTraits.m_List.Find(x => x.Chapter == chapter && x.Diff == diff);
	}

	public static PosAdventPowerData findPosAdventPowerData(int id)
	{
		return m_PosAdventPowerTraits.m_List.Find(x => x.ID == id);
	}

	public static List<PosAdventRankRewardData> GetPosAdventReward_Easy_DataList()
	{
		return m_PosAdventRewardEasyTraits.m_List;
	}

	public static List<PosAdventRankRewardData> GetPosAdventReward_Normal_DataList()
	{
		return m_PosAdventRewardNormalTraits.m_List;
	}

	public static List<PosAdventRankRewardData> GetPosAdventReward_Hard_DataList()
	{
		return m_PosAdventRewardHardTraits.m_List;
	}

	/// <summary>
	/// Adds the chapter's reward rows of that difficulty to the list.
	/// </summary>
	public static void GetPosAdventUnitRewardDataList(int chapter, EnumDefine.PosAdventDiffT diff, ref List<PosAdventUnitRewardData> list)
	{
		// Rows are appended without clearing the list first. The caller empties it when it should
		// hold only this chapter's rows.
		List<PosAdventUnitRewardData> src = m_PosAdventUnitRewardTraits.m_List;
		for (int i = 0; i < src.Count; ++i)
		{
			if (src[i].Chapter == chapter && src[i].Diff == diff)
			{
				list.Add(src[i]);
			}
		}
	}

	//==========================================================================================
	// Monster extra skills: every row of the table whose first column is the id, in a new list,
	// or null when the table has none.
	//==========================================================================================

	static List<MonExSkillData> FindMonExSkillData(BaseTraits<MonExSkillData> traits, int id)
	{
		// FindAll returns a new list every time. An empty one is turned into null, so callers test
		// for null rather than for Count.
		List<MonExSkillData> list = traits.m_List.FindAll(x => x.StageId == id);
		if (list.Count <= 0)
		{
			return null;
		}
		return list;
	}

	public static List<MonExSkillData> findNorNorMonExSkillData(int stageId)			{ return FindMonExSkillData(m_NorNorMonExSkillTraits, stageId); }
	public static List<MonExSkillData> findNorEliteMonExSkillData(int stageId)			{ return FindMonExSkillData(m_NorEliteMonExSkillTraits, stageId); }
	public static List<MonExSkillData> findNorBossMonExSkillData(int stageId)			{ return FindMonExSkillData(m_NorBossMonExSkillTraits, stageId); }
	public static List<MonExSkillData> findExDgNorMonExSkillData(int stageId)			{ return FindMonExSkillData(m_ExDgNorMonExSkillTraits, stageId); }
	public static List<MonExSkillData> findExDgEliteMonExSkillData(int stageId)		{ return FindMonExSkillData(m_ExDgEliteMonExSkillTraits, stageId); }
	public static List<MonExSkillData> findExDgBossMonExSkillData(int stageId)			{ return FindMonExSkillData(m_ExDgBossMonExSkillTraits, stageId); }
	public static List<MonExSkillData> findAdventNorMonExSkillData(int stageId)		{ return FindMonExSkillData(m_AdventNorMonExSkillTraits, stageId); }
	public static List<MonExSkillData> findAdventEliteMonExSkillData(int stageId)		{ return FindMonExSkillData(m_AdventEliteMonExSkillTraits, stageId); }
	public static List<MonExSkillData> findAdventBossMonExSkillData(int stageId)		{ return FindMonExSkillData(m_AdventBossMonExSkillTraits, stageId); }
	public static List<MonExSkillData> findAdventBossMonExSkillData_2(int stageId)		{ return FindMonExSkillData(m_AdventBossMonExSkillTraits_2, stageId); }
	public static List<MonExSkillData> findDailyNorMonExSkillData(int stageId)			{ return FindMonExSkillData(m_DailyNorMonExSkillTraits, stageId); }
	public static List<MonExSkillData> findDailyEliteMonExSkillData(int stageId)		{ return FindMonExSkillData(m_DailyEliteMonExSkillTraits, stageId); }
	public static List<MonExSkillData> findDailyBossMonExSkillData(int stageId)		{ return FindMonExSkillData(m_DailyBossMonExSkillTraits, stageId); }
	public static List<MonExSkillData> findTrainNorMonExSkillData(int stageId)			{ return FindMonExSkillData(m_TrainNorMonExSkillTraits, stageId); }
	public static List<MonExSkillData> findTrainEliteMonExSkillData(int stageId)		{ return FindMonExSkillData(m_TrainEliteMonExSkillTraits, stageId); }
	public static List<MonExSkillData> findTrainBossMonExSkillData(int stageId)		{ return FindMonExSkillData(m_TrainBossMonExSkillTraits, stageId); }
	public static List<MonExSkillData> findIfTowerNorMonExSkillData(int stageId)		{ return FindMonExSkillData(m_IfTowerNorMonExSkillTraits, stageId); }
	public static List<MonExSkillData> findIfTowerEliteMonExSkillData(int stageId)		{ return FindMonExSkillData(m_IfTowerEliteMonExSkillTraits, stageId); }
	public static List<MonExSkillData> findPosAdventNorMonExSkillData(int groupId)		{ return FindMonExSkillData(m_PosAdventNorMonExSkillTraits, groupId); }
	public static List<MonExSkillData> findPosAdventEliteMonExSkillData(int groupId)	{ return FindMonExSkillData(m_PosAdventEliteMonExSkillTraits, groupId); }
	public static List<MonExSkillData> findPosAdventBossMonExSkillData(int groupId)	{ return FindMonExSkillData(m_PosAdventBossMonExSkillTraits, groupId); }
	public static List<MonExSkillData> findEtcMonExSkillData(int spellId)				{ return FindMonExSkillData(m_EtcMonExSkillTraits, spellId); }

	//==========================================================================================
	// Items, parts, options, runes, costumes
	//==========================================================================================

	/// <summary>
	/// bShowLog false is for ids that may have no item row (dropped silently by the caller).
	/// </summary>
	public static ItemData findItemFromId(int id, bool bShowLog = true)
	{
		ItemData data = m_ItemTraits.m_List.Find(x => x.ID == id);
		// A miss is logged only when bShowLog is set; either way the result is null.
		if (data == null && bShowLog == true)
		{
			SDebug.Log("Not Found ItemData : " + id);
		}
		return data;
	}

	public static ItemRefData findItemRefFromId(int id)
	{
		return m_ItemRefTraits.m_List.Find(x => x.ID == id);
	}

	/// <summary>
	/// The part's item ref id for a job, from the ref-parts row of the base ref id; 0 when there is
	/// no such row or part.
	/// </summary>
	public static int findItemRefParts(int refId, EnumDefine.JobT jobT, EnumDefine.PartsT partsT)
	{
		ItemRefPartsData data = m_ItemRefPartsTraits.m_List.Find(x => x.refID == refId);
		if (data == null)
		{
			return 0;
		}

		int[] ids = null;
		if (jobT == EnumDefine.JobT.WR)
		{
			ids = data.WR;
		}
		else if (jobT == EnumDefine.JobT.AC)
		{
			ids = data.AC;
		}
		else if (jobT == EnumDefine.JobT.WZ)
		{
			ids = data.WZ;
		}

		// The PartsT value is the column index into the job's array. A job other than WR, AC or
		// WZ, or a part past the array, gives 0 rather than an error.
		int index = (int)partsT;
		if (ids == null || index < 0 || index >= ids.Length)
		{
			return 0;
		}
		return ids[index];
	}

	public static ItemSkillData findItemSkillFromId(int id)
	{
		return m_ItemSkillTraits.m_List.Find(x => x.ID == id);
	}

	public static ItemSkillUpgradeInfoData findItemSkillUpgradeInfoFromeId(int id, int level)
	{
		return m_ItemSkillUpgradeInfoTraits.m_List.Find(x => x.ID == id && x.Level == level);
	}

	public static ItmeskilladditionalfeeData findAdditionalfeeInfoFromGrade(int grade)
	{
		return m_ItemSkillAdditionalFeeTraits.m_List.Find(x => x.grade == grade);
	}

	/// <summary>
	/// The stat bonus (percent) of a part's training level; 0 without a row.
	/// </summary>
	public static float findItemTrainingBonusValue(EnumDefine.PartsT partsT, int itemSkillLv)
	{
		// The row must match both the part type and the training level; otherwise the bonus is 0.
		ItemTrainingBonusData data = m_ItemTrainingBonusTraits.m_List.Find(x => x.PartsType == partsT && x.ItemSkillLv == itemSkillLv);
		if (data == null)
		{
			return 0.0f;
		}
		return data.BonusValue;
	}

	/// <summary>
	/// Max level of a part by grade and quality column (quality plus limit breaks); 0 without a row.
	/// </summary>
	public static int findItemPartsMaxLv(int grade, int quality)
	{
		ItemPartsMaxLvData data = m_ItemPartsMaxLvTraits.m_List.Find(x => x.Grade == grade);
		// A quality column outside the row's array gives 0 rather than an index error.
		if (data == null || quality < 0 || quality >= data.Quality.Length)
		{
			return 0;
		}
		return data.Quality[quality];
	}

	/// <summary>
	/// Lowest stat reference level of a part by grade and quality column; 0 without a row.
	/// </summary>
	public static int findItemPartsMinRefLv(int grade, int quality)
	{
		ItemPartsMinRefLvData data = m_ItemPartsMinRefLvTraits.m_List.Find(x => x.Grade == grade);
		if (data == null || quality < 0 || quality >= data.Quality.Length)
		{
			return 0;
		}
		return data.Quality[quality];
	}

	public static int findItemLimitBreakPrice(int limitBreakCnt)
	{
		ItemLimitBreakPriceData data = m_ItemLimitBreakPriceTraits.m_List.Find(x => x.LimitBreakCnt == limitBreakCnt);
		if (data == null)
		{
			return 0;
		}
		return data.GoldPrice;
	}

	public static int GetItemGrowthStoneCheckMinLevel(int grade, EnumDefine.QualityT quality)
	{
		ItemGrowthStoneCheckLevelData data = m_ItemGrowthStoneCheckLevelTraits.m_List.Find(x => x.Grade == grade && x.Quality == quality);
		if (data == null)
		{
			return 0;
		}
		return data.MinLv;
	}

	public static int GetItemGrowthStoneCheckMaxLevel(int grade, EnumDefine.QualityT quality)
	{
		ItemGrowthStoneCheckLevelData data = m_ItemGrowthStoneCheckLevelTraits.m_List.Find(x => x.Grade == grade && x.Quality == quality);
		if (data == null)
		{
			return 0;
		}
		return data.MaxLv;
	}

	public static ItemGainGuideData findItemGainGuideDataByIndex(int index)
	{
		return m_ItemGainGuideTraits.m_List.Find(x => x.Index == index);
	}

	/// <summary>
	/// Adds every guide row of the item id to the list.
	/// </summary>
	public static void GetItemGainGuildList(int id, ref List<ItemGainGuideData> list)
	{
		// Rows are appended without clearing the list first. The caller empties it when it should
		// hold only this item's rows.
		List<ItemGainGuideData> src = m_ItemGainGuideTraits.m_List;
		for (int i = 0; i < src.Count; ++i)
		{
			if (src[i].ID == id)
			{
				list.Add(src[i]);
			}
		}
	}

	// Grade rows with one value per quality (QualityT as the column index); 0 without a value.
	static int GetValueByQuality(int[] values, EnumDefine.QualityT quality)
	{
		// The enum value is the column, so a QualityT of value 2 reads values[2]. A null array or
		// an index out of range gives 0 instead of throwing.
		int index = (int)quality;
		if (values == null || index < 0 || index >= values.Length)
		{
			return 0;
		}
		return values[index];
	}

	public static int findGrowthStoneExpFromId(int grade, EnumDefine.QualityT quality)
	{
		GrowthStoneExpData data = m_GrowthStoneExpTraits.m_List.Find(x => x.grade == grade);
		return data == null ? 0 : GetValueByQuality(data.exp, quality);
	}

	public static int findPartsUpPartsExpFromId(int grade, EnumDefine.QualityT quality)
	{
		PartsUpPartsExpData data = m_PartsUpPartsExpTraits.m_List.Find(x => x.grade == grade);
		return data == null ? 0 : GetValueByQuality(data.exp, quality);
	}

	public static int findPartsUpGrowthPrice(int grade, EnumDefine.QualityT quality)
	{
		PartsUpGrowthPriceData data = m_PartsUpGrowthPriceTraits.m_List.Find(x => x.grade == grade);
		return data == null ? 0 : GetValueByQuality(data.price, quality);
	}

	public static ulong findPartsRankUpAddExpFromId(EnumDefine.QualityT quality)
	{
		PartsRankUpAddExpData data = m_PartsRankUpAddExpTraits.m_List.Find(x => x.Quality == quality);
		// No row for the quality gives 0.
		return data == null ? 0 : data.AddExp;
	}

	/// <summary>
	/// Rank (quality) exp curve of parts; null without a row.
	/// </summary>
	public static PartsRankUpExpData findPartsRankUpExpFromId(EnumDefine.QualityT quality)
	{
		return m_PartsRankUpExpTraits.m_List.Find(x => x.Quality == quality);
	}

	/// <summary>
	/// Level exp curve of parts and pets; null past the last level.
	/// </summary>
	public static EquipExpData findEquipExpFromId(int lv)
	{
		return m_EquipExpTraits.m_List.Find(x => x.Lv == lv);
	}

	/// <summary>
	/// Gold a part of that grade and quality sells for; 0 without a value.
	/// </summary>
	public static int findPartsSellPrice(int grade, EnumDefine.QualityT quality)
	{
		PartsSellPriceData data = m_PartsSellPriceTraits.m_List.Find(x => x.grade == grade);
		return data == null ? 0 : GetValueByQuality(data.sellPrice, quality);
	}

	/// <summary>
	/// Gold for using a material of subQuality on a part of curQuality.
	/// </summary>
	public static int findPartsRankUpPrice(EnumDefine.QualityT curQuality, EnumDefine.QualityT subQuality)
	{
		PartsRankUpPriceData data = m_PartsRankUpPriceTraits.m_List.Find(x => x.Quality == curQuality);
		return data == null ? 0 : GetValueByQuality(data.price, subQuality);
	}

	// The set row of a set id, job and grade; count is the number of set pieces worn (2 or more),
	// and the row's first effect is the 2-piece one.
	static int GetPartsSetEffectIndex(int setId, EnumDefine.JobT jobT, int grade, int count, out PartsSetEffectData data)
	{
		data = m_PartsSetEffectTraits.m_List.Find(x => x.SetID == setId && x.Job == jobT && x.Grade == grade);
		// Two pieces select the row's first effect, so count 2 gives index 0 and count 4 gives
		// index 2. Count 0 or 1 gives a negative index and no effect.
		int index = count - 2;
		if (data == null || index < 0 || index >= data.SetEffID.Length)
		{
			// data is cleared on every miss, so the callers only need to test data and not the
			// returned index.
			data = null;
			return -1;
		}
		return index;
	}

	/// <summary>
	/// The option id of the set effect for that many pieces, or -1 when there is none.
	/// </summary>
	public static int GetPartsSetEffectID(int setId, EnumDefine.JobT jobT, int grade, int count)
	{
		PartsSetEffectData data = null;
		int index = GetPartsSetEffectIndex(setId, jobT, grade, count, out data);
		if (data == null)
		{
			return -1;
		}
		return data.SetEffID[index];
	}

	/// <summary>
	/// The value of the set effect for that many pieces, or 0 when there is none.
	/// </summary>
	public static float GetPartsSetEffectValue(int setId, EnumDefine.JobT jobT, int grade, int count)
	{
		PartsSetEffectData data = null;
		int index = GetPartsSetEffectIndex(setId, jobT, grade, count, out data);
		if (data == null)
		{
			return 0.0f;
		}
		return data.SetEffValue[index];
	}

	public static OptListData findOptListData(int index)
	{
		return m_OptListTraits.m_List.Find(x => x.Index == index);
	}

	public static OptMainOptAttData findOptMainOptAttData(int id)
	{
		return m_OptMainOptAttTraits.m_List.Find(x => x.ID == id);
	}

	public static OptMainOptDefData findOptMainOptDefData(int id)
	{
		return m_OptMainOptDefTraits.m_List.Find(x => x.ID == id);
	}

	/// <summary>
	/// The option row of a job's part: the id is the item sub type.
	/// </summary>
	public static OptPartsListData findOptPartsListData(EnumDefine.JobT jobT, int id, EnumDefine.PartsT partsT)
	{
		BaseTraits<OptPartsListData> traits = GetJobTable(m_OptPartsListTraits, jobT);
		if (traits == null)
		{
			return null;
		}
		// The row must match both the sub type and the part, and the first such row is returned.
		return traits.m_List.Find(x => x.ID == id && x.Parts == partsT);
	}

	public static RuneOptionData findRuneOptionData(int id)
	{
		return m_RuneOptionTraits.m_List.Find(x => x.ID == id);
	}

	public static RuneSlotOpenData findRuneSlotOpenData(int slotNum, int grade, EnumDefine.QualityT quality)
	{
		return m_RuneSlotOpenTraits.m_List.Find(x => x.SlotNum == slotNum && x.Grade == grade && x.QualityT == quality);
	}

	public static RuneLiftData findRuneLiftData(EnumDefine.ItemT itemT, EnumDefine.QualityT quality)
	{
		return m_RuneLiftTraits.m_List.Find(x => x.ItemT == itemT && x.QualityT == quality);
	}

	public static RuneSynthesisProbData findRuneSynthesisProbData(EnumDefine.QualityT quality)
	{
		return m_RuneSynthesisProbTraits.m_List.Find(x => x.Quality == quality);
	}

	public static CostumePartsopt_wp fineCostumePartsopt_wpFromId(int id)
	{
		return m_CostumePartsOptWPTraits.m_List.Find(x => x.ID == id);
	}

	public static CostumePartsopt_hm fineCostumePartsopt_hmFromId(int id)
	{
		return m_CostumePartsOptHMTraits.m_List.Find(x => x.ID == id);
	}

	public static CostumePartsopt_up fineCostumePartsopt_upFromId(int id)
	{
		return m_CostumePartsOptUPTraits.m_List.Find(x => x.ID == id);
	}

	public static CostumePartsopt_lw fineCostumePartsopt_lwFromId(int id)
	{
		return m_CostumePartsOptLWTraits.m_List.Find(x => x.ID == id);
	}

	public static CostumePartsopt_bk fineCostumePartsopt_bkFromId(int id)
	{
		return m_CostumePartsOptBKTraits.m_List.Find(x => x.ID == id);
	}

	public static CostumeOptlist fineCostumeOptionFromId(int id)
	{
		return m_CostumeOptTraits.m_List.Find(x => x.ID == id);
	}

	//==========================================================================================
	// Shop and events
	//==========================================================================================

	public static ShopData findIfShopDataFromId(int id)
	{
		return m_ShopTraits.m_List.Find(x => x.ID == id);
	}

	public static List<ShopData> GetShopDataList()
	{
		return m_ShopTraits.m_List;
	}

	/// <summary>
	/// The shop goods of the costumes open to a job, in a new list.
	/// </summary>
	public static List<ShopData> findOpenCostumeData(EnumDefine.JobT jobT)
	{
		// A new list is built on every call, and it is empty when the job has no open costume. A
		// shop id with no ShopData row is left out without a log.
		List<ShopData> list = new List<ShopData>();
		List<OpenCostumeData> src = m_OpenCostumeTraits.m_List;
		for (int i = 0; i < src.Count; ++i)
		{
			if (src[i].JobT != jobT)
			{
				continue;
			}
			ShopData shopData = findIfShopDataFromId(src[i].ShopID);
			if (shopData != null)
			{
				list.Add(shopData);
			}
		}
		return list;
	}

	public static PackageItemData findPackageItemData(int id)
	{
		return m_PackageItemTraits.m_List.Find(x => x.ID == id);
	}

	/// <summary>
	/// Ruby price of the buyCount-th purchase of a step-up gacha; 0 without a row.
	/// </summary>
	public static int GetStepUpGachaRuby(EnumDefine.StepUpGachaT type, int buyCount)
	{
		// Step is matched to buyCount exactly, so a count past the last step of the type gives 0.
		StepUpGachaData data = m_StepUpGachaTraits.m_List.Find(x => x.Type == type && x.Step == buyCount);
		if (data == null)
		{
			return 0;
		}
		return data.Ruby;
	}

	public static MiniShopBuffData findIfMiniShopBuffDataFromId(int id)
	{
		return m_MiniShopBuffTraits.m_List.Find(x => x.ID == id);
	}

	public static MiniShopBlessingBuffData findIfMiniShopBlessingBuffDataFromId(int id)
	{
		return m_MiniShopBlessingBuffTraits.m_List.Find(x => x.ID == id);
	}

	public static List<MiniShopBlessingBuffData> GetMiniShopBlessingBuffDataList()
	{
		return m_MiniShopBlessingBuffTraits.m_List;
	}

	public static RouletteRewardData fineRouletteDataFromId(int id)
	{
		return m_RouletteRewardTraits.m_List.Find(x => x.ID == id);
	}

	public static List<RouletteRewardData> GetRouletteRewardList()
	{
		return m_RouletteRewardTraits.m_List;
	}

	public static ComeBackRewardData findComeBackRewardData(int id)
	{
		return m_ComeBackRewardTraits.m_List.Find(x => x.ID == id);
	}

	public static List<DailyEventData> GetDailyEventDataList()
	{
		return m_DailyEventTraits.m_List;
	}

	public static Event100thDayRewardData findEvent100thDayRewardData(int id)
	{
		return m_Event100thDayRewardTraits.m_List.Find(x => x.ID == id);
	}

	public static List<Event100thDayRewardData> GetEvent100thDayRewardDataList()
	{
		return m_Event100thDayRewardTraits.m_List;
	}

	public static ChallengeModeData findChallengeModeData(int id)
	{
		return m_ChallengeModeTraits.m_List.Find(x => x.ID == id);
	}

	public static List<ChallengeModeData> GetChallengeModeDataList()
	{
		return m_ChallengeModeTraits.m_List;
	}

	//==========================================================================================
	// Heroes and skills
	//==========================================================================================

	// A per-job table, or null for a job outside the tables.
	static T GetJobTable<T>(T[] tables, EnumDefine.JobT jobT) where T : class
	{
		int index = (int)jobT;
		// An enum value outside the array gives null. Before init the entry inside the array is
		// still null as well.
		if (index < 0 || index >= tables.Length)
		{
			return null;
		}
		return tables[index];
	}

	public static ChBasicStatData findChBasicStatFromId(int lv)
	{
		return m_ChBasicStatTraits.m_List.Find(x => x.LV == lv);
	}

	public static ChExpData findChExpFromId(int lv)
	{
		return m_ChExpTraits.m_List.Find(x => x.Lv == lv);
	}

	/// <summary>
	/// A part's stat at a level for a job; 0 without a row.
	/// </summary>
	public static float findChPartsStatFromId(int lv, EnumDefine.JobT jobT, EnumDefine.PartsT partsT)
	{
		ChPartsStatData data = m_ChPartsStatTraits.m_List.Find(x => x.LV == lv);
		if (data == null)
		{
			return 0.0f;
		}

		float[] stats = null;
		if (jobT == EnumDefine.JobT.WR)
		{
			stats = data.WR_Stat;
		}
		else if (jobT == EnumDefine.JobT.AC)
		{
			stats = data.AC_Stat;
		}
		else if (jobT == EnumDefine.JobT.WZ)
		{
			stats = data.WZ_Stat;
		}

		// The PartsT value is the column index into the job's stat array. A job other than WR, AC
		// or WZ, or a part past the array, gives 0.
		int index = (int)partsT;
		if (stats == null || index < 0 || index >= stats.Length)
		{
			return 0.0f;
		}
		return stats[index];
	}

	/// <summary>
	/// The face texture name of a job, eyes open or closed; string.Empty without a row.
	/// </summary>
	public static string findChFaceData(int faceIndex, EnumDefine.JobT jobT, bool bOpen)
	{
		ChFaceData data = m_ChFaceTraits.m_List.Find(x => x.ID == faceIndex);
		if (data == null)
		{
			return string.Empty;
		}

		if (jobT == EnumDefine.JobT.WR)
		{
			return bOpen == true ? data.WR_O : data.WR_C;
		}
		if (jobT == EnumDefine.JobT.AC)
		{
			return bOpen == true ? data.AC_O : data.AC_C;
		}
		if (jobT == EnumDefine.JobT.WZ)
		{
			return bOpen == true ? data.WZ_O : data.WZ_C;
		}
		return string.Empty;
	}

	/// <summary>
	/// The hair sprite of a job for a 1-based customize index; string.Empty without a row.
	/// </summary>
	public static string findChHairUIData(int index, EnumDefine.JobT jobT)
	{
		ChHairFaceUIData data = m_ChHairFaceUITraits.m_List.Find(x => x.ID == index);
		if (data == null)
		{
			return string.Empty;
		}

		if (jobT == EnumDefine.JobT.WR)
		{
			return data.WR_Hair;
		}
		if (jobT == EnumDefine.JobT.AC)
		{
			return data.AC_Hair;
		}
		if (jobT == EnumDefine.JobT.WZ)
		{
			return data.WZ_Hair;
		}
		return string.Empty;
	}

	/// <summary>
	/// The face sprite of a job for a 1-based customize index; string.Empty without a row.
	/// </summary>
	public static string findChFaceUIData(int index, EnumDefine.JobT jobT)
	{
		ChHairFaceUIData data = m_ChHairFaceUITraits.m_List.Find(x => x.ID == index);
		if (data == null)
		{
			return string.Empty;
		}

		if (jobT == EnumDefine.JobT.WR)
		{
			return data.WR_Face;
		}
		if (jobT == EnumDefine.JobT.AC)
		{
			return data.AC_Face;
		}
		if (jobT == EnumDefine.JobT.WZ)
		{
			return data.WZ_Face;
		}
		return string.Empty;
	}

	/// <summary>
	/// Number of customize rows that have a hair sprite.
	/// </summary>
	public static int GetChHairUIDataNum()
	{
		// A row counts when at least one job has a hair sprite in it.
		return m_ChHairFaceUITraits.m_List.FindAll(x => string.IsNullOrEmpty(x.WR_Hair) == false || string.IsNullOrEmpty(x.AC_Hair) == false || string.IsNullOrEmpty(x.WZ_Hair) == false).Count;
	}

	/// <summary>
	/// Number of customize rows that have a face sprite.
	/// </summary>
	public static int GetChFaceUIDataNum()
	{
		// A row counts when at least one job has a face sprite in it.
		return m_ChHairFaceUITraits.m_List.FindAll(x => string.IsNullOrEmpty(x.WR_Face) == false || string.IsNullOrEmpty(x.AC_Face) == false || string.IsNullOrEmpty(x.WZ_Face) == false).Count;
	}

	public static SkillBaseData findSkillBaseFromId(int id)
	{
		return m_SkillBaseTraits.m_List.Find(x => x.ID == id);
	}

	public static SkillBaseData findSkillBaseFromEnumID(EnumDefine.SkillID skillID, int lv)
	{
		return m_SkillBaseTraits.m_List.Find(x => x.EnumID == skillID && x.Lv == lv);
	}

	/// <summary>
	/// Every level row of a skill in table order, in a new list (empty when there is none).
	/// </summary>
	public static List<SkillBaseData> findSkillBaseListFromEnumID(EnumDefine.SkillID skillID)
	{
		// The result is never null; an unknown skill gives an empty list.
		return m_SkillBaseTraits.m_List.FindAll(x => x.EnumID == skillID);
	}

	public static SkillTreeJobData findSkillTreeJobFromId(EnumDefine.JobT jobT, int skillTreeId)
	{
		SkillTreeJobTraits traits = GetJobTable(m_SkillTreeJobTraits, jobT);
		if (traits == null)
		{
			return null;
		}
		return traits.m_List.Find(x => x.SkillTreeID == skillTreeId);
	}

	/// <summary>
	/// The job's skill tree row at a position of its table.
	/// </summary>
	public static SkillTreeJobData findSkillTreeJobFromNum(EnumDefine.JobT jobT, int num)
	{
		SkillTreeJobTraits traits = GetJobTable(m_SkillTreeJobTraits, jobT);
		// num is a position in table order, not a skill tree id. A value outside 0..Count-1 gives
		// null.
		if (traits == null || num < 0 || num >= traits.m_List.Count)
		{
			return null;
		}
		return traits.m_List[num];
	}

	public static int GetNumSkillTreeJobFromId(EnumDefine.JobT jobT)
	{
		SkillTreeJobTraits traits = GetJobTable(m_SkillTreeJobTraits, jobT);
		return traits == null ? 0 : traits.m_List.Count;
	}

	/// <summary>
	/// The skill base id of a job's skill at a level (from 1); 0 when the level does not exist.
	/// </summary>
	public static int GetSkillBaseID(EnumDefine.JobT jobT, int skillTreeId, int lv)
	{
		SkillTreeJobData data = findSkillTreeJobFromId(jobT, skillTreeId);
		// lv 1 reads SkillBaseID[0], and lv equal to the array length reads the last entry. Any
		// level outside that range gives 0.
		if (data == null || lv < 1 || lv > data.SkillBaseID.Length)
		{
			return 0;
		}
		return data.SkillBaseID[lv - 1];
	}

	public static PartsJobSrcData findPartsJobSrcFromId(EnumDefine.JobT jobT, int partsId)
	{
		PartsJobSrcTraits traits = GetJobTable(m_PartsJobSrcTraits, jobT);
		if (traits == null)
		{
			return null;
		}
		return traits.m_List.Find(x => x.ID == partsId);
	}

	/// <summary>
	/// The job's parts source by its row number (PartsJobSrcData.Count).
	/// </summary>
	public static PartsJobSrcData findPartsJobSrcFromCount(EnumDefine.JobT jobT, int count)
	{
		PartsJobSrcTraits traits = GetJobTable(m_PartsJobSrcTraits, jobT);
		if (traits == null)
		{
			return null;
		}
		// Count is the row number assigned while loading, which restarts at 0 for each job's file.
		return traits.m_List.Find(x => x.Count == count);
	}

	public static int GetNumPartsJobSrcFromId(EnumDefine.JobT jobT)
	{
		PartsJobSrcTraits traits = GetJobTable(m_PartsJobSrcTraits, jobT);
		return traits == null ? 0 : traits.m_List.Count;
	}

	//==========================================================================================
	// Monsters
	//==========================================================================================

	public static MobListData findMobListFromId(int id)
	{
		return m_MobListTraits.m_List.Find(x => x.ID == id);
	}

	public static MobRefData findMobRefFromId(int id)
	{
		return m_MobRefTraits.m_List.Find(x => x.ID == id);
	}

	public static MobBasicStatData findMobBasicStatFromId(int lv)
	{
		return m_MobBasicStatTraits.m_List.Find(x => x.LV == lv);
	}

	//==========================================================================================
	// Pets
	//==========================================================================================

	public static PetData findPetData(int id, int grade)
	{
		return m_PetTraits.m_List.Find(x => x.ID == id && x.Grade == grade);
	}

	public static PetSkillData findPetSkillData(int id)
	{
		return m_PetSkillTraits.m_List.Find(x => x.ID == id);
	}

	public static PetSkillLibData findPetSkillLibData(int id)
	{
		return m_PetSkillLibTraits.m_List.Find(x => x.ID == id);
	}

	public static List<PetSummonData> GetPetSummonDataList()
	{
		return m_PetSummonTraits.m_List;
	}

	public static PetSummonData findPetSummonDataByID(int id)
	{
		return m_PetSummonTraits.m_List.Find(x => x.ID == id);
	}

	public static PetUpgradeData findPetUpgradeData(int id, int grade)
	{
		return m_PetUpgradeTraits.m_List.Find(x => x.ID == id && x.Grade == grade);
	}

	/// <summary>
	/// Growth exp given by a pet used as material, by its grade and quality.
	/// </summary>
	public static int findPetGrowthExpByPetData(int grade, EnumDefine.QualityT quality)
	{
		PetGrowthExpData data = m_PetGrowthExpByPetTraits.m_List.Find(x => x.grade == grade);
		return data == null ? 0 : GetValueByQuality(data.exp, quality);
	}

	/// <summary>
	/// Growth exp given by a growth resource item, by its grade and quality.
	/// </summary>
	public static int findPetGrowthExpByResourceData(int grade, EnumDefine.QualityT quality)
	{
		PetGrowthExpData data = m_PetGrowthExpByResourceTraits.m_List.Find(x => x.grade == grade);
		return data == null ? 0 : GetValueByQuality(data.exp, quality);
	}

	public static int findPetGrowthPriceByPetData(int grade, EnumDefine.QualityT quality)
	{
		PetGrowthPriceData data = m_PetGrowthPriceByPetTraits.m_List.Find(x => x.grade == grade);
		return data == null ? 0 : GetValueByQuality(data.price, quality);
	}

	public static int findPetGrowthPriceByResourceData(int grade, EnumDefine.QualityT quality)
	{
		PetGrowthPriceData data = m_PetGrowthPriceByResourceTraits.m_List.Find(x => x.grade == grade);
		return data == null ? 0 : GetValueByQuality(data.price, quality);
	}

	//==========================================================================================
	// PvP
	//==========================================================================================

	public static PvpExpData findPvpExpFromId(int lv)
	{
		return m_PvpExpTraits.m_List.Find(x => x.Lv == lv);
	}

	/// <summary>
	/// The tier row of a ranking and score: a row whose score range (Min..Max) holds the score and
	/// whose ranking range (RankMin..RankMax, unused when both are 0) holds the ranking; failing
	/// that, the first row whose score range holds the score.
	/// </summary>
	public static PvpRankRewardData findPvp11RankRewardData(int rank, int score)
	{
		List<PvpRankRewardData> list = m_Pvp11RankRewardTraits.m_List;
		PvpRankRewardData byScore = null;
		for (int i = 0; i < list.Count; ++i)
		{
			PvpRankRewardData data = list[i];
			if (score < data.Min || score > data.Max)
			{
				continue;
			}
			// RankMin and RankMax both 0 mark a row that has only a score range. A row with a
			// ranking range that does not hold the ranking is skipped entirely and is never used
			// as the fallback.
			bool bNoRankRange = data.RankMin == 0 && data.RankMax == 0;
			if (bNoRankRange == false && rank >= data.RankMin && rank <= data.RankMax)
			{
				// A row that matches both ranges wins at once, even over an earlier score-only
				// row. Example: row A has score 1000..1999 and rank 0..0, row B has score
				// 1000..1999 and rank 1..10. Rank 5 with score 1500 gives B, and rank 50 with
				// score 1500 gives A. Score 2500 matches neither and gives null. Both ranges
				// include their ends.
				return data;
			}
			if (bNoRankRange == true && byScore == null)
			{
				byScore = data;
			}
		}
		return byScore;
	}

	public static PvpRankRewardData findPvp11RankRewardDataFromId(int id)
	{
		return m_Pvp11RankRewardTraits.m_List.Find(x => x.ID == id);
	}

	public static List<PvpRankRewardData> GetPvp11RankRewardDataList()
	{
		return m_Pvp11RankRewardTraits.m_List;
	}

	public static PvpPointRewardData findPvp11PointRewardID(int id)
	{
		return m_Pvp11PointRewardTraits.m_List.Find(x => x.ID == id);
	}

	public static PvpPointRewardData findPvp33PointRewardID(int id)
	{
		return m_Pvp33PointRewardTraits.m_List.Find(x => x.ID == id);
	}

	public static List<PvpPointRewardData> GetPvp11PointRewardDataList()
	{
		return m_Pvp11PointRewardTraits.m_List;
	}

	public static List<PvpPointRewardData> GetPvp33PointRewardDataList()
	{
		return m_Pvp33PointRewardTraits.m_List;
	}

	public static List<IfTowerWeekRewardData> GetPvpPrivateWeekRewardDataList()
	{
		return m_PvpPrivateWeekRewardTraits.m_List;
	}

	public static List<IfTowerWeekRewardData> GetPvpTeamWeekRewardDataList()
	{
		return m_PvpTeamWeekRewardTraits.m_List;
	}

	//==========================================================================================
	// Missions and story
	//==========================================================================================

	/// <summary>
	/// A mission id is its mission tree; level n (from 1) is the tree's n-th base mission.
	/// bShowLog false is for levels that may not exist (the next level of a finished track).
	/// </summary>
	public static MissionBaseData findMissionBaseDataFromId(int missionId, int missionLv, bool bShowLog = true)
	{
		MissionBaseData data = null;
		MissionTreeData tree = findMissionTreeDataFromId(missionId);
		// The level is 1-based, so level 1 reads MissionBaseID[0]. Level 0, or a level past the
		// tree's length, is a miss.
		if (tree != null && missionLv >= 1 && missionLv <= tree.MissionBaseID.Length)
		{
			int baseId = tree.MissionBaseID[missionLv - 1];
			// A base id of 0 or less marks an empty slot of the tree and counts as a miss.
			if (baseId > 0)
			{
				data = m_MissionBaseTraits.m_List.Find(x => x.ID == baseId);
			}
		}

		// A miss is logged only when bShowLog is set; either way the result is null.
		if (data == null && bShowLog == true)
		{
			SDebug.Log("Not Found MissionBaseData : " + missionId + ", Lv : " + missionLv);
		}
		return data;
	}

	public static MissionTreeData findMissionTreeDataFromId(int id)
	{
		return m_MissionTreeTraits.m_List.Find(x => x.ID == id);
	}

	public static List<MissionTreeData> GetMissionTreeDataList()
	{
		return m_MissionTreeTraits.m_List;
	}

	public static StoryActorData findStoryActorData(int id)
	{
		return m_StoryActorTraits.m_List.Find(x => x.ID == id);
	}

	/// <summary>
	/// The steps of a story in table order, in a new list.
	/// </summary>
	public static List<StoryModeData> findStoryModeData(int id)
	{
		// The result is never null; an unknown story id gives an empty list.
		return m_StoryModeTraits.m_List.FindAll(x => x.ID == id);
	}

	//==========================================================================================
	// Guild and siege
	//==========================================================================================

	public static GuildMemberAuthorityInfoData GetGuildMemberAuthorityInfoData(EnumDefine.GuildAuthorityT authority)
	{
		return m_GuildMemberAuthorityInfoTraits.m_List.Find(x => x.Authority == authority);
	}

	public static GuildLevelInfoData GetGuildLevelInfoData(int lv)
	{
		return m_GuildLevelInfoTraits.m_List.Find(x => x.Lv == lv);
	}

	public static int MaxGuildLevel()
	{
		// An empty table gives 0. The level comes from the rows, not from how many rows there are.
		int max = 0;
		List<GuildLevelInfoData> list = m_GuildLevelInfoTraits.m_List;
		for (int i = 0; i < list.Count; ++i)
		{
			if (list[i].Lv > max)
			{
				max = list[i].Lv;
			}
		}
		return max;
	}

	public static GuildMemberLevelInfoData GetGuildMemberLevelInfoData(int lv)
	{
		return m_GuildMemberLevelInfoTraits.m_List.Find(x => x.Lv == lv);
	}

	/// <summary>
	/// The member-size level whose member cap is the guild's cap.
	/// </summary>
	public static GuildMemberLevelInfoData GetGuildMemberLevelInfoDataFromMemberCount(int memberCount)
	{
		// The member cap has to match exactly. A count that falls between two levels' caps finds
		// no row and gives null.
		return m_GuildMemberLevelInfoTraits.m_List.Find(x => x.MemberCnt == memberCount);
	}

	public static int GetMaxGuildMemberLevel()
	{
		// An empty table gives 0. The level comes from the rows, not from how many rows there are.
		int max = 0;
		List<GuildMemberLevelInfoData> list = m_GuildMemberLevelInfoTraits.m_List;
		for (int i = 0; i < list.Count; ++i)
		{
			if (list[i].Lv > max)
			{
				max = list[i].Lv;
			}
		}
		return max;
	}

	public static GuildSkillBaseData findGuildSkillBaseData(int id)
	{
		return m_GuildSkillBaseTraits.m_List.Find(x => x.ID == id);
	}

	public static GuildSkillTreeData findGuildSkillTreeData(int skillTreeId)
	{
		return m_GuildSkillTreeTraits.m_List.Find(x => x.SkillTreeID == skillTreeId);
	}

	public static List<GuildSkillTreeData> GetGuildSkillTreeDataList()
	{
		return m_GuildSkillTreeTraits.m_List;
	}

	/// <summary>
	/// The guild skill base id of a guild skill at a level (from 1); 0 when the level does not
	/// exist.
	/// </summary>
	public static int GetGuildSkillBaseID(int skillTreeId, int lv)
	{
		GuildSkillTreeData data = findGuildSkillTreeData(skillTreeId);
		// This follows the same 1-based rule as GetSkillBaseID: lv 1 reads SkillBaseID[0], and
		// anything outside the array gives 0.
		if (data == null || lv < 1 || lv > data.SkillBaseID.Length)
		{
			return 0;
		}
		return data.SkillBaseID[lv - 1];
	}

	public static GVGSiegeFormationData findGVGSiegeFormationDataFromIndex(int index)
	{
		return m_GVGSiegeFormationTraits.m_List.Find(x => x.Index == index);
	}

	public static GVGSiegeFormationData findGVGSiegeFormationData(int formId, int formLv)
	{
		return m_GVGSiegeFormationTraits.m_List.Find(x => x.FromId == formId && x.FormLv == formLv);
	}

	public static GVGSiegeBuffData findGVGSiegeBuffData(int index)
	{
		return m_GVGSiegeBuffTraits.m_List.Find(x => x.Index == index);
	}

	public static List<GVGSiegeBuffData> GetGVGSiegeBuffDataList()
	{
		return m_GVGSiegeBuffTraits.m_List;
	}

	/// <summary>
	/// The daily reward row of a siege result (row id = result value).
	/// </summary>
	public static GvGSiegeDailyRewardData findSiegeDailyRewardData(EnumDefine.GVGSiegeResultT resultT)
	{
		// The enum's integer value is matched against the row ID, so the table's IDs must follow
		// the values of GVGSiegeResultT.
		return m_GvGSiegeDailyRewardTraits.m_List.Find(x => x.ID == (int)resultT);
	}

	public static List<GvGSiegeMonthlyRewardData> GetGvGSiegeMonthlyRewardDataList()
	{
		return m_GvGSiegeMonthlyRewardTraits.m_List;
	}

	/// <summary>
	/// The text id of the dummy defenders' name for a guild level; 0 without a row.
	/// </summary>
	public static int findSiegeDummyName(int guildLv)
	{
		GvGSiegeDummyData data = m_GvGSiegeDummyTraits.m_List.Find(x => x.GuildLv == guildLv);
		if (data == null)
		{
			return 0;
		}
		return data.DummyNameTextId;
	}
}
