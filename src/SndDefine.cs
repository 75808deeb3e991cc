using UnityEngine;

/// <summary>
/// The sound table: a sound id is an index into m_SndSrcPaths. Clips with m_SndBundleData set
/// (the BGMs) come from the sound bundle under GetSndPathPrefix(); the others are loaded from
/// Resources under m_SndPathNoBundlePrefix. Ids 1-188 are the battle and UI sounds the scripts
/// play by number; later entries are named. New entries must be appended at the end.
/// </summary>
public static class SndDefine
{
	/// <summary>
	/// This prefix is for entries whose flag in m_SndBundleData is false. Both prefixes begin with
	/// Snds/, so bundle paths and Resources paths share one folder root.
	/// </summary>
	public const string m_SndPathNoBundlePrefix = "Snds/";

	/// <summary>
	/// Played when the pet summon result window opens.
	/// </summary>
	public const int Popup_Pet_UIEntrance = 194;

	/// <summary>
	/// BGMs a PvP stage picks one of at random.
	/// </summary>
	public static int[] m_PvpBgmIds = { 267, 268 };

	/// <summary>
	/// This prefix is used only for entries flagged true in m_SndBundleData. For example, id 36 is
	/// BGM/BGM_036 under it. It is returned by a method while the other prefix is a const; callers
	/// depend only on the returned string.
	/// </summary>
	public static string GetSndPathPrefix()
	{
		return "Snds/Bundle/";
	}

	/// <summary>
	/// Every id is a position in this array, so an entry inserted anywhere but the end shifts all
	/// later ids. That would break Popup_Pet_UIEntrance (194), m_PvpBgmIds (267, 268) and the
	/// ranges below that follow the order of other enums. There are 311 entries, ids 0 to 310.
	/// m_SndBundleData must keep the same length and order, so each new path needs its flag added
	/// at the same position. At present the flags are true exactly for the BGM/ entries: 36, 37,
	/// 55, 61, 86, 149, 153, 179, 190-193, 267 and 268. The PvP pair 267 and 268 are therefore both
	/// bundle clips. A path must name a clip under its prefix without a file extension, as
	/// Resources and bundle lookups take names without one. For example, id 1 is Etc/Snd_001 under
	/// m_SndPathNoBundlePrefix.
	/// </summary>
	public static string[] m_SndSrcPaths = {
		"Etc/Etc_Coin",	// 0
		"Etc/Snd_001",
		"Etc/Snd_002",
		"Etc/Snd_003",
		"Etc/Snd_004",
		"Etc/Snd_005",	// 5
		"Etc/Snd_006",
		"Etc/Snd_007",
		"Etc/Snd_008",
		"Etc/Snd_009",
		"Etc/Snd_010",	// 10
		"Etc/Snd_011",
		"Etc/Snd_012",
		"Etc/Snd_013",
		"Etc/Snd_014",
		"Etc/Snd_015",	// 15
		"Etc/Snd_016",
		"Etc/Snd_017",
		"Etc/Snd_018",
		"Etc/Snd_019",
		"Etc/Snd_020",	// 20
		"Etc/Snd_021",
		"Etc/Snd_022",
		"Etc/Snd_023",
		"Etc/Snd_024",
		"Etc/Snd_025",	// 25
		"Etc/Snd_026",
		"Etc/Snd_027",
		"Etc/Snd_028",
		"Etc/Snd_029",
		"Etc/Snd_030",	// 30
		"Etc/Snd_031",
		"Etc/Snd_032",
		"Etc/Snd_033",
		"Etc/Snd_034",
		"Etc/Snd_035",	// 35
		"BGM/BGM_036",
		"BGM/BGM_037",
		"Etc/Snd_038",
		"Etc/Snd_039",
		"Etc/Snd_040",	// 40
		"Etc/Snd_041",
		"Etc/Snd_042",
		"Etc/Snd_043",
		"Etc/Snd_044",
		"Etc/Snd_045",	// 45
		"Etc/Snd_046",
		"Etc/Snd_047",
		"Etc/Snd_048",
		"Etc/Snd_049",
		"Etc/Snd_050",	// 50
		"Etc/Snd_051",
		"Etc/Snd_052",
		"Etc/Snd_053",
		"Etc/Snd_054",
		"BGM/BGM_055",	// 55
		"Etc/Snd_056",
		"Etc/Snd_057",
		"Etc/Snd_058",
		"Etc/Snd_059",
		"Etc/Snd_060",	// 60
		"BGM/BGM_061",
		"Etc/Snd_062",
		"Etc/Snd_063",
		"Etc/Snd_064",
		"Etc/Snd_065",	// 65
		"Etc/Snd_066",
		"Etc/Snd_067",
		"Etc/Snd_068",
		"Etc/Snd_069",
		"Etc/Snd_070",	// 70
		"Etc/Snd_071",
		"Etc/Snd_072",
		"Etc/Snd_073",
		"Etc/Snd_074",
		"Etc/Snd_075",	// 75
		"Etc/Snd_076",
		"Etc/Snd_077",
		"Etc/Snd_078",
		"Etc/Snd_079",
		"Etc/Snd_080",	// 80
		"Etc/Snd_081",
		"Etc/Snd_082",
		"Etc/Snd_083",
		"Etc/Snd_084",
		"Etc/Snd_085",	// 85
		"BGM/BGM_086",
		"Etc/Snd_087",
		"Etc/Snd_088",
		"Etc/Snd_089",
		"Etc/Snd_090",	// 90
		"Etc/Snd_091",
		"Etc/Snd_092",
		"Etc/Snd_093",
		"Etc/Snd_094",
		"Etc/Snd_095",	// 95
		"Etc/Snd_096",
		"Etc/Snd_097",
		"Etc/Snd_098",
		"Etc/Snd_099",
		"Etc/Snd_100",	// 100
		"Etc/Snd_101",
		"Etc/Snd_102",
		"Etc/Snd_103",
		"Etc/Snd_104",
		"Etc/Snd_105",	// 105
		"Etc/Snd_106",
		"Etc/Snd_107",
		"Etc/Snd_108",
		"Etc/Snd_109",
		"Etc/Snd_110",	// 110
		"Etc/Snd_111",
		"Etc/Snd_112",
		"Etc/Snd_113",
		"Etc/Snd_114",
		"Etc/Snd_115",	// 115
		"Etc/Snd_116",
		"Etc/Snd_117",
		"Etc/Snd_118",
		"Etc/Snd_119",
		"Etc/Snd_120",	// 120
		"Etc/Snd_121",
		"Etc/Snd_122",
		"Etc/Snd_123",
		"Etc/Snd_124",
		"Etc/Snd_125",	// 125
		"Etc/Snd_126",
		"Etc/Snd_127",
		"Etc/Snd_128",
		"Etc/Snd_129",
		"Etc/Snd_130",	// 130
		"Etc/Snd_131",
		"Etc/Snd_132",
		"Etc/Snd_133",
		"Etc/Snd_134",
		"Etc/Snd_135",	// 135
		"Etc/Snd_136",
		"Etc/Snd_137",
		"Etc/Snd_138",
		"Etc/Snd_139",
		"Etc/Snd_140",	// 140
		"Etc/Snd_141",
		"Etc/Snd_142",
		"Etc/Snd_143",
		"Etc/Snd_144",
		"Etc/Snd_145",	// 145
		"Etc/Snd_146",
		"Etc/Snd_147",
		"Etc/Snd_148",
		"BGM/BGM_149",
		"Etc/Snd_150",	// 150
		"Etc/Snd_151",
		"Etc/Snd_152",
		"BGM/BGM_153",
		"Etc/Snd_154",
		"Etc/Snd_155",	// 155
		"Etc/Snd_156",
		"Etc/Snd_157",
		"Etc/Snd_158",
		"Etc/Snd_159",
		"Etc/Snd_160",	// 160
		"Etc/Snd_161",
		"Etc/Snd_162",
		"Etc/Snd_163",
		"Etc/Snd_164",
		"Etc/Snd_165",	// 165
		"Etc/Snd_166",
		"Etc/Snd_167",
		"Etc/Snd_168",
		"Etc/Snd_169",
		"Etc/Snd_170",	// 170
		"Etc/Snd_171",
		"Etc/Snd_172",
		"Etc/Snd_173",
		"Etc/Snd_174",
		"Etc/Snd_175",	// 175
		"Etc/Snd_176",
		"Etc/Snd_177",
		"Etc/Snd_178",
		"BGM/BGM_179",
		"Etc/Snd_180",	// 180
		"Etc/Snd_181",
		"Etc/Snd_182",
		"Etc/Snd_183",
		"Etc/Snd_184",
		"Etc/Snd_185",	// 185
		"Etc/Snd_186",
		"Etc/Snd_187",
		"Etc/Snd_188",
		"Etc/Etc_BuffRemove",
		"BGM/boss_db_eromujinson",	// 190
		"BGM/boss_omega_monster",
		"BGM/boss_up_ninja",
		"BGM/challenge_trial",
		"Etc/Popup_Pet_UIEntrance",
		"Heros/Hero_WR_Attack_1",	// 195
		"Heros/Hero_WR_Attack_2",
		"Heros/Hero_WR_Attack_3",
		"Heros/Hero_WR_Voc_Attack_1",
		"Heros/Hero_WR_Voc_Attack_2",
		"Heros/Hero_WR_Voc_Select_1",	// 200
		"Heros/Hero_WR_Voc_Select_2",
		"Heros/Hero_WR_Voc_Select_3",
		"Heros/Hero_WR_Voc_Select_4",
		"Heros/Hero_WR_Voc_Select_5",
		"Heros/Hero_WR_Voc_Touch_1",	// 205
		"Heros/Hero_WR_Voc_Touch_2",
		"Heros/Hero_WR_Voc_Touch_3",
		"Heros/Hero_WR_Voc_Touch_4",
		"Heros/Hero_WR_Voc_Touch_5",
		"Heros/Hero_WR_Voc_Win_1",	// 210
		"Heros/Hero_WR_Voc_Win_2",
		"Heros/Hero_WR_Voc_Win_3",
		"Heros/Hero_WR_Voc_Attacked_1",
		"Heros/Hero_WR_Voc_Attacked_2",
		"Heros/Hero_WR_Voc_Die_1",	// 215
		"Heros/Hero_WR_Voc_Die_2",
		"Heros/Hero_WR_Rush",
		"Heros/Hero_WR_Voc_Rush",
		"Heros/Hero_AC_Attack_1",
		"Heros/Hero_AC_Attack_2",	// 220
		"Heros/Hero_AC_Attack_3",
		"Heros/Hero_AC_Voc_Attack_1",
		"Heros/Hero_AC_Voc_Attack_2",
		"Heros/Hero_AC_Voc_Select_1",
		"Heros/Hero_AC_Voc_Select_2",	// 225
		"Heros/Hero_AC_Voc_Select_3",
		"Heros/Hero_AC_Voc_Select_4",
		"Heros/Hero_AC_Voc_Select_5",
		"Heros/Hero_AC_Voc_Touch_1",
		"Heros/Hero_AC_Voc_Touch_2",	// 230
		"Heros/Hero_AC_Voc_Touch_3",
		"Heros/Hero_AC_Voc_Touch_4",
		"Heros/Hero_AC_Voc_Touch_5",
		"Heros/Hero_AC_Voc_Win_1",
		"Heros/Hero_AC_Voc_Win_2",	// 235
		"Heros/Hero_AC_Voc_Win_3",
		"Heros/Hero_AC_Voc_Attacked_1",
		"Heros/Hero_AC_Voc_Attacked_2",
		"Heros/Hero_AC_Voc_Die_1",
		"Heros/Hero_AC_Voc_Die_2",	// 240
		"Heros/Hero_AC_Rush",
		"Heros/Hero_AC_Voc_Rush",
		"Heros/Hero_WZ_Attack_1",
		"Heros/Hero_WZ_Attack_2",
		"Heros/Hero_WZ_Attack_3",	// 245
		"Heros/Hero_WZ_Voc_Attack_1",
		"Heros/Hero_WZ_Voc_Attack_2",
		"Heros/Hero_WZ_Voc_Select_1",
		"Heros/Hero_WZ_Voc_Select_2",
		"Heros/Hero_WZ_Voc_Select_3",	// 250
		"Heros/Hero_WZ_Voc_Select_4",
		"Heros/Hero_WZ_Voc_Select_5",
		"Heros/Hero_WZ_Voc_Touch_1",
		"Heros/Hero_WZ_Voc_Touch_2",
		"Heros/Hero_WZ_Voc_Touch_3",	// 255
		"Heros/Hero_WZ_Voc_Touch_4",
		"Heros/Hero_WZ_Voc_Touch_5",
		"Heros/Hero_WZ_Voc_Win_1",
		"Heros/Hero_WZ_Voc_Win_2",
		"Heros/Hero_WZ_Voc_Win_3",	// 260
		"Heros/Hero_WZ_Voc_Attacked_1",
		"Heros/Hero_WZ_Voc_Attacked_2",
		"Heros/Hero_WZ_Voc_Die_1",
		"Heros/Hero_WZ_Voc_Die_2",
		"Heros/Hero_WZ_Rush",	// 265
		"Heros/Hero_WZ_Voc_Rush",
		"BGM/PvP_Battle_01",
		"BGM/PvP_Battle_02",
		"Etc/Door_Chapter1",
		"Etc/Door_Chapter2",	// 270
		"Etc/Door_Chapter3",
		"Etc/Door_Chapter4",
		"Etc/Door_Chapter5",
		"Etc/PvP_Count1",	// the 3-2-1 tick before a PvP round
		"Etc/PvP_Count2",	// 275, the start tick
		"Etc/PvP_Victory",
		// 277-298: EnumDefine.eSndDefine (the archer's, same order).
		"Heros/Snd_AC_ShowerHit1",	// 277
		"Heros/Snd_PL_SkillBuff",
		"Heros/Snd_PL_UseItem2",
		"Heros/Snd_PL_SpecialAttack3",	// 280
		"Heros/Snd_AC_MS2",
		"Heros/Snd_PL_UseItem1",
		"Heros/Snd_AC_MS1",
		"Heros/Snd_AC_ES1",
		"Heros/Snd_AC_PB",	// 285
		"Heros/Snd_MA_PB",
		"Heros/Snd_Select_Skill3",
		"Heros/Snd_AC_SA9",
		"Heros/Snd_AC_SpecialAttack1",
		"Heros/Snd_AC_Skill1",	// 290
		"Heros/Snd_AC_ShowerStart",
		"Heros/Snd_AC_Shower",
		"Heros/Snd_AC_Skill2",
		"Heros/Snd_AC_LeopardTech",
		"Heros/Snd_AC_ES2",	// 295
		"Heros/Snd_AC_SA10",
		"Heros/Snd_AC_MS",
		"Heros/Snd_Select_Skill2",
		// 299-301: EnumDefine.Snd (Raid005).
		"Mons/Mon_Sum",	// 299
		"Mons/Mon_Lashuel",	// 300
		"Mons/Mon_Sum_B",
		// 302-307: SND_DEFINE (the wave bosses of the story cinemas).
		"Mons/Mon_WaveScreamer_Taunt02",	// 302
		"Mons/Mon_WaveScreamer_Roar01",
		"Mons/Mon_WaveScreamer_Destroy",
		"Mons/Mon_WaveJumper_Slow01",	// 305
		"Mons/Mon_WaveJumper_Jump01",
		"Mons/Mon_WaveAdvent_Smash01",
		// 308-309: SND_TYPE (the 100th-day event).
		"Etc/Cut_Started",	// 308
		"Etc/Gacha_BoxOpen",
		// 310: Database.GetSound.ItemEquip.
		"Etc/Item_Equip",	// 310
	};

	/// <summary>
	/// Parallel to m_SndSrcPaths: true for the clips kept in the sound bundle.
	/// </summary>
	public static bool[] m_SndBundleData = {
		false, false, false, false, false, false, false, false, false, false,
		false, false, false, false, false, false, false, false, false, false,
		false, false, false, false, false, false, false, false, false, false,
		false, false, false, false, false, false, true, true, false, false,
		false, false, false, false, false, false, false, false, false, false,
		false, false, false, false, false, true, false, false, false, false,
		false, true, false, false, false, false, false, false, false, false,
		false, false, false, false, false, false, false, false, false, false,
		false, false, false, false, false, false, true, false, false, false,
		false, false, false, false, false, false, false, false, false, false,
		false, false, false, false, false, false, false, false, false, false,
		false, false, false, false, false, false, false, false, false, false,
		false, false, false, false, false, false, false, false, false, false,
		false, false, false, false, false, false, false, false, false, false,
		false, false, false, false, false, false, false, false, false, true,
		false, false, false, true, false, false, false, false, false, false,
		false, false, false, false, false, false, false, false, false, false,
		false, false, false, false, false, false, false, false, false, true,
		false, false, false, false, false, false, false, false, false, false,
		true, true, true, true, false, false, false, false, false, false,
		false, false, false, false, false, false, false, false, false, false,
		false, false, false, false, false, false, false, false, false, false,
		false, false, false, false, false, false, false, false, false, false,
		false, false, false, false, false, false, false, false, false, false,
		false, false, false, false, false, false, false, false, false, false,
		false, false, false, false, false, false, false, false, false, false,
		false, false, false, false, false, false, false, true, true, false,
		false, false, false, false, false, false, false, false, false, false,
		false, false, false, false, false, false, false, false, false, false,
		false, false, false, false, false, false, false, false, false, false,
		false, false, false, false, false, false, false, false, false, false,
		false
	};
}
