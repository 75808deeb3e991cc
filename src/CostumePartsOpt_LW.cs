/*
 * Reads one costume part row: an ID followed by option-list IDs.
 */
using UnityEngine;

#region String convert
//! 문자열 변환용 클래스
public class CostumePartsopt_lw
{
    public int ID;
    public int[] OptListID = new int[GeneralDefine.m_CostumeOptionMax];
    // 데이터 읽기
    public CostumePartsopt_lw setData(string[] data)
    {
        ID = System.Convert.ToInt32(data[0]);
        // Column i fills slot i-1. More option cells than GeneralDefine.m_CostumeOptionMax throw
        // IndexOutOfRangeException.
        for (int i = 1; i < data.Length; i++)
        {
            OptListID[i - 1] = System.Convert.ToInt32(data[i]);
        }
        return this;
    }
}
#endregion
