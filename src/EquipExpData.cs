/*
 * Holds one equipment experience row from columns 0-2: the level, the cumulative experience as a
 * ulong, and the amount needed.
 */
using UnityEngine;

#region String convert
//! 문자열 변환용 클래스
public class EquipExpData
{
	public int Lv;
    public ulong AcumExp;
    public int NeedExp;
    // 데이터 읽기
    public EquipExpData setData(string[] data) {
		Lv   = System.Convert.ToInt32( data[0] );
		AcumExp  = System.Convert.ToUInt64( data[1] );
		NeedExp  = System.Convert.ToInt32( data[2] );

        return this;
    }
}
#endregion
