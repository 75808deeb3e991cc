/*
 * Holds one option range row, read from columns 0-3: the row ID, an option ID, and the minimum and
 * maximum value.
 */
using UnityEngine;

#region String convert
//! 문자열 변환용 클래스
public class CostumeOptlist
{
    public int      ID;
    public int      OptID;
    public float    ValueMin;
    public float    ValueMax;
    // 데이터 읽기
    public CostumeOptlist setData(string[] data)
    {
        ID          = System.Convert.ToInt32(data[0]);
        OptID       = System.Convert.ToInt32(data[1]);
        // Both bounds are parsed with the current culture.
        ValueMin    = System.Convert.ToSingle(data[2]);
        ValueMax    = System.Convert.ToSingle(data[3]);
        return this;
    }
}
#endregion
