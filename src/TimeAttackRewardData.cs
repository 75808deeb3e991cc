/*
 * Turns one time-attack reward row into first-clear drops, a weighted item-drop table, a max-rank
 * reward, a first-clear flag and user first-clear drops. The first-clear and item-drop columns may
 * be empty and are then read as 0. Every later column must hold a number.
 */
using UnityEngine;

public class TimeAttackRewardData
{
	public int		ID;

	public int[]	FirstClearDropID	= new int[3];
	public int[]	FirstClearNum		= new int[3];

	public int		ItemDropStyle;
	public int		ItemDropNum;

	public int[]	ItemDropID		= new int[3];
	public float[]	ItemDropProb	= new float[3];
	public int[]	ItemDropCount	= new int[3];

	public int				MaxRankClaerID;
	public int				MaxRankClaerNum;

	public EnumDefine.StageClearRewardT		FirstClearFlag;

	public int[]	UserFirstClearDropID	= new int[3];
	public int[]	UserFirstClearNumID	= new int[3];

	/// <summary>
	/// Needs at least 30 columns. Columns 18–20 are not read.
	/// </summary>
	public TimeAttackRewardData setData(string[] data)
	{
		ID = System.Convert.ToInt32(data[0]);
		
		// Convert.ToInt32 throws FormatException on an empty string, so each optional cell is
		// checked against string.Empty first and stored as 0 instead. A cell holding only spaces
		// is not caught by this check.
		if(data[1] == string.Empty)
			FirstClearDropID[0] = 0;
		else
			FirstClearDropID[0] = System.Convert.ToInt32(data[1]);
		
		if(data[2] == string.Empty)
			FirstClearNum[0] = 0;
		else
			FirstClearNum[0] = System.Convert.ToInt32(data[2]);
		
		if(data[3] == string.Empty)
			FirstClearDropID[1] = 0;
		else
			FirstClearDropID[1] = System.Convert.ToInt32(data[3]);
		
		if(data[4] == string.Empty)
			FirstClearNum[1] = 0;
		else
			FirstClearNum[1] = System.Convert.ToInt32(data[4]);
		
		if(data[5] == string.Empty)
			FirstClearDropID[2] = 0;
		else
			FirstClearDropID[2] = System.Convert.ToInt32(data[5]);
		
		if(data[6] == string.Empty)
			FirstClearNum[2] = 0;
		else
			FirstClearNum[2] = System.Convert.ToInt32(data[6]);
		
		// ItemDropStyle and ItemDropNum have no empty check, so a blank cell here throws.
		ItemDropStyle = System.Convert.ToInt32(data[7]);
		ItemDropNum = System.Convert.ToInt32(data[8]);

        if (data[9] == string.Empty)
            ItemDropID[0] = 0;
        else
            ItemDropID[0] = System.Convert.ToInt32(data[9]);
		
		if(data[10] == string.Empty)
			ItemDropProb[0] = 0.0f;
		else
			ItemDropProb[0] = System.Convert.ToSingle(data[10]);
		
		if(data[11] == string.Empty)
			ItemDropCount[0] = 0;
		else
			ItemDropCount[0] = System.Convert.ToInt32(data[11]);
		
		if(data[12] == string.Empty)
			ItemDropID[1] = 0;
		else
			ItemDropID[1] = System.Convert.ToInt32(data[12]);
		
		if(data[13] == string.Empty)
			ItemDropProb[1] = 0.0f;
		else
			ItemDropProb[1] = System.Convert.ToSingle(data[13]);
		
		if(data[14] == string.Empty)
			ItemDropCount[1] = 0;
		else
			ItemDropCount[1] = System.Convert.ToInt32(data[14]);
		
		if(data[15] == string.Empty)
			ItemDropID[2] = 0;
		else
			ItemDropID[2] = System.Convert.ToInt32(data[15]);
		
		if(data[16] == string.Empty)
			ItemDropProb[2] = 0.0f;
		else
			ItemDropProb[2] = System.Convert.ToSingle(data[16]);
		
		if(data[17] == string.Empty)
			ItemDropCount[2] = 0;
		else
			ItemDropCount[2] = System.Convert.ToInt32(data[17]);

        // From column 21 on, no cell has an empty check, so these columns must all be numeric.
        MaxRankClaerID = System.Convert.ToInt32(data[21]);
        MaxRankClaerNum = System.Convert.ToInt32(data[22]);

		FirstClearFlag = (EnumDefine.StageClearRewardT)System.Convert.ToInt32(data[23]);

		UserFirstClearDropID[0]	= System.Convert.ToInt32(data[24]);
		UserFirstClearNumID[0]	= System.Convert.ToInt32(data[25]);

		UserFirstClearDropID[1]	= System.Convert.ToInt32(data[26]);
		UserFirstClearNumID[1]	= System.Convert.ToInt32(data[27]);

		UserFirstClearDropID[2]	= System.Convert.ToInt32(data[28]);
		UserFirstClearNumID[2]	= System.Convert.ToInt32(data[29]);

		return this;
	}
}
