/*
 * Defines three item skill tables: skill rows with a trigger type and three effect values, and two
 * attribute rows giving per-job integer values for normal, poison, ice, fire and thunder. Each
 * setData reads fixed columns and returns the instance.
 */
using UnityEngine;
using System.Text;	//使用Encoding使用するのに使用

//! アイテムスキルのデータ.
public class ItemSkillData
{
	public int							ID;			//!< ID
	public EnumDefine.ItemSkillTrigType	TrigType;	//!< 発動条件
	public float						RefValue1;	//!< 効果１
	public float						RefValue2;	//!< 効果２
	public float						RefValue3;	//!< 効果３
	//コンストラクタ
	public ItemSkillData()
	{
		
	}
	//すべてデータを設定する
	public ItemSkillData setData(string[] data)
	{
		ID		= System.Convert.ToInt32(data[0]);
		// TrigType is cast from the integer with no check, so an unlisted number stays as-is.
		TrigType= (EnumDefine.ItemSkillTrigType)System.Convert.ToInt32(data[1]);
		RefValue1= System.Convert.ToSingle(data[2]);
		RefValue2= System.Convert.ToSingle(data[3]);
		RefValue3= System.Convert.ToSingle(data[4]);
		
		return this;
	}
}
//! 武器アイテムスキルの特性データ.
public class WeaponSkillAttTypeData
{
	public int	ID;			//!< ID
	public int	Job;		//!< 職業
	public int	Normal;		//!< ノーマル
	public int	Poison;		//!< ポイズン
	public int	Ice;		//!< アイス
	public int	Fire;		//!< ファイア
	public int	Thunder;	//!< サンダー
	//コンストラクタ
	public WeaponSkillAttTypeData()
	{
		
	}
	//すべてデータを設定する
	public WeaponSkillAttTypeData setData(string[] data)
	{
		// Reads seven integer columns in declaration order, 0 to 6; Job stays a plain int rather
		// than an enum.
		ID		= System.Convert.ToInt32(data[0]);
		Job		= System.Convert.ToInt32(data[1]);
		Normal	= System.Convert.ToInt32(data[2]);
		Poison	= System.Convert.ToInt32(data[3]);
		Ice		= System.Convert.ToInt32(data[4]);
		Fire	= System.Convert.ToInt32(data[5]);
		Thunder	= System.Convert.ToInt32(data[6]);
		
		return this;
	}
}

//! アイテムスキルの特性データ.
public class ItemSkillAttTypeData
{
	public int	ID;			//!< ID
	public int	Job;		//!< 職業
	public int	Normal;		//!<ノーマル
	public int	Poison;		//!<ポイズン
	public int	Ice;		//!<アイス
	public int	Fire;		//!<ファイア
	public int	Thunder;	//!<サンダー
	//コンストラクタ
	public ItemSkillAttTypeData()
	{
		
	}
	//すべてデータを設定する
	public ItemSkillAttTypeData setData(string[] data)
	{
		// Identical column layout to WeaponSkillAttTypeData.setData; the two classes differ only
		// by type.
		ID		= System.Convert.ToInt32(data[0]);
		Job		= System.Convert.ToInt32(data[1]);
		Normal	= System.Convert.ToInt32(data[2]);
		Poison	= System.Convert.ToInt32(data[3]);
		Ice		= System.Convert.ToInt32(data[4]);
		Fire	= System.Convert.ToInt32(data[5]);
		Thunder	= System.Convert.ToInt32(data[6]);
		
		return this;
	}
}
