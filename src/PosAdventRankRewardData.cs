/*
 * Holds one ranking reward row. setData fills the fields from columns 0 through 7 in declaration
 * order and returns the same instance, so a call can be chained straight after construction.
 */
using UnityEngine;
using System;

/// <summary>
/// 각 던전별 사용됨
/// </summary>
public class PosAdventRankRewardData
{
	//// File Save ////

	public int ID;                                          //GID
    public EnumDefine.PosAdventRankingT RankingT;			//등급 (1~10), (11~20) (21~30), (31~40), (41~50), (51~60), (61~70), (71~80), (81~90), (91~100)
    public int Min;											//실제 등급은 최소,최대보유를 가짐
    public int Max;												
	public EnumDefine.MailCategoryT MailCategoryT;			//양메일 질라스토리 구분자
	public EnumDefine.MailRewardT MailRewardT;				//보상종류
	public int RewardV;			
	public int RewardC;

	public PosAdventRankRewardData setData(string[] data)
	{
		ID = System.Convert.ToInt32(data[0]);
		// Enum casts from integers do not check the value, so a number outside the defined members
		// is stored as is without error.
		RankingT = (EnumDefine.PosAdventRankingT)System.Convert.ToInt32(data[1]);
		Min = System.Convert.ToInt32(data[2]);
		Max = System.Convert.ToInt32(data[3]);
		MailCategoryT = (EnumDefine.MailCategoryT)System.Convert.ToInt32(data[4]);
		MailRewardT = (EnumDefine.MailRewardT)System.Convert.ToInt32(data[5]);
		RewardV = System.Convert.ToInt32(data[6]);
		RewardC = System.Convert.ToInt32(data[7]);
		return this;
	}
};
