using UnityEngine;
using System;

/// <summary>
/// 아티팩트 던전 버프 데이터
/// </summary>
public class PosAdventPowerData
{
	//// File Save ////

	public int ID;					//index
	public float KeepUpTime;		//지속시간(초)
	public float ATTRate;			//공격력 보정 비율
	public float DEFRate;			//방어력 보정 비율
	public float MSRate;			//이속 보정 비율


	/// <summary>
	/// Five fixed columns: ID, duration in seconds, then the attack, defence and move-speed rates.
	/// </summary>
	public PosAdventPowerData setData(string[] data)
	{
		ID = System.Convert.ToInt32(data[0]);
		// Float fields are parsed with the invariant culture.
		KeepUpTime = System.Convert.ToSingle(data[1], System.Globalization.CultureInfo.InvariantCulture);
		ATTRate = System.Convert.ToSingle(data[2], System.Globalization.CultureInfo.InvariantCulture);
		DEFRate = System.Convert.ToSingle(data[3], System.Globalization.CultureInfo.InvariantCulture);
		MSRate = System.Convert.ToSingle(data[4], System.Globalization.CultureInfo.InvariantCulture);
		return this;
	}
};
