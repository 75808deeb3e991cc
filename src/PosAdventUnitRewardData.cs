using UnityEngine;
using System;

/// <summary>
/// 각던전(챕터, 난이도) 별 사용됨
/// </summary>
public class PosAdventUnitRewardData
{
	//// File Save ////

	public int ID;				//GID 
	public int Chapter;			//챕터/난이도/쿨/점수(미사용)/던전빌드/보상 ...를 특정하게됨
	public EnumDefine.PosAdventDiffT Diff;		//난이도
	public int ScoreMin;		//실제 난이도는 최소,최대보유를 가짐
	public int ScoreMax;
	public EnumDefine.MailCategoryT MailCategoryT;			//양메일 질라스토리 구분자
	public EnumDefine.MailRewardT MailRewardT;				//보상종류
	public int RewardV;			
	public int RewardC;

	/// <summary>
	/// Nine fixed columns. Chapter and Diff together pick the dungeon. ScoreMin and ScoreMax are
	/// not checked against each other.
	/// </summary>
	public PosAdventUnitRewardData setData(string[] data)
	{
		ID = System.Convert.ToInt32(data[0]);
		Chapter = System.Convert.ToInt32(data[1]);
		// Same PosAdventDiffT cast as the dungeon table, so matching rows must use the same
		// numbers.
		Diff = (EnumDefine.PosAdventDiffT)System.Convert.ToInt32(data[2]);
		ScoreMin = System.Convert.ToInt32(data[3]);
		ScoreMax = System.Convert.ToInt32(data[4]);
		MailCategoryT = (EnumDefine.MailCategoryT)System.Convert.ToInt32(data[5]);
		MailRewardT = (EnumDefine.MailRewardT)System.Convert.ToInt32(data[6]);
		RewardV = System.Convert.ToInt32(data[7]);
		RewardC = System.Convert.ToInt32(data[8]);
		return this;
	}
};
