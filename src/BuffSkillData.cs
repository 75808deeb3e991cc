/*
 * Holds one buff type row parsed from a string array; setData reads columns 0 to 2, and
 * setData_Lang later replaces only the text.
 */
using UnityEngine;
using System;
using System.Text;	//使用Encoding使用するのに使用

//! Buffの種類のデータ.
public class BuffSkillData
{
	public int ID;							//!< ID
	public string	 Name;					//!< バフの名前
	public string	 Desc;					//!< バフの説明文
	
	//コンストラクタ
	public BuffSkillData()
	{
		
	}
	//すべてデータを設定する
	public BuffSkillData setData(string[] data)
	{
		int i =0;
		ID = Convert.ToInt32( data[i]);++i;
		Name = data[i];++i;
		Desc = data[i];++i;
		return this;
	}
	//名称と説明文のみの言語設定を行う
	public BuffSkillData setData_Lang(string[] data)
	{
		// Starts at column 1; ID is neither read nor checked.
		int i = 1;
		Name = data[i];++i;
		Desc = data[i];++i;
		return this;
	}
}
