using UnityEngine;

/// <summary>
/// Bullet table: a bullet id is an index into m_BulletSrcPaths (prefabs in the bullet bundle,
/// "Bullets/" stripped). Ids 0-6 are archer arrows, 11-16 wizard orbs, 19-22, 27, 36 and 37 skill
/// bullets; the rest are shot by monsters, whose prefabs name their id. A bullet's controller
/// comes from m_BulletCtrlSrcPaths by the bullet's m_CtrlId.
/// </summary>
public static class BulletDefine
{
	public static string[] m_BulletSrcPaths = {
		"Bullets/PF_Bullet_AC_Arrow",	// 0
		"Bullets/PF_Bullet_AC_Arrow_Pierce",
		"Bullets/PF_Bullet_AC_Arrow_Strong",
		"Bullets/PF_Bullet_AC_Arrow_Poison",
		"Bullets/PF_Bullet_AC_Arrow_Ice",
		"Bullets/PF_Bullet_AC_Arrow_Fire",	// 5
		"Bullets/PF_Bullet_AC_Arrow_Thunder",
		"Bullets/PF_Bullet_Mon_007",
		"Bullets/PF_Bullet_Mon_008",
		"Bullets/PF_Bullet_Mon_009",
		"Bullets/PF_Bullet_Mon_010",	// 10
		"Bullets/PF_Bullet_WZ_Orb",
		"Bullets/PF_Bullet_WZ_Orb_Strong",
		"Bullets/PF_Bullet_WZ_Orb_Poison",
		"Bullets/PF_Bullet_WZ_Orb_Ice",
		"Bullets/PF_Bullet_WZ_Orb_Fire",	// 15
		"Bullets/PF_Bullet_WZ_Orb_Thunder",
		"Bullets/PF_Bullet_Mon_017",
		"Bullets/PF_Bullet_Mon_018",
		"Bullets/PF_Bullet_WZ_EnergyBall",
		"Bullets/PF_Bullet_WZ_PoisonBall",	// 20
		"Bullets/PF_Bullet_WZ_Meteo",
		"Bullets/PF_Bullet_AC_FlameShot",
		"Bullets/PF_Bullet_Mon_023",
		"Bullets/PF_Bullet_Mon_024",
		"Bullets/PF_Bullet_Mon_025",	// 25
		"Bullets/PF_Bullet_Mon_026",
		"Bullets/PF_Bullet_WZ_ChainLightning",
		"Bullets/PF_Bullet_Mon_028",
		"Bullets/PF_Bullet_Mon_029",
		"Bullets/PF_Bullet_Mon_030",	// 30
		"Bullets/PF_Bullet_Mon_031",
		"Bullets/PF_Bullet_Mon_032",
		"Bullets/PF_Bullet_Mon_033",
		"Bullets/PF_Bullet_Mon_034",
		"Bullets/PF_Bullet_Mon_035",	// 35
		"Bullets/PF_Bullet_AC_IceShot",
		"Bullets/PF_Bullet_WZ_EnergyBall_Fire",
		"Bullets/PF_Bullet_Mon_038",
		"Bullets/PF_Bullet_Mon_039",
		"Bullets/PF_Bullet_Mon_040",	// 40
		"Bullets/PF_Bullet_Mon_041",
		"Bullets/PF_Bullet_Mon_042",
		"Bullets/PF_Bullet_Mon_043",
		"Bullets/PF_Bullet_Mon_044",
		"Bullets/PF_Bullet_Mon_045",	// 45
		"Bullets/PF_Bullet_Mon_046",
		"Bullets/PF_Bullet_Mon_047",
	};

	public static string[] m_BulletCtrlSrcPaths = {
		"Bullets/_Ctrls/PF_BulletCtrl",
	};

	/// <summary>
	/// Every bullet an archer may shoot, loaded with the archer.
	/// </summary>
	public static int[] m_ACBulletIds = { 0, 1, 2, 3, 4, 5, 6, 22, 36 };

	/// <summary>
	/// Every bullet a wizard may shoot, loaded with the wizard.
	/// </summary>
	public static int[] m_WZBulletIds = { 11, 12, 13, 14, 15, 16, 19, 20, 21, 27, 37 };

	/// <summary>
	/// Arrow of the archer's power shots by attribute: ice shot, flame shot, else the piercing
	/// arrow.
	/// </summary>
	public static int GetArcherPowerBulletId(EnumDefine.DmgAttT attT)
	{
		if (attT == EnumDefine.DmgAttT.IC)
		{
			return 36;
		}
		if (attT == EnumDefine.DmgAttT.FR)
		{
			return 22;
		}
		return 1;
	}

	/// <summary>
	/// Ball of the wizard by attribute: poison ball, fire energy ball, else the energy ball.
	/// </summary>
	public static int GetWizardBallBulletId(EnumDefine.DmgAttT attT)
	{
		if (attT == EnumDefine.DmgAttT.PS)
		{
			return 20;
		}
		if (attT == EnumDefine.DmgAttT.FR)
		{
			return 37;
		}
		return 19;
	}

	/// <summary>
	/// Meteors have a single bullet; every attribute drops it.
	/// </summary>
	public static int GetWizardMeteoBulletId(EnumDefine.DmgAttT attT)
	{
		return 21;
	}
}
