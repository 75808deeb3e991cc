/*
 * Holds per-level base stats (HP, MP, ATT, DEF) for three groups, WR, AC and WZ, read from one
 * table row of strings. Each float is kept only as the string AhHelper.EncFloat returns, and every
 * getter call turns it back with AhHelper.DecToFloat, so callers go through the Get/Set pairs
 * rather than the private fields. setData fills every value in a fixed column order and returns
 * the same instance so the call can be chained.
 */
using UnityEngine;

#region String convert
//! 문자열 변환용 클래스
public class ChBasicStatData
{
	public int LV;

    /// <summary>
    /// These twelve strings are written only by their matching setter and read only by their
    /// matching getter.
    /// </summary>
    private string WR_HPStr;
    private string WR_MPStr;
    private string WR_ATTStr;
    private string WR_DEFStr;

    private string AC_HPStr;
    private string AC_MPStr;
    private string AC_ATTStr;
    private string AC_DEFStr;
    
    private string WZ_HPStr;
    private string WZ_MPStr;
    private string WZ_ATTStr;
    private string WZ_DEFStr;
    #region 게터, 세터
    /// <summary>
    /// Each getter decodes its string again on every call; nothing caches the float. Each setter
    /// replaces the previous string.
    /// </summary>
    public float GetWR_HP() { return AhHelper.DecToFloat(WR_HPStr); }
    public void SetWR_HP(float val) { WR_HPStr = AhHelper.EncFloat(val); }
    public float GetWR_MP() { return AhHelper.DecToFloat(WR_MPStr); }
    public void SetWR_MP(float val) { WR_MPStr = AhHelper.EncFloat(val); }
    public float GetWR_ATT() { return AhHelper.DecToFloat(WR_ATTStr); }
    public void SetWR_ATT(float val) { WR_ATTStr = AhHelper.EncFloat(val); }
    public float GetWR_DEF() { return AhHelper.DecToFloat(WR_DEFStr); }
    public void SetWR_DEF(float val) { WR_DEFStr = AhHelper.EncFloat(val); }

    public float GetAC_HP() { return AhHelper.DecToFloat(AC_HPStr); }
    public void SetAC_HP(float val) { AC_HPStr = AhHelper.EncFloat(val); }
    public float GetAC_MP() { return AhHelper.DecToFloat(AC_MPStr); }
    public void SetAC_MP(float val) { AC_MPStr = AhHelper.EncFloat(val); }
    public float GetAC_ATT() { return AhHelper.DecToFloat(AC_ATTStr); }
    public void SetAC_ATT(float val) { AC_ATTStr = AhHelper.EncFloat(val); }
    public float GetAC_DEF() { return AhHelper.DecToFloat(AC_DEFStr); }
    public void SetAC_DEF(float val) { AC_DEFStr = AhHelper.EncFloat(val); }

    public float GetWZ_HP() { return AhHelper.DecToFloat(WZ_HPStr); }
    public void SetWZ_HP(float val) { WZ_HPStr = AhHelper.EncFloat(val); }
    public float GetWZ_MP() { return AhHelper.DecToFloat(WZ_MPStr); }
    public void SetWZ_MP(float val) { WZ_MPStr = AhHelper.EncFloat(val); }
    public float GetWZ_ATT() { return AhHelper.DecToFloat(WZ_ATTStr); }
    public void SetWZ_ATT(float val) { WZ_ATTStr = AhHelper.EncFloat(val); }
    public float GetWZ_DEF() { return AhHelper.DecToFloat(WZ_DEFStr); }
    public void SetWZ_DEF(float val) { WZ_DEFStr = AhHelper.EncFloat(val); }
    #endregion
    // 데이터 읽기
    public ChBasicStatData setData(string[] data) {
        // Column 0 is the level. Columns 1-4 are WR, 5-8 are AC and 9-12 are WZ, each in HP, MP,
        // ATT, DEF order, so a row needs at least 13 cells or indexing throws
        // IndexOutOfRangeException. The floats are parsed with the current culture, unlike the
        // InvariantCulture parsing in GlobalRefData.
        LV            = System.Convert.ToInt32(data[0]);
        SetWR_HP (System.Convert.ToSingle(data[1]));
        SetWR_MP (System.Convert.ToSingle(data[2]));
        SetWR_ATT(System.Convert.ToSingle(data[3]));
        SetWR_DEF(System.Convert.ToSingle(data[4]));
        SetAC_HP (System.Convert.ToSingle(data[5]));
        SetAC_MP (System.Convert.ToSingle(data[6]));
        SetAC_ATT(System.Convert.ToSingle(data[7]));
        SetAC_DEF(System.Convert.ToSingle(data[8]));
        SetWZ_HP (System.Convert.ToSingle(data[9]));
        SetWZ_MP (System.Convert.ToSingle(data[10]));
        SetWZ_ATT(System.Convert.ToSingle(data[11]));
        SetWZ_DEF(System.Convert.ToSingle(data[12]));
        return this;
    }
}
#endregion
