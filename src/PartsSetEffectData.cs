/*
 * Holds one rune set effect row: four header columns followed by effect ID and value pairs that
 * fill two fixed-size arrays.
 */
using UnityEngine;
using System.Text;	//使用Encoding使用するのに使用

//! ルーン装備によるセット効果のデータ.
public class PartsSetEffectData
{
	public int Index;									//!< インデックス
	public int SetID;									//!< SetID
	public EnumDefine.JobT Job;						//!< 職業
	public int Grade;									//!< グレード
	public int[] SetEffID = new int[GeneralDefine.m_MaxPartsSetEffNum];			//!< セット効果IDの保持配列
	public float[] SetEffValue = new float[GeneralDefine.m_MaxPartsSetEffNum];   //!< セット効果値の保持配列
	
	//コンストラクタ
	public PartsSetEffectData()
	{
	}
	//すべてデータを設定する
	public PartsSetEffectData setData( string[] data)
	{
		Index 	= System.Convert.ToInt32( data[0] );
		SetID	= System.Convert.ToInt32( data[1] );
		Job		= (EnumDefine.JobT)System.Convert.ToInt32( data[2] );
		Grade	= System.Convert.ToInt32( data[3] );
		
		// Pairs interleave from column 4: with a maximum of 3, IDs come from columns 4, 6, 8 and
		// values from 5, 7, 9, so a row needs 4 + 2 × max columns.
		int j = 4;
		for( int i=0; i < GeneralDefine.m_MaxPartsSetEffNum; ++i)
		{
			SetEffID[i] = System.Convert.ToInt32( data[j] );++j;
			SetEffValue[i] = System.Convert.ToSingle( data[j] );++j;
		}
		return this;
	}
}
