/*
 * Holds one job skill tree row: tree ID, skill type, max level count, twelve skill base IDs, and
 * the skill's name and description. setData_Lang refreshes only the text.
 */
using UnityEngine;

#region String convert
//! 문자열 변환용 클래스
public class SkillTreeJobData : SkillTreeData
{
    public int SkillTreeID;
    public EnumDefine.SkillT Type;
    public int MaxLvNum;
    public string SkillName;
    public string SkillDesc;

    /// <summary>
    /// Twelve slots, filled in order from columns 3-14.
    /// </summary>
    public int[] SkillBaseID = new int[12];

    // 데이터 읽기
    public SkillTreeJobData setData(string[] data) {
        for (int i=0; i<5; i++)
        {
            SkillBaseID[i] = 0;
        }

        // The row needs at least 17 cells; the name and description sit at columns 15 and 16,
        // after the ID block.
        SkillTreeID = System.Convert.ToInt32(data[0]);
        Type = (EnumDefine.SkillT)System.Convert.ToInt32(data[1]);
        MaxLvNum = System.Convert.ToInt32(data[2]);
        SkillBaseID[0] = System.Convert.ToInt32(data[3]);
        SkillBaseID[1] = System.Convert.ToInt32(data[4]);
        SkillBaseID[2] = System.Convert.ToInt32(data[5]);
        SkillBaseID[3] = System.Convert.ToInt32(data[6]);
        SkillBaseID[4] = System.Convert.ToInt32(data[7]);
        SkillBaseID[5] = System.Convert.ToInt32(data[8]);
        SkillBaseID[6] = System.Convert.ToInt32(data[9]);
        SkillBaseID[7] = System.Convert.ToInt32(data[10]);
        SkillBaseID[8] = System.Convert.ToInt32(data[11]);
        SkillBaseID[9] = System.Convert.ToInt32(data[12]);
        SkillBaseID[10] = System.Convert.ToInt32(data[13]);
        SkillBaseID[11] = System.Convert.ToInt32(data[14]);
        SkillName = data[15];
        SkillDesc = data[16];
        return this;
    }

    // 데이터 읽기
    public SkillTreeJobData setData_Lang(string[] data)
    {
        // Reads the same columns, 15 and 16, as setData, so language rows share its layout.
        SkillName = data[15];
        SkillDesc = data[16];
        return this;
    }
}
#endregion
