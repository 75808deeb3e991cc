/*
 * Holds one skill level row: costs, icon, description, skill enum, level, option type and six
 * float parameters. The floats are stored as strings from AhHelper.EncFloat and come back through
 * AhHelper.DecToFloat, so they are reached only through the Get/Set pairs. setData fills
 * everything from columns 0-14, and setData_Lang can later swap in description text.
 */
using UnityEngine;

#region String convert
//! 문자열 변환용 클래스
public class SkillBaseData
{
    public int ID;
    public int NeedLv;
    public int Gold;
    public int Ruby;
    public string Icon;
    public string Desc;

    public EnumDefine.SkillID EnumID;

    public int Lv;

    public EnumDefine.OptT OptT;
    
    /// <summary>
    /// Each string is null until setData or its matching setter runs.
    /// </summary>
    private string UpPercentStr;
    private string ActiveParam1Str;
    private string ActiveParam2Str;
    private string ActiveParam3Str;
    private string ActiveParam4Str;
    private string ActiveParam5Str;
     #region 게터, 세터
    /// <summary>
    /// Each read decodes the string again; no float is cached.
    /// </summary>
    public float GetUpPercent() { return AhHelper.DecToFloat(UpPercentStr);  }
    public void SetUpPercent(float val) { UpPercentStr = AhHelper.EncFloat(val); }
    public float GetActiveParam1() { return AhHelper.DecToFloat(ActiveParam1Str); }
    public void SetActiveParam1(float val) { ActiveParam1Str = AhHelper.EncFloat(val); }
    public float GetActiveParam2() { return AhHelper.DecToFloat(ActiveParam2Str); }
    public void SetActiveParam2(float val) { ActiveParam2Str = AhHelper.EncFloat(val); }
    public float GetActiveParam3() { return AhHelper.DecToFloat(ActiveParam3Str); }
    public void SetActiveParam3(float val) { ActiveParam3Str = AhHelper.EncFloat(val); }
    public float GetActiveParam4() { return AhHelper.DecToFloat(ActiveParam4Str); }
    public void SetActiveParam4(float val) { ActiveParam4Str = AhHelper.EncFloat(val); }
    public float GetActiveParam5() { return AhHelper.DecToFloat(ActiveParam5Str); }
    public void SetActiveParam5(float val) { ActiveParam5Str = AhHelper.EncFloat(val); }
    #endregion
    
    // 데이터 읽기
    public SkillBaseData setData(string[] data) {
        // The integer and text columns are 0-8. The enum casts at columns 6 and 8 accept any int
        // without checking that it is a defined member.
        ID          = System.Convert.ToInt32( data[0] );
        NeedLv      = System.Convert.ToInt32( data[1] );
        Gold        = System.Convert.ToInt32( data[2] );
        Ruby        = System.Convert.ToInt32( data[3] );
        Icon        = data[4];
        Desc        = data[5];
        EnumID      = (EnumDefine.SkillID)System.Convert.ToInt32( data[6] );
        Lv        = System.Convert.ToInt32( data[7] );
        OptT        = (EnumDefine.OptT)System.Convert.ToInt32( data[8] );
         
         // These six cells use InvariantCulture, so "1.5" reads as 1.5 even where the locale uses
         // a comma separator. The integer columns above use the current culture.
         SetUpPercent(     System.Convert.ToSingle(data[9], System.Globalization.CultureInfo.InvariantCulture) );
         SetActiveParam1(  System.Convert.ToSingle(data[10], System.Globalization.CultureInfo.InvariantCulture) );
         SetActiveParam2(  System.Convert.ToSingle(data[11], System.Globalization.CultureInfo.InvariantCulture) );
         SetActiveParam3(  System.Convert.ToSingle(data[12], System.Globalization.CultureInfo.InvariantCulture) );
         SetActiveParam4(  System.Convert.ToSingle(data[13], System.Globalization.CultureInfo.InvariantCulture) );
         SetActiveParam5(  System.Convert.ToSingle(data[14], System.Globalization.CultureInfo.InvariantCulture) );
        
        return this;
    }
    
    // 데이터 읽기
    public SkillBaseData setData_Lang(string[] data)
    {
        // Only Desc, from column 5, is replaced, so a language row must keep the full column
        // layout.
        Desc = data[5];
        return this;
    }
}
#endregion
