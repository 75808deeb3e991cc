using UnityEngine;

/// <summary>
/// Shared hero tables. Per-job tables are indexed by the job value (the hero's id): row 0 the
/// warrior (barbarian), row 1 the archer, row 2 the wizard. Per-combo tables have one column per
/// normal attack, Combo1 to Combo5 (m_AttackIdxMaxs is the last column index). Sound ids index
/// SndDefine.m_SndSrcPaths, effect ids EffDefine.m_EffSrcPaths and bullet ids
/// BulletDefine.m_BulletSrcPaths; -1 means none.
/// </summary>
public static class HeroDefine
{
	// Pools
	public const int m_HeroPoolSize = 1;
	public const int m_HeroReallocSize = 1;
	/// <summary>
	/// A town shows many players of each job at once, so its pools start larger.
	/// </summary>
	public const int m_TownHeroPoolSize = 5;
	public const int m_TownHeroReallocSize = 5;

	// Sources (Resources paths)
	public static string[] m_HeroSrcPaths = {
		"Heros/PF_Hero_Warrior",
		"Heros/PF_Hero_Archer",
		"Heros/PF_Hero_Wizard",
	};

	public static string[] m_UIHeroSrcPaths = {
		"Heros/UI/PF_UIHero_Warrior",
		"Heros/UI/PF_UIHero_Archer",
		"Heros/UI/PF_UIHero_Wizard",
	};

	public static string[] m_HeroCtrlSrcPaths = {
		"Heros/_Ctrls/PF_HeroCtrl_Warrior",
		"Heros/_Ctrls/PF_HeroCtrl_Archer",
		"Heros/_Ctrls/PF_HeroCtrl_Wizard",
	};

	/// <summary>
	/// Town controllers by kind, not by job: [0] drives the local hero (TownHeroCtrl), [1] the other
	/// players' heroes (TownUserHeroCtrl).
	/// </summary>
	public static string[] m_TownHeroCtrlSrcPaths = {
		"Heros/_Ctrls/PF_TownHeroCtrl",
		"Heros/_Ctrls/PF_TownUserHeroCtrl",
	};

	/// <summary>
	/// Accumulated attacked rate the hero must reach before auto play starts using skills.
	/// </summary>
	public static float m_AutoSkillSensitive = 20.0f;

	//--------------------------------------------------------------------------------
	// Normal attack (combo)
	//--------------------------------------------------------------------------------
	public static int[] m_AttackIdxMaxs = { 4, 4, 4 };

	/// <summary>
	/// Seconds into each combo clip when it hits (OnAttackOn); the next combo may cancel in from
	/// then on. A negative time never allows the cancel.
	/// </summary>
	public static float[,] m_AttackHits = {
		{ 0.20f, 0.20f, 0.23f, 0.26f, 0.40f },
		{ 0.23f, 0.23f, 0.26f, 0.26f, 0.50f },
		{ 0.23f, 0.26f, 0.26f, 0.30f, 0.46f },
	};

	// Warrior combos step forward between these clip times, at this speed.
	public static float[,] m_AttackMoveStarts = {
		{ 0.06f, 0.06f, 0.10f, 0.10f, 0.16f },
		{ 0f, 0f, 0f, 0f, 0f },
		{ 0f, 0f, 0f, 0f, 0f },
	};

	public static float[,] m_AttackMoveEnds = {
		{ 0.20f, 0.20f, 0.23f, 0.26f, 0.40f },
		{ 0f, 0f, 0f, 0f, 0f },
		{ 0f, 0f, 0f, 0f, 0f },
	};

	public static float[,] m_AttackMoveSpeeds = {
		{ 3.0f, 3.0f, 3.5f, 3.5f, 5.0f },
		{ 0f, 0f, 0f, 0f, 0f },
		{ 0f, 0f, 0f, 0f, 0f },
	};

	/// <summary>
	/// Damage rate of each combo hit, applied to the attack stat.
	/// </summary>
	public static float[,] m_MotionRates = {
		{ 1.00f, 1.00f, 1.10f, 1.20f, 1.50f },
		{ 1.00f, 1.00f, 1.10f, 1.20f, 1.50f },
		{ 1.00f, 1.00f, 1.10f, 1.20f, 1.50f },
	};

	// Warrior melee: weapon collider radius, knock-up force and the reaction dealt per combo.
	public static float[,] m_AttackRadius = {
		{ 2.0f, 2.0f, 2.2f, 2.2f, 3.0f },
		{ 0f, 0f, 0f, 0f, 0f },
		{ 0f, 0f, 0f, 0f, 0f },
	};

	public static float[,] m_AttackForces = {
		{ 0f, 0f, 0f, 0f, 5.0f },
		{ 0f, 0f, 0f, 0f, 0f },
		{ 0f, 0f, 0f, 0f, 0f },
	};

	public static EnumDefine.AttackedEffT[,] m_AttackedEffTypes = {
		{ EnumDefine.AttackedEffT.STF, EnumDefine.AttackedEffT.STF, EnumDefine.AttackedEffT.STF, EnumDefine.AttackedEffT.SLD, EnumDefine.AttackedEffT.DWN },
		{ EnumDefine.AttackedEffT.STF, EnumDefine.AttackedEffT.STF, EnumDefine.AttackedEffT.STF, EnumDefine.AttackedEffT.STF, EnumDefine.AttackedEffT.SLD },
		{ EnumDefine.AttackedEffT.STF, EnumDefine.AttackedEffT.STF, EnumDefine.AttackedEffT.STF, EnumDefine.AttackedEffT.STF, EnumDefine.AttackedEffT.SLD },
	};

	// Warrior slash effects by the weapon's attribute (CM, PS, IC, FR, TD).
	public static int[,] m_AttackEffIds = {
		{ 224, 224, 224, 224, 225 },
		{ -1, -1, -1, -1, -1 },
		{ -1, -1, -1, -1, -1 },
	};

	public static int[,] m_PoisonAttackEffIds = {
		{ 226, 226, 226, 226, 227 },
		{ -1, -1, -1, -1, -1 },
		{ -1, -1, -1, -1, -1 },
	};

	public static int[,] m_IceAttackEffIds = {
		{ 228, 228, 228, 228, 229 },
		{ -1, -1, -1, -1, -1 },
		{ -1, -1, -1, -1, -1 },
	};

	public static int[,] m_FireAttackEffIds = {
		{ 230, 230, 230, 230, 231 },
		{ -1, -1, -1, -1, -1 },
		{ -1, -1, -1, -1, -1 },
	};

	public static int[,] m_ThunderAttackEffIds = {
		{ 232, 232, 232, 232, 233 },
		{ -1, -1, -1, -1, -1 },
		{ -1, -1, -1, -1, -1 },
	};

	// Archer arrows and wizard orbs by the weapon's attribute (none, PS, IC, FR, TD); the last
	// combo shoots the strong one.
	public static int[,] m_AttackBulletIds = {
		{ -1, -1, -1, -1, -1 },
		{ 0, 0, 0, 0, 2 },
		{ 11, 11, 11, 11, 12 },
	};

	public static int[,] m_PoisonAttackBulletIds = {
		{ -1, -1, -1, -1, -1 },
		{ 3, 3, 3, 3, 3 },
		{ 13, 13, 13, 13, 13 },
	};

	public static int[,] m_IceAttackBulletIds = {
		{ -1, -1, -1, -1, -1 },
		{ 4, 4, 4, 4, 4 },
		{ 14, 14, 14, 14, 14 },
	};

	public static int[,] m_FireAttackBulletIds = {
		{ -1, -1, -1, -1, -1 },
		{ 5, 5, 5, 5, 5 },
		{ 15, 15, 15, 15, 15 },
	};

	public static int[,] m_ThunderAttackBulletIds = {
		{ -1, -1, -1, -1, -1 },
		{ 6, 6, 6, 6, 6 },
		{ 16, 16, 16, 16, 16 },
	};

	// Sounds and voices of the combos; only the last two combos shout.
	public static int[,] m_AttackSndIds = {
		{ 195, 195, 196, 196, 197 },
		{ 219, 219, 220, 220, 221 },
		{ 243, 243, 244, 244, 245 },
	};

	public static int[,] m_AttackVocIds = {
		{ -1, -1, -1, 198, 199 },
		{ -1, -1, -1, 222, 223 },
		{ -1, -1, -1, 246, 247 },
	};

	//--------------------------------------------------------------------------------
	// Reactions (seconds each lasts)
	//--------------------------------------------------------------------------------
	public static float[] m_StiffTimes = { 0.3f, 0.4f, 0.4f };
	public static float[] m_SlideTimes = { 0.5f, 0.6f, 0.6f };
	public static float[] m_DownTimes = { 1.2f, 1.5f, 1.5f };

	//--------------------------------------------------------------------------------
	// Voices and sounds
	//--------------------------------------------------------------------------------
	public static int[,] m_SelectVocIds = {
		{ 200, 201, 202, 203, 204 },
		{ 224, 225, 226, 227, 228 },
		{ 248, 249, 250, 251, 252 },
	};

	public static int[,] m_TouchVocIds = {
		{ 205, 206, 207, 208, 209 },
		{ 229, 230, 231, 232, 233 },
		{ 253, 254, 255, 256, 257 },
	};

	public static int[,] m_WinVocIds = {
		{ 210, 211, 212 },
		{ 234, 235, 236 },
		{ 258, 259, 260 },
	};

	public static int[,] m_AttackedVocIds = {
		{ 213, 214 },
		{ 237, 238 },
		{ 261, 262 },
	};

	public static int[,] m_DieVocIds = {
		{ 215, 216 },
		{ 239, 240 },
		{ 263, 264 },
	};

	public static int[] m_RushSndIds = { 217, 241, 265 };
	public static int[] m_RushVocIds = { 218, 242, 266 };

	//--------------------------------------------------------------------------------
	// Effects
	//--------------------------------------------------------------------------------
	/// <summary>
	/// Aura shown under a hero standing in a character slot.
	/// </summary>
	public static int[] m_AuraEffIds = { 234, 235, 236 };

	//--------------------------------------------------------------------------------
	// Animations
	//--------------------------------------------------------------------------------
	/// <summary>
	/// Item skill clip by item skill trigger type ((int)EnumDefine.ItemSkillTrigType); hit times
	/// per job in m_ItemSkillHitTimes. A model may lack a clip; the heroes check before use.
	/// </summary>
	public static string[] m_ItemSkillAniNames = {
		"ItemSkill0", "ItemSkill1", "ItemSkill2", "ItemSkill3",
		"ItemSkill4", "ItemSkill5", "ItemSkill6", "ItemSkill7",
		"ItemSkill8", "ItemSkill9", "ItemSkill10", "ItemSkill11",
		"ItemSkill12", "ItemSkill13", "ItemSkill14", "ItemSkill15",
	};

	public static float[,] m_ItemSkillHitTimes = {
		{ 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f },
		{ 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f },
		{ 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f },
	};

	/// <summary>
	/// The warrior's shadow dance: one clip per hit, the last one the finishing blow.
	/// </summary>
	public static string[] m_ShadowDanceAniNames = {
		"Skill5_1",
		"Skill5_2",
		"Skill5_3",
		"Skill5_4",
		"Skill5_5",
	};

	/// <summary>
	/// Lobby social actions, one picked at random (Lobby1, Lobby3 and Lobby7 are the jump-out,
	/// jump-in and win clips).
	/// </summary>
	public static string[] m_SocialAniNames = {
		"Lobby2",
		"Lobby4",
		"Lobby5",
		"Lobby6",
	};

	/// <summary>
	/// Town social actions, by social id - 1. An action with a count of 2 plays "name1" once and
	/// then loops "name2"; a count of 1 loops "name1". The face is the social face texture shown
	/// meanwhile (see _BaseHero.LoadSocialFace).
	/// </summary>
	public static string[] m_TownSocialAniNames = {
		"TownSocial_Greet",
		"TownSocial_Angry",
		"TownSocial_Wink",
	};

	public static int[] m_TownSocialAniCount = { 2, 2, 1 };

	public static string[] m_TownSocialFaceNames = {
		"Smile",
		"Angry",
		"Eye",
	};
}
