/*
 * Holds one PvP ranking row of 21 columns: ranking type and tier bounds, display text and sprite,
 * demotion settings, then two reward groups. setData_Lang replaces only the display name at column
 * 6, leaving the rest as first loaded.
 */
using System;
using UnityEngine;

/// <summary>
/// Pvpランキングテーブル
/// </summary>
public class PvpRankRewardData
{
	public int 						ID;
	public EnumDefine.PvpRankingT			RankingT;				//	PLATINUM,GOLD,SILVER,BRONZE,アリーナ
	public int						Min;					//	指定階級下限
	public int						Max;					//	指定階級上限
	public int						RankMin;				//	ランキングの下限
	public int						RankMax;				//	ランキングの上限
	public string					Desc;					//	表示名
	public int						DescNum;				//	表示名パターン数
	public string					SpriteName;				//	Atlasのスプライト名
	public int						LosingStreak;			//	n連敗保証
	public int 						DownLv;					//	2階級目以上の降格時にペナルティを受けます
	public int 						ScoreDownFlag;			//	2階級目以上の降格時にペナルティを受けます
	
	public int 						RankID;
	public int						Reward_CategoryT;
	public int						Reward_RewardT;
	public int						Reward_RewardV;
	public int						Reward_RewardC;
	public int						First_CategoryT;
	public int						First_RewardT;
	public int						First_RewardV;
	public int						First_RewardC;
	
	public PvpRankRewardData()
	{
		
	}

	public PvpRankRewardData setData(string[] data)
	{
		ID				= Convert.ToInt32(data[0]);
		// RankingT is cast straight from the integer, so a value outside the enum is kept
		// unchanged.
		RankingT		= (EnumDefine.PvpRankingT)Convert.ToInt32(data[1]);
		Min 			= Convert.ToInt32(data[2]);
		Max 			= Convert.ToInt32(data[3]);
		RankMin 		= Convert.ToInt32(data[4]);
		RankMax 		= Convert.ToInt32(data[5]);
		// Desc and SpriteName are the only raw string columns; an empty cell there does not throw.
		Desc 			= data[6];
		DescNum 		= Convert.ToInt32(data[7]);
		SpriteName 		= data[8];
		LosingStreak 	= Convert.ToInt32(data[9]);
		DownLv 			= Convert.ToInt32(data[10]);
		ScoreDownFlag	= Convert.ToInt32(data[11]);
		RankID			= Convert.ToInt32(data[12]);
		// Two four-column reward groups follow: Reward_* at 13 to 16 and First_* at 17 to 20, each
		// as category, type, value and count; they stay plain integers, not enums.
		Reward_CategoryT = Convert.ToInt32(data[13]);
		Reward_RewardT	= Convert.ToInt32(data[14]);
		Reward_RewardV	= Convert.ToInt32(data[15]);
		Reward_RewardC	= Convert.ToInt32(data[16]);
		First_CategoryT	= Convert.ToInt32(data[17]);
		First_RewardT	= Convert.ToInt32(data[18]);
		First_RewardV	= Convert.ToInt32(data[19]);
		First_RewardC	= Convert.ToInt32(data[20]);
		return this;
	}
	public PvpRankRewardData setData_Lang(string[] data)
	{
		Desc 			= data[6];
		return this;
	}
}
