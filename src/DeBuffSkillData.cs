/*
 * Holds one debuff type row with the same three-column layout as the buff table; setData_Lang
 * replaces the name and description from columns 1 and 2 only.
 */
using UnityEngine;
using System;
using System.Text;	//使用Encoding使用するのに使用

//! デバフの種類のデータ.
public class DeBuffSkillData
{
	public int ID;						//!< ID
	public string	 Name;				//!< デバフの名前
	public string	 Desc;				//!< デバフの説明
	
	//コンストラクタ
	public DeBuffSkillData()
	{
		
	}
	//すべてデータを設定する
	public DeBuffSkillData setData(string[] data)
	{
		int i =0;
		ID = Convert.ToInt32( data[i]);++i;
		Name = data[i];++i;
		Desc = data[i];++i;
		return this;
	}
	//名称と説明文のみの言語設定を行う
	public DeBuffSkillData setData_Lang(string[] data)
	{
		int i = 1;
		Name = data[i];++i;
		Desc = data[i];++i;
		return this;
	}
}
