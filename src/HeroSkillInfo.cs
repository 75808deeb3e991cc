/*
 * Plain data record for one hero skill; the constructor fills every field but optT with defaults,
 * such as -1 for skillTreeId and None or Min enums.
 */
using UnityEngine;

public class HeroSkillInfo
{
	public HeroSkillInfo()
	{
		skillTreeId = -1;
		level = 0;
		skillT = EnumDefine.SkillT.None;
		skillBaseId = 0;
		skillEnumID = EnumDefine.SkillID.None;
		upPercent = 0f;
		dmgAttType = EnumDefine.DmgAttT.Min;
	}

	
	public int skillTreeId;
	
	public int level;
	
	public EnumDefine.SkillT skillT;
	// 무슨 skill tree에 속해있는지
	
	public int skillBaseId;
	public EnumDefine.SkillID skillEnumID;
	
	/// <summary>
	/// Not set in the constructor, so it keeps its enum's zero value.
	/// </summary>
	public EnumDefine.OptT optT;
	
	public float upPercent;
	
	public EnumDefine.DmgAttT dmgAttType;
	// 어떤 종류의 dmgAtt에 영향을 주는지

}
