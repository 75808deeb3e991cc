/*
 * Holds a monster's display reference row: its ID, name, model and control numbers, and icon name.
 */
using UnityEngine;

#region String convert
//! 문자열 변환용 클래스
public class MobRefData
{
    public int ID;
    public string Name;
    public int Modeling;
    public int Control;
    public string Icon;

    // 데이터 읽기
    public MobRefData setData(string[] data) {
        ID = System.Convert.ToInt32(data[0]);
        Name = data[1];
        Modeling = System.Convert.ToInt32(data[2]);
        Control = System.Convert.ToInt32(data[3]);
        Icon = data[4];

        return this;
    }

    // 데이터 읽기
    public MobRefData setData_Lang(string[] data)
    {
        // Replaces only Name from column 1 and keeps the fields set by setData.
        Name = data[1];
        return this;
    }
}
#endregion
