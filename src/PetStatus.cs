/*
 * Parses three small pet stat tables from fixed columns: base stats per level, per-grade minimum
 * and maximum ranges, and level experience rows.
 */
using System;

//! ペットステータスの基礎値
public class PetStatBaseData
{
	public int		Lv;			//!<ペットレベル(1～5)
	public float	Att;		//!<攻撃力
	public float	Mag;		//!<魔法力
	public float	Int;		//!<知恵
	public float	AddDmg;		//!<追加ダメージ
	//コンストラクタ
	public PetStatBaseData()
	{
	}	
	//すべてデータを設定する
	public PetStatBaseData setData(string[] data)
	{
		Lv		= Convert.ToInt32(data[0]);
		Att		= Convert.ToSingle(data[1]);
		Mag		= Convert.ToSingle(data[2]);
		Int		= Convert.ToSingle(data[3]);
		AddDmg	= Convert.ToSingle(data[4]);
		return this;
	}
}
//! ペットステータスの基礎変化幅
public class PetStatRefData
{
	public int	Grade;	//!<ペットグレード(1～5)
	public int	Min;	//!<最小
	public int	Max;	//!<最大
	//コンストラクタ
	public PetStatRefData()
	{
	}	
	//すべてデータを設定する
	public PetStatRefData setData(string[] data)
	{
		Grade= Convert.ToInt32(data[0]);
		// Min and Max are integers here, unlike the float stats in PetStatBaseData.
		Min	= Convert.ToInt32(data[1]);
		Max	= Convert.ToInt32(data[2]);
		return this;
	}
}
//! ペット上昇経験値
public class PetExpData
{
	public int	Lv;			//!<ペットレベル
	public ulong	AcumExp;	//!<累積経験値
	public int	NeedExp;	//!<次のレベルへ必要な経験値
	//コンストラクタ
	public PetExpData()
	{
	}	//すべてデータを設定する
	public PetExpData setData(string[] data)
	{
		Lv		= Convert.ToInt32(data[0]);
		// Accumulated experience is parsed as an unsigned 64-bit value, so totals above
		// int.MaxValue fit, while a negative cell throws OverflowException; NeedExp stays a 32-bit
		// int.
		AcumExp	= Convert.ToUInt64(data[1]);
		NeedExp	= Convert.ToInt32(data[2]);
		return this;
	}
}
