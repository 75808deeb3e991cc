/*
 * Holds per-level monster base stats for two families, NMB and FMB, each with six-slot HP, MP, ATT
 * and DEF arrays. setData reads slots 0-2 of each array from the row and fills the remaining slots
 * by copying, so all eight arrays are complete after one call.
 */
using UnityEngine;

#region String convert
//! 문자열 변환용 클래스
public class MobBasicStatData
{
    public int LV;

    /// <summary>
    /// Six slots each; only slots 0-2 come from the row.
    /// </summary>
    public float[] NMB_HP = new float[6];
    public float[] NMB_MP = new float[6];
    public float[] NMB_ATT = new float[6];
    public float[] NMB_DEF = new float[6];

    public float[] FMB_HP = new float[6];
    public float[] FMB_MP = new float[6];
    public float[] FMB_ATT = new float[6];
    public float[] FMB_DEF = new float[6];
    // 데이터 읽기
    public MobBasicStatData setData(string[] data)
    {
        LV = System.Convert.ToInt32(data[0]);

        // Columns come in blocks of eight per slot k: NMB HP, MP, ATT and DEF sit at columns 1+8k
        // to 4+8k, then FMB at 5+8k to 8+8k. Example: slot 1 reads NMB from columns 9-12 and FMB
        // from 13-16. A row needs 25 cells.
        NMB_HP[0]   = System.Convert.ToSingle(data[1]);
        NMB_MP[0]   = System.Convert.ToSingle(data[2]);
        NMB_ATT[0]  = System.Convert.ToSingle(data[3]);
        NMB_DEF[0]  = System.Convert.ToSingle(data[4]);

        FMB_HP[0]   = System.Convert.ToSingle(data[5]);
        FMB_MP[0]   = System.Convert.ToSingle(data[6]);
        FMB_ATT[0]  = System.Convert.ToSingle(data[7]);
        FMB_DEF[0]  = System.Convert.ToSingle(data[8]);

        NMB_HP[1]   = System.Convert.ToSingle(data[9]);
        NMB_MP[1]   = System.Convert.ToSingle(data[10]);
        NMB_ATT[1]  = System.Convert.ToSingle(data[11]);
        NMB_DEF[1]  = System.Convert.ToSingle(data[12]);

        FMB_HP[1]   = System.Convert.ToSingle(data[13]);
        FMB_MP[1]   = System.Convert.ToSingle(data[14]);
        FMB_ATT[1]  = System.Convert.ToSingle(data[15]);
        FMB_DEF[1]  = System.Convert.ToSingle(data[16]);

        NMB_HP[2]   = System.Convert.ToSingle(data[17]);
        NMB_MP[2]   = System.Convert.ToSingle(data[18]);
        NMB_ATT[2]  = System.Convert.ToSingle(data[19]);
        NMB_DEF[2]  = System.Convert.ToSingle(data[20]);

        FMB_HP[2]   = System.Convert.ToSingle(data[21]);
        FMB_MP[2]   = System.Convert.ToSingle(data[22]);
        FMB_ATT[2]  = System.Convert.ToSingle(data[23]);
        FMB_DEF[2]  = System.Convert.ToSingle(data[24]);

        // Slots 3, 4 and 5 repeat slot 0 for every stat, so these copies must run after slot 0 is
        // parsed.
        NMB_HP[3]   = NMB_HP[0];
        NMB_MP[3]   = NMB_MP[0];
        NMB_ATT[3]  = NMB_ATT[0];
        NMB_DEF[3]  = NMB_DEF[0];

        FMB_HP[3]   = FMB_HP[0];
        FMB_MP[3]   = FMB_MP[0];
        FMB_ATT[3]  = FMB_ATT[0];
        FMB_DEF[3]  = FMB_DEF[0];

        NMB_HP[4]   = NMB_HP[0];
        NMB_MP[4]   = NMB_MP[0];
        NMB_ATT[4]  = NMB_ATT[0];
        NMB_DEF[4]  = NMB_DEF[0];

        FMB_HP[4]   = FMB_HP[0];
        FMB_MP[4]   = FMB_MP[0];
        FMB_ATT[4]  = FMB_ATT[0];
        FMB_DEF[4]  = FMB_DEF[0];

        NMB_HP[5]   = NMB_HP[0];
        NMB_MP[5]   = NMB_MP[0];
        NMB_ATT[5]  = NMB_ATT[0];
        NMB_DEF[5]  = NMB_DEF[0];

        FMB_HP[5]   = FMB_HP[0];
        FMB_MP[5]   = FMB_MP[0];
        FMB_ATT[5]  = FMB_ATT[0];
        FMB_DEF[5]  = FMB_DEF[0];

        return this;
    }
}
#endregion
