/// <summary>
/// Shared value types of the game: every enum that more than one class uses, and the lookup tables
/// indexed by them (text ids, sprite and atlas names). Many of these numbers are also table cells
/// or server fields, so a value must not be changed without the data that carries it.
/// Conventions: None is -1 where the code keeps it as "nothing chosen", Min is the first real
/// value, Max (or MAX, Length) is the count that arrays and loops are sized by. Where the code
/// spells one member several ways, the spellings are aliases of one value.
/// </summary>
public static class EnumDefine
{
	/// <summary>
	/// Hero class. Every per-job array is indexed by it, from Min (the warrior, 0) to Max - 1.
	/// NONE is used as the job count in one loop, so it equals Max. Active and ActiveNoBullet are
	/// item-table values meaning "the job the player is using", never a hero's own job.
	/// </summary>
	public enum JobT
	{
		None = -1,
		Min = 0,
		WR = Min,
		Warrior = WR,
		WARRIOR = WR,
		Knight = WR,
		KG = WR,
		Difender = WR,
		NUL = WR,
		AC,
		Archer = AC,
		ACHER = AC,
		WZ,
		Wizard = WZ,
		WIZARD = WZ,
		Max,
		MAX = Max,
		NONE = Max,
		Active,
		ActiveNoBullet,
	}

	/// <summary>
	/// Content a game is started in. Min is the story stage, which the code also calls NORMAL,
	/// STAGE, STORY, SINGLE, PARTY and so on. PlayerDataManager keeps one first-entry flag per
	/// mode in an array of Max entries, so every mode a game can be started in lies below Max.
	/// </summary>
	public enum GameModeT
	{
		None = -1,
		// The plain story stage's mode, as the cinema triggers (CinemaTrig_002-004) compare it
		// with the running mode: the wait room starts a normal stage with Min. As None (-1) it
		// never matched, and a stage's closing story never played on its first clear.
		eNone = 0,
		Min = 0,
		NORMAL = Min,
		STAGE = Min,
		STAGE_NORMAL = Min,
		STORY = Min,
		SINGLE = Min,
		PveSingle = Min,
		DUNGEON = Min,
		UNLIMITED = Min,
		PARTY = Min,
		RAID,
		ADVENT,
		DAILY,
		TRAINING,
		POSADVENT,
		INFINITY_TOWER,
		PVP_PRIVATE,
		PVP_TEAM,
		GVG,
		GVG_SIEGE,
		TUTORIAL,
		Max,
	}

	/// <summary>
	/// Reaction a hit causes on the target. Min is a plain hit without reaction.
	/// </summary>
	public enum AttackedEffT
	{
		None = -1,
		Min = 0,
		NORMAL = Min,
		STF,
		STIFF = STF,
		SLD,
		SLIDE = SLD,
		DWN,
		KNOCK_DOWN = DWN,
		STN,
		STUN = STN,
		CRS,
		CR_STF = CRS,
		Weak,
	}

	/// <summary>
	/// Option (stat bonus) kinds of parts, runes, skills and set effects. The value is the option
	/// id of the item and option tables. Heroes sum every option from POINT to Max - 1, and
	/// m_OptTTextID and m_OptTPvp hold one entry per option.
	/// </summary>
	public enum OptT
	{
		None = -1,
		POINT = 0,
		HPU,
		MPU,
		HPA,
		MPA,
		HP_PTUP,
		MP_PTUP,
		ATTR,
		DEFR,
		CR,
		CRR,
		CDR,
		CDRR,
		HITR,
		DOGR,
		ASR,
		MSR,
		DRR,
		EL_DRR,
		TT_DRR,
		Attack_Rng,
		ND_UPR,
		PD_UPR,
		ID_UPR,
		FD_UPR,
		TD_UPR,
		ND_DOWNR,
		PD_DOWNR,
		ID_DOWNR,
		FD_DOWNR,
		TD_DOWNR,
		TYPE_DAMAGE_UP,
		TYPE_RESIST_ALL,
		Attribute_Def,
		Poison_Def,
		Icing_Def,
		Burning_Def,
		Holy_Def,
		Poison_Resist,
		Icing_Resist,
		Burning_Resist,
		Holy_Resist,
		HPU_PVP,
		ATTR_PVP,
		DEFR_PVP,
		WR_CD_PS,
		WR_CD_SW,
		WR_CD_FC,
		WR_CD_WW,
		WR_CD_SD,
		WR_CD_CW,
		WR_CD_FS,
		WR_CD_EW,
		WR_BU_PS,
		WR_BU_SW,
		WR_BU_FC,
		WR_BU_WW,
		WR_BU_SD,
		WR_BU_CW,
		WR_BU_FS,
		WR_BU_EW,
		WR_NA_STUNR,
		AC_CD_MS,
		AC_CD_AS,
		AC_CD_ES,
		AC_CD_PB,
		AC_CD_LT,
		AC_CD_FS,
		AC_CD_HS,
		AC_CD_MB,
		AC_BU_MS,
		AC_BU_AS,
		AC_BU_ES,
		AC_BU_PB,
		AC_BU_LT,
		AC_BU_FS,
		AC_BU_HS,
		AC_BU_MB,
		AC_NA_PIERCER,
		WZ_CD_EB,
		WZ_CD_PB,
		WZ_CD_MT,
		WZ_CD_TS,
		WZ_CD_BZ,
		WZ_CD_HL,
		WZ_CD_BC,
		WZ_CD_CS,
		WZ_BU_EB,
		WZ_BU_PB,
		WZ_BU_MT,
		WZ_BU_TS,
		WZ_BU_BZ,
		WZ_BU_HL,
		WZ_BU_BC,
		WZ_BU_CS,
		WZ_NA_4CHAINR,
		MF_PS_TD,
		MF_SD_IC,
		MF_FC_FR,
		MF_MS_IC,
		MF_ES_TD,
		MF_AS_PS,
		MF_EB_FR,
		DW_MP_ALL,
		DW_MP_PS,
		DW_MP_IC,
		DW_MP_FR,
		DW_MP_TD,
		RUP_BR_PS,
		RUP_BR_FR,
		RUP_BR_CS,
		RUP_BR_ETR,
		RUP_BR_FER,
		RUP_BR_VAN,
		RUP_BR_SLC,
		RUP_BR_BOD,
		RUP_BR_BLD,
		RUP_BR_STN,
		RUP_BR_ALB,
		RUP_BR_SLW,
		RUP_BR_POS,
		RUP_BR_BOW,
		RUP_BR_FGT,
		RUP_BR_BOA,
		RUP_BR_CHM,
		RUP_BR_ATH,
		RUP_BR_MCU,
		RUP_BR_NMB,
		RUP_BR_NMR,
		RUP_BR_UDD,
		RUP_BR_GDG,
		RUP_BR_HNG,
		RS_HPUP,
		RS_DT_UP,
		RS_CT_DOWNR,
		RS_CT_RT,
		BR_RAID001_SPECIAL_ATT,
		Max,
		MAX = Max,
	}

	/// <summary>
	/// Equip slot of a hero. The first nine are the normal slots (weapon, helm, face, upper, lower,
	/// back, pendant, two rings); the costume slots are the first six of them, so MAX_COSTUME is the
	/// pendant slot that follows them. Equip arrays hold Max entries, and the "not equipped" value
	/// None equals Max, as the slot loop in HttpHandler2.WaitFor_AdventEnd counts up to it. Sub parts are kept
	/// apart from 100 to 102, one slot per job.
	/// </summary>
	public enum ChEquipT
	{
		Min = 0,
		NORMAL = Min,
		Weapon = Min,
		HM,
		FC,
		UP,
		LW,
		BK,
		MAX_COSTUME,
		RG1,
		Accessory_RG1_TopShow = RG1,
		RG2,
		Accessory_RG2_TopShow = RG2,
		YELLOWRUNE,
		VIOLETRUNE,
		WING,
		PET,
		TITLE,
		COMMON01,
		Max,
		None = Max,
		SUBPARTS = 100,
		SubParts_Min = SUBPARTS,
		SubParts_1 = SubParts_Min,
		SubPartsAC,
		SubPartsWZ,
		SubParts_3 = SubPartsWZ,
	}

	/// <summary>
	/// Costume slots, the first six equip slots (ChEquipT Min to BK index the costume arrays).
	/// </summary>
	public enum ChCostumeEquipT
	{
		Max = (int)ChEquipT.MAX_COSTUME,
	}

	/// <summary>
	/// Active skills, as the EnumID column of the skill base table. The warrior's first skill
	/// (PowerSlash) is registered under Min.
	/// </summary>
	public enum SkillID
	{
		None = -1,
		Min = 0,
		POWER_SLASH = Min,
		SHOCK_WAVE,
		FATAL_CIRCLE,
		WHIRL_WIND,
		SHADOW_DANCE,
		CRY_OF_WARRIOR,
		FREEZE_SLASH,
		ELECTRIC_WIND,
		MULTI_SHOT,
		ARROW_SHOWER,
		EXIT_SHOT,
		PHOENIX_BOMB,
		LEOPARD_TECH,
		FLAME_SHOT,
		HAIL_SHOWER,
		MEDUSA_BOMB,
		ENERGY_BALL,
		POISON_BALL,
		METEO,
		THUNDER_STORM,
		BLIZZARD,
		HEAL,
		BLESS_CIRCLE,
		CURSE,
		HALF_CIRCLE,
		RUSH_COOL_DOWN,
	}

	/// <summary>
	/// Base stats of a character. Min is the current HP, which the code reads to test for death.
	/// </summary>
	public enum BaseStatT
	{
		Min = 0,
		HP = Min,
		MHP,
		MP,
		MMP,
		MPC,
		ATT,
		DEF,
		MS,
		Max,
	}

	/// <summary>
	/// Damage attribute. Min is the plain attribute (also CM); the four elements follow, in the
	/// order of m_AttributeTNames.
	/// </summary>
	public enum DmgAttT
	{
		None = -1,
		Min = 0,
		CM = Min,
		PS,
		IC,
		FR,
		TD,
		Max,
	}

	/// <summary>
	/// Item type, the Type column of the item table. Min is a normal equipment part.
	/// </summary>
	public enum ItemT
	{
		None = -1,
		Min = 0,
		Parts = Min,
		Equip = Min,
		Equipment = Min,
		Weapon = Min,
		Costume,
		Rune,
		RuneEx,
		Pet,
		Pet_Material,
		Pet_EvolutionMat,
		PartsSkill,
		MagicPowder,
		RankUpMat,
		GradeUpMat,
		LvGrowthStone,
		UpgradeStone,
		HPPortion,
		MPPortion,
		ATT_Portion,
		DEF_Portion,
		EXP_Portion,
		EventItem,
		Ruby,
		Option,
	}

	/// <summary>
	/// Debuff kinds. Real debuff ids start at 100 (CommonDebuffMin, the poison); table values below
	/// 100 are not debuffs, which the item passive check relies on.
	/// </summary>
	public enum DebuffT
	{
		CommonDebuffMin = 100,
		FR,
		IC,
		TD,
		CS,
		SOD,
		GDG,
		ETR,
		HNG,
		FER,
		VAN,
		SLC,
		BOD,
		BLD,
		SLP,
		STN,
		ALB,
		SLW,
		POS,
		JOK,
		BOW,
		FGT,
		BOA,
		CHM,
		ATH,
		CTU,
		MCU,
		NMB,
		NMR,
		UDD,
		WEK,
		SLD,
		ATTDWN,
		DEFDWN,
		DOGDWN,
		ND_DOWNR_DWN,
		PD_DOWNR_DWN,
		ID_DOWNR_DWN,
		FD_DOWNR_DWN,
		TD_DOWNR_DWN,
	}

	/// <summary>
	/// Part kind of an item. A hero's parts array is indexed both by PartsT and by ChEquipT, so the
	/// two share their numbers (VisualMax is the pendant, RG the first ring) and Max equals
	/// ChEquipT.Max. Costume previews walk PartsEtc to PartsMax.
	/// </summary>
	public enum PartsT
	{
		None = -1,
		Min = 0,
		WP = Min,
		Weapon = WP,
		PartsWeapon = WP,
		PartsEtc = WP,
		Att = WP,
		UI = WP,
		HM,
		Hh = HM,
		FC,
		UP,
		Hs = UP,
		LW,
		BK,
		VisualMax,
		LM = VisualMax,
		PartsMax = VisualMax,
		RG,
		BP = (int)ChEquipT.YELLOWRUNE,
		BH,
		BD,
		Max = (int)ChEquipT.Max,
	}

	/// <summary>
	/// Inventory groups; one inventory size is kept per group. Min is the instance (material)
	/// group: the login's instance slot count, the instance item list and the inventory's instance
	/// tab name it so (HttpHandler.WaitFor_Login/WaitFor_InstanceItemList, Inven_InventoryUI).
	/// </summary>
	public enum ItemGroupT
	{
		None = -1,
		Min = 0,
		Instance = Min,
		Parts,
		ITEM_GENERAL = Parts,
		Weapon = Parts,
		Costume,
		ITEM_COSTUME = Costume,
		Rune,
		Pet,
		Max,
	}

	/// <summary>
	/// Shop product kinds, the ProductT column of the shop table. The order carries the ranges the
	/// shop screens test: Item_Min to ITEM, PRESENT_RUBY to Item3_Min and ATT_POTION to Max - 1 are
	/// delivered as inventory items, ITEM_1 to ITEM_10 and the like are gacha counts.
	/// </summary>
	public enum ShopProductT
	{
		None = -1,
		Min = 0,
		RUBY,
		TORCH,
		HORN,
		Item_Min,
		MP_POTION,
		EQUIPITEM_01,
		ITEM_1,
		ITEM_10,
		UNLOCK_ITEM_1,
		UNLOCK_ITEM_10,
		Item_PatrolOut,
		Item_PatrolSale,
		ITEM,
		GROWSTONE,
		PREMIUM_WP,
		ITEMCOLLECT_WP,
		PREMIUM_DEF,
		ITEMCOLLECT_DEF,
		PREMIUM_ACC,
		NORMAL_PARTS,
		PREMIUM_WP10,
		PREMIUM_DEF10,
		Item_Max,
		PRESENT_RUBY,
		MONTHLY_RUBY,
		STA_ADVENTURE_ENERGY_RECOVER,
		PART_CHANGE_GROWTH_TICKET_1000,
		Item2_Max,
		Item2_Min,
		BUYGOLD_PARTS,
		PREMIUM_ACC10,
		WEAPON_GROWTH_ONE_TIME_SUCCESS,
		COSTUME_PACKAGE,
		COSTUME_1,
		COSTUME_10,
		COSTUME10_PARTS10,
		COLLABOGACHA,
		COLLABOGACHA10,
		Item3_Min,
		POWDER_50,
		PET,
		PET_10,
		PET_GACHA_100,
		DAILY_GIFTPACK,
		ATT_POTION,
		DEF_POTION,
		BP_01,
		Max,
	}

	/// <summary>
	/// How a game was cleared. Min is the normal clear (value 0, as the party invite compares it),
	/// MISSION_Max is the clear type of the special dungeons.
	/// </summary>
	public enum StageClearT
	{
		None = -1,
		Min = 0,
		NORMAL = Min,
		Solo = Min,
		TIMEATTACK,
		TimeAttack = TIMEATTACK,
		MISSION_Max,
		ADVENT,
		DAILY,
		TRAINING,
		POSADVENT,
		PVP_PRIVATE,
		PVP_TEAM,
		GVG,
		GVG_SIEGE,
	}

	public enum AttackerType
	{
		None = -1,
		HeroAttack,
		HeroSkill,
		MonSkill,
		PetSkill,
		PetSuperSkill,
		TotemAttack,
	}

	/// <summary>
	/// Monster grade, the Grade column of the monster tables. Min is the normal monster.
	/// </summary>
	public enum MonGrade
	{
		None = -1,
		Min = 0,
		NORMAL = Min,
		ELITE,
		BOSS,
		STUFF,
		OBJECT,
		NPC,
	}

	/// <summary>
	/// Extra effect a bullet carries from its attacker; Min is none.
	/// </summary>
	public enum AttackerEffType
	{
		None = -1,
		Min = 0,
		DefDown,
		AddDmgToDebuffEnemy,
	}

	/// <summary>
	/// Buff kinds, the BuffId of the skill tables. Ids 170 to 183 grant a debuff, 184 to 210 raise
	/// attack and 211 to 237 raise defence while a debuff is on (BaseBuff.GetInstance); those ids
	/// come from the tables only and have no name here.
	/// </summary>
	public enum BuffT
	{
		CommonBuffMin = 1,
		HP_UP,
		HP_HEAL,
		ATTUP,
		DEFUP,
		CRUP,
		CRIR,
		CDRUP,
		CDRRUP,
		HITRUP,
		DOGRUP,
		ASUP,
		MSRUP,
		ALL_DMG_DWN,
		BLESS,
		JCR,
		RD,
		HIDEBODY,
		DT_HEAL,
		DT_ATTUP,
		DT_DEFUP,
		DT_MPRECOVER,
		WP_PS,
		WP_IC,
		WP_FR,
		WP_TD,
		PORTION_H,
		PORTION_M,
		HR_POTION,
		MR_POTION,
		HR_BAT,
		MR_BAT,
		IR_WR,
		IR_AC,
		IR_WZ,
		NDIR,
		PDIR,
		IDIR,
		FDIR,
		ADIR,
		NDIV,
		NDRU,
		PDRU,
		IDRU,
		FDRU,
		TDRU,
		NIHU,
		PIHU,
		IIHU,
		FIHU,
		TIHU,
		NIRD,
		PIRD,
		IIRD,
		FIRD,
		TIRD,
		BR_DEBUFF,
		BR_STONE,
		BR_PS,
		BR_FR,
		BR_CS,
		BR_SOD,
		BR_GDG,
		BR_ETR,
		BR_HNG,
		BR_FER,
		BR_VAN,
		BR_SLC,
		BR_BOD,
		BR_BLD,
		BR_SLP,
		BR_STN,
		BR_ALB,
		BR_SLW,
		BR_POS,
		BR_BOW,
		BR_FGT,
		BR_BOA,
		BR_CHM,
		BR_ATH,
		BR_CTU,
		BR_MCU,
		BR_NMB,
		BR_NMR,
		BR_UDD,
		BR_WEK,
	}

	/// <summary>
	/// Currency of a price. Min is gold, which the code also calls GOLD, Gold and DEFAULT.
	/// </summary>
	public enum ShopPriceT
	{
		Min = 0,
		GOLD = Min,
		Gold = Min,
		DEFAULT = Min,
		RUBY,
		MONEY,
		FSPOINT,
		DRAGONSCALES,
		DRAGONCLAW,
		DRAGONHEART,
		HALLOWEENCANDY,
	}

	/// <summary>
	/// Passive effects of item skills, the RefValue1 of the item skill table. The pet passives of
	/// ItemPassiveT share this id space from 101.
	/// </summary>
	public enum ItemPassiveSkillID
	{
		UP_HP = 1,
		UP_MP,
		UP_ATT,
		UP_DEF,
		UP_CR,
		UP_HITR,
		UP_CDR,
		UP_ASR,
		UP_DOGR,
		UP_MSR,
		UP_ND_UP,
		UP_PD_UP,
		UP_ID_UP,
		UP_FD_UP,
		UP_TD_UP,
		UP_UP_ALL,
		UP_ND_DOWN,
		UP_PD_DOWN,
		UP_ID_DOWN,
		UP_FD_DOWN,
		UP_TD_DOWN,
		UP_DOWN_ALL,
		UP_ATT_ON_DEBUFF,
		UP_DEF_ON_DEBUFF,
		UP_Setting,
		UO_FIRE,
		UO_WATER,
		UO_THUNDER,
		UO_WIND,
		UO_LIGHT,
		BR_DOWN,
		BR_PS,
		BR_FR,
		BR_CS,
		BR_SOD,
		BR_GDG,
		BR_ETR,
		BR_HNG,
		BR_FER,
		BR_VAN,
		BR_SLC,
		BR_BOD,
		BR_BLD,
		BR_SLP,
		BR_STN,
		BR_ALB,
		BR_SLW,
		BR_POS,
		BR_BOW,
		BR_FGT,
		BR_BOA,
		BR_CHM,
		BR_ATH,
		BR_CTU,
		BR_MCU,
		BR_NMB,
		BR_NMR,
		BR_UDD,
		BR_WEK,
	}

	/// <summary>
	/// Pet passives read through the hero's item passive sum, in the same id space as
	/// ItemPassiveSkillID.
	/// </summary>
	public enum ItemPassiveT
	{
		PETCoolTime = 101,
		PETMIN,
		PETMAG,
		PETINT,
	}

	/// <summary>
	/// Item quality. Quality rises with the number of sub options (0 Min, 1 HIGH, 2 RARE, up to 4
	/// HERO, up to 6 LEGEND); m_QualityTID holds one text per quality.
	/// </summary>
	public enum QualityT
	{
		None = -1,
		Min = 0,
		HIGH,
		RARE,
		Rare = RARE,
		HERO,
		Hero = HERO,
		LEGEND,
		Max,
	}

	/// <summary>
	/// Text language. Min is the base language; the chat country list accepts INA (= Min) up to
	/// Max - 1. m_SubLanguageTID and m_SubLanguageTDesc hold one entry per language.
	/// </summary>
	public enum SubLanguage
	{
		None = -1,
		Min = 0,
		INA = Min,
		JP,
		TW,
		GL,
		ENG = GL,
		GL_CN,
		CN = GL_CN,
		EN_TW,
		SE,
		VN,
		ID,
		TH,
		Max,
	}

	public enum GameRoomT
	{
		None = -1,
		Min = 0,
		SINGLE,
		PARTY,
		TUTORIAL,
	}

	/// <summary>
	/// How an item skill is triggered, the TrigType column of the item skill table. The value also
	/// indexes the item skill animation tables of HeroDefine (Potion, ActiveSkill_3, ActiveSkillEx).
	/// </summary>
	public enum ItemSkillTrigType
	{
		None = -1,
		Passive = 0,
		BuffToOne,
		BuffToParty,
		RemoveDebuffToOne,
		RemoveDebuffToParty,
		AttackToDebuffEnemy,
		SuperAttackToOne,
		SuperAttackToMonGrade,
		SuperAttack,
		ApplyDebuff,
		Potion,
		ActiveSkill_3,
		ActiveSkillEx,
	}

	/// <summary>
	/// Mission kinds, the category column of the mission table.
	/// </summary>
	public enum MissionCategoryT
	{
		LOGIN = 1,
		HEROLEVEL,
		CH1CLEAR,
		CH2CLEAR,
		CH3CLEAR,
		CH5_ALLDEF_CLEAR,
		NORMALMODECLEAR,
		HEROMODECLEAR,
		LEGENDMODECLEAR,
		TIMEATTACKCLEAR,
		DUNGEONCLEAR,
		DUNGEONPARTY,
		DESTROYDUNGEONCLEAR_BYID,
		DAILYCLEAR,
		RAIDCLEAR,
		ADVENTMODECLEAR,
		ADVENTMODE_CHAPTER_PARTYCLEAR,
		TRAININGTOWER_CLEAR,
		INFINITYATTEND,
		PVP_PRIVATE_ATTEND,
		PVP_PRIVATE_WIN,
		SOCIALPOINT,
		ROULETTE_PLAY,
		STENGTHAPPLY,
		ITEMDECOMP,
		PARTS_SKILLUPGRADE,
		WP_MAXLEVEL,
		DEF_MAXLEVEL,
		ACC_MAXLEVEL,
		ATTRIBUTE_PARTS_PLUS4,
		GET5GRADEPARTS_BYMIX,
		GET6GRADEPARTS2,
		ALLOPEN_RUNESLOT,
		GETPLUSRUNE_BYRUNEMIX,
		GETPET,
		DAILY_MISSION_COMPLETE,
		WEEKLY_MISSION_COMPLETE,
	}

	/// <summary>
	/// Stage difficulty, the StageDifT column of the stage table. The story difficulty popup lists
	/// the three values Min (easy), NORMAL and HARD, in m_StoryStageDifTID order.
	/// </summary>
	public enum StageDifT
	{
		None = -1,
		Min = 0,
		EASY = Min,
		Easy = Min,
		NORMAL,
		HARD,
	}

	/// <summary>
	/// Timed server events (bonus periods). Min is the double experience event.
	/// </summary>
	public enum TimeEventT
	{
		None = -1,
		Min = 0,
		ITEMDROP_x2,
		GOLD_x2,
		PARTSSTR_30OFF,
		RAIDACCDROP_100P,
		GUILDEXP_x2,
		GROWTHSTONE,
		RUNE_SYNTHESIS,
		EXP_X2_NOMAL,
		EXP_X2_TIMEATTACK,
		EXP_X2_DAILY,
		EXP_X2_RAID,
		EXP_X2_EXTRA,
		EXP_X2_TRAINING,
		ITEM_DROP_CNT_X2,
		CUSTOM_EVENT,
	}

	/// <summary>
	/// Shape of a monster skill's range marker. Min is the line (box) shape.
	/// </summary>
	public enum SkillRangeT
	{
		Min = 0,
		CIRCLE,
		CAPSULE,
	}

	/// <summary>
	/// Who a first-clear reward of a stage goes to, the FirstClearFlag column of the reward table.
	/// </summary>
	public enum StageClearRewardT
	{
		None = 0,
		Account_Normal,
		Job_Noraml,
		Account_Job_Normal,
	}

	/// <summary>
	/// Kind of a mail's or reward's content. Min is gold.
	/// </summary>
	public enum MailT
	{
		Min = 0,
		GOLD = Min,
		RUBY,
		TORCH,
		HORN,
		FSPOINT,
		INSTANTCLEARTICKET,
		ITEM,
	}

	/// <summary>
	/// Clear rank of a stage. Min (also NONE) means no rank yet and is still a valid index of
	/// m_StageRankTSprNames; None means no rank to show at all.
	/// </summary>
	public enum StageRankT
	{
		None = -1,
		Min = 0,
		NONE = Min,
		D,
		A,
		SS,
		Max,
	}

	/// <summary>
	/// Seasonal events the server can switch on. Min is the daily login event.
	/// </summary>
	public enum SeasonEventT
	{
		None = -1,
		Min = 0,
		EVENT_100THDAY,
		EVENT_CHALLENGEMODE_01,
		EVENT_ADDRUBY,
		SELL_DAILYRUBY,
		SELL_DAILYRUBYEX,
		SELL_DAILYGIFTPACK,
		STEPUPGACHA,
		STEPUPCOSTUME,
		SHOP_PACKAGE,
	}

	/// <summary>
	/// Passive skills of monsters, the skill id of the monster extra skill tables. Min is the
	/// damage-up-against-poisoned passive, the first of the DUP_TO group.
	/// </summary>
	public enum MonPassiveSkillID
	{
		Min = 0,
		DUP_TO_PS = Min,
		DUP_TO_FR,
		DUP_TO_CS,
		DUP_TO_SOD,
		DUP_TO_GDG,
		DUP_TO_ETR,
		DUP_TO_HNG,
		DUP_TO_FER,
		DUP_TO_VAN,
		DUP_TO_SLC,
		DUP_TO_BOD,
		DUP_TO_BLD,
		DUP_TO_SLP,
		DUP_TO_STN,
		DUP_TO_ALB,
		DUP_TO_SLW,
		DUP_TO_POS,
		DUP_TO_JOK,
		DUP_TO_BOW,
		DUP_TO_FGT,
		DUP_TO_BOA,
		DUP_TO_CHM,
		DUP_TO_ATH,
		DUP_TO_CTU,
		DUP_TO_MCU,
		DUP_TO_NMB,
		DUP_TO_NMR,
		DUP_TO_UDD,
		DUP_TO_WEK,
		DUP_TO_SLD,
		ADMGUP_ON_HPDW,
		ATTUP_ON_HPDW,
		DEFUP_ON_HPDW,
		MSUP_ON_HPDW,
		BR_DEBUFF,
		BR_ALL_DEBUFF,
		ND_UPR_UP,
		PD_UPR_UP,
		ID_UPR_UP,
		FD_UPR_UP,
		TD_UPR_UP,
		ND_DOWNR_UP,
		PD_DOWNR_UP,
		ID_DOWNR_UP,
		FD_DOWNR_UP,
		TD_DOWNR_UP,
	}

	/// <summary>
	/// Rune sockets of a part, Rune1 (= Min) up to RuneMax - 1 (SLOT_07).
	/// </summary>
	public enum RuneSlotT
	{
		None = -1,
		Min = 0,
		Rune1 = Min,
		SLOT_02,
		SLOT_03,
		SLOT_04,
		SLOT_05,
		SLOT_06,
		SLOT_07,
		RuneMax,
	}

	/// <summary>
	/// A rune slot's state: _BaseItem.GetStateRuneSlot calls an open slot with no rune Empty, the
	/// rune screen (Inven_RuneInfoUI) Open; one state.
	/// </summary>
	public enum RuneSlotStateT
	{
		Close,
		Open,
		Empty = Open,
		EquipedRun,
	}

	/// <summary>
	/// Mail box tabs; MailBoxUI walks Min to Max - 1. The values are the tab indexes of MailBoxUI's
	/// arrays: torch/horn (Min), friend points, gacha, gift (MailBoxUI.RefreshNewMark).
	/// </summary>
	public enum MailCategoryT
	{
		None = -1,
		Min = 0,
		FSPOINT,
		GACHA,
		GIFT,
		Max,
	}

	/// <summary>
	/// Growth values of a character; Min is the level.
	/// </summary>
	public enum GrowthT
	{
		Min = 0,
		Max,
	}

	public enum ObjType
	{
		None = -1,
		Min = 0,
		HERO = Min,
		MON,
		PET,
	}

	public enum ShopCategoryT
	{
		None = -1,
		RUBY,
		TORCHHORN,
		COSTUME,
		NORMALPARTS,
		RAREPARTS,
		COLLABOGACHA,
		PET,
		GOLD,
		ETC,
	}

	/// <summary>
	/// Guild actions that need authority, the key of the guild member authority table.
	/// </summary>
	public enum GuildAuthorityT
	{
		CHANGE_GUILDINFO = 1,
		CHANGE_GUILDNAME,
		CHANGE_EMBLEM,
		DEACTIVETE,
		MEMBER_EXTEND,
		GUILDFUND,
		LEVELUP,
		SETSKILL,
		RESETSKILL,
		GUILDREQUEST_CONFIRM,
		MAKE_MASTER,
		SIEGE_MNAGEMENT,
	}

	/// <summary>
	/// A higher value is more authority: the guild screens allow an action when the authority
	/// table's MemberLevel is at most the player's (GuildUI.SetLeftGuild, GuildMenuUI,
	/// GuildManager.AuthorityCheck).
	/// </summary>
	public enum GuildMemberT
	{
		None = 0,
		NORMAL,
		SUB_GUILDMASTER,
		GUILDMASTER,
	}

	/// <summary>
	/// Login route of the global build, kept in the "GL_LoginType" pref; -1 (None) when unset.
	/// Popup_LoginSelectUI stores 0 for Facebook, 1 for Google and 2 for guest.
	/// </summary>
	public enum GLLoginT
	{
		None = -1,
		Facebook,
		GooglePlus,
		Guest,
		ReFacebook,
	}

	/// <summary>
	/// Step-up gachas; one purchase count is kept per kind (MAX entries). The step gacha table
	/// stores these values plus one.
	/// </summary>
	public enum StepUpGachaT
	{
		Min = 0,
		PARTS_10,
		COSTUME_1,
		COSTUME_10,
		Max,
		MAX = Max,
	}

	public enum LoadStepT
	{
		LOADEND = 2,
	}

	/// <summary>
	/// States the lobby asks of its showcase heroes and pets. Heroes register no separate lobby
	/// states, so the hero ones are the hero's Idle state (3); PetIdle is the pet's LobbyIdle (8).
	/// </summary>
	public enum GameObjStateT
	{
		BasicIdle = 3,
		CharSelectInBase = BasicIdle,
		BaseJobIdle = BasicIdle,
		BaseJobIdleIn = BasicIdle,
		BaseJobIdleOut = BasicIdle,
		PetIdle = 8,
	}

	/// <summary>
	/// Which stream a packet check reads: the game and party sockets (GAME, TCP, TCPFLUSH) or the
	/// chat socket (CHAT, CHATFLUSH).
	/// </summary>
	public enum CheckNetType
	{
		GAME,
		TCP,
		TCPFLUSH,
		CHAT,
		CHATFLUSH,
	}

	public enum GVGSiegeState
	{
		None = 0,
		Ready,
		Match,
		Progress,
		DailyRecipt,
		MonthlyRecipt,
		SeasonEnd,
	}

	public enum GVGSiegeRankingT
	{
		RANKING = 1,
		PERCENT,
	}

	public enum GVGSiegeResultT
	{
	}

	/// <summary>
	/// Reward kind of the monthly siege rewards; COUNT is an amount, as gold is among MailT.
	/// </summary>
	public enum GVGSiegeMailT
	{
		COUNT = (int)MailT.GOLD,
	}

	public enum DebuffLifeCycleType
	{
		Time,
		Timer,
		EndTime,
		Count,
		Eternal,
	}

	public enum BuffLifeCycleType
	{
		Time,
		Timer,
		EndTime,
		Count,
		Eternal,
	}

	public enum DebuffStyle
	{
		Min = 0,
		TickEffect,
	}

	/// <summary>
	/// Difficulty of the possessed-advent content, the Diff column of its tables: Min (easy),
	/// Normal, Hard. m_PosAdventDiffTID and m_PosAdventDiffTDesc hold one entry each.
	/// </summary>
	public enum PosAdventDiffT
	{
		None = -1,
		Min = 0,
		Easy = Min,
		Normal,
		Hard,
	}

	/// <summary>
	/// Mission list kind, the MissionT column of the mission table. EVENT up to NORMAL_MISSION_MAX
	/// are the event missions shown with a new mark.
	/// The values are MissionUI's tab indexes (weekly, today, growth, event labels) and the
	/// missiontype of MissionAllRewardReq (1 daily, 2 growth); Min is the daily tab it opens on.
	/// </summary>
	public enum MissionT
	{
		None = -1,
		WEEKLY = 0,
		Min = 1,
		DAILY = Min,
		CONTINUE = 2,
		EVENT = 3,
		NORMAL_MISSION_MAX,
	}

	public enum InvenUnitDspT
	{
		Reward = 1,
		StraightGacha,
	}

	public enum ChallengeModeT
	{
		None = 0,
		NORMAL_CLEAR,
		TIMEATTACK_CLEAR,
		RAID_CLEAR,
		ADVENT_CLEAR,
		DAILY_CLEAR,
		TRAIN_CLEAR,
		IFTOWER_CLEAR,
		PVPPRIVATE_ATTEND,
		PVPPRIVATE_WIN,
	}

	public enum ChallengeModeSubT
	{
		None = 0,
		NORMAL,
		GRADE,
		NOEQUIP,
	}

	public enum TrainingTowerRewardT
	{
		None = 0,
		LAYER,
		RANDOM,
		MAXRANK,
		FIRST,
	}

	/// <summary>
	/// Guild war step; 0 (None) means no guild war is running.
	/// </summary>
	public enum GVGStep
	{
		None = 0,
		GVG_EntryRegist,
		GVG_EntryReady,
		GVG_Play,
	}

	public enum GvGMatchingViewType
	{
		Min = 0,
	}

	public enum WeekRewardT
	{
		None = 0,
		NOTRECV,
		RECV,
	}

	/// <summary>
	/// Game-mode filter of the party list; Min shows every mode. PartyRoomModeFilterTID holds one
	/// text per filter.
	/// </summary>
	public enum PartyRoomModeFilterT
	{
		Min = 0,
		Stage,
		Raid,
		Daily,
		ADVENT,
	}

	/// <summary>
	/// Difficulty filter of story party rooms; Min shows every difficulty.
	/// </summary>
	public enum PartyRoomDifficultyFilterT
	{
		Min = 0,
		Nomal,
		Hero,
		Lesend,
	}

	/// <summary>
	/// Difficulty filter of dungeon party rooms; Min shows every level, filter n keeps level n - 1.
	/// </summary>
	public enum PartyDungeonRoomDifficultyFilterT
	{
		Min = 0,
	}

	public enum PartyRoomLevelFilterT
	{
		Min = 0,
		Ascending,
	}

	public enum PartyJoinT
	{
		LOBBY,
		TOWN,
		Auto,
	}

	public enum PartyReserveExitT
	{
		RESERVE_NOTEXIT,
		RESERVE_EXIT,
	}

	/// <summary>
	/// Text ids of system messages; each member is named after its id.
	/// </summary>
	public enum Message
	{
		M137 = 137,
		M261 = 261,
		M264 = 264,
		M265 = 265,
		M268 = 268,
		M269 = 269,
		M272 = 272,
		M274 = 274,
		M531 = 531,
		M896 = 896,
		M5438 = 5438,
	}

	/// <summary>
	/// Where the item guide says an item drops, the Category column of the item gain guide table.
	/// </summary>
	public enum ItemGuideCategoryT
	{
		NORMAL = 1,
		TIMEATTACK,
		DAILY,
		RAID,
		ADVENT,
		TRAINING,
		POSADVENT,
		DESC,
	}

	public enum BattleFailWaitType
	{
		None = 0,
		WAIT_ALL_DESTROY,
		WAIT_GIVEUP,
		WAIT_RETRY,
	}

	/// <summary>
	/// Skill tab kinds; Min is the passive skills.
	/// </summary>
	public enum SkillT
	{
		None = -1,
		Min = 0,
		ACTIVE,
	}

	/// <summary>
	/// Buff potions; Min is the experience potion.
	/// </summary>
	public enum BuffPotionT
	{
		None = -1,
		Min = 0,
		ATT,
		DEF,
	}

	/// <summary>
	/// Result of the attribute match of an attack; Min is neutral.
	/// </summary>
	public enum DmgAttResultT
	{
		Min = 0,
		UP,
		DOWN,
	}

	public enum TierChangeFlagState
	{
		None = -1,
		Min = 0,
		Rank_Keep,
		Rank_Promoted,
	}

	/// <summary>
	/// Parts of the Raid006 boss; the boss keeps one spawned part monster id per value.
	/// </summary>
	public enum Raid006MonParts
	{
		Tail,
		LeftHand,
		RightHand,
	}

	/// <summary>
	/// Skill indexes the Raid006 boss reads from its near attack message.
	/// </summary>
	public enum Raid006NearAttackSkillIdx
	{
		LeftAttack = 0,
		RightAttack = 1,
		TailAttack = 2,
		DropBullet = 3,
	}

	public enum eMonSpecialAttackType
	{
		CustomSpell,
		AllKill,
	}

	/// <summary>
	/// Text ids of the mail box and line chat.
	/// </summary>
	public enum Text
	{
		TEG_NOTICE = 6801,
		TEG_CHAT,
		TEG_MAIL_FROM_PARTY,
		TEG_MAIL_FROM_GROUP,
		TEG_MAILBOX,
		TEG_TORCH_HORN,
		TEG_MAIL_FSPOINT,
		TEG_MAIL_ITEM,
		TEG_CLOSE,
		TEG_NOMAIL,
		TEG_ITEMINGET,
	}

	public enum TextInGame
	{
		TIG_ITEMSKILLINFOUI_LEVELBONUS = 6901,
		TIG_ITEMSKILLINFOUI_MOREINFO,
	}

	public enum TextId
	{
		NAME_DISCONNECT = 6951,
	}

	public enum TextCode
	{
		RAID_COMMENT5 = 6961,
	}

	/// <summary>
	/// Where a part was obtained, for the broadcast notice of a good part. Min is the gacha.
	/// </summary>
	public enum PartsNoticeStageT
	{
		None = -1,
		Min = 0,
		PREMIUM_SHOP,
		RAID,
		DAILY,
		ADVENT,
		TRAINING,
		MISSION,
		EVENT,
	}

	/// <summary>
	/// Where the MISP id transfer was called from, kept in the "MISP_CallState" pref.
	/// </summary>
	public enum MISP_Call_State
	{
		None = 0,
		Title_OptionIDTrans,
		Lobby_OptionIDTrans,
	}

	/// <summary>
	/// Shop request kinds: which screen a Shop reply goes to. Min is the shop: Shop_UnitUI sends it
	/// for a tile of the shop screen, which WaitFor_Shop hands to ShopUI as Shop.
	/// </summary>
	public enum ShopT
	{
		Min = 0,
		Shop = Min,
		Gacha,
	}

	public enum ShopRuleT
	{
		HARD_CASH = 1,
		INPACKAGELIST,
	}

	/// <summary>
	/// How a pet skill is triggered, the TrigType column of the pet skill table.
	/// </summary>
	public enum PetSkillTrigType
	{
		ShootBullet = 1,
		ShootAttack,
		NearAttack,
		DashAttack,
		Spell,
		RemoveDebuffs,
		RemoveBuffs,
		SuperSkill,
	}

	/// <summary>
	/// When a monster extra skill applies, the TrigType column of the monster extra skill tables.
	/// </summary>
	public enum MonExSkillTrigType
	{
		InitBuff = 1,
		Passive,
		ActiveOnHit,
		Spell,
	}

	public enum MonSpellType
	{
		TeamBuff = 1,
		RemoveEnemyBuffs,
		EnemyTeamDebuff,
		RangeDebuff,
	}

	public enum MailRewardT
	{
	}

	public enum DailyEventRewardT
	{
	}

	public enum RouletteRewardItem
	{
	}

	public enum PvpPointRewardT
	{
	}

	/// <summary>
	/// Price icon of a purchase; Min is the ruby. m_PriceImg_AtlasName and m_PriceImg_SpriteName
	/// hold one entry each.
	/// </summary>
	public enum PriceImgT
	{
		None = -1,
		Min = 0,
		GOLD,
		DRAGONCLAW,
	}

	/// <summary>
	/// Pet stats; Min is the minimum attack.
	/// </summary>
	public enum PetStatT
	{
		Min = 0,
		MAG,
		INT,
		ADDDMG,
	}

	public enum PetBaseStatT
	{
		Min = 0,
		MAG,
		INT,
		ADMG,
	}

	public enum PetJobT
	{
		Attacker,
		Defencer,
		Universal,
		Assister,
	}

	/// <summary>
	/// Where the town is left to; Min is the lobby.
	/// </summary>
	public enum TownExitT
	{
		Min = 0,
		GoCharacterSelect,
		GoGvGReady,
	}

	public enum PvpResult
	{
		eLose = 0,
		eWin = 1,
		WIN = eWin,
	}

	public enum PvpGameEndType
	{
	}

	public enum PvPTeamMatchT
	{
	}

	public enum PvpRankingT
	{
		eIng = 1,
	}

	public enum PvPRankRewardInfoT
	{
	}

	/// <summary>
	/// How a skill is paid for, as LearnSkillReq/Ans carry it (WaitFor_LearnSkill reads 2 as ruby).
	/// </summary>
	public enum BuyT
	{
		Gold = 1,
		Ruby,
	}

	public enum TooltipInfoT
	{
		NONE = 0,
		GROWTH_MATERIAL,
		STRENGTHEN_MATERIAL,
		TRAIN_MATERIAL,
	}

	/// <summary>
	/// Buffs dropped by breakable stuff, the ID column of the stuff buff table. Min restores HP.
	/// </summary>
	public enum StuffBuffID
	{
		Min = 0,
		MP_UP,
		GOLD_UP,
		TM_UP,
		GEN_BOMB,
	}

	/// <summary>
	/// Item type codes of materials and tickets, read from the same Type column as ItemT.
	/// </summary>
	public enum MinItemTypeT
	{
		FIRSTMATERIAL = 30,
		RUBYPIECE,
		SUBCHARACTER,
		INSTANTCLEARTICKET,
	}

	/// <summary>
	/// Item type codes of the special reward items, read from the same Type column as ItemT.
	/// </summary>
	public enum ItemTypeT
	{
		Ruby = (int)ItemT.Ruby,
		InstantClearTicket = (int)MinItemTypeT.INSTANTCLEARTICKET,
		CubeRuby = 34,
		SubParts,
	}

	/// <summary>
	/// Item type codes of the friend-invite rewards, read from the same Type column as ItemT.
	/// </summary>
	public enum RewardType
	{
		TypeRuby = (int)ItemT.Ruby,
		TypeSubparts = (int)ItemTypeT.SubParts,
		TypePromotion = 36,
		TypeScorchingPoint,
	}

	/// <summary>
	/// Costume sub types; the hero keeps COS_Max costume parts, indexed like the costume slots of
	/// ChEquipT, and COS_BP (the earring on the face slot) is left out of the costume set check.
	/// </summary>
	public enum ItemSubType
	{
		COS_BP = (int)ChEquipT.FC,
		COS_Max = (int)ChCostumeEquipT.Max,
	}

	/// <summary>
	/// Sub type of an item, the SubType column of the item table; 0 (None) when it has none.
	/// </summary>
	public enum ItemSubT
	{
		None = 0,
	}

	public enum IFTowerRankingT
	{
		NONE = 0,
		RANK,
		PERCENT,
	}

	public enum PosAdventRankingT
	{
		NORMAL = 1,
		PERCENT,
	}

	/// <summary>
	/// Power levels of the possessed-advent boss, 0 to 4 (GeneralDefine.m_MaxPosAdventPowerLv);
	/// the per-level arrays hold Length entries.
	/// </summary>
	public enum MonAdvPowerLv
	{
		One = 1,
		Length = 5,
	}

	/// <summary>
	/// Physics layers: 9 is the battle character, 10 the monster, 14 the dead or annoying player.
	/// </summary>
	public enum Layer
	{
		Player = 9,
		Monster = 10,
		DeadAnnoyPlayer = 14,
	}

	public enum eLayer
	{
		Hero = (int)Layer.Player,
	}

	public enum eGameLayers
	{
		Hero = (int)Layer.Player,
	}

	/// <summary>
	/// Sound ids (SndManager table rows) the archer plays.
	/// </summary>
	public enum eSndDefine
	{
		// Indexes of SndDefine.m_SndSrcPaths (277-298, in this order). They were 901-922, past
		// the end of the table, so the archer's sounds never played.
		SND_AC_SHOWERHIT1 = 277,
		SND_PL_SKILLBUFF,
		SND_PL_USEITEM2,
		SND_PL_SPECIALATTACK3,
		SND_AC_MS2,
		SND_PL_USEITEM1,
		SND_AC_MS1,
		SND_AC_ES1,
		SND_AC_PB,
		SND_MA_PB,
		SND_SELECT_SKILL3,
		SND_AC_SA9,
		SND_AC_SPECIALATTACK1,
		SND_AC_SKILL1,
		SND_AC_SHOWERSTART,
		SND_AC_SHOWER,
		SND_AC_SKILL2,
		SND_AC_LEOPARDTECH,
		SND_AC_ES2,
		SND_AC_SA10,
		SND_AC_MS,
		SND_SELECT_SKILL2,
	}

	/// <summary>
	/// Sound ids of the Raid005 boss.
	/// </summary>
	public enum Snd
	{
		// Indexes 299-301 of SndDefine.m_SndSrcPaths (were 931-933, past the end of the table).
		Mon_Sum = 299,
		Mon_Lashuel,
		Mon_Sum_B,
	}

	public enum SND_ID
	{
		// The click SelectHeroBtn plays before the hero's select voice (was 941, past the end of the table).
		UI_CHARACTER_SELECT = 35,
	}

	/// <summary>
	/// Effect ids (FxManager table rows) the archer plays.
	/// </summary>
	public enum eFxDefine
	{
		// Indexes of EffDefine.m_EffSrcPaths (248-261, in this order). They were 901-914, past
		// the end of the table: IssueBattleEff gave null and the archer's attack events threw.
		FX_AC_COMBOREADY = 248,
		FX_AC_SHOT,
		FX_ITEMSELFBUFF,
		FX_AGENTSKILL_EX,
		FX_AC_GUST,
		FX_TeamOption1,
		FX_AC_PB,
		FX_MB_MA_PB,
		FX_AC_PBREADY,
		FX_MB_MA_PBREADY,
		FX_AC_MSSHOT,
		FX_AC_SR,
		FX_AC_PBCAST,
		FX_MB_MA_SR,
	}

	public enum eStoryFxDefine
	{
		// Ids of EffDefine.m_StoryEffSrcPaths (FxManager.PlayStoryEff/PlayStoryEff2D); 921 was past its end.
		STORY_MATHIASLASTSKILL = 75,
		STORY_ARCHERLASTSKILL,
	}

	/// <summary>
	/// Effect ids of the Raid001 laser, named after their effect files.
	/// </summary>
	public enum eFxList
	{
		UI_FX_115 = 115,
		// Index 262 of EffDefine.m_EffSrcPaths (was 1151, past the end of the table).
		UI_FX_115_1 = 262,
	}

	public enum FxId
	{
		// The smoke TcpPartyNetworkHandler plays where a player who left is taken away: 3 on the
		// hero, 9 on each pet (were 931-932, past the end of EffDefine.m_EffSrcPaths).
		EFF_EXIT_HERO = 3,
		EFF_EXIT_PET = 9,
	}

	/// <summary>
	/// Camera modes of StageManager.ChangeCamMod.
	/// </summary>
	public enum CamModT
	{
		CAM_MOD_000 = 0,
		CAM_MOD_001 = 1,
	}

	public enum CamMod
	{
		AUTO_3D = (int)CamModT.CAM_MOD_000,
		CUST = (int)CamModT.CAM_MOD_001,
	}

	/// <summary>
	/// Zone reference points of StageManager.GetRefPosition.
	/// </summary>
	public enum eMonSpawnState
	{
		Center = 0,
	}

	public enum eRefObjIdx
	{
		Hero = 1,
	}

	/// <summary>
	/// Skill indexes the raid bosses read from their attack messages (Raid001).
	/// </summary>
	public enum eHitPosType
	{
		Pivot = 0,
		Center = 1,
		Right = 3,
		LeftDown = 5,
	}

	/// <summary>
	/// Skill indexes of the Raid002 boss: 0 near, 1 jump, 3 shoot, 4 drop bullet, 5 special.
	/// </summary>
	public enum RangeAttackT
	{
		CrossAndX = 0,
		Star = 1,
		Special = 5,
	}

	public enum ShootAttackT
	{
		Blue_3 = 3,
	}

	public enum DropBulletAttackT
	{
		Normal = 4,
	}

	/// <summary>
	/// Skill indexes of the PosAdvent001 boss; AttackN is skill N - 1.
	/// </summary>
	public enum Anim
	{
		Attack1 = 0,
		Attack2 = 1,
		Attack6 = 5,
	}

	/// <summary>
	/// Skill indexes of the Raid003 boss: 0 near, 1 drop bullet, 2 jump, 3 rush, 5 special.
	/// </summary>
	public enum MonStateParam
	{
		RabidDogSkill_Normal = 0,
		RabidDogSkill_DropBullet = 1,
		RabidDogSkill_JumpAttack = 2,
		RabidDogSkill_RushAttack = 3,
		RabidDogSkill_SpecialAttack = 5,
	}

	/// <summary>
	/// Monster extra skills with a debuff id of at least Min (the first real DebuffT) cast it.
	/// </summary>
	public enum eMonSkullDebuffIdRange
	{
		Min = (int)DebuffT.CommonDebuffMin,
	}

	// ---- State ids. A controller keys its handlers by its owner's current state, so each value
	// ---- below is the state id the owning character registers: 1 Sleep, 3 Idle, 4 Move,
	// ---- 5 MoveTo, 8 Stiff, 9 Slide, 13 Die (_BaseCharacter.eState), 14 SpellSkill, and from 15
	// ---- each monster's own eState; heroes continue at 14 (_BaseHero.eState).

	/// <summary>
	/// States of Warrior001/002/016/017/018 and Raid006 (RushAttack of Warrior016, MonSpawn of
	/// Warrior018).
	/// </summary>
	public enum MonState
	{
		Idle = 3,
		MoveTo = 5,
		RushAttack = 18,
		MonSpawn = 18,
	}

	/// <summary>
	/// States of Warrior013/014/015 and PosAdvent002. Passed to RegistStateHandler and compared
	/// with GetCurState() as plain numbers, so these are int constants.
	/// </summary>
	public static class State
	{
		public const int Idle = 3;
		public const int MoveTo = 5;
		public const int Die = 13;
		public const int RushAttack = 17;
		public const int WhirlWindAttack = 18;
		public const int SpawnFloorTypeBullet = 20;
	}

	/// <summary>
	/// States of the PosAdvent001 boss (15 up: JumpOut 19, OutIdle 20, JumpIn 21, InIdle 22,
	/// RushAttack 24, RepeatAttack 26) and the hero's town entry and exit (27, 28), which TownScene
	/// passes straight to ChangeState, so these are int constants.
	/// </summary>
	public static class StateT
	{
		public const int Idle = 3;
		public const int MoveTo = 5;
		public const int DIE = 13;
		public const int Dead = DIE;
		public const int JumpOut = 19;
		public const int JumpOutRepeatAttack = JumpOut;
		public const int OutIdle = 20;
		public const int OutWait = OutIdle;
		public const int JumpIn = 21;
		public const int JumpInReturn = 22;
		public const int RushAttack = 24;
		public const int RepeatAttack = 26;
		public const int S_Enter = 27;
		public const int S_Exit = 28;
	}

	/// <summary>
	/// States of Warrior007/008/009 and Raid002 (NearAttack 15, SpecialAttack 20, JumpOut 21,
	/// OutIdle 22, JumpIn 23, InIdle 24).
	/// </summary>
	public enum MonStateT
	{
		Idle = 3,
		MoveTo = 5,
		Die = 13,
		NearAttack = 15,
		RepeatAttack = 17,
		RushAttack = 19,
		MonSpawn = 19,
		SpellAttack = 20,
		AllKill = 20,
		JumpOut = 21,
		OutIdle = 22,
		JumpIn = 23,
		JumpOutEnd = 24,
	}

	/// <summary>
	/// States of Archer010 and the Obj monsters (RushAttack of Archer010, RepeatAttack of Obj009).
	/// </summary>
	public enum CtrlStateT
	{
		Sleep = 1,
		Idle = 3,
		MoveTo = 5,
		RepeatAttack = 15,
		RushAttack = 18,
	}

	/// <summary>
	/// States of the Raid001 boss (NearAttack 15, DropBulletAttack 16, RushAttack 18,
	/// ShootAttack 19, SpecialAttack 21, OutIdle 23, JumpIn 24).
	/// </summary>
	public enum eMonState
	{
		Idle = 3,
		MoveTo = 5,
		Attack = 15,
		LaserAttack = 16,
		RushAttack = 18,
		ShootAttack = 19,
		SpecialAttack = 21,
		OutIdle = 23,
		LaserAppear = 24,
	}

	/// <summary>
	/// States of the Raid004 boss (SpecialAttack 20, JumpOut 21, OutIdle 22, JumpIn 23).
	/// </summary>
	public enum CharStateType
	{
		Idle = 3,
		MoveTo = 5,
		Die = 13,
		CustomSpell = 20,
		OutOut = 21,
		OutIdle = 22,
		OutIn = 23,
	}

	/// <summary>
	/// States of Archer006 to Archer009 (RepeatAttack 16, MultiRepeatAttack 17) and the base
	/// SpellSkill (14).
	/// </summary>
	public enum ObjectState
	{
		Idle = 3,
		MoveTo = 5,
		SpellSkill = 14,
		RepeatAttack = 16,
		MultiRepeatAttack = 17,
		die = 13,
	}

	/// <summary>
	/// States of the Raid003 boss; its tail break (22) is the fall.
	/// </summary>
	public enum MonsterState
	{
		Idle = 3,
		MoveTo = 5,
		Fall = 22,
		FallStandUp = 23,
		Rest = 24,
	}

	/// <summary>
	/// States of Warrior010/011/012 (RushAttack of Warrior011).
	/// </summary>
	public enum MonCtrlAniT
	{
		Idle = 3,
		MoveTo = 5,
		RushAttack = 19,
	}

	/// <summary>
	/// States of the Raid006 boss (PartsSpawn 20, PartsBreak 21).
	/// </summary>
	public enum Raid006MonState
	{
		Flash = 20,
		DropShiled = 21,
	}

	/// <summary>
	/// Hero states the hero controller handles (_BaseCharacter.eState and _BaseHero.eState).
	/// </summary>
	public enum COM_STATE
	{
		IDLE = 3,
		MOVE = 4,
		MOVET = 5,
		STIFF = 8,
		SLD = 9,
		ATTACK = 16,
	}

	/// <summary>
	/// Hero states of the archer (Idle, and the item skill states of _BaseHero.eState).
	/// </summary>
	public enum eStateDefine
	{
		Idle = 3,
		SelfItemSkillBuff = 17,
		SelfItemSkillDebuff = 18,
		ItemSkill = 19,
	}

	/// <summary>
	/// Hero states of the hero AI (Attack of _BaseHero.eState, WhirlWind and ElectricWind of
	/// Warrior.eState).
	/// </summary>
	public enum ObjState
	{
		Idle = 3,
		MoveTo = 5,
		Attack = 16,
		WhirlWind = 39,
		ElectricWind = 43,
	}

	/// <summary>
	/// Archer skill states the archer controller handles (Archer.eState).
	/// </summary>
	public enum FSMState
	{
		ArrowShower_Skill = 36,
		HailShower_Skill = 41,
	}

	public enum CharacterState
	{
		Die = 13,
	}

	public enum HeroState
	{
		DEAD = 13,
	}

	public enum eHeroState
	{
		Die = 13,
	}

	/// <summary>
	/// Hero states of the PvP intro: Battle is the hero's Idle, Win its Win state.
	/// </summary>
	public enum PlayerState
	{
		Battle = 3,
		Win = 26,
	}

	/// <summary>
	/// Pet states (_BasePet.eState).
	/// </summary>
	public enum PetState
	{
		Idle = 2,
	}

	/// <summary>
	/// Item skill ids the warrior controller uses.
	/// </summary>
	public enum STATE_ID
	{
		CRY_OF_WARRIOR = (int)SkillID.CRY_OF_WARRIOR,
	}

	public enum HeroAttackIdxT
	{
		Combo3 = 2,
	}

	public enum MobStatusT
	{
		NMB = 0,
		FMB,
	}

	public enum MonRotType
	{
		FOWARD = 0,
		PINGPONG,
	}

	/// <summary>
	/// Friend state, the fs field of the friend list answers.
	/// </summary>
	public enum FriendStateT
	{
		FRIEND = 1,
		READYACCEPT,
		RECOMMEND,
		DEAPART,
		DeleteRequest,
	}

	public enum FriendListT
	{
		Min = 0,
	}

	public enum EventBtnT
	{
		UseNotice = 0,
		InGameEvent,
	}

	public enum ShowProfileT
	{
		NOT = 0,
		SHOW,
	}

	public enum ServiceT
	{
		LIVE = 0,
		CBT,
	}

	public enum eSERVICE_TYPE
	{
		LOCAL = 2,
	}

	public enum ServerIPT
	{
		None = -1,
	}

	public enum PlatformT
	{
		Min = 0,
	}

	/// <summary>
	/// App markets; m_MarketTUpdatePath holds one update page per market.
	/// </summary>
	public enum MarketT
	{
		Min = 0,
	}

	public enum BillingT
	{
		Min = 0,
	}

	public enum KRLoginT
	{
		Min = 0,
	}

	public enum ScreenAdjustT
	{
		Min = 0,
	}

	public enum RequestGuildSkillListT
	{
		Min = 0,
		IN_GUILDUI,
		IN_BACKGROUND,
	}

	/// <summary>
	/// Kind of a player-info request, as sent and answered (7 a siege defender, 8 a dummy one).
	/// </summary>
	public enum PlayerInfoT
	{
		GVG_SIEGE = 7,
		GVG_SIEGE_DUMMY = 8,
	}

	/// <summary>
	/// Filters of the parts inventory; the costume tab shows those below Visual.
	/// m_PartsFilterTID and m_PartsFilterTDesc hold Max entries.
	/// </summary>
	public enum PartsFilterT
	{
		Visual = 6,
		Max = 8,
	}

	/// <summary>
	/// Sort orders of the parts inventory; m_PartsSortTID and m_PartsSortTDesc hold Max entries.
	/// </summary>
	public enum PartsSortT
	{
		Max = 3,
	}

	public enum RunePartsT
	{
	}

	public enum ShowVisualPartsT
	{
	}

	public enum HelpUIContentsT
	{
		POSADVENT = 1,
	}

	/// <summary>
	/// Equip slot range of a PvP player's item list: HEAD_UPPER up to FOOT are the equip slots.
	/// </summary>
	public enum EquipPosition
	{
		HEAD_UPPER = (int)ChEquipT.Min,
		FOOT = (int)ChEquipT.Max,
	}

	/// <summary>
	/// Raid chapters; one cleared stage id is kept per chapter. m_OpenRaid and
	/// m_ExtraDungeonNameTID hold one entry per chapter.
	/// </summary>
	public enum RaidChapterT
	{
		Max = 5,
	}

	public enum DailyChapterT
	{
		Max = 5,
	}

	public enum GuildCotentT
	{
		LEVEL_MAX = 1,
	}

	public enum GuildRankT
	{
		GUILD_RANK = 0,
	}

	public enum PGamePlay
	{
		NotPlay_Normal = 1,
	}

	/// <summary>
	/// Rows of the open-mode table for the lobby buttons.
	/// </summary>
	public enum InGameBtnT
	{
		Gacha = 2,
		Shop = 3,
	}

	public enum OpenModeT
	{
		PARTY_PLAYER = 1,
	}

	public enum MyControlT
	{
		Player = 0,
	}

	public enum LoginStatusLabelT
	{
		TRAINING = 1,
	}

	public enum PartsGrowthLimitT
	{
		None = 0,
		LIMIT_BY_JOB_LV,
		LIMIT_BY_NOEQUIP_ACC,
	}

	public enum PlayStyleContentsTapjoyTrackerT
	{
		ENTERING = 0,
	}

	public enum PlayStyleMultiplayTapjoyTrackerT
	{
		ENTERING = 0,
	}

	/// <summary>
	/// Text id of each OptT, in OptT order (7100 + the option id).
	/// </summary>
	public static int[] m_OptTTextID =
	{
		7100,	// POINT
		7101,	// HPU
		7102,	// MPU
		7103,	// HPA
		7104,	// MPA
		7105,	// HP_PTUP
		7106,	// MP_PTUP
		7107,	// ATTR
		7108,	// DEFR
		7109,	// CR
		7110,	// CRR
		7111,	// CDR
		7112,	// CDRR
		7113,	// HITR
		7114,	// DOGR
		7115,	// ASR
		7116,	// MSR
		7117,	// DRR
		7118,	// EL_DRR
		7119,	// TT_DRR
		7120,	// Attack_Rng
		7121,	// ND_UPR
		7122,	// PD_UPR
		7123,	// ID_UPR
		7124,	// FD_UPR
		7125,	// TD_UPR
		7126,	// ND_DOWNR
		7127,	// PD_DOWNR
		7128,	// ID_DOWNR
		7129,	// FD_DOWNR
		7130,	// TD_DOWNR
		7131,	// TYPE_DAMAGE_UP
		7132,	// TYPE_RESIST_ALL
		7133,	// Attribute_Def
		7134,	// Poison_Def
		7135,	// Icing_Def
		7136,	// Burning_Def
		7137,	// Holy_Def
		7138,	// Poison_Resist
		7139,	// Icing_Resist
		7140,	// Burning_Resist
		7141,	// Holy_Resist
		7142,	// HPU_PVP
		7143,	// ATTR_PVP
		7144,	// DEFR_PVP
		7145,	// WR_CD_PS
		7146,	// WR_CD_SW
		7147,	// WR_CD_FC
		7148,	// WR_CD_WW
		7149,	// WR_CD_SD
		7150,	// WR_CD_CW
		7151,	// WR_CD_FS
		7152,	// WR_CD_EW
		7153,	// WR_BU_PS
		7154,	// WR_BU_SW
		7155,	// WR_BU_FC
		7156,	// WR_BU_WW
		7157,	// WR_BU_SD
		7158,	// WR_BU_CW
		7159,	// WR_BU_FS
		7160,	// WR_BU_EW
		7161,	// WR_NA_STUNR
		7162,	// AC_CD_MS
		7163,	// AC_CD_AS
		7164,	// AC_CD_ES
		7165,	// AC_CD_PB
		7166,	// AC_CD_LT
		7167,	// AC_CD_FS
		7168,	// AC_CD_HS
		7169,	// AC_CD_MB
		7170,	// AC_BU_MS
		7171,	// AC_BU_AS
		7172,	// AC_BU_ES
		7173,	// AC_BU_PB
		7174,	// AC_BU_LT
		7175,	// AC_BU_FS
		7176,	// AC_BU_HS
		7177,	// AC_BU_MB
		7178,	// AC_NA_PIERCER
		7179,	// WZ_CD_EB
		7180,	// WZ_CD_PB
		7181,	// WZ_CD_MT
		7182,	// WZ_CD_TS
		7183,	// WZ_CD_BZ
		7184,	// WZ_CD_HL
		7185,	// WZ_CD_BC
		7186,	// WZ_CD_CS
		7187,	// WZ_BU_EB
		7188,	// WZ_BU_PB
		7189,	// WZ_BU_MT
		7190,	// WZ_BU_TS
		7191,	// WZ_BU_BZ
		7192,	// WZ_BU_HL
		7193,	// WZ_BU_BC
		7194,	// WZ_BU_CS
		7195,	// WZ_NA_4CHAINR
		7196,	// MF_PS_TD
		7197,	// MF_SD_IC
		7198,	// MF_FC_FR
		7199,	// MF_MS_IC
		7200,	// MF_ES_TD
		7201,	// MF_AS_PS
		7202,	// MF_EB_FR
		7203,	// DW_MP_ALL
		7204,	// DW_MP_PS
		7205,	// DW_MP_IC
		7206,	// DW_MP_FR
		7207,	// DW_MP_TD
		7208,	// RUP_BR_PS
		7209,	// RUP_BR_FR
		7210,	// RUP_BR_CS
		7211,	// RUP_BR_ETR
		7212,	// RUP_BR_FER
		7213,	// RUP_BR_VAN
		7214,	// RUP_BR_SLC
		7215,	// RUP_BR_BOD
		7216,	// RUP_BR_BLD
		7217,	// RUP_BR_STN
		7218,	// RUP_BR_ALB
		7219,	// RUP_BR_SLW
		7220,	// RUP_BR_POS
		7221,	// RUP_BR_BOW
		7222,	// RUP_BR_FGT
		7223,	// RUP_BR_BOA
		7224,	// RUP_BR_CHM
		7225,	// RUP_BR_ATH
		7226,	// RUP_BR_MCU
		7227,	// RUP_BR_NMB
		7228,	// RUP_BR_NMR
		7229,	// RUP_BR_UDD
		7230,	// RUP_BR_GDG
		7231,	// RUP_BR_HNG
		7232,	// RS_HPUP
		7233,	// RS_DT_UP
		7234,	// RS_CT_DOWNR
		7235,	// RS_CT_RT
		7236,	// BR_RAID001_SPECIAL_ATT
	};

	/// <summary>
	/// True for the options that apply only in PvP, in OptT order.
	/// </summary>
	public static bool[] m_OptTPvp =
	{
		false,	// POINT
		false,	// HPU
		false,	// MPU
		false,	// HPA
		false,	// MPA
		false,	// HP_PTUP
		false,	// MP_PTUP
		false,	// ATTR
		false,	// DEFR
		false,	// CR
		false,	// CRR
		false,	// CDR
		false,	// CDRR
		false,	// HITR
		false,	// DOGR
		false,	// ASR
		false,	// MSR
		false,	// DRR
		false,	// EL_DRR
		false,	// TT_DRR
		false,	// Attack_Rng
		false,	// ND_UPR
		false,	// PD_UPR
		false,	// ID_UPR
		false,	// FD_UPR
		false,	// TD_UPR
		false,	// ND_DOWNR
		false,	// PD_DOWNR
		false,	// ID_DOWNR
		false,	// FD_DOWNR
		false,	// TD_DOWNR
		false,	// TYPE_DAMAGE_UP
		false,	// TYPE_RESIST_ALL
		false,	// Attribute_Def
		false,	// Poison_Def
		false,	// Icing_Def
		false,	// Burning_Def
		false,	// Holy_Def
		false,	// Poison_Resist
		false,	// Icing_Resist
		false,	// Burning_Resist
		false,	// Holy_Resist
		true,	// HPU_PVP
		true,	// ATTR_PVP
		true,	// DEFR_PVP
		false,	// WR_CD_PS
		false,	// WR_CD_SW
		false,	// WR_CD_FC
		false,	// WR_CD_WW
		false,	// WR_CD_SD
		false,	// WR_CD_CW
		false,	// WR_CD_FS
		false,	// WR_CD_EW
		false,	// WR_BU_PS
		false,	// WR_BU_SW
		false,	// WR_BU_FC
		false,	// WR_BU_WW
		false,	// WR_BU_SD
		false,	// WR_BU_CW
		false,	// WR_BU_FS
		false,	// WR_BU_EW
		false,	// WR_NA_STUNR
		false,	// AC_CD_MS
		false,	// AC_CD_AS
		false,	// AC_CD_ES
		false,	// AC_CD_PB
		false,	// AC_CD_LT
		false,	// AC_CD_FS
		false,	// AC_CD_HS
		false,	// AC_CD_MB
		false,	// AC_BU_MS
		false,	// AC_BU_AS
		false,	// AC_BU_ES
		false,	// AC_BU_PB
		false,	// AC_BU_LT
		false,	// AC_BU_FS
		false,	// AC_BU_HS
		false,	// AC_BU_MB
		false,	// AC_NA_PIERCER
		false,	// WZ_CD_EB
		false,	// WZ_CD_PB
		false,	// WZ_CD_MT
		false,	// WZ_CD_TS
		false,	// WZ_CD_BZ
		false,	// WZ_CD_HL
		false,	// WZ_CD_BC
		false,	// WZ_CD_CS
		false,	// WZ_BU_EB
		false,	// WZ_BU_PB
		false,	// WZ_BU_MT
		false,	// WZ_BU_TS
		false,	// WZ_BU_BZ
		false,	// WZ_BU_HL
		false,	// WZ_BU_BC
		false,	// WZ_BU_CS
		false,	// WZ_NA_4CHAINR
		false,	// MF_PS_TD
		false,	// MF_SD_IC
		false,	// MF_FC_FR
		false,	// MF_MS_IC
		false,	// MF_ES_TD
		false,	// MF_AS_PS
		false,	// MF_EB_FR
		false,	// DW_MP_ALL
		false,	// DW_MP_PS
		false,	// DW_MP_IC
		false,	// DW_MP_FR
		false,	// DW_MP_TD
		false,	// RUP_BR_PS
		false,	// RUP_BR_FR
		false,	// RUP_BR_CS
		false,	// RUP_BR_ETR
		false,	// RUP_BR_FER
		false,	// RUP_BR_VAN
		false,	// RUP_BR_SLC
		false,	// RUP_BR_BOD
		false,	// RUP_BR_BLD
		false,	// RUP_BR_STN
		false,	// RUP_BR_ALB
		false,	// RUP_BR_SLW
		false,	// RUP_BR_POS
		false,	// RUP_BR_BOW
		false,	// RUP_BR_FGT
		false,	// RUP_BR_BOA
		false,	// RUP_BR_CHM
		false,	// RUP_BR_ATH
		false,	// RUP_BR_MCU
		false,	// RUP_BR_NMB
		false,	// RUP_BR_NMR
		false,	// RUP_BR_UDD
		false,	// RUP_BR_GDG
		false,	// RUP_BR_HNG
		false,	// RS_HPUP
		false,	// RS_DT_UP
		false,	// RS_CT_DOWNR
		false,	// RS_CT_RT
		false,	// BR_RAID001_SPECIAL_ATT
	};

	/// <summary>
	/// Text id of each job's name, by JobT.
	/// </summary>
	public static int[] m_JobTTexIDs =
	{
		7001,	// WR
		7002,	// AC
		7003,	// WZ
	};

	/// <summary>
	/// Short name of each job, by JobT; it also names the job's parts bundle ("Parts" + name).
	/// </summary>
	public static string[] m_JobTNames =
	{
		"WR",	// WR
		"AC",	// AC
		"WZ",	// WZ
	};

	/// <summary>
	/// Shop id of the weapon gacha the tutorial reward buys for each job, by JobT.
	/// </summary>
	public static int[] m_JobWpShopIds =
	{
		1,	// WR
		2,	// AC
		3,	// WZ
	};

	/// <summary>
	/// Scroll position of the gacha list that shows each job's tutorial reward, by JobT.
	/// </summary>
	public static float[] m_JobTutorialRewardShopViewX =
	{
		0f,	// WR
		-400f,	// AC
		-800f,	// WZ
	};

	/// <summary>
	/// X position of the tutorial arrow over each job's reward gacha button, by JobT.
	/// </summary>
	public static float[] m_JobTutorialRewardGachaBtnX =
	{
		-400f,	// WR
		0f,	// AC
		400f,	// WZ
	};

	/// <summary>
	/// Text id of each quality, by QualityT.
	/// </summary>
	public static int[] m_QualityTID =
	{
		7011,	// Min
		7012,	// HIGH
		7013,	// RARE
		7014,	// HERO
		7015,	// LEGEND
	};

	/// <summary>
	/// Text id of each language's name, by SubLanguage; -1 leaves a language out of the option list.
	/// </summary>
	public static int[] m_SubLanguageTID =
	{
		7021,	// Min
		7022,	// JP
		7023,	// TW
		7024,	// GL
		7025,	// GL_CN
		7026,	// EN_TW
		7027,	// SE
		7028,	// VN
		7029,	// ID
		7030,	// TH
	};

	/// <summary>
	/// Whether a language is named by the desc (true) or the name (false) of its text, by SubLanguage.
	/// </summary>
	public static bool[] m_SubLanguageTDesc =
	{
		false,	// Min
		false,	// JP
		false,	// TW
		false,	// GL
		false,	// GL_CN
		false,	// EN_TW
		false,	// SE
		false,	// VN
		false,	// ID
		false,	// TH
	};

	/// <summary>
	/// Text id of each story difficulty, by StageDifT.
	/// </summary>
	public static int[] m_StoryStageDifTID =
	{
		7041,	// Min
		7042,	// NORMAL
		7043,	// HARD
	};

	/// <summary>
	/// Text id of the notice shown for each story difficulty, by StageDifT.
	/// </summary>
	public static int[] m_StoryStageDescDifTID =
	{
		7044,	// Min
		7045,	// NORMAL
		7046,	// HARD
	};

	/// <summary>
	/// Text id of each special dungeon level (GeneralDefine.m_SpecialDungeonMaxLevel of them).
	/// </summary>
	public static int[] m_SpecialDungeonDifTID =
	{
		7051,	// level 1
		7052,	// level 2
		7053,	// level 3
		7054,	// level 4
		7055,	// level 5
		7056,	// level 6
		7057,	// level 7
		7058,	// level 8
		7059,	// level 9
		7060,	// level 10
	};

	/// <summary>
	/// Text id of each raid chapter's name, by chapter - 1 (RaidChapterT.Max entries).
	/// </summary>
	public static int[] m_ExtraDungeonNameTID =
	{
		7061,	// chapter 1
		7062,	// chapter 2
		7063,	// chapter 3
		7064,	// chapter 4
		7065,	// chapter 5
	};

	/// <summary>
	/// Open-mode table row that opens each raid chapter, by chapter - 1 (RaidChapterT.Max entries).
	/// </summary>
	public static int[] m_OpenRaid =
	{
		11,	// chapter 1
		12,	// chapter 2
		13,	// chapter 3
		14,	// chapter 4
		15,	// chapter 5
	};

	/// <summary>
	/// Text id of each party mode filter, by PartyRoomModeFilterT.
	/// </summary>
	public static int[] PartyRoomModeFilterTID =
	{
		7071,	// Min
		7072,	// Stage
		7073,	// Raid
		7074,	// Daily
		7075,	// ADVENT
	};

	/// <summary>
	/// Text id of each story party difficulty filter, by PartyRoomDifficultyFilterT.
	/// </summary>
	public static int[] PartyRoomDifficultyFilterTID =
	{
		7076,	// Min
		7077,	// Nomal
		7078,	// Hero
		7079,	// Lesend
	};

	/// <summary>
	/// Text id of each party level order, by PartyRoomLevelFilterT.
	/// </summary>
	public static int[] PartyRoomLevelFilterTID =
	{
		7080,	// Min
		7081,	// Ascending
	};

	/// <summary>
	/// Text id of each dungeon party difficulty filter, by PartyDungeonRoomDifficultyFilterT: every level,
	/// then one per special dungeon level.
	/// </summary>
	public static int[] PartyDungeonRoomModeFilterTID =
	{
		7082,	// Min
		7083,	// level 1
		7084,	// level 2
		7085,	// level 3
		7086,	// level 4
		7087,	// level 5
		7088,	// level 6
		7089,	// level 7
		7090,	// level 8
		7091,	// level 9
		7092,	// level 10
	};

	/// <summary>
	/// Text id of each possessed-advent difficulty, by PosAdventDiffT.
	/// </summary>
	public static int[] m_PosAdventDiffTID =
	{
		7093,	// Min
		7094,	// Normal
		7095,	// Hard
	};

	/// <summary>
	/// Whether a possessed-advent difficulty is named by the desc of its text, by PosAdventDiffT.
	/// </summary>
	public static bool[] m_PosAdventDiffTDesc =
	{
		false,	// Min
		false,	// Normal
		false,	// Hard
	};

	/// <summary>
	/// Text id of each part kind, by PartsT.
	/// </summary>
	public static int[] m_PartsTID =
	{
		7401,	// WP
		7402,	// HM
		7403,	// FC
		7404,	// UP
		7405,	// LW
		7406,	// BK
		7407,	// VisualMax
		7408,	// RG
		7409,	// (RG2)
		7410,	// BP
		7411,	// BH
		7412,	// BD
		7413,	// (PET)
		7414,	// (TITLE)
		7415,	// (COMMON01)
	};

	/// <summary>
	/// Mesh name of each part kind in a hero model, by PartsT; slots without a mesh are empty.
	/// </summary>
	public static string[] m_PartsTNames =
	{
		"WP",	// WP
		"HM",	// HM
		"FC",	// FC
		"UP",	// UP
		"LW",	// LW
		"BK",	// BK
		"LM",	// VisualMax
		"RG",	// RG
		"",	// (RG2)
		"BP",	// BP
		"BH",	// BH
		"BD",	// BD
		"",	// (PET)
		"",	// (TITLE)
		"",	// (COMMON01)
	};

	/// <summary>
	/// Text id naming the rune sockets of each part kind, by PartsT.
	/// </summary>
	public static int[] m_PartsTRuneID =
	{
		7421,	// WP
		7422,	// HM
		7423,	// FC
		7424,	// UP
		7425,	// LW
		7426,	// BK
		7427,	// VisualMax
		7428,	// RG
		7429,	// (RG2)
		7430,	// BP
		7431,	// BH
		7432,	// BD
		7433,	// (PET)
		7434,	// (TITLE)
		7435,	// (COMMON01)
	};

	/// <summary>
	/// Whether the rune socket text of a part kind is its desc, by PartsT.
	/// </summary>
	public static bool[] m_PartsTRuneDesc =
	{
		false,	// WP
		false,	// HM
		false,	// FC
		false,	// UP
		false,	// LW
		false,	// BK
		false,	// VisualMax
		false,	// RG
		false,	// (RG2)
		false,	// BP
		false,	// BH
		false,	// BD
		false,	// (PET)
		false,	// (TITLE)
		false,	// (COMMON01)
	};

	/// <summary>
	/// Text id of the part kind a rune fits, by PartsT.
	/// </summary>
	public static int[] m_RunePartsTID =
	{
		7441,	// WP
		7442,	// HM
		7443,	// FC
		7444,	// UP
		7445,	// LW
		7446,	// BK
		7447,	// VisualMax
		7448,	// RG
		7449,	// (RG2)
		7450,	// BP
		7451,	// BH
		7452,	// BD
		7453,	// (PET)
		7454,	// (TITLE)
		7455,	// (COMMON01)
	};

	/// <summary>
	/// Text id of each inventory parts filter (PartsFilterT.Max).
	/// </summary>
	public static int[] m_PartsFilterTID =
	{
		7301,
		7302,
		7303,
		7304,
		7305,
		7306,
		7307,
		7308,
	};

	/// <summary>
	/// Whether each inventory parts filter is named by the desc of its text.
	/// </summary>
	public static bool[] m_PartsFilterTDesc =
	{
		false,
		false,
		false,
		false,
		false,
		false,
		false,
		false,
	};

	/// <summary>
	/// Text id of each inventory parts sort order (PartsSortT.Max).
	/// </summary>
	public static int[] m_PartsSortTID =
	{
		7311,
		7312,
		7313,
	};

	/// <summary>
	/// Whether each inventory parts sort order is named by the desc of its text.
	/// </summary>
	public static bool[] m_PartsSortTDesc =
	{
		false,
		false,
		false,
	};

	/// <summary>
	/// Text id of each inventory consumable filter.
	/// </summary>
	public static int[] m_InstanceFilterTID =
	{
		7321,
		7322,
		7323,
		7324,
		7325,
		7326,
	};

	/// <summary>
	/// Whether each inventory consumable filter is named by the desc of its text.
	/// </summary>
	public static bool[] m_InstanceFilterTDesc =
	{
		false,
		false,
		false,
		false,
		false,
		false,
	};

	/// <summary>
	/// Text id of each inventory consumable sort order.
	/// </summary>
	public static int[] m_InstanceSortTID =
	{
		7331,
	};

	/// <summary>
	/// Whether each inventory consumable sort order is named by the desc of its text.
	/// </summary>
	public static bool[] m_InstanceSortTDesc =
	{
		false,
	};

	/// <summary>
	/// Text id of each inventory rune filter.
	/// </summary>
	public static int[] RuneFilterTID =
	{
		7341,
		7342,
		7343,
		7344,
		7345,
		7346,
		7347,
		7348,
	};

	/// <summary>
	/// Whether each inventory rune filter is named by the desc of its text.
	/// </summary>
	public static bool[] m_RuneFilterTDesc =
	{
		false,
		false,
		false,
		false,
		false,
		false,
		false,
		false,
	};

	/// <summary>
	/// Text id of each inventory rune sort order.
	/// </summary>
	public static int[] m_RuneSortTID =
	{
		7351,
	};

	/// <summary>
	/// Whether each inventory rune sort order is named by the desc of its text.
	/// </summary>
	public static bool[] m_RuneSortTDesc =
	{
		false,
	};

	/// <summary>
	/// Text id of each inventory pet filter.
	/// </summary>
	public static int[] m_PetFilterTID =
	{
		7361,
		7362,
		7363,
		7364,
		7365,
	};

	/// <summary>
	/// Whether each inventory pet filter is named by the desc of its text.
	/// </summary>
	public static bool[] m_PetFilterTDesc =
	{
		false,
		false,
		false,
		false,
		false,
	};

	/// <summary>
	/// Text id of each inventory pet sort order.
	/// </summary>
	public static int[] m_PetSortTID =
	{
		7371,
		7372,
	};

	/// <summary>
	/// Whether each inventory pet sort order is named by the desc of its text.
	/// </summary>
	public static bool[] m_PetSortTDesc =
	{
		false,
		false,
	};

	/// <summary>
	/// Text ids of the names a new party room is given at random.
	/// </summary>
	public static int[] m_RendRoomName =
	{
		7461,
		7462,
		7463,
		7464,
		7465,
	};

	/// <summary>
	/// Sprite of each clear rank, by StageRankT.
	/// </summary>
	public static string[] m_StageRankTSprNames =
	{
		"Rank_None",	// Min
		"Rank_D",	// D
		"Rank_A",	// A
		"Rank_SS",	// SS
	};

	/// <summary>
	/// Sprite of each damage attribute, by DmgAttT.
	/// </summary>
	public static string[] m_AttributeTNames =
	{
		"Attribute_CM",	// Min
		"Attribute_PS",	// PS
		"Attribute_IC",	// IC
		"Attribute_FR",	// FR
		"Attribute_TD",	// TD
	};

	/// <summary>
	/// Sprites a guild emblem's back layer can use; the emblem stores the index.
	/// </summary>
	public static string[] m_EmblemLayer01_Name =
	{
		"GuildEmblem_Back_01",
		"GuildEmblem_Back_02",
		"GuildEmblem_Back_03",
		"GuildEmblem_Back_04",
		"GuildEmblem_Back_05",
		"GuildEmblem_Back_06",
		"GuildEmblem_Back_07",
		"GuildEmblem_Back_08",
		"GuildEmblem_Back_09",
		"GuildEmblem_Back_10",
	};

	/// <summary>
	/// Sprites a guild emblem's front layer can use; the emblem stores the index.
	/// </summary>
	public static string[] m_EmblemLayer02_Name =
	{
		"GuildEmblem_Front_01",
		"GuildEmblem_Front_02",
		"GuildEmblem_Front_03",
		"GuildEmblem_Front_04",
		"GuildEmblem_Front_05",
		"GuildEmblem_Front_06",
		"GuildEmblem_Front_07",
		"GuildEmblem_Front_08",
		"GuildEmblem_Front_09",
		"GuildEmblem_Front_10",
	};

	/// <summary>
	/// Atlas of each price icon, by PriceImgT.
	/// </summary>
	public static string[] m_PriceImg_AtlasName =
	{
		"PriceIcon",	// Min
		"PriceIcon",	// GOLD
		"PriceIcon",	// DRAGONCLAW
	};

	/// <summary>
	/// Sprite of each price icon, by PriceImgT.
	/// </summary>
	public static string[] m_PriceImg_SpriteName =
	{
		"Icon_Ruby",	// Min
		"Icon_Gold",	// GOLD
		"Icon_DragonClaw",	// DRAGONCLAW
	};

	/// <summary>
	/// Atlas of each pet job icon, by PetJobT.
	/// </summary>
	public static string[] m_PetJob_AtlasName =
	{
		"PetJobIcon",	// Attacker
		"PetJobIcon",	// Defencer
		"PetJobIcon",	// Universal
		"PetJobIcon",	// Assister
	};

	/// <summary>
	/// Sprite of each pet job icon, by PetJobT.
	/// </summary>
	public static string[] m_PetJob_SpriteName =
	{
		"PetJob_Attacker",	// Attacker
		"PetJob_Defencer",	// Defencer
		"PetJob_Universal",	// Universal
		"PetJob_Assister",	// Assister
	};

	/// <summary>
	/// Update page of each market, by MarketT.
	/// </summary>
	public static string[] m_MarketTUpdatePath =
	{
		"http://market.example/update",	// Min
	};

	/// <summary>
	/// Body aura effect of the possessed-advent boss at each power level (MonAdvPowerLv.Length entries).
	/// </summary>
	public static int[] PosAdventEffIDs =
	{
		// Indexes 265-269 of EffDefine.m_EffSrcPaths (were 941-945, past the end of the table).
		265,	// power level 0
		266,	// power level 1
		267,	// power level 2
		268,	// power level 3
		269,	// power level 4
	};
	/// <summary>
	/// Equip slot of a part kind. PartsT and ChEquipT number the shared slots alike (PartsT.RG is
	/// the first ring slot), so the slot has the part kind's number; None for no part kind.
	/// </summary>
	public static ChEquipT ConvertEquipT(PartsT partsT)
	{
		if (partsT < PartsT.Min || partsT >= PartsT.Max)
			return ChEquipT.None;

		return (ChEquipT)(int)partsT;
	}
}
