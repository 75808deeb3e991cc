/*
 * Holds one daily reward row of nine columns; setData fills every field, and setData_Lang then
 * replaces only the description text from the same column 7 layout.
 */
using System;
using UnityEngine;
/// <summary>
/// デイリー報酬テーブル
/// </summary>
public class DailyGiftPackData
{
	public	int		ID;					//!< ID
	public	int		Group;				//!< 報酬断
	public	int		DayCount;			//!< 配るログインボーナス日（累積ログイン日）
	public EnumDefine.MailCategoryT				MailCategoryT;		//!< ログイン報酬メールのタイトル
	public	EnumDefine.MailT				RewardT;			//!< 報酬種別
	public	int		RewardV;			//!< 報酬のID
	public	int		RewardC;			//!< 報酬数
	public	string	Desc;				//!<商品の紹介文
	public	int		VisualID;			//!<商品visualId
	public DailyGiftPackData()
	{
		
	}
	//すべてデータを設定する
	public DailyGiftPackData setData(string[] data)
	{
		ID				= Convert.ToInt32(data[0]);
		Group			= Convert.ToInt32(data[1]);
		DayCount		= Convert.ToInt32(data[2]);
		// Enum columns are cast from int without range checks, so an undefined number is kept as
		// that raw enum value.
		MailCategoryT	= (EnumDefine.MailCategoryT)Convert.ToInt32(data[3]);
		RewardT			= (EnumDefine.MailT)Convert.ToInt32(data[4]);
		RewardV			= Convert.ToInt32(data[5]);
		RewardC			= Convert.ToInt32(data[6]);
		Desc			= data[7];
		VisualID		= Convert.ToInt32(data[8]);
		return this;
	}
	public DailyGiftPackData setData_Lang(string[] data)
	{
		Desc = data[7];
		return this;
	}
}
