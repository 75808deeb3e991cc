using UnityEngine;

/// <summary>
/// Effect tables: an effect id is an index into a table of prefab paths in the effect bundle
/// ("Effs/" is stripped for the bundle name), with a pool size each. FxManager.PlayEff takes ids
/// of m_EffSrcPaths; the lobby and town scenes use the same ids, so their tables are the battle
/// table with smaller pools. FxManager.PlayStoryEff takes ids of m_StoryEffSrcPaths. Ids up to 217
/// (story 58) are the effects the scripts play by number; later entries are named. New entries
/// must be appended at the end.
/// </summary>
public static class EffDefine
{
	public static string[] m_EffSrcPaths = {
		"Effs/PF_Eff_000",	// 0
		"Effs/PF_Eff_001",
		"Effs/PF_Eff_002",
		"Effs/PF_Eff_003",
		"Effs/PF_Eff_004",
		"Effs/PF_Eff_005",	// 5
		"Effs/PF_Eff_006",
		"Effs/PF_Eff_007",
		"Effs/PF_Eff_008",
		"Effs/PF_Eff_009",
		"Effs/PF_Eff_010",	// 10
		"Effs/PF_Eff_011",
		"Effs/PF_Eff_012",
		"Effs/PF_Eff_013",
		"Effs/PF_Eff_014",
		"Effs/PF_Eff_015",	// 15
		"Effs/PF_Eff_016",
		"Effs/PF_Eff_017",
		"Effs/PF_Eff_018",
		"Effs/PF_Eff_019",
		"Effs/PF_Eff_020",	// 20
		"Effs/PF_Eff_021",
		"Effs/PF_Eff_022",
		"Effs/PF_Eff_023",
		"Effs/PF_Eff_024",
		"Effs/PF_Eff_025",	// 25
		"Effs/PF_Eff_026",
		"Effs/PF_Eff_027",
		"Effs/PF_Eff_028",
		"Effs/PF_Eff_029",
		"Effs/PF_Eff_030",	// 30
		"Effs/PF_Eff_031",
		"Effs/PF_Eff_032",
		"Effs/PF_Eff_033",
		"Effs/PF_Eff_034",
		"Effs/PF_Eff_035",	// 35
		"Effs/PF_Eff_036",
		"Effs/PF_Eff_037",
		"Effs/PF_Eff_038",
		"Effs/PF_Eff_039",
		"Effs/PF_Eff_040",	// 40
		"Effs/PF_Eff_041",
		"Effs/PF_Eff_042",
		"Effs/PF_Eff_043",
		"Effs/PF_Eff_044",
		"Effs/PF_Eff_045",	// 45
		"Effs/PF_Eff_046",
		"Effs/PF_Eff_047",
		"Effs/PF_Eff_048",
		"Effs/PF_Eff_049",
		"Effs/PF_Eff_050",	// 50
		"Effs/PF_Eff_051",
		"Effs/PF_Eff_052",
		"Effs/PF_Eff_053",
		"Effs/PF_Eff_054",
		"Effs/PF_Eff_055",	// 55
		"Effs/PF_Eff_056",
		"Effs/PF_Eff_057",
		"Effs/PF_Eff_058",
		"Effs/PF_Eff_059",
		"Effs/PF_Eff_060",	// 60
		"Effs/PF_Eff_061",
		"Effs/PF_Eff_062",
		"Effs/PF_Eff_063",
		"Effs/PF_Eff_064",
		"Effs/PF_Eff_065",	// 65
		"Effs/PF_Eff_066",
		"Effs/PF_Eff_067",
		"Effs/PF_Eff_068",
		"Effs/PF_Eff_069",
		"Effs/PF_Eff_070",	// 70
		"Effs/PF_Eff_071",
		"Effs/PF_Eff_072",
		"Effs/PF_Eff_073",
		"Effs/PF_Eff_074",
		"Effs/PF_Eff_075",	// 75
		"Effs/PF_Eff_076",
		"Effs/PF_Eff_077",
		"Effs/PF_Eff_078",
		"Effs/PF_Eff_079",
		"Effs/PF_Eff_080",	// 80
		"Effs/PF_Eff_081",
		"Effs/PF_Eff_082",
		"Effs/PF_Eff_083",
		"Effs/PF_Eff_084",
		"Effs/PF_Eff_085",	// 85
		"Effs/PF_Eff_086",
		"Effs/PF_Eff_087",
		"Effs/PF_Eff_088",
		"Effs/PF_Eff_089",
		"Effs/PF_Eff_090",	// 90
		"Effs/PF_Eff_091",
		"Effs/PF_Eff_092",
		"Effs/PF_Eff_093",
		"Effs/PF_Eff_094",
		"Effs/PF_Eff_095",	// 95
		"Effs/PF_Eff_096",
		"Effs/PF_Eff_097",
		"Effs/PF_Eff_098",
		"Effs/PF_Eff_099",
		"Effs/PF_Eff_100",	// 100
		"Effs/PF_Eff_101",
		"Effs/PF_Eff_102",
		"Effs/PF_Eff_103",
		"Effs/PF_Eff_104",
		"Effs/PF_Eff_105",	// 105
		"Effs/PF_Eff_106",
		"Effs/PF_Eff_107",
		"Effs/PF_Eff_108",
		"Effs/PF_Eff_109",
		"Effs/PF_Eff_110",	// 110
		"Effs/PF_Eff_111",
		"Effs/PF_Eff_112",
		"Effs/PF_Eff_113",
		"Effs/PF_Eff_114",
		"Effs/PF_Eff_115",	// 115
		"Effs/PF_Eff_116",
		"Effs/PF_Eff_117",
		"Effs/PF_Eff_118",
		"Effs/PF_Eff_119",
		"Effs/PF_Eff_120",	// 120
		"Effs/PF_Eff_121",
		"Effs/PF_Eff_122",
		"Effs/PF_Eff_123",
		"Effs/PF_Eff_124",
		"Effs/PF_Eff_125",	// 125
		"Effs/PF_Eff_126",
		"Effs/PF_Eff_127",
		"Effs/PF_Eff_128",
		"Effs/PF_Eff_129",
		"Effs/PF_Eff_130",	// 130
		"Effs/PF_Eff_131",
		"Effs/PF_Eff_132",
		"Effs/PF_Eff_133",
		"Effs/PF_Eff_134",
		"Effs/PF_Eff_135",	// 135
		"Effs/PF_Eff_136",
		"Effs/PF_Eff_137",
		"Effs/PF_Eff_138",
		"Effs/PF_Eff_139",
		"Effs/PF_Eff_140",	// 140
		"Effs/PF_Eff_141",
		"Effs/PF_Eff_142",
		"Effs/PF_Eff_143",
		"Effs/PF_Eff_144",
		"Effs/PF_Eff_145",	// 145
		"Effs/PF_Eff_146",
		"Effs/PF_Eff_147",
		"Effs/PF_Eff_148",
		"Effs/PF_Eff_149",
		"Effs/PF_Eff_150",	// 150
		"Effs/PF_Eff_151",
		"Effs/PF_Eff_152",
		"Effs/PF_Eff_153",
		"Effs/PF_Eff_154",
		"Effs/PF_Eff_155",	// 155
		"Effs/PF_Eff_156",
		"Effs/PF_Eff_157",
		"Effs/PF_Eff_158",
		"Effs/PF_Eff_159",
		"Effs/PF_Eff_160",	// 160
		"Effs/PF_Eff_161",
		"Effs/PF_Eff_162",
		"Effs/PF_Eff_163",
		"Effs/PF_Eff_164",
		"Effs/PF_Eff_165",	// 165
		"Effs/PF_Eff_166",
		"Effs/PF_Eff_167",
		"Effs/PF_Eff_168",
		"Effs/PF_Eff_169",
		"Effs/PF_Eff_170",	// 170
		"Effs/PF_Eff_171",
		"Effs/PF_Eff_172",
		"Effs/PF_Eff_173",
		"Effs/PF_Eff_174",
		"Effs/PF_Eff_175",	// 175
		"Effs/PF_Eff_176",
		"Effs/PF_Eff_177",
		"Effs/PF_Eff_178",
		"Effs/PF_Eff_179",
		"Effs/PF_Eff_180",	// 180
		"Effs/PF_Eff_181",
		"Effs/PF_Eff_182",
		"Effs/PF_Eff_183",
		"Effs/PF_Eff_184",
		"Effs/PF_Eff_185",	// 185
		"Effs/PF_Eff_186",
		"Effs/PF_Eff_187",
		"Effs/PF_Eff_188",
		"Effs/PF_Eff_189",
		"Effs/PF_Eff_190",	// 190
		"Effs/PF_Eff_191",
		"Effs/PF_Eff_192",
		"Effs/PF_Eff_193",
		"Effs/PF_Eff_194",
		"Effs/PF_Eff_195",	// 195
		"Effs/PF_Eff_196",
		"Effs/PF_Eff_197",
		"Effs/PF_Eff_198",
		"Effs/PF_Eff_199",
		"Effs/PF_Eff_200",	// 200
		"Effs/PF_Eff_201",
		"Effs/PF_Eff_202",
		"Effs/PF_Eff_203",
		"Effs/PF_Eff_204",
		"Effs/PF_Eff_205",	// 205
		"Effs/PF_Eff_206",
		"Effs/PF_Eff_207",
		"Effs/PF_Eff_208",
		"Effs/PF_Eff_209",
		"Effs/PF_Eff_210",	// 210
		"Effs/PF_Eff_211",
		"Effs/PF_Eff_212",
		"Effs/PF_Eff_213",
		"Effs/PF_Eff_214",
		"Effs/PF_Eff_215",	// 215
		"Effs/PF_Eff_216",
		"Effs/PF_Eff_217",
		"Effs/PF_Eff_Debuff_CantMove",
		"Effs/PF_Eff_Debuff_HealReduced",
		"Effs/PF_Eff_Weapon_Fire",	// 220
		"Effs/PF_Eff_Weapon_Ice",
		"Effs/PF_Eff_Weapon_Poison",
		"Effs/PF_Eff_Weapon_Thunder",
		"Effs/PF_Eff_WR_Slash",
		"Effs/PF_Eff_WR_Slash_Strong",	// 225
		"Effs/PF_Eff_WR_Slash_Poison",
		"Effs/PF_Eff_WR_Slash_Poison_Strong",
		"Effs/PF_Eff_WR_Slash_Ice",
		"Effs/PF_Eff_WR_Slash_Ice_Strong",
		"Effs/PF_Eff_WR_Slash_Fire",	// 230
		"Effs/PF_Eff_WR_Slash_Fire_Strong",
		"Effs/PF_Eff_WR_Slash_Thunder",
		"Effs/PF_Eff_WR_Slash_Thunder_Strong",
		"Effs/PF_Eff_Aura_WR",
		"Effs/PF_Eff_Aura_AC",	// 235
		"Effs/PF_Eff_Aura_WZ",
		"Effs/PF_Eff_Num_Hero",
		"Effs/PF_Eff_Num_Mon",
		"Effs/PF_Eff_Num_Fire",
		"Effs/PF_Eff_Num_Ice",	// 240
		"Effs/PF_Eff_Num_Poison",
		"Effs/PF_Eff_Num_Thunder",
		"Effs/PF_Eff_Hit_Ice",
		"Effs/PF_Eff_Hit_Poison",
		"Effs/PF_Eff_Trail_Normal",	// 245
		"Effs/PF_Eff_Trail_Rare",
		"Effs/PF_Eff_Trail_Legend",
		// 248-261: the archer's and the other named effects of EnumDefine.eFxDefine (same order).
		"Effs/PF_Eff_AC_ComboReady",	// 248
		"Effs/PF_Eff_AC_Shot",
		"Effs/PF_Eff_ItemSelfBuff",	// 250
		"Effs/PF_Eff_AgentSkill_Ex",
		"Effs/PF_Eff_AC_Gust",
		"Effs/PF_Eff_TeamOption1",
		"Effs/PF_Eff_AC_PB",
		"Effs/PF_Eff_MB_MA_PB",	// 255
		"Effs/PF_Eff_AC_PBReady",
		"Effs/PF_Eff_MB_MA_PBReady",
		"Effs/PF_Eff_AC_MSShot",
		"Effs/PF_Eff_AC_SR",
		"Effs/PF_Eff_AC_PBCast",	// 260
		"Effs/PF_Eff_MB_MA_SR",
		// 262: EnumDefine.eFxList.UI_FX_115_1 (Raid001's special attack survived); 263-264: EffName.
		"Effs/PF_Eff_115_1",
		"Effs/PF_Eff_DryCaveDragon_JumpIn",
		"Effs/PF_Eff_DryCaveDragon_Eff",
		// 265-269: the possessed-advent boss's body aura at power levels 0-4 (EnumDefine.PosAdventEffIDs).
		"Effs/PF_Eff_PosAdvent_Body_0",	// 265
		"Effs/PF_Eff_PosAdvent_Body_1",
		"Effs/PF_Eff_PosAdvent_Body_2",
		"Effs/PF_Eff_PosAdvent_Body_3",
		"Effs/PF_Eff_PosAdvent_Body_4",
		// 270-271: pet 1's skill parts (PF_Pet_1: the near attack's hit, the super skill's effect).
		"Effs/PF_Eff_Pet_Hit",	// 270
		"Effs/PF_Eff_Pet_SuperSkill",
	};

	// The pools do not grow (ObjectManager inits them with no realloc): 19, the death smoke every monster
	// of a wave plays, and 42, the kill gold a monster of a stage that pays it plays, need 10; the damage
	// numbers (36, 37) 20, as a PvP match's relayed hits may come many in one frame.
	public static int[] m_EffPoolSizes = {
		3, 10, 3, 3, 3, 3, 3, 3, 3, 3,
		3, 3, 3, 3, 3, 3, 3, 3, 3, 10,
		3, 10, 3, 3, 3, 3, 3, 3, 3, 3,
		3, 3, 3, 3, 3, 3, 20, 20, 3, 3,
		3, 3, 10, 3, 3, 3, 3, 3, 3, 3,
		3, 3, 3, 3, 3, 3, 3, 3, 3, 3,
		3, 3, 3, 3, 3, 3, 3, 3, 3, 3,
		3, 3, 3, 3, 3, 3, 3, 3, 3, 3,
		3, 3, 3, 3, 3, 3, 3, 3, 3, 3,
		3, 3, 3, 3, 3, 3, 3, 3, 3, 3,
		3, 3, 3, 3, 3, 3, 3, 3, 3, 3,
		3, 3, 3, 3, 3, 3, 3, 3, 3, 3,
		3, 3, 3, 3, 3, 3, 3, 3, 3, 3,
		3, 3, 3, 3, 3, 3, 3, 3, 3, 10,
		3, 3, 3, 3, 3, 3, 3, 3, 3, 3,
		3, 3, 3, 3, 3, 3, 3, 3, 3, 3,
		3, 3, 3, 3, 3, 3, 3, 3, 10, 3,
		3, 3, 3, 3, 3, 3, 3, 3, 3, 3,
		3, 3, 3, 3, 3, 3, 3, 3, 3, 3,
		3, 3, 3, 3, 3, 3, 3, 3, 3, 3,
		3, 3, 3, 3, 3, 3, 3, 3, 3, 3,
		3, 3, 3, 3, 3, 3, 3, 3, 3, 3,
		3, 3, 3, 3, 3, 3, 3, 3, 3, 3,
		3, 3, 3, 3, 3, 3, 3, 10, 10, 10,
		10, 10, 10, 10, 10, 3, 3, 3, 3, 3,
		3, 3, 3, 3, 3, 3, 3, 3, 3, 3,
		3, 3, 3, 3, 3, 3, 3, 3, 3, 3,
		3, 3
	};

	public static string[] m_LobbySceneEffSrcPaths = m_EffSrcPaths;

	// 28: the rune synthesis plays it on its three runes at once (Inven_SynthesisRuneUI.Result_Start).
	public static int[] m_LobbySceneEffPoolSizes = {
		2, 5, 2, 2, 2, 2, 2, 2, 2, 2,
		2, 2, 2, 2, 2, 2, 2, 2, 2, 2,
		2, 5, 2, 2, 2, 2, 2, 2, 3, 2,
		2, 2, 2, 2, 2, 2, 5, 5, 2, 2,
		2, 2, 2, 2, 2, 2, 2, 2, 2, 2,
		2, 2, 2, 2, 2, 2, 2, 2, 2, 2,
		2, 2, 2, 2, 2, 2, 2, 2, 2, 2,
		2, 2, 2, 2, 2, 2, 2, 2, 2, 2,
		2, 2, 2, 2, 2, 2, 2, 2, 2, 2,
		2, 2, 2, 2, 2, 2, 2, 2, 2, 2,
		2, 2, 2, 2, 2, 2, 2, 2, 2, 2,
		2, 2, 2, 2, 2, 2, 2, 2, 2, 2,
		2, 2, 2, 2, 2, 2, 2, 2, 2, 2,
		2, 2, 2, 2, 2, 2, 2, 2, 2, 5,
		2, 2, 2, 2, 2, 2, 2, 2, 2, 2,
		2, 2, 2, 2, 2, 2, 2, 2, 2, 2,
		2, 2, 2, 2, 2, 2, 2, 2, 5, 2,
		2, 2, 2, 2, 2, 2, 2, 2, 2, 2,
		2, 2, 2, 2, 2, 2, 2, 2, 2, 2,
		2, 2, 2, 2, 2, 2, 2, 2, 2, 2,
		2, 2, 2, 2, 2, 2, 2, 2, 2, 2,
		2, 2, 2, 2, 2, 2, 2, 2, 2, 2,
		2, 2, 2, 2, 2, 2, 2, 2, 2, 2,
		2, 2, 2, 2, 2, 2, 2, 5, 5, 5,
		5, 5, 5, 5, 5, 2, 2, 2, 2, 2,
		2, 2, 2, 2, 2, 2, 2, 2, 2, 2,
		2, 2, 2, 2, 2, 2, 2, 2, 2, 2,
		2, 2
	};

	public static string[] m_TownEffSrcPaths = m_EffSrcPaths;

	public static int[] m_TownEffPoolSizes = m_LobbySceneEffPoolSizes;

	public static string[] m_StoryEffSrcPaths = {
		"Effs/Story/PF_StoryEff_000",	// 0
		"Effs/Story/PF_StoryEff_001",
		"Effs/Story/PF_StoryEff_002",
		"Effs/Story/PF_StoryEff_003",
		"Effs/Story/PF_StoryEff_004",
		"Effs/Story/PF_StoryEff_005",	// 5
		"Effs/Story/PF_StoryEff_006",
		"Effs/Story/PF_StoryEff_007",
		"Effs/Story/PF_StoryEff_008",
		"Effs/Story/PF_StoryEff_009",
		"Effs/Story/PF_StoryEff_010",	// 10
		"Effs/Story/PF_StoryEff_011",
		"Effs/Story/PF_StoryEff_012",
		"Effs/Story/PF_StoryEff_013",
		"Effs/Story/PF_StoryEff_014",
		"Effs/Story/PF_StoryEff_015",	// 15
		"Effs/Story/PF_StoryEff_016",
		"Effs/Story/PF_StoryEff_017",
		"Effs/Story/PF_StoryEff_018",
		"Effs/Story/PF_StoryEff_019",
		"Effs/Story/PF_StoryEff_020",	// 20
		"Effs/Story/PF_StoryEff_021",
		"Effs/Story/PF_StoryEff_022",
		"Effs/Story/PF_StoryEff_023",
		"Effs/Story/PF_StoryEff_024",
		"Effs/Story/PF_StoryEff_025",	// 25
		"Effs/Story/PF_StoryEff_026",
		"Effs/Story/PF_StoryEff_027",
		"Effs/Story/PF_StoryEff_028",
		"Effs/Story/PF_StoryEff_029",
		"Effs/Story/PF_StoryEff_030",	// 30
		"Effs/Story/PF_StoryEff_031",
		"Effs/Story/PF_StoryEff_032",
		"Effs/Story/PF_StoryEff_033",
		"Effs/Story/PF_StoryEff_034",
		"Effs/Story/PF_StoryEff_035",	// 35
		"Effs/Story/PF_StoryEff_036",
		"Effs/Story/PF_StoryEff_037",
		"Effs/Story/PF_StoryEff_038",
		"Effs/Story/PF_StoryEff_039",
		"Effs/Story/PF_StoryEff_040",	// 40
		"Effs/Story/PF_StoryEff_041",
		"Effs/Story/PF_StoryEff_042",
		"Effs/Story/PF_StoryEff_043",
		"Effs/Story/PF_StoryEff_044",
		"Effs/Story/PF_StoryEff_045",	// 45
		"Effs/Story/PF_StoryEff_046",
		"Effs/Story/PF_StoryEff_047",
		"Effs/Story/PF_StoryEff_048",
		"Effs/Story/PF_StoryEff_049",
		"Effs/Story/PF_StoryEff_050",	// 50
		"Effs/Story/PF_StoryEff_051",
		"Effs/Story/PF_StoryEff_052",
		"Effs/Story/PF_StoryEff_053",
		"Effs/Story/PF_StoryEff_054",
		"Effs/Story/PF_StoryEff_055",	// 55
		"Effs/Story/PF_StoryEff_056",
		"Effs/Story/PF_StoryEff_057",
		"Effs/Story/PF_StoryEff_058",
		"Effs/Story/PF_StoryEff_SetItem",
		"Effs/Story/PF_StoryEff_SetItem_Max",	// 60
		"Effs/Story/PF_StoryEff_Strength_WR_Poison",
		"Effs/Story/PF_StoryEff_Strength_WR_Ice",
		"Effs/Story/PF_StoryEff_Strength_WR_Fire",
		"Effs/Story/PF_StoryEff_Strength_WR_Thunder",
		"Effs/Story/PF_StoryEff_Strength_AC_Poison",	// 65
		"Effs/Story/PF_StoryEff_Strength_AC_Ice",
		"Effs/Story/PF_StoryEff_Strength_AC_Fire",
		"Effs/Story/PF_StoryEff_Strength_AC_Thunder",
		"Effs/Story/PF_StoryEff_Strength_WZ_Poison",
		"Effs/Story/PF_StoryEff_Strength_WZ_Ice",	// 70
		"Effs/Story/PF_StoryEff_Strength_WZ_Fire",
		"Effs/Story/PF_StoryEff_Strength_WZ_Thunder",
		"Effs/Story/PF_StoryEff_PetBody_Grade5",
		"Effs/Story/PF_StoryEff_PetBody_Grade6",
		"Effs/Story/PF_StoryEff_MathiasLastSkill",	// 75 (EnumDefine.eStoryFxDefine)
		"Effs/Story/PF_StoryEff_ArcherLastSkill",
	};

	// 13, the advent effect every monster of a wave plays as it appears (_BaseMonster.Enable), needs 10.
	public static int[] m_StoryEffPoolSizes = {
		3, 3, 3, 3, 3, 3, 3, 3, 3, 3,
		3, 3, 3, 10, 3, 3, 3, 3, 3, 3,
		3, 3, 3, 3, 3, 3, 3, 3, 3, 3,
		3, 3, 3, 3, 3, 3, 3, 3, 3, 3,
		3, 3, 3, 3, 3, 3, 3, 3, 3, 3,
		3, 3, 3, 3, 3, 3, 3, 3, 3, 3,
		3, 3, 3, 3, 3, 3, 3, 3, 3, 3,
		3, 3, 3, 3, 3, 3, 3
	};

	/// <summary>
	/// Story effects on a hero whose parts are all of grade 5 or more [0], or all of grade 6 [1].
	/// </summary>
	public static int[] m_SetItemEffID = { 59, 60 };

	/// <summary>
	/// Trail effect on the weapon by the weapon's grade: 1-2 normal, 3-4 rare, 5 and up legend.
	/// </summary>
	public static int FindWeaponTrailEffID(int grade)
	{
		if (grade >= 5)
		{
			return 247;
		}
		if (grade >= 3)
		{
			return 246;
		}
		return 245;
	}

	/// <summary>
	/// Story effect on a legend weapon with an attribute (poison, ice, fire, thunder), one set per
	/// job; -1 for any other weapon.
	/// </summary>
	public static int FindWeaponStrengthEffID(EnumDefine.JobT jobT, EnumDefine.QualityT qualityT, EnumDefine.DmgAttT attT)
	{
		if (qualityT != EnumDefine.QualityT.LEGEND)
		{
			return -1;
		}

		int jobIdx = (int)jobT;
		if (jobIdx < 0 || jobIdx > 2)
		{
			return -1;
		}

		int attIdx = -1;
		if (attT == EnumDefine.DmgAttT.PS) attIdx = 0;
		else if (attT == EnumDefine.DmgAttT.IC) attIdx = 1;
		else if (attT == EnumDefine.DmgAttT.FR) attIdx = 2;
		else if (attT == EnumDefine.DmgAttT.TD) attIdx = 3;

		if (attIdx < 0)
		{
			return -1;
		}

		return 61 + jobIdx * 4 + attIdx;
	}

	/// <summary>
	/// Story effect around the body of a pet of grade 5 or 6; 0 (none) below that.
	/// </summary>
	public static int GetPetBodyStoryEffId(int grade)
	{
		if (grade >= 6)
		{
			return 74;
		}
		if (grade == 5)
		{
			return 73;
		}
		return 0;
	}
}
