/*
 * Holds one PvP level row from columns 0-4: the level, cumulative and needed experience, a name
 * text ID and a sprite name.
 */
using UnityEngine;

#region String convert
//! 문자열 변환용 클래스
public class PvpExpData
{
	public int Lv;
    public ulong AcumExp;
    public int NeedExp;
    public int NameID;
    public string SpriteName;
    // 데이터 읽기
    public PvpExpData setData(string[] data) {
		Lv   = System.Convert.ToInt32( data[0] );
		AcumExp  = System.Convert.ToUInt64( data[1] );
		NeedExp  = System.Convert.ToInt32( data[2] );
        NameID = System.Convert.ToInt32( data[3] );
        SpriteName = data[4];

        return this;
    }
}
#endregion
