/*
 * Parses one monster special-attack row through a running column index, so each field reads the
 * next cell in order and the ten columns map to fields exactly as declared.
 */
using UnityEngine;
using System.Text;	//使用Encoding使用するのに使用

//! 特殊攻撃のデータ.
public class MonExSkillData
{
	public int					StageId;		//!< どのステージのモンスターかのID
	public EnumDefine.MonExSkillTrigType	TrigType;
	public int					SubId;		//!< 非公開
	public int					TrigRate;		//!< 特殊攻撃の発動確率（重複する場合はここの値を２倍する）
	public int					BuffId;			//!< バフを入れる場合はここにID
	public int					DebuffId;		//!< デバフを入れる場合はここにID
	public float				Param1;			//!< TrigTypeによって変わる
	public float				Param2;			//!< TrigTypeによって変わる
	public float				Param3;			//!< TrigTypeによって変わる
	public float				Param4;			//!< TrigTypeによって変わる
	//コンストラクタ
	public MonExSkillData()
	{
	}
	//すべてデータを設定する
	public MonExSkillData setData( string[] data)
	{
		int i=0;
		StageId = System.Convert.ToInt32( data[i]);++i;
		TrigType = (EnumDefine.MonExSkillTrigType)System.Convert.ToInt32( data[i]);++i;
		SubId = System.Convert.ToInt32( data[i]);++i;
		TrigRate = System.Convert.ToInt32( data[i]);++i;
		BuffId = System.Convert.ToInt32( data[i]);++i;
		DebuffId = System.Convert.ToInt32( data[i]);++i;
		// Columns 6 to 9 become the four float parameters; inserting a field above shifts every
		// later column, since the index only advances.
		Param1 = System.Convert.ToSingle( data[i]);++i;
		Param2 = System.Convert.ToSingle( data[i]);++i;
		Param3 = System.Convert.ToSingle( data[i]);++i;
		Param4 = System.Convert.ToSingle( data[i]);++i;
		return this;
	}
}
