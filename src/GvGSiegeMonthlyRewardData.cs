using UnityEngine;
using System;

/// <summary>
/// 길드 경쟁 시스템 월간 보상 데이터
/// </summary>
public class GvGSiegeMonthlyRewardData
{
	//// File Save ////

	public int ID;								//Index
	public EnumDefine.GVGSiegeRankingT Type;	//0은 참여, 1은 랭킹 
	public float Min;							//등수 최소
	public float Max;							//등수 최대
	public int RewardNum;						//받을 수 있는 보상의 갯수
	public EnumDefine.MailRewardT RewardT;
	public EnumDefine.MailCategoryT CategoryT;
	public EnumDefine.MailT MailT;
	public int Value;							//보상 id
	public int Count;							//보상 갯수
	public string AtlasName;					//atlasName
	public string SprName;						//sprName


	/// <summary>
	/// Twelve fixed columns. Type selects participation or ranking rows.
	/// </summary>
	public GvGSiegeMonthlyRewardData setData(string[] data)
	{
		ID = System.Convert.ToInt32(data[0]);
		Type = (EnumDefine.GVGSiegeRankingT)System.Convert.ToInt32(data[1]);
		// Min and Max are rank bounds but are parsed as floats with the current culture, so
		// callers compare them as floats.
		Min = System.Convert.ToSingle(data[2]);
		Max = System.Convert.ToSingle(data[3]);
		// RewardNum is stored apart from Count, and nothing here ties the two together.
		RewardNum = System.Convert.ToInt32(data[4]);
		RewardT = (EnumDefine.MailRewardT)System.Convert.ToInt32(data[5]);
		CategoryT = (EnumDefine.MailCategoryT)System.Convert.ToInt32(data[6]);
		MailT = (EnumDefine.MailT)System.Convert.ToInt32(data[7]);
		Value = System.Convert.ToInt32(data[8]);
		Count = System.Convert.ToInt32(data[9]);
		AtlasName = System.Convert.ToString(data[10]);
		SprName = System.Convert.ToString(data[11]);
		return this;
	}
};
