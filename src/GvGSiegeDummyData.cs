using UnityEngine;
using System;

public class GvGSiegeDummyData
{
	//// File Save ////

	public int GuildLv;				//GID
    public int DummyLvMin;			//더미 레벨
    public int DummyLvMax;			//더미 레벨
    public int DummyNameTextId;		//더미 이름 아이디

	/// <summary>
	/// Four columns keyed by guild level. DummyLvMin and DummyLvMax are stored without ordering
	/// checks.
	/// </summary>
	public GvGSiegeDummyData setData(string[] data)
	{
		GuildLv = System.Convert.ToInt32(data[0]);
		DummyLvMin = System.Convert.ToInt32(data[1]);
		DummyLvMax = System.Convert.ToInt32(data[2]);
		DummyNameTextId = System.Convert.ToInt32(data[3]);
		return this;
	}
};
