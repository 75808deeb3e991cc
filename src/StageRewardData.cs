/*
 * Holds one stage reward row: first-clear drops, ranked item drops with probabilities, a max-rank
 * reward, a first-clear flag and per-user first-clear drops. setData reads columns 0-17 and 21-29,
 * and stores zero for empty cells in columns 1-6 and 9-17.
 */
using UnityEngine;

#region String convert
//! 문자열 변환용 클래스
public class StageRewardData
{
    public int ID;
    public int ItemDropStyle;
    public int ItemDropNum;
    public int MaxRankClaerID;
    public int MaxRankClaerNum;

    /// <summary>
    /// The int is cast without validation.
    /// </summary>
    public EnumDefine.StageClearRewardT FirstClearFlag;

    // 최초 item
    public int[] FirstClearDropID = new int[3];
    /// <summary>
    /// FirstClearNum[k] pairs with FirstClearDropID[k]; the two come from columns 2k+1 and 2k+2.
    /// </summary>
    public int[] FirstClearNum = new int[3];
    // 순위내 드랍 item
    public int[] ItemDropID = new int[3];
    /// <summary>
    /// ItemDropProb[k] pairs with ItemDropID[k] and ItemDropCount[k]. For slot k the three values
    /// come from columns 9+3k, 10+3k and 11+3k.
    /// </summary>
    public float[] ItemDropProb = new float[3];
    public int[] ItemDropCount = new int[3];

    // 유저 최초 수령 item 추가
    public int[] UserFirstClearDropID = new int[3];
    public int[] UserFirstClearNumID = new int[3];

    // 데이터 읽기
    public StageRewardData setData(string[] data)
    {
        ID = System.Convert.ToInt32(data[0]);
        // An empty cell becomes 0 instead of throwing the FormatException that Convert.ToInt32("")
        // raises. A null cell also ends as 0, because Convert maps null to 0.
        if (data[1] == string.Empty)
            FirstClearDropID[0] = 0;
        else
            FirstClearDropID[0] = System.Convert.ToInt32(data[1]);
        if (data[2] == string.Empty)
            FirstClearNum[0] = 0;
        else
            FirstClearNum[0] = System.Convert.ToInt32(data[2]);
        if (data[3] == string.Empty)
            FirstClearDropID[1] = 0;
        else
            FirstClearDropID[1] = System.Convert.ToInt32(data[3]);
        if (data[4] == string.Empty)
            FirstClearNum[1] = 0;
        else
            FirstClearNum[1] = System.Convert.ToInt32(data[4]);
        if (data[5] == string.Empty)
            FirstClearDropID[2] = 0;
        else
            FirstClearDropID[2] = System.Convert.ToInt32(data[5]);
        if (data[6] == string.Empty)
            FirstClearNum[2] = 0;
        else
            FirstClearNum[2] = System.Convert.ToInt32(data[6]);

        // ItemDropStyle and ItemDropNum have no empty check, so blank cells at columns 7 or 8
        // throw.
        ItemDropStyle = System.Convert.ToInt32(data[7]);
        ItemDropNum = System.Convert.ToInt32(data[8]);
        if (data[9] == string.Empty)
            ItemDropID[0] = 0;
        else
            ItemDropID[0] = System.Convert.ToInt32(data[9]);
        // Probabilities are parsed with the current culture, and an empty cell gives 0.0f.
        if (data[10] == string.Empty)
            ItemDropProb[0] = 0.0f;
        else
            ItemDropProb[0] = System.Convert.ToSingle(data[10]);
        if (data[11] == string.Empty)
            ItemDropCount[0] = 0;
        else
            ItemDropCount[0] = System.Convert.ToInt32(data[11]);
        if (data[12] == string.Empty)
            ItemDropID[1] = 0;
        else
            ItemDropID[1] = System.Convert.ToInt32(data[12]);
        if (data[13] == string.Empty)
            ItemDropProb[1] = 0.0f;
        else
            ItemDropProb[1] = System.Convert.ToSingle(data[13]);
        if (data[14] == string.Empty)
            ItemDropCount[1] = 0;
        else
            ItemDropCount[1] = System.Convert.ToInt32(data[14]);
        if (data[15] == string.Empty)
            ItemDropID[2] = 0;
        else
            ItemDropID[2] = System.Convert.ToInt32(data[15]);
        if (data[16] == string.Empty)
            ItemDropProb[2] = 0.0f;
        else
            ItemDropProb[2] = System.Convert.ToSingle(data[16]);
        if (data[17] == string.Empty)
            ItemDropCount[2] = 0;
        else
            ItemDropCount[2] = System.Convert.ToInt32(data[17]);

        // Columns 18-20 are not read; reading resumes at column 21.
        MaxRankClaerID  = System.Convert.ToInt32(data[21]);
        MaxRankClaerNum = System.Convert.ToInt32(data[22]);

        FirstClearFlag = (EnumDefine.StageClearRewardT)System.Convert.ToInt32(data[23]);

        // Columns 24-29 alternate drop ID and count for three slots. They have no empty check, so
        // each must hold a number.
        UserFirstClearDropID[0] = System.Convert.ToInt32(data[24]);
        UserFirstClearNumID[0] = System.Convert.ToInt32(data[25]);
        UserFirstClearDropID[1] = System.Convert.ToInt32(data[26]);
        UserFirstClearNumID[1] = System.Convert.ToInt32(data[27]);
        UserFirstClearDropID[2] = System.Convert.ToInt32(data[28]);
        UserFirstClearNumID[2] = System.Convert.ToInt32(data[29]);

        return this;
    }
}
#endregion
