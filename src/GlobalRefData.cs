/*
 * Holds one named reference row: an ID, a name and three float values.
 */
using UnityEngine;

#region String convert
//! 문자열 변환용 클래스
public class GlobalRefData
{
    public int ID;
    public string Name;
    public float Dot;
    public float Min;
    public float Max;
    // 데이터 읽기
    public GlobalRefData setData(string[] data) {
        ID = System.Convert.ToInt32(data[0]);
        Name = data[1];
        // InvariantCulture makes "0.5" parse as 0.5 whatever the device locale is, for Dot, Min
        // and Max alike.
        Dot  = System.Convert.ToSingle(data[2], System.Globalization.CultureInfo.InvariantCulture);
        Min = System.Convert.ToSingle(data[3], System.Globalization.CultureInfo.InvariantCulture);
        Max = System.Convert.ToSingle(data[4], System.Globalization.CultureInfo.InvariantCulture);
        return this;
    }
}
#endregion
