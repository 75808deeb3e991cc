/*
 * Holds an item's display reference: its name, part ID, atlas, icon and description.
 */
using UnityEngine;


#region String convert
//! 문자열 변환용 클래스
public class ItemRefData
{
    public int ID;
    public string Name;
    public int partsID;
    public string Atlas;
    public string Icon;
    public string Desc;

    // 데이터 읽기
    public ItemRefData setData(string[] data) {
        ID = System.Convert.ToInt32(data[0]);
        Name = data[1];
        partsID = System.Convert.ToInt32(data[2]);
        Atlas = data[3];
        Icon = data[4];
        Desc = data[5];
        return this;
    }
    // 데이터 읽기
    public ItemRefData setData_Lang(string[] data)
    {
        // Replaces only the two text columns, 1 and 5, and keeps the IDs and sprite names set by
        // setData.
        Name = data[1];
        Desc = data[5];
        return this;
    }
}
#endregion
