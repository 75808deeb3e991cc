/*
 * Defines three guild tables: guild level experience and gold, per-level member caps with
 * individual gold, and authority entries pairing an item with a member rank. Each setData fills
 * fields from fixed columns.
 */
using UnityEngine;
using System.Text;	//使用Encoding使用するのに使用

// ギルドレベル情報データ.
public class GuildLevelInfoData
{
	public	int		Lv;			//!<ギルドレベル
	public	double		AcumExp;	//!<累積EXP
	public	double		NeedExp;	//!<次のレベルまでに必要なEXP
	public	double		NeedGold;	//!<レベルアップまでにギルドに要求するゴールド
	//コンストラクタ
	public GuildLevelInfoData()
	{
		
	}
	//すべてデータを設定する
	public GuildLevelInfoData setData(string[] data)
	{
		Lv		= System.Convert.ToInt32(data[0]);
		// Experience and gold are parsed as doubles, keeping large accumulated totals beyond the
		// int range.
		AcumExp	= System.Convert.ToDouble(data[1]);
		NeedExp	= System.Convert.ToDouble(data[2]);
		NeedGold= System.Convert.ToDouble(data[3]);
		return this;
	}
}

// ギルドのメンバーレベル情報データ.
public class GuildMemberLevelInfoData
{
	public	int		Lv;			//!<ギルドレベル
	public	int		MemberCnt;	//!<ギルドメンバー上限人数
	public	float		NeedGold;	//!<レベルアップまでに個人が支払うゴールド
	//コンストラクタ
	public GuildMemberLevelInfoData()
	{
		
	}
	//すべてデータを設定する
	public GuildMemberLevelInfoData setData(string[] data)
	{
		Lv		= System.Convert.ToInt32(data[0]);
		MemberCnt	= System.Convert.ToInt32(data[1]);
		// Here the per-member gold is a float, unlike the double used in GuildLevelInfoData.
		NeedGold= System.Convert.ToSingle(data[2]);
		return this;
	}
}

/// <summary>
/// ギルド項目別権限テーブル
/// </summary>
public class GuildMemberAuthorityInfoData
{
	public	EnumDefine.GuildAuthorityT		Authority;		//!<ギルド項目
	public	EnumDefine.GuildMemberT		MemberLevel;	//!<ギルド権限
	//コンストラクタ
	public GuildMemberAuthorityInfoData()
	{
		
	}
	//すべてデータを設定する
	public GuildMemberAuthorityInfoData setData(string[] data)
	{
		// Both columns are cast straight to enums without range checks.
		Authority	= (EnumDefine.GuildAuthorityT)System.Convert.ToInt32(data[0]);
		MemberLevel	= (EnumDefine.GuildMemberT)System.Convert.ToInt32(data[1]);
		return this;
	}
}
