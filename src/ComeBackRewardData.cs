/*
 * Turns one string table row into a reward record: column 0 is the ID, columns 1–2 fill reward
 * slot 0 and columns 3–4 fill slot 1.
 */
using UnityEngine;

public class ComeBackRewardData
{
	public int ID;
	
	public int[] RewardID = new int[2];
	public int[] RewardNum = new int[2];

	public ComeBackRewardData setData(string[] data)
	{
		ID = System.Convert.ToInt32(data[0]);
		
		RewardID[0] = System.Convert.ToInt32(data[1]);
		RewardNum[0] = System.Convert.ToInt32(data[2]);		
		
		RewardID[1] = System.Convert.ToInt32(data[3]);
		RewardNum[1] = System.Convert.ToInt32(data[4]);
		return this;
	}
}
