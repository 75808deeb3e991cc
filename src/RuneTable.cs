/*
 * Defines two rune synthesis tables: per-quality success rates and material costs, and a tree
 * mapping a source rune cd to its result cd. Both parse fixed columns and return the instance.
 */
using UnityEngine;
using System.Text;	//使用Encoding使用するのに使用

//! 錬成確率のデータ.
public class RuneSynthesisProbData
{
	public EnumDefine.QualityT Quality;				//!< ルーンのクオリティ種類
	public float		NProb;					//!< 通常ルーン作成に成功する確率
	public int		NMaterialCd;			//!< 作成に使用する通常ルーンのcd
	public int		NMaterialCnt;			//!< 作成に使用する通常ルーンのcdの個数
	public float		EProb;					//!< エンチャントルーン作成に成功する確率
	public int		EMaterialCd;			//!< 作成に使用するエンチャントルーンのcd
	public int		EMaterialCnt;			//!< 作成に使用するエンチャントルーンのcdの個数
	public int		Ruby;					//!< ルビーの値
	//コンストラクタ
	public RuneSynthesisProbData()
	{
		
	}
	//すべてデータを設定する
	public RuneSynthesisProbData setData(string[] data)
	{
		Quality         = (EnumDefine.QualityT)System.Convert.ToInt32(data[0]);
		// Probabilities are floats, material cds and counts integers; the normal path uses columns
		// 1 to 3 and the enchant path 4 to 6, with ruby at 7.
		NProb           = System.Convert.ToSingle(data[1]);
		NMaterialCd     = System.Convert.ToInt32(data[2]);
		NMaterialCnt    = System.Convert.ToInt32(data[3]);
		EProb           = System.Convert.ToSingle(data[4]);
		EMaterialCd     = System.Convert.ToInt32(data[5]);
		EMaterialCnt    = System.Convert.ToInt32(data[6]);
		Ruby            = System.Convert.ToInt32(data[7]);
		return this;
	}
}

//! 錬金ツリーのデータ.
public class RuneTreeData
{
	/// <summary>
	/// Both cds start at 0, which they keep until setData runs.
	/// </summary>
	public int  PreItemCd = 0;			//!< 実験を行うルーンのcd
	public int	nextItemCd= 0;					//!< 錬成後のルーンのcd
	//コンストラクタ
	public RuneTreeData()
	{
		
	}
	//すべてデータを設定する
	public RuneTreeData setData(string[] data)
	{
		PreItemCd	= System.Convert.ToInt32( data[0]);		
		nextItemCd	= System.Convert.ToInt32( data[1]);
		
		return this;
	}
}
