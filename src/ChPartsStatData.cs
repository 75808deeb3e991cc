/*
 * Turns one table row into a level's eight-slot stat arrays for the WR, AC and WZ groups, using
 * the same column pattern for all three.
 */
using UnityEngine;

#region String convert
//! 문자열 변환용 클래스
public class ChPartsStatData
{
    public int LV;
    /// <summary>
    /// Eight slots per group; setData always sets slot 2 to 0.
    /// </summary>
    public float[] WR_Stat = new float[8];
    public float[] AC_Stat = new float[8];
    public float[] WZ_Stat = new float[8];

    // 데이터 읽기
    public ChPartsStatData setData(string[] data) {
        // Slots 0, 1, 3 and 4 come from four columns per group (WR 4-7, AC 8-11, WZ 12-15). Slots
        // 5, 6 and 7 take the shared columns 3, 2 and 1 in reverse order for every group. Example:
        // a row beginning "5, 10, 20, 30" gives each array [5]=30, [6]=20 and [7]=10.
        LV = System.Convert.ToInt32(data[0]);

        WR_Stat[0] = System.Convert.ToSingle(data[4]);
        WR_Stat[1] = System.Convert.ToSingle(data[5]);
        WR_Stat[2] = 0f;
        WR_Stat[3] = System.Convert.ToSingle(data[6]);
        WR_Stat[4] = System.Convert.ToSingle(data[7]);
        WR_Stat[5] = System.Convert.ToSingle(data[3]);
        WR_Stat[6] = System.Convert.ToSingle(data[2]);
        WR_Stat[7] = System.Convert.ToSingle(data[1]);

        AC_Stat[0] = System.Convert.ToSingle(data[8]);
        AC_Stat[1] = System.Convert.ToSingle(data[9]);
        AC_Stat[2] = 0f;
        AC_Stat[3] = System.Convert.ToSingle(data[10]);
        AC_Stat[4] = System.Convert.ToSingle(data[11]);
        AC_Stat[5] = System.Convert.ToSingle(data[3]);
        AC_Stat[6] = System.Convert.ToSingle(data[2]);
        AC_Stat[7] = System.Convert.ToSingle(data[1]);

        WZ_Stat[0] = System.Convert.ToSingle(data[12]);
        WZ_Stat[1] = System.Convert.ToSingle(data[13]);
        WZ_Stat[2] = 0f;
        WZ_Stat[3] = System.Convert.ToSingle(data[14]);
        WZ_Stat[4] = System.Convert.ToSingle(data[15]);
        WZ_Stat[5] = System.Convert.ToSingle(data[3]);
        WZ_Stat[6] = System.Convert.ToSingle(data[2]);
        WZ_Stat[7] = System.Convert.ToSingle(data[1]);

        return this;
    }
}
#endregion
