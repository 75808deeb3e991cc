/*
 * Defines four rune table row types: slot unlock costs, per-level skill upgrade data, rank-up
 * costs and rune option groups. Each setData reads one string array by fixed index, converts cells
 * with System.Convert and returns the instance, so a short row throws IndexOutOfRangeException and
 * a non-numeric cell throws FormatException partway through.
 */
using System;
using UnityEngine;

/// <summary>
/// ルーン付け替え情報テーブル
/// </summary>
public class RuneSlotOpenData
{
	public int 				ID;
	public int				SlotNum;
	public int				Grade;
	public EnumDefine.QualityT		QualityT;
	public int				NeedGold;
	public int				NeedItemID_InGold;
	public int				NeedItemNum_InGold;
	public int				NeedRuby;
	public int				NeedItemID_InRuby;
	public int				NeedItemNum_InRuby;
	
	public RuneSlotOpenData()
	{
		
	}

	public RuneSlotOpenData setData(string[] data)
	{
		ID = Convert.ToInt32(data[0]);
		SlotNum = Convert.ToInt32(data[1]);
		Grade = Convert.ToInt32(data[2]);
		QualityT = (EnumDefine.QualityT)Convert.ToInt32(data[3]);
		// Two alternative cost sets follow: columns 4 to 6 give gold, an item ID and its count,
		// and columns 7 to 9 give the ruby cost with its own item ID and count.
		NeedGold = Convert.ToInt32(data[4]);
		NeedItemID_InGold = Convert.ToInt32(data[5]);
		NeedItemNum_InGold = Convert.ToInt32(data[6]);
		NeedRuby = Convert.ToInt32(data[7]);
		NeedItemID_InRuby = Convert.ToInt32(data[8]);
		NeedItemNum_InRuby = Convert.ToInt32(data[9]);
		return this;
	}
}

/// <summary>
/// ルーンレベル情報テーブル
/// </summary>
public class ItemSkillUpgradeInfoData
{
	public int 		ID;					//!< ID
	public int 		Level;				//!< レベル
	public int  	Gold_Price;			//!< ゴールドでステップアップした場合の必要ゴールド
	public int  	Gold_Prob;			//!< ゴールドでステップアップした場合の成功確率
	public int  	Ruby_Price;			//!< ルビーでステップアップした場合の必要ルビー
	public int  	Ruby_Prob;			//!< ルビーでステップアップした場合の成功確率
	public float 	Need_MP;			//!< 必要MP
	public float	CoolTime;			//!< 再使用までの時間
	public int		TrigRate;			//!< 発動確率
	//各効果値
	public float 	RefValue1;			//!< メインステータスを上げる場合の値
	public float 	RefValue2;			//!< BUFF・回復を使用する場合の値
	public float 	RefValue3;			//!< BUFF・回復を使用する場合の値
	public float 	RefValue4;			//!< 蘇生、優戦アップを使用する場合の値
	public float 	RefValue5;			//!< 蘇生、優戦アップを使用する場合の値
	public float	RefValue6;			//!< 蘇生、優戦アップを使用する場合の値
	//特殊パラメータ(Nekoblack_Debuffなど)
	public int		BuffId;				//!< 使用するBUFF
	public int		DebuffId;			//!< 使用するDEBUFF
	public float 	Param1;				//!< 特殊使用時の値
	public float 	Param2;				//!< 特殊使用時の値
	public float 	Param3;				//!< 特殊使用時の値
	
	public int		Desc;				//!<説明文のテキストID
	public int MaterialItemId;	//!< 必要アイテムのオーブID
	public int MaterialItemCnt;	//!< 必要アイテムのオーブ数
	public ItemSkillUpgradeInfoData()
	{
		
	}
	
	public ItemSkillUpgradeInfoData setData(string[] data)
	{
		// Reads 23 columns: prices and success rates for gold and ruby in 2 to 5, MP, cool time
		// and trigger rate in 6 to 8, six effect values in 9 to 14, buff, debuff and three
		// parameters in 15 to 19, then the text ID and material item ID and count in 20 to 22.
		ID				= Convert.ToInt32(data[0]);
		Level			= Convert.ToInt32(data[1]);
		Gold_Price		= Convert.ToInt32(data[2]);
		// Success rates are parsed as integers while Need_MP and CoolTime are floats, so a decimal
		// rate cell such as 12.5 throws.
		Gold_Prob		= Convert.ToInt32(data[3]);
		Ruby_Price		= Convert.ToInt32(data[4]);
		Ruby_Prob		= Convert.ToInt32(data[5]);
		Need_MP			= Convert.ToSingle(data[6]);
		CoolTime		= Convert.ToSingle(data[7]);
		TrigRate		= Convert.ToInt32(data[8]);
		RefValue1		= Convert.ToSingle(data[9]);
		RefValue2		= Convert.ToSingle(data[10]);
		RefValue3		= Convert.ToSingle(data[11]);
		RefValue4		= Convert.ToSingle(data[12]);
		RefValue5		= Convert.ToSingle(data[13]);
		RefValue6       = Convert.ToSingle(data[14]);
		BuffId			= Convert.ToInt32(data[15]);
		DebuffId		= Convert.ToInt32(data[16]);
		Param1			= Convert.ToSingle(data[17]);
		Param2			= Convert.ToSingle(data[18]);
		Param3			= Convert.ToSingle(data[19]);
		Desc			= Convert.ToInt32(data[20]);

		MaterialItemId =Convert.ToInt32( data[21]);
		MaterialItemCnt = Convert.ToInt32( data[22]);
		return this;
	}
}

/// <summary>
/// ルーン石（スター）ランクアップ用テーブル
/// </summary>
public class RuneLiftData
{
	public int 				ID;
	public EnumDefine.ItemT			ItemT;
	public EnumDefine.QualityT		QualityT;
	public int				NeedGold;
	public int				NeedRuby;
	public RuneLiftData()
	{
		
	}
	public RuneLiftData setData(string[] data)
	{
		ID= Convert.ToInt32(data[0]);
		// Both enum columns are cast without checks, keeping any unlisted number as-is.
		ItemT= (EnumDefine.ItemT)Convert.ToInt32(data[1]);
		QualityT= (EnumDefine.QualityT)Convert.ToInt32(data[2]);
		NeedGold= Convert.ToInt32(data[3]);
		NeedRuby= Convert.ToInt32(data[4]);
		return this;
	}
}

/// <summary>
/// ルーン効果テーブル
/// </summary>
public class RuneOptionData
{
	public int		ID;					//アイテムID
	public int		SetNum;				//発動数
	public int		MainOpt_GroupID;	//メイン効果：グループID
	public int		SubOpt_GroupID;		//サブ効果　：グループID
	
	public int		SetOpt_Index;		//セット効果：オプションID
	public float		SetOpt_V;			//セット効果：効果値
	//コンストラクタ
	public RuneOptionData()
	{
		
	}
	//すべてデータを設定する
	public RuneOptionData setData(string[] data)
	{
		// Six columns: the set effect option index and its float value close the row at columns 4
		// and 5.
		ID				= Convert.ToInt32(data[0]);
		SetNum			= Convert.ToInt32(data[1]);
		MainOpt_GroupID	= Convert.ToInt32(data[2]);
		SubOpt_GroupID	= Convert.ToInt32(data[3]);
		
		SetOpt_Index	= Convert.ToInt32(data[4]);
        SetOpt_V		= Convert.ToSingle(data[5]);
		
		return this;
	}
}
