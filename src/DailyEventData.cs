/*
 * Holds a daily event row with two reward groups of five cells each, category, type, value, count
 * and text, followed by a visual ID in cell 11. setData_Lang replaces only the two texts.
 */
using UnityEngine;

public class DailyEventData {
	public int					ID;
	public EnumDefine.MailCategoryT		MailCategoryT_1;
	public EnumDefine.DailyEventRewardT	RewardT_1;
	public int					RewardV_1;
	public int					RewardC_1;
	public string				Desc_1;
	public EnumDefine.MailCategoryT		MailCategoryT_2;
	public EnumDefine.DailyEventRewardT	RewardT_2;
	public int					RewardV_2;
	public int					RewardC_2;
	public string				Desc_2;
	public int					VisualID;

	public DailyEventData() {}

	public DailyEventData setData( string[] data) {
		ID					= System.Convert.ToInt32(data[ 0]);
		// Group 1 is read from cells 1-5 and group 2 from cells 6-10, so each group-2 field sits
		// five cells after its group-1 counterpart.
		MailCategoryT_1		= (EnumDefine.MailCategoryT)System.Convert.ToInt32(data[ 1]);
		RewardT_1			= (EnumDefine.DailyEventRewardT)System.Convert.ToInt32(data[ 2]);
		RewardV_1			= System.Convert.ToInt32(data[ 3]);
		RewardC_1			= System.Convert.ToInt32(data[ 4]);
		Desc_1				= data[ 5];
		MailCategoryT_2		= (EnumDefine.MailCategoryT)System.Convert.ToInt32(data[ 6]);
		RewardT_2			= (EnumDefine.DailyEventRewardT)System.Convert.ToInt32(data[ 7]);
		RewardV_2			= System.Convert.ToInt32(data[ 8]);
		RewardC_2			= System.Convert.ToInt32(data[ 9]);
		Desc_2				= data[ 10];
		VisualID			= System.Convert.ToInt32(data[ 11]);
		
		return this;
	}
	
	/// <summary>
	/// Leaves every numeric and enum field untouched. It still indexes cell 10, so the row needs at
	/// least 11 cells.
	/// </summary>
	public DailyEventData setData_Lang( string[] data) {
		Desc_1				= data[ 5];
		Desc_2				= data[ 10];
		
		return this;
	}
}
