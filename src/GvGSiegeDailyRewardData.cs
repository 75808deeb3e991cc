using UnityEngine;
using System;

/// <summary>
/// 길드 경쟁 시스템 데일리 보상 데이터
/// </summary>
public class GvGSiegeDailyRewardData
{
	//// File Save ////

	public int ID;					//index
	public EnumDefine.MailRewardT RewardT;
	public EnumDefine.MailCategoryT CategoryT;
	public EnumDefine.MailT MailT;
	public int Value;				//보상 id
	public int Count;				//보상 갯수
	public string AtlasName;		//atlasName
	public string SprName;			//sprName


	/// <summary>
	/// Eight fixed columns. The three enums are cast from raw integers without checking, in the
	/// order reward, category, mail type.
	/// </summary>
	public GvGSiegeDailyRewardData setData(string[] data)
	{
		ID = System.Convert.ToInt32(data[0]);
		RewardT = (EnumDefine.MailRewardT)System.Convert.ToInt32(data[1]);
		CategoryT = (EnumDefine.MailCategoryT)System.Convert.ToInt32(data[2]);
		// The doubled semicolon is an empty statement and has no effect.
		MailT = (EnumDefine.MailT)System.Convert.ToInt32(data[3]);;
		Value = System.Convert.ToInt32(data[4]);
		Count = System.Convert.ToInt32(data[5]);
		// Atlas and sprite names are copied as text and not looked up here.
		AtlasName = System.Convert.ToString(data[6]);
		SprName = System.Convert.ToString(data[7]);
		return this;
	}
};
