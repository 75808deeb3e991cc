/// <summary>
/// Ids of the item skill tables.
/// </summary>
public static class ItemSkillDefine
{
	/// <summary>
	/// Passive effects as the status screen names them. They are the passive ids of
	/// EnumDefine.ItemPassiveSkillID, which the battle side sums for the same options (DOGR, for
	/// example, is read under HpRecUp).
	/// </summary>
	public enum IvanMasterPassiveTableID
	{
		Hpup = (int)EnumDefine.ItemPassiveSkillID.UP_HP,
		Mpup = (int)EnumDefine.ItemPassiveSkillID.UP_MP,
		AttUp = (int)EnumDefine.ItemPassiveSkillID.UP_ATT,
		DefUp = (int)EnumDefine.ItemPassiveSkillID.UP_DEF,
		Cri = (int)EnumDefine.ItemPassiveSkillID.UP_CR,
		HitR = (int)EnumDefine.ItemPassiveSkillID.UP_HITR,
		CooltimeUp = (int)EnumDefine.ItemPassiveSkillID.UP_CDR,
		AtktimeUp = (int)EnumDefine.ItemPassiveSkillID.UP_ASR,
		HpRecUp = (int)EnumDefine.ItemPassiveSkillID.UP_DOGR,
		Move = (int)EnumDefine.ItemPassiveSkillID.UP_MSR,
		NDUp = (int)EnumDefine.ItemPassiveSkillID.UP_ND_UP,
		PDUp = (int)EnumDefine.ItemPassiveSkillID.UP_PD_UP,
		IDUp = (int)EnumDefine.ItemPassiveSkillID.UP_ID_UP,
		FDUp = (int)EnumDefine.ItemPassiveSkillID.UP_FD_UP,
		TDUp = (int)EnumDefine.ItemPassiveSkillID.UP_TD_UP,
		TypeDamageUp = (int)EnumDefine.ItemPassiveSkillID.UP_UP_ALL,
		NDDown = (int)EnumDefine.ItemPassiveSkillID.UP_ND_DOWN,
		PDDown = (int)EnumDefine.ItemPassiveSkillID.UP_PD_DOWN,
		IDDown = (int)EnumDefine.ItemPassiveSkillID.UP_ID_DOWN,
		FDDown = (int)EnumDefine.ItemPassiveSkillID.UP_FD_DOWN,
		TDDown = (int)EnumDefine.ItemPassiveSkillID.UP_TD_DOWN,
		TypeResistUp = (int)EnumDefine.ItemPassiveSkillID.UP_DOWN_ALL,
		SetOpt = (int)EnumDefine.ItemPassiveSkillID.UP_Setting,
	}

	/// <summary>
	/// Rows of the item skill upgrade table; an item skill below Lv1 has not been trained.
	/// </summary>
	public enum UpgradeTableID
	{
		Lv1 = 1,
	}
}
