/*
 * Builds mission records from string table rows by fixed column position. MissionBaseData holds
 * one mission's category, goal, reward and text. MissionTreeData lists ten mission IDs under one
 * tree ID. Each setData returns the same instance so a loader can parse and store in one
 * expression.
 */
using UnityEngine;

public class MissionBaseData
{
	public int		ID;
	public EnumDefine.MissionCategoryT			MissionCategoryT;
	public int		Param_1;
	public int		GoalCount;
	public EnumDefine.MailT			MissionRewardT;
	public int		Reward_ID;
	public int		RewardValue;
	public string	Name;
	public string	Desc;
	public string	GPAchievementDEV;
	public string	GPAchievementQA;
	public string	GPAchievementLIVE;

	public MissionBaseData setData(string[] data)
	{
		ID = System.Convert.ToInt32(data[0]);

		MissionCategoryT = (EnumDefine.MissionCategoryT)System.Convert.ToInt32(data[1]);
		Param_1 = System.Convert.ToInt32(data[2]);

		GoalCount = System.Convert.ToInt32(data[3]);

		MissionRewardT = (EnumDefine.MailT)System.Convert.ToInt32(data[4]);
		Reward_ID = System.Convert.ToInt32(data[5]);
		RewardValue = System.Convert.ToInt32(data[6]);

		Name = data[7];
		Desc = data[8];

		GPAchievementDEV = data[9];
		GPAchievementQA	 = data[10];
	   GPAchievementLIVE = data[11];
		
		return this;
	}
	
	/// <summary>
	/// Reads the text from the same columns 7 and 8 as setData, so a language row must keep the
	/// full column layout. Every other field keeps whatever setData or the defaults left in it.
	/// </summary>
	public MissionBaseData setData_Lang(string[] data)
	{
		Name = data[7];
		Desc = data[8];
		
		
		return this;
	}
}


public class MissionTreeData
{
	public int		ID;
	public EnumDefine.MissionT	MissionT;
	public int[]	MissionBaseID = new int[10];


	public MissionTreeData setData(string[] data)
	{
		ID = System.Convert.ToInt32(data[0]);
		MissionT = (EnumDefine.MissionT)System.Convert.ToInt32(data[1]);

		// Columns 2 through 11 become MissionBaseID[0] through [9], so the row needs at least 12
		// columns or the loop throws IndexOutOfRangeException.
		for( int i = 0 ; i  < 10 ; i++ )
			MissionBaseID[i] = System.Convert.ToInt32(data[2+i]);

		return this;
	}
}
