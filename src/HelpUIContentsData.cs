/*
 * Parses one six-column help page row: the content type enum, page and text IDs, a heading sprite
 * name, and two tab integers.
 */
using System;
using UnityEngine;
/// <summary>
/// HELP UIページ情報テーブル
/// </summary>
public class HelpUIContentsData
{
	public	EnumDefine.HelpUIContentsT	ContentsT;			//!< コンテンツタイプ
	public	int		PageNum;			//!< 何枚目のページか
	public	int		PageTextID;			//!< 表示するContentsTextID

	public	string	SprName;			//!< 見出し画像名

	public	int		TabNum;				//!<何個目のタブか
	public int		TabCount;				//!< M80バグ対応のためのカウント
	public HelpUIContentsData()
	{
		
	}
	//すべてデータを設定する
	public HelpUIContentsData setData(string[] data)
	{
		ContentsT		= (EnumDefine.HelpUIContentsT)Convert.ToInt32(data[0]);
		PageNum			= Convert.ToInt32(data[1]);
		PageTextID		= Convert.ToInt32(data[2]);
		// SprName is the only column kept as a raw string; every other column must parse as an
		// integer.
		SprName			= data[3];
		TabNum			= Convert.ToInt32(data[4]);
		TabCount		= Convert.ToInt32(data[5]);
		return this;
	}
}
