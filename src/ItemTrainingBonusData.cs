using UnityEngine;
using System;

/// <summary>
/// 무기연성 레벨에 따른 무기 보너스 데이터
/// </summary>
public class ItemTrainingBonusData
{

	///////////////////////////// File Save/////////////////////////////
	
	public int ID;
	public EnumDefine.PartsT PartsType;		//부위타입
	public int ItemSkillLv;					//현재 아이탬 스킬레벨
	public float BonusValue;				//보너스 값

	/// <summary>
	/// Four fixed columns. One row per part type and item skill level gives a single bonus value.
	/// </summary>
	public ItemTrainingBonusData setData(string[] data)
	{
		ID = System.Convert.ToInt32(data[0]);
		PartsType = (EnumDefine.PartsT)System.Convert.ToInt32(data[1]);
		ItemSkillLv = System.Convert.ToInt32(data[2]);
		// Parsed with the current culture.
		BonusValue = System.Convert.ToSingle(data[3]);
		return this;
	}
};
