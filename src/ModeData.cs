/*
 * Holds two small table row types, each filled by setData from fixed column positions: boss
 * entries of five integer columns and mode unlock entries of three.
 */
using System;
using UnityEngine;

/// <summary>
/// ボスデータ
/// </summary>
public class BossInfoData
{
	public int ID;
	public EnumDefine.GameModeT gameModeT;
	public int StageID;
	public int RefID;
	public int Desc;
	public BossInfoData()
	{
		
	}
	public BossInfoData setData(string[] data)
	{
		ID = Convert.ToInt32(data[0]);
		gameModeT = (EnumDefine.GameModeT)Convert.ToInt32(data[1]);
		StageID = Convert.ToInt32(data[2]);
		RefID = Convert.ToInt32(data[3]);
		// Desc is stored as an integer, not text, in both types here.
		Desc = Convert.ToInt32(data[4]);
		return this;
	}
}
public class OpenModeData
{
	public int ID;
	public int Open_StageID;
	public int Desc;
	public OpenModeData()
	{
		
	}
	public OpenModeData setData(string[] data)
	{
		ID = Convert.ToInt32(data[0]);
		Open_StageID = Convert.ToInt32(data[1]);
		Desc = Convert.ToInt32(data[2]);
		return this;
	}
}
