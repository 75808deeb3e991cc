/*
 * Gathers the monster-related tables used across the game: team and NPC ids, animation names,
 * timing and range values as constants, and mutable static arrays of ids, boss placement values
 * and prefab paths. The prefab path tables are addressed by position, so an entry's index is its
 * identity. FindDestroyObjId joins these tables with data loaded elsewhere. It fetches each listed
 * destroyable-object record, uses the record's Modeling value as an index into m_MonSrcPaths, and
 * returns the id of the first record whose path matches the requested prefab name.
 */
using UnityEngine;

public static class MonsterDefine
{
	/// <summary>
	/// m_NpcLeitenId and m_NpcSerenyId share their names with the PF_Npc_Leiten and PF_Npc_Sereny
	/// paths below, but nothing in this class links these ids to those entries.
	/// </summary>
	public const int m_MonTeamId = 100;
    public const int m_NpcCharManagerId = 10000;
    public const int m_NpcLeitenId = 10002;
    public const int m_NpcSerenyId = 10005;

	/// <summary>
	/// The values are the exact text; note that m_SpellSkillAniName holds "Spell1" and
	/// m_PowerUpAdventAniName holds "PowerUp", so searching for wording taken from the member names
	/// will not find the values.
	/// </summary>
	public const string m_AdventAniName = "Advent";
	public const string m_IdleAniName = "Idle";
	public const string m_MoveAniName = "Move";
	public const string m_AttackedAniName = "Attacked";
	public const string m_DownAniName = "Down";
	public const string m_DieAniName = "Die";
	public const string m_TurnLeftAniName = "TurnLeft";
	public const string m_TurnRightAniName = "TurnRight";
	public const string m_JumpOutAniName = "JumpOut";
	public const string m_JumpInAniName = "JumpIn";
	public const string m_FlightAroundAniName = "FlightAround";
	public const string m_SpellSkillAniName = "Spell1";
	public const string m_PowerUpAdventAniName = "PowerUp";

	/// <summary>
	/// These are const, so unlike the static arrays below they are fixed at compile time and cannot
	/// be changed while the game runs.
	/// </summary>
	public const float m_StiffTimeMax = 0.5f;
	public const float m_SlideTimeMax = 0.7f;
	public const float m_DownTimeMax = 1.5f;
	public const float m_StunSlideTimeMax = 0.3f;
	public const float m_SpellCoolTimeMax = 3f;

	public const float m_SpellHitRange = 5f;

    /// <summary>
    /// FindDestroyObjId searches these ids in this order and returns on the first match. If two
    /// records point at the same model path, the one listed earlier wins. Like every array here,
    /// this is a non-readonly public static, so any code can replace or edit it for all readers.
    /// </summary>
    public static int[] m_DestoryObjIds =
    {
        20001,
        20002,
    };

    /// <summary>
    /// Three ids in a plain array; nothing in this class reads it, and its order is kept only by
    /// this list.
    /// </summary>
    public static int[] m_NpcLeitenTextIds =
    {
        40004,
        40005,
        40006,
    };

    /// <summary>
    /// Sixteen ids with no sorting or uniqueness rule enforced; 1074 also appears in
    /// m_ChapterBossMonIds.
    /// </summary>
    public static int[] m_LobbyMonIds =
	{
		1043,
		1042,
		1052,
		1056,
		1074,
		1076,
		1077,
		1078,
		1079,
		1080,
		1081,
		1082,
		1083,
        94,
        1084,
        1085,
    };

	/// <summary>
	/// This array and the three that follow each hold five entries, so an index valid in one is
	/// valid in all four. Adding or removing a boss in one array without the others breaks that
	/// alignment.
	/// </summary>
	public static int[] m_ChapterBossMonIds =
	{
		1013,
		1026,
		1053,
        1027,
        1074,
    };

	public static float[] m_ChapterBossOffsetZ =
	{
		0.7f,
		0.5f,
		0.7f,
		0.7f,
        0.3f,
    };

	/// <summary>
	/// Values may be negative, unlike the offset and scale arrays beside it.
	/// </summary>
	public static float[] m_ChapterBossDirX =
	{
		0.2f,
		0.5f,
		-0.6f,
		-0.6f,
		-0.5f,
    };

	public static float[] m_ChapterBossScale =
	{
		0.8f,
		0.8f,
		0.8f,
		0.8f,
		1f,
    };

	/// <summary>
	/// Addressed by position: FindDestroyObjId indexes it with a record's Modeling value. There are
	/// 260 entries (0 to 259), with a position marker after every fifth. Inserting or removing
	/// anywhere but the end shifts every later index and makes the markers wrong; appending keeps
	/// existing indices intact.
	/// </summary>
	public static string[] m_MonSrcPaths = {
		"Monsters/PF_Mon_Rabbit",// 0
		"Monsters/PF_Mon_RabbitPoison",
		"Monsters/PF_Mon_RabbitIce",
		"Monsters/PF_Mon_RabbitArcherThunder",
		"Monsters/PF_Mon_RabbitGold",
		"Monsters/PF_Mon_Seedman",// 5
		"Monsters/PF_Mon_SeedmanPoison",
		"Monsters/PF_Mon_SeedmanArcher",
		"Monsters/PF_Mon_SeedmanArcherFire",
		"Monsters/PF_Mon_Racoon",
		"Monsters/PF_Mon_RacoonFire",// 10
		"Monsters/PF_Mon_Spider", 
		"Monsters/PF_Mon_SpiderArcherPoison", 
		"Monsters/PF_Mon_RabbitKing", 
		"Monsters/PF_Mon_RabbitKingPoison", 
		"Monsters/PF_Mon_SeedmanWarrior",// 15
		"Monsters/PF_Mon_SeedmanEliteArcher", 
		"Monsters/PF_Mon_RacoonWarrior",  
		"Monsters/PF_Mon_RacoonWarriorFire", 
		"Monsters/PF_Mon_SpiderKing", 
		"Monsters/PF_Mon_OrcWarrior",// 20
		"Monsters/PF_Mon_Goblin",
		"Monsters/PF_Mon_GoblinFire",
		"Monsters/PF_Mon_GoblinArcher",
		"Monsters/PF_Mon_GoblinArcherPoison",
		"Monsters/PF_Mon_StrangeTotem",// 25
		"Monsters/PF_Mon_GoblinWarrior",
		"Monsters/PF_Mon_GoblinWarriorFire",
		"Monsters/PF_Mon_GoblinEliteArcher",
		"Monsters/PF_Mon_GoblinEliteArcherPoison",
		"Monsters/PF_Mon_DarkKnight",// 30
		"Monsters/PF_Mon_Pumpkin",
		"Monsters/PF_Mon_PumpkinArcherIce",
		"Monsters/PF_Mon_RacoonThunder",
		"Monsters/PF_Mon_RacoonArcherPoison",
		"Monsters/PF_Mon_SpiderIce",// 35
		"Monsters/PF_Mon_SpiderArcherThunder",
		"Monsters/PF_Mon_GoblinThunder",
		"Monsters/PF_Mon_BatArcher",
		"Monsters/PF_Mon_Skeleton",
		"Monsters/PF_Mon_SkeletonPoison",// 40
		"Monsters/PF_Mon_SkeletonLance",
        "Monsters/PF_Mon_SkeletonLanceFire",
        "Monsters/PF_Mon_SkeletonMage",
		"Monsters/PF_Mon_SkeletonMagePoison",
		"Monsters/PF_Mon_Orc",// 45
		"Monsters/PF_Mon_OrcFire",
		"Monsters/PF_Mon_PumpkinMage",
		"Monsters/PF_Mon_RacoonWarriorThunder",
		"Monsters/PF_Mon_SpiderKingFire",
		"Monsters/PF_Mon_SpiderKingThunder",// 50
		"Monsters/PF_Mon_GoblinWarriorThunder",
        "Monsters/PF_Mon_GoblinEliteArcherFire",
        "Monsters/PF_Mon_OrcWarriorFire",
        "Monsters/PF_Mon_SkeletonWarrior",
		"Monsters/PF_Mon_SkeletonWarriorIce",// 55
		"Monsters/PF_Mon_SkeletonLanceKnight",
		"Monsters/PF_Mon_SkeletonEliteMage",
		"Monsters/PF_Mon_SkeletonEliteMagePoison",
		"Monsters/PF_Mon_ForestGolem",
		"Monsters/PF_Mon_AncientDragon",// 60
		"Monsters/PF_Mon_PumpkinFire",
		"Monsters/PF_Mon_PumpkinArcherThunder",
		"Monsters/PF_Mon_BatArcherFire",
		"Monsters/PF_Mon_BatArcherThunder",
		"Monsters/PF_Mon_SkeletonIce",// 65
        "Monsters/PF_Mon_SkeletonThunder",
        "Monsters/PF_Mon_SkeletonLancePoison",
        "Monsters/PF_Mon_SkeletonLanceIce",
        "Monsters/PF_Mon_SkeletonMageFire",
        "Monsters/PF_Mon_SkeletonMageThunder",// 70
        "Monsters/PF_Mon_OrcPoison",
        "Monsters/PF_Mon_OrcIce",
        "Monsters/PF_Mon_Ghost",
        "Monsters/PF_Mon_GhostFire",
		"Monsters/PF_Mon_GhostIce",// 75
		"Monsters/PF_Mon_GhostArcherPoison",
		"Monsters/PF_Mon_LizardMan",
		"Monsters/PF_Mon_LizardManFire",
		"Monsters/PF_Mon_LizardManIce",
		"Monsters/PF_Mon_PumpkinMagePoison",// 80
        "Monsters/PF_Mon_PumpkinMageIce",
        "Monsters/PF_Mon_OrcWarriorIce",
        "Monsters/PF_Mon_OrcWarriorThunder",
        "Monsters/PF_Mon_GoblinEliteArcherIce",
        "Monsters/PF_Mon_BatKing",// 85
        "Monsters/PF_Mon_BatKingFire",
        "Monsters/PF_Mon_BatKingPoison",
		"Monsters/PF_Mon_SkeletonWarriorPoison",
		"Monsters/PF_Mon_SkeletonWarriorFire",
		"Monsters/PF_Mon_SkeletonLanceKnightIce",// 90
		"Monsters/PF_Mon_SkeletonLanceKnightThunder",
        "Monsters/PF_Mon_SkeletonEliteMageIce",
        "Monsters/PF_Mon_SkeletonEliteMageThunder",
        "Monsters/PF_Mon_ElectricGolem",
        "Monsters/PF_Mon_DarkKnightFire",// 95
        "Monsters/PF_Mon_DarkKnightThunder",
		"Monsters/PF_Mon_GhostKing",
		"Monsters/PF_Mon_GhostKingFire",
        "Monsters/PF_Mon_UndeadFish",
		"Monsters/PF_Mon_UndeadFishIce",// 100
		"Monsters/PF_Mon_Zombie",
		"Monsters/PF_Mon_ZombiePoison",
		"Monsters/PF_Mon_ZombieIce",
		"Monsters/PF_Mon_LizardWarrior",
		"Monsters/PF_Mon_LionDragon",// 105
		"Monsters/PF_Mon_LizardWarriorFire",
		"Monsters/PF_Mon_LizardWarriorIce",
		"Monsters/PF_Mon_AngryLionDragon",
		"Monsters/PF_Mon_DragonSpirit",
		"Monsters/PF_Mon_DragonSpiritFire",// 110
		"Monsters/PF_Mon_DragonSpiritPoison",
		"Monsters/PF_Mon_DragonSpiritIce",
		"Monsters/PF_Mon_DragonSpiritThunder",
		"Monsters/PF_Mon_SkeletonKnight",
		"Monsters/PF_Mon_SkeletonKnightFire",// 115
		"Monsters/PF_Mon_SkeletonKnightPoison",
		"Monsters/PF_Mon_SkeletonKnightIce",
		"Monsters/PF_Mon_SkeletonKnightThunder",
		"Monsters/PF_Mon_EvilTotem",
		"Monsters/PF_Mon_EvilTotemFire",// 120
		"Monsters/PF_Mon_EvilTotemPoison",
		"Monsters/PF_Mon_EvilTotemIce",
		"Monsters/PF_Mon_EvilTotemThunder",
		"Monsters/PF_Mon_Shadow",
		"Monsters/PF_Mon_ShadowFire",// 125
		"Monsters/PF_Mon_ShadowPoison",
		"Monsters/PF_Mon_ShadowIce",
		"Monsters/PF_Mon_ShadowThunder",
		"Monsters/PF_Mon_DarkPriest",
		"Monsters/PF_Mon_DarkPriestFire",// 130
		"Monsters/PF_Mon_DarkPriestPoison",
		"Monsters/PF_Mon_DarkPriestIce",
		"Monsters/PF_Mon_DarkPriestThunder",
		"Monsters/PF_Mon_Thief",
		"Monsters/PF_Mon_ThiefFire",// 135
		"Monsters/PF_Mon_ThiefPoison",
		"Monsters/PF_Mon_ThiefIce",
		"Monsters/PF_Mon_ThiefThunder",
        "Monsters/PF_Mon_IronGolem",
		"Monsters/PF_Mon_IronGolemFire",// 140
		"Monsters/PF_Mon_IronGolemPoison",
		"Monsters/PF_Mon_IronGolemIce",
		"Monsters/PF_Mon_IronGolemThunder",
		"Monsters/PF_Mon_EvilDragon",
		"Monsters/PF_Mon_EvilDragonFire",// 145
		"Monsters/PF_Mon_EvilDragonThunder",
		"Monsters/PF_Mon_SkeletonOfficer",
		"Monsters/PF_Mon_SkeletonOfficerPoison",
		"Monsters/PF_Mon_SkeletonOfficerIce",
		"Monsters/PF_Mon_SkeletonOfficerThunder",// 150
		"Monsters/PF_Mon_Eclipse",
		"Monsters/PF_Mon_EclipseFire",
		"Monsters/PF_Mon_EclipseThunder",
		"Monsters/PF_Mon_Death",
		"Monsters/PF_Mon_DeathFire",// 155
		"Monsters/PF_Mon_DeathIce",
		"Monsters/PF_Mon_Scarlet",
		"Monsters/PF_Mon_ScarletThunder",
		"Monsters/PF_Mon_DarkLord",
		"Monsters/PF_Mon_DarkLordFire",// 160
		"Monsters/PF_Mon_StrangeTotemFire",
		"Monsters/PF_Mon_StrangeTotemPoison",
		"Monsters/PF_Mon_StrangeTotemIce",
		"Monsters/PF_Mon_StrangeTotemThunder",
		"Monsters/PF_Mon_Volcano",// 165
		"Monsters/PF_Mon_AcidDragon",
		"Monsters/PF_Mon_Raid_001",
        "Monsters/PF_Mon_Raid_002",
        "Monsters/PF_Mon_DragonHeart",
        "Monsters/PF_Mon_Raid_003",// 170
        "Monsters/PF_Mon_DarkKnightThunder_Ex1",
        "Monsters/PF_Mon_DeathFire_Ex1",
        "Monsters/PF_Mon_OrcWarriorIce_Ex1",
        "Monsters/PF_Mon_AncientDragon_Ex1",
        "Monsters/PF_Mon_Eclipse_Ex1",// 175
        "Monsters/PF_Mon_DefenseTower",
        "Monsters/PF_Mon_Raid_004",
        "Monsters/PF_Mon_Raid_005",
        "Monsters/PF_Npc_Rabbit",
        "Monsters/PF_Mon_Switch",// 180
        "Monsters/PF_Npc_Faul",
        "Monsters/PF_Npc_Leiten",
        "Monsters/PF_Npc_T",
        "Monsters/PF_Npc_StrangeEvil",
        "Monsters/PF_Mon_DestroyObj_001",// 185
        "Monsters/PF_Mon_DestroyObj_002",
		"Monsters/PF_Mon_PumpkinMageThunder",
		"Monsters/PF_Mon_GoblinEliteArcherThunder",
		"Monsters/PF_Mon_SkeletonWarriorThunder",
		"Monsters/PF_Mon_DarkKnightIce",// 190
		"Monsters/PF_Mon_DarkKnightPoison",
        "Monsters/PF_Mon_GhostKingIce",
        "Monsters/PF_Mon_GhostKingPoison",
        "Monsters/PF_Mon_BatKingIce",
		"Monsters/PF_Mon_ForestGolemIce",// 195
		"Monsters/PF_Mon_ForestGolemPoison",
		"Monsters/PF_Mon_ForestGolemFire",
		"Monsters/PF_Mon_LizardWarriorPoison",
		"Monsters/PF_Mon_LizardWarriorThunder",
		"Monsters/PF_Mon_LionDragonPoison",// 200
		"Monsters/PF_Mon_LionDragonFire",
		"Monsters/PF_Mon_LionDragonIce",
		"Monsters/PF_Mon_LionDragonThunder",
		"Monsters/PF_Mon_AncientDragonPoison",
		"Monsters/PF_Mon_Loki",// 205
		"Monsters/PF_Mon_LokiFire",
		"Monsters/PF_Mon_LokiPoison",
		"Monsters/PF_Mon_LokiIce",
		"Monsters/PF_Mon_LokiThunder",
		"Monsters/PF_Mon_AncientDragonFire",// 210
		"Monsters/PF_Mon_SkeletonOfficerFire",
        "Monsters/PF_Mon_Raid_003_Tail",
        "Monsters/PF_Mon_BossBombObject",
        "Monsters/PF_Npc_Sereny",
        "Monsters/PF_Mon_EnemyObject_01",// 215
        "Monsters/PF_Mon_EnemyObject_02",
        "Monsters/PF_Mon_DragonHeartPoison",
        "Monsters/PF_Mon_DragonHeartIce",
        "Monsters/PF_Mon_DragonHeartFire",
        "Monsters/PF_Mon_DragonHeartThunder",// 220
        "Monsters/PF_Mon_Reserved_001",
        "Monsters/PF_Mon_Reserved_002",
        "Monsters/PF_Mon_Reserved_003",
        "Monsters/PF_Mon_Reserved_004",
        "Monsters/PF_Mon_Reserved_005",// 225
        "Monsters/PF_Mon_DarkKnight_Ex1",
        "Monsters/PF_Mon_Raid_001_Thunder",
		"Monsters/PF_Mon_CurseSkull",
		"Monsters/PF_Mon_ArbiterIce",
		"Monsters/PF_Mon_PurgatoryTotem",// 230
		"Monsters/PF_Mon_RabbitMagic",
		"Monsters/PF_Mon_CurseSkull_Ex1",
		"Monsters/PF_Mon_Raid_006",
		"Monsters/PF_Mon_Raid_006_Tail",
		"Monsters/PF_Mon_Raid_006_Left",// 235
		"Monsters/PF_Mon_Raid_006_Right",
		"Monsters/PF_Mon_CrystalGhostIce",
		"Monsters/PF_Mon_CrystalGhostFire",
		"Monsters/PF_Mon_CrystalGhostThunder",
		"Monsters/PF_Mon_SnowLord",// 240
		"Monsters/PF_Mon_ArbiterIceStage",
		"Monsters/PF_Mon_ArbiterPoison",
		"Monsters/PF_Mon_ClawChiefPoison",
		"Monsters/PF_Mon_ClawChiefFire",
		"Monsters/PF_Mon_ClawChiefThunder",// 245
		"Monsters/PF_Mon_ClawChiefIce",
		"Monsters/PF_Mon_BigKnuckleFire",
		"Monsters/PF_Mon_BigKnuckleIce",
		"Monsters/PF_Mon_BigKnuckleThunder",
		"Monsters/PF_Mon_MuramasaPoison",// 250
		"Monsters/PF_Mon_MuramasaThunder",
		"Monsters/PF_Mon_MuramasaIce",
		"Monsters/PF_Mon_FrostWitch",
		"Monsters/PF_Mon_FrostDragon",
        "Monsters/PF_Mon_PosAdvent_001",// 255
        "Monsters/PF_Mon_TimeBombObject",
        "Monsters/PF_Mon_AdventDragonHeart",
        "Monsters/PF_Mon_FlooringTypeBullet_poison",
        "Monsters/PF_Mon_PosAdvent_002",
	};
	
	/// <summary>
	/// Holds 46 entries with no position markers. The numbers inside the names do not follow
	/// position; for example, Warrior006 sits at index 9, after Archer001 to Archer004.
	/// </summary>
	public static string[] m_MonCtrlSrcPaths = {
		"Monsters/_Ctrls/PF_MonCtrl_Warrior001",
		"Monsters/_Ctrls/PF_MonCtrl_Warrior002",
		"Monsters/_Ctrls/PF_MonCtrl_Warrior003",
		"Monsters/_Ctrls/PF_MonCtrl_Warrior004",
		"Monsters/_Ctrls/PF_MonCtrl_Warrior005",
		"Monsters/_Ctrls/PF_MonCtrl_Archer001",
		"Monsters/_Ctrls/PF_MonCtrl_Archer002",
		"Monsters/_Ctrls/PF_MonCtrl_Archer003",
		"Monsters/_Ctrls/PF_MonCtrl_Archer004",
		"Monsters/_Ctrls/PF_MonCtrl_Warrior006",
		"Monsters/_Ctrls/PF_MonCtrl_Warrior007",
		"Monsters/_Ctrls/PF_MonCtrl_Archer005",
		"Monsters/_Ctrls/PF_MonCtrl_Warrior008",
		"Monsters/_Ctrls/PF_MonCtrl_Archer006",
		"Monsters/_Ctrls/PF_MonCtrl_Warrior009",
		"Monsters/_Ctrls/PF_MonCtrl_Archer007",
		"Monsters/_Ctrls/PF_MonCtrl_Warrior010",
		"Monsters/_Ctrls/PF_MonCtrl_Warrior011",
		"Monsters/_Ctrls/PF_MonCtrl_Raid001",
		"Monsters/_Ctrls/PF_MonCtrl_Raid002",
		"Monsters/_Ctrls/PF_MonCtrl_Obj001",
		"Monsters/_Ctrls/PF_MonCtrl_Raid003",
		"Monsters/_Ctrls/PF_MonCtrl_Obj002",
		"Monsters/_Ctrls/PF_MonCtrl_Raid004",
        "Monsters/_Ctrls/PF_MonCtrl_Raid005",
        "Monsters/_Ctrls/PF_MonCtrl_Npc001",
        "Monsters/_Ctrls/PF_MonCtrl_Obj003",
        "Monsters/_Ctrls/PF_MonCtrl_Obj004",
		"Monsters/_Ctrls/PF_MonCtrl_Obj005",
        "Monsters/_Ctrls/PF_MonCtrl_Obj006",
        "Monsters/_Ctrls/PF_MonCtrl_Obj007",
        "Monsters/_Ctrls/PF_MonCtrl_Warrior012",
        "Monsters/_Ctrls/PF_MonCtrl_Archer008",
        "Monsters/_Ctrls/PF_MonCtrl_Warrior013",
		"Monsters/_Ctrls/PF_MonCtrl_Raid006",
		"Monsters/_Ctrls/PF_MonCtrl_Archer009",
		"Monsters/_Ctrls/PF_MonCtrl_Archer010",
        "Monsters/_Ctrls/PF_MonCtrl_Warrior014",
        "Monsters/_Ctrls/PF_MonCtrl_Warrior015",
        "Monsters/_Ctrls/PF_MonCtrl_Warrior016",
        "Monsters/_Ctrls/PF_MonCtrl_Warrior017",
        "Monsters/_Ctrls/PF_MonCtrl_Warrior018",
        "Monsters/_Ctrls/PF_MonCtrl_PosAdvent001",
        "Monsters/_Ctrls/PF_MonCtrl_Obj008",
        "Monsters/_Ctrls/PF_MonCtrl_Obj009",
        "Monsters/_Ctrls/PF_MonCtrl_PosAdvent002",
	};

    /// <summary>
    /// Returns the id of the first record listed in m_DestoryObjIds whose m_MonSrcPaths entry
    /// equals "Monsters/" plus prefabName, or -1 when none matches. Example:
    /// "PF_Mon_DestroyObj_001" builds "Monsters/PF_Mon_DestroyObj_001", which is entry 185, so the
    /// first listed record whose Modeling is 185 supplies the result.
    /// </summary>
    public static int FindDestroyObjId(string prefabName)
    {
        // Setting Length to 0 first keeps text left over from an earlier use of m_SB out of the
        // compared string.
        GeneralDefine.m_SB.Length = 0;
        // "{0}{1}" simply joins the two arguments. A null or empty prefabName formats as
        // "Monsters/", which equals no table entry, so the method returns -1.
        GeneralDefine.m_SB.Append(System.String.Format("{0}{1}", "Monsters/", prefabName));

        for (int i = 0; i < m_DestoryObjIds.Length; ++i)
        {
            // A lookup that finds nothing returns null and is skipped by the check below, rather
            // than ending the search.
            MobRefData md = FileManager.findMobRefFromId(m_DestoryObjIds[i]);
            // md.Modeling must lie between 0 and 259; any other value throws
            // IndexOutOfRangeException from the array access. The string comparison is ordinal and
            // case-sensitive, and m_SB.ToString is re-evaluated on every pass of the loop.
            if (md != null && m_MonSrcPaths[md.Modeling] == GeneralDefine.m_SB.ToString())
            {
                // Returns the record's own ID field, not the m_DestoryObjIds entry that fetched
                // it.
                return md.ID;
            }
        }

        // -1 is also returned when every lookup is null or m_DestoryObjIds is empty.
        return -1;
    }
}
