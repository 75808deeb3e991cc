/*
 * Holds one item acquisition guide row of five columns, with setData_Lang replacing only the
 * description at column 4.
 */
using System;
using UnityEngine;

/// <summary>
/// アイテム入手Guideテーブル
/// </summary>
public class ItemGainGuideData
{
	public	int				Index;			//!< インデックス
	public int				ID;			//!< カテゴリーに対応したCD
	public EnumDefine.ItemGuideCategoryT		Category;		//!< テーブルのカテゴリー
	public	int				StageID;		//!< アイテムが入手される代表的なゴギミックステージのID
	public string			Desc;			//!< 詳細ステージ情報
	
	public ItemGainGuideData()
	{
		
	}

    public ItemGainGuideData setData(string[] data)
	{
		Index = Convert.ToInt32(data[0]);
		ID = Convert.ToInt32(data[1]);
		Category = (EnumDefine.ItemGuideCategoryT)Convert.ToInt32(data[2]);
		// An empty stage cell yields StageID 0 instead of letting Convert.ToInt32 throw a
		// FormatException.
		if (data[3] != string.Empty)
		{
			StageID = Convert.ToInt32(data[3]);
		}
		else
		{
			StageID = 0;
		}
		Desc = data[4];
		return this;
	}
	public ItemGainGuideData setData_Lang(string[] data)
	{
		Desc = data[4];
		return this;
	}

}
