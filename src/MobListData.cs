/*
 * Holds one monster list row: ID, attribute, reference table, status type, speed, three CRT
 * multipliers and an option array.
 */
using UnityEngine;

#region String convert
//! 문자열 변환용 클래스
public class MobListData
{
    public int ID;
    /// <summary>
    /// Enum casts do not validate, so numbers outside the enum are kept as raw values.
    /// </summary>
    public EnumDefine.DmgAttT Attribut;
    public int RefTbl;
    public EnumDefine.MobStatusT Type;
    public float MS;
    public float ATT_CRT;
    public float DEF_CRT;
    public float HP_CRT;
    public float[] option = new float[222];

    
    // 데이터 읽기
    public MobListData setData(string[] data) {
        ID = System.Convert.ToInt32(data[0]);
        Attribut = (EnumDefine.DmgAttT)System.Convert.ToInt32(data[1]);
        RefTbl = System.Convert.ToInt32(data[2]);
        Type = (EnumDefine.MobStatusT)System.Convert.ToInt32(data[3]);
        MS = System.Convert.ToSingle(data[4]);
        ATT_CRT = System.Convert.ToSingle(data[5]);
        DEF_CRT = System.Convert.ToSingle(data[6]);
        HP_CRT = System.Convert.ToSingle(data[7]);

        // c walks columns 8 to 29 while nIdx fills option slots 0 to 21. Only those 22 slots are
        // set; the rest stay 0.
        int c = 8;
        for (int nIdx = 0; nIdx < 22; nIdx++)
        {
            option[nIdx] = System.Convert.ToSingle(data[c]);
            c++;
        }

        return this;
    }
}
#endregion
