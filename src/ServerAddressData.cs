/*
 * Holds one server entry: ID, type, key, server number, on flag, two text IDs, an HTTP address and
 * host/port pairs for chat, town, PvP and party. setData fills all of them from a 16-column string
 * row.
 */
using UnityEngine;
using System;

public class ServerAddressData
{
	//// File Save ////

	public int ID;
	public EnumDefine.ServerIPT Type;			//운영툴에선 타입관계없이 다같이나오고, 게임에선 이 값을 int로 비교하여 예를 들어 2~ 는 1번의경우에만 나타나거나는 예외처리
	public string Key;
	public int ServerNo;
	public bool On;
	public int NameID;
	public int StatID;
	public string Http;
	public string ChatIP;
	public int ChatPort;
	public string TownIP;
	public int TownPort;
	public string PvPIP;
	public int PvPPort;
	public string PartyIP;
	public int PartyPort;


	/// <summary>
	/// Columns map by position, 0 to 15. A row with fewer than 16 entries throws
	/// IndexOutOfRangeException partway, leaving the earlier fields already assigned.
	/// </summary>
	public ServerAddressData setData(string[] data)
	{
		ID = System.Convert.ToInt32(data[0]);
		Type = (EnumDefine.ServerIPT)System.Convert.ToInt32(data[1]);
		Key = System.Convert.ToString(data[2]);
		ServerNo = System.Convert.ToInt32(data[3]);
		// Only the exact value 1 sets On; 0, 2 or any other integer gives false, and non-numeric
		// text throws.
		On = System.Convert.ToInt32(data[4]) == 1 ? true : false;
		NameID = System.Convert.ToInt32(data[5]);
		StatID = System.Convert.ToInt32(data[6]);
		Http = System.Convert.ToString(data[7]);
		ChatIP = System.Convert.ToString(data[8]);
		ChatPort = System.Convert.ToInt32(data[9]);
		TownIP = System.Convert.ToString(data[10]);
		TownPort = System.Convert.ToInt32(data[11]);
		PvPIP = System.Convert.ToString(data[12]);
		PvPPort = System.Convert.ToInt32(data[13]);
		PartyIP = System.Convert.ToString(data[14]);
		PartyPort = System.Convert.ToInt32(data[15]);
		return this;
	}
};
