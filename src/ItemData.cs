/*
 * Holds one item definition parsed from 21 columns. setData_Lang can later refresh only the
 * description text.
 */
using UnityEngine;


#region String convert
//! 문자열 변환용 클래스
public class ItemData
{
    public int ID;
    public int RandTbl;
    public int Type;
    /// <summary>
    /// The int is cast without a range check, so an unknown number is kept as an unnamed ItemSubT
    /// value.
    /// </summary>
    public EnumDefine.ItemSubT SubType;
    public int Job;
    public int Parts;
    public int Grade;
    public int Quality;
    public int Att;
    /// <summary>
    /// Three power values, filled from columns 9-11.
    /// </summary>
    public float[] Power = new float[3];
    public int Ref;
    public int MinLv;
    public int MaxLv;
    public int StackC;
    public int SellPrice;
    public string Desc;
    public int SkillType;
    public int SetOptionID;
    public int PartsGroup;
    // 데이터 읽기
    public ItemData setData(string[] data) {
        // The row needs at least 21 cells (indexes 0-20). Numbers are parsed with the current
        // culture. A null cell yields 0 from Convert, while an empty cell throws FormatException.
        ID = System.Convert.ToInt32(data[0]);
        RandTbl = System.Convert.ToInt32(data[1]);
        Type = System.Convert.ToInt32(data[2]);
        SubType = (EnumDefine.ItemSubT)System.Convert.ToInt32(data[3]);
        Job = System.Convert.ToInt32(data[4]);
        Parts = System.Convert.ToInt32(data[5]);
        Grade = System.Convert.ToInt32(data[6]);
        Quality = System.Convert.ToInt32(data[7]);
        Att = System.Convert.ToInt32(data[8]);
        Power[0] = System.Convert.ToSingle(data[9]);
        Power[1] = System.Convert.ToSingle(data[10]);
        Power[2] = System.Convert.ToSingle(data[11]);
        Ref = System.Convert.ToInt32(data[12]);
        MinLv = System.Convert.ToInt32(data[13]);
        MaxLv = System.Convert.ToInt32(data[14]);
        StackC = System.Convert.ToInt32(data[15]);
        SellPrice = System.Convert.ToInt32(data[16]);
        Desc = data[17];
        SkillType = System.Convert.ToInt32(data[18]);
        SetOptionID = System.Convert.ToInt32(data[19]);
        PartsGroup = System.Convert.ToInt32(data[20]);
        return this;
    }
    // 데이터 읽기
    public ItemData setData_Lang(string[] data)
    {
        // Only Desc changes, and it is still read from column 17, so a language row must keep the
        // full column layout.
        Desc = data[17];
        return this;
    }
}
#endregion
