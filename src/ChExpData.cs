/*
 * Holds one experience row per level: cumulative and needed experience, a torch cap and two PvP
 * rates, which setData parses from columns 0-5 in that order.
 */
using UnityEngine;

#region String convert
//! 문자열 변환용 클래스
public class ChExpData
{
	public int Lv;
    public ulong AcumExp;
    public int NeedExp;
    public int MaxTorchNum;
    public float ATTRateInPvP;
    public float DEFRateInPvP;
    // 데이터 읽기
    public ChExpData setData(string[] data) {
		Lv   = System.Convert.ToInt32( data[0] );
		// AcumExp is a ulong, so cumulative totals above int.MaxValue fit.
		AcumExp  = System.Convert.ToUInt64( data[1] );
		NeedExp  = System.Convert.ToInt32( data[2] );
        MaxTorchNum = System.Convert.ToInt32(data[3]);
        ATTRateInPvP = System.Convert.ToSingle(data[4]);
        DEFRateInPvP = System.Convert.ToSingle(data[5]);

        return this;
    }
}
#endregion
