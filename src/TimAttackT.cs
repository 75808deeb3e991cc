/*
 * Parses the training tower tables: stage settings with three six-slot spawn waves, fixed reward
 * tables, random reward pools that can be merged, part sell prices, and per-class part reference
 * rows. Every setData reads columns by fixed index, writes into preallocated arrays or lists, and
 * returns the instance. TrainingTowerRandomRewardData is the only type whose state grows across
 * calls: setData and MergeData both append to its three parallel lists.
 */
using UnityEngine;

/// <summary>
/// A training tower stage, parsed from a row of at least 45 columns (0–44).
/// </summary>
public class TrainingTowerStageData
{
   public int ID;
   public int Layer;
   public int NameID;
   public int RewardID;	

	public int Gold;
	public int OGold;
	public int Exp;

	/// <summary>
	/// Written only by the Set methods and read only through the Get methods below. The public
	/// Gold, OGold and Exp fields are separate fields.
	/// </summary>
	private int GoldEnc;
	private int OGoldEnc;
	private int ExpEnc;		

	public int TimeForRank;

   public float MonAttCRT;
   public float MonDefCRT;
   public float NormalMonHPRate;
   public float EliteMonHPRate;
   public float BossMonHPRate;

   public int OpenStageID;	
	public int NeedTorch;
	public int Level;

	public string ZoneName;
	public int SndID;
   public int DoorSndID;

   public int Wave1_N1;
   public int Wave1_N2;
   public int Wave1_E1;
   public int Wave1_E2;
   public int Wave1_B1;
   public int Wave1_B2;

   public int Wave2_N1;
   public int Wave2_N2;
   public int Wave2_E1;
   public int Wave2_E2;
   public int Wave2_B1;
   public int Wave2_B2;

   public int Wave3_N1;
   public int Wave3_N2;
   public int Wave3_E1;
   public int Wave3_E2;
   public int Wave3_B1;
   public int Wave3_B2;

   public int SO;

   public int O1;
   public int O2;
   public int O3;
   public int O4;
   public int O5;
   public int O6;

   public int ReqLevel;

	public int GetGold()
	{
		return AhHelper.XDecToInt(GoldEnc);
	}

	public void SetGold(int gold)
	{
		GoldEnc = AhHelper.XEncInt(gold);
	}
	public int GetOGold()
	{
		return AhHelper.XDecToInt(OGoldEnc);
	}

	public void SetOGold(int gold)
	{
		OGoldEnc = AhHelper.XEncInt(gold);
	}
	public int GetExp()
	{
		return AhHelper.XDecToInt(ExpEnc);
	}

	public void SetExp(int exp)
	{
		ExpEnc = AhHelper.XEncInt(exp);
	}

	/// <summary>
	/// Columns run in this order: identity (0–3), encoded rewards (4–6), rank time (7), multipliers
	/// (8–12), stage info (13–18), waves (19–36), SO (37), O1–O6 (38–43) and ReqLevel (44).
	/// </summary>
	public TrainingTowerStageData setData(string[] data)
	{
		ID = System.Convert.ToInt32(data[0]);		
		
		Layer = System.Convert.ToInt32(data[1]);
        NameID = System.Convert.ToInt32(data[2]);
      RewardID = System.Convert.ToInt32(data[3]);

		// Columns 4, 5 and 6 are passed through the setters so that only AhHelper.XEncInt output
		// is stored.
		SetGold(System.Convert.ToInt32(data[4]));
		SetOGold(System.Convert.ToInt32(data[5]));
		SetExp(System.Convert.ToInt32(data[6]));

		TimeForRank = System.Convert.ToInt32(data[7]);

		MonAttCRT			= System.Convert.ToSingle(data[8]);
		MonDefCRT			= System.Convert.ToSingle(data[9]);
		NormalMonHPRate	= System.Convert.ToSingle(data[10]);
		EliteMonHPRate		= System.Convert.ToSingle(data[11]);
		BossMonHPRate		= System.Convert.ToSingle(data[12]);

		OpenStageID = System.Convert.ToInt32(data[13]);		
		NeedTorch	= System.Convert.ToInt32(data[14]);
		Level = System.Convert.ToInt32(data[15]);
		ZoneName = data[16];
		SndID = System.Convert.ToInt32(data[17]);

      DoorSndID = System.Convert.ToInt32(data[18]);

      // Each wave takes six consecutive columns in N1, N2, E1, E2, B1, B2 order. Wave w starts at
      // column 19 + 6·(w−1), so wave 3 starts at column 31.
      Wave1_N1 = System.Convert.ToInt32(data[19]);
      Wave1_N2 = System.Convert.ToInt32(data[20]);
      Wave1_E1 = System.Convert.ToInt32(data[21]);
      Wave1_E2 = System.Convert.ToInt32(data[22]);
      Wave1_B1 = System.Convert.ToInt32(data[23]);
      Wave1_B2 = System.Convert.ToInt32(data[24]);

      Wave2_N1 = System.Convert.ToInt32(data[25]);
      Wave2_N2 = System.Convert.ToInt32(data[26]);
      Wave2_E1 = System.Convert.ToInt32(data[27]);
      Wave2_E2 = System.Convert.ToInt32(data[28]);
      Wave2_B1 = System.Convert.ToInt32(data[29]);
      Wave2_B2 = System.Convert.ToInt32(data[30]);

      Wave3_N1 = System.Convert.ToInt32(data[31]);
      Wave3_N2 = System.Convert.ToInt32(data[32]);
      Wave3_E1 = System.Convert.ToInt32(data[33]);
      Wave3_E2 = System.Convert.ToInt32(data[34]);
      Wave3_B1 = System.Convert.ToInt32(data[35]);
      Wave3_B2 = System.Convert.ToInt32(data[36]);

      SO = System.Convert.ToInt32(data[37]);

      O1 = System.Convert.ToInt32(data[38]);
      O2 = System.Convert.ToInt32(data[39]);
      O3 = System.Convert.ToInt32(data[40]);
      O4 = System.Convert.ToInt32(data[41]);
      O5 = System.Convert.ToInt32(data[42]);
      O6 = System.Convert.ToInt32(data[43]);

		ReqLevel = System.Convert.ToInt32(data[44]);
		return this;
	}
}

public class TrainingTowerStageRewardData
{
    public int ID;

   public int[] FirstClearRewardID = new int[3];
   public int[] FirstClearRewardNum = new int[3];

   public int[] SSClearRewardID = new int[3];
   public int[] SSClearRewardNum = new int[3];

   public int[] NormalRewardID = new int[3];
   public int[] NormalRewardNum = new int[3];

   public int[] RandReward = new int[2];
   
	/// <summary>
	/// Reads columns 0–20. Each reward is an ID column followed by a count column, and array slot i
	/// of a group comes from the pair at that group's base + 2·i. For example, SSClearRewardID[2]
	/// comes from column 11 and its count from column 12.
	/// </summary>
	public TrainingTowerStageRewardData setData(string[] data)
	{
		ID = System.Convert.ToInt32(data[0]);

        FirstClearRewardID[0] = System.Convert.ToInt32(data[1]);
        FirstClearRewardNum[0] = System.Convert.ToInt32(data[2]);

        FirstClearRewardID[1] = System.Convert.ToInt32(data[3]);
        FirstClearRewardNum[1] = System.Convert.ToInt32(data[4]);

        FirstClearRewardID[2] = System.Convert.ToInt32(data[5]);
        FirstClearRewardNum[2] = System.Convert.ToInt32(data[6]);

        SSClearRewardID[0] = System.Convert.ToInt32(data[7]);
        SSClearRewardNum[0] = System.Convert.ToInt32(data[8]);

        SSClearRewardID[1] = System.Convert.ToInt32(data[9]);
        SSClearRewardNum[1] = System.Convert.ToInt32(data[10]);

        SSClearRewardID[2] = System.Convert.ToInt32(data[11]);
        SSClearRewardNum[2] = System.Convert.ToInt32(data[12]);

        // The two RandReward values sit between the SS group and the Normal group. Because of
        // that, the Normal pairs start at column 15 and not at 13.
        RandReward[0] = System.Convert.ToInt32(data[13]);
        RandReward[1] = System.Convert.ToInt32(data[14]);          

        NormalRewardID[0] = System.Convert.ToInt32(data[15]);
        NormalRewardNum[0] = System.Convert.ToInt32(data[16]);

        NormalRewardID[1] = System.Convert.ToInt32(data[17]);
        NormalRewardNum[1] = System.Convert.ToInt32(data[18]);

        NormalRewardID[2] = System.Convert.ToInt32(data[19]);
        NormalRewardNum[2] = System.Convert.ToInt32(data[20]);
        
		return this;
	}
}

/// <summary>
/// A pool of weighted random rewards held as three parallel lists: index i of RandomClearRewardID,
/// RandomClearRewardProb and RandomClearRewardNum describes one entry.
/// </summary>
public class TrainingTowerRandomRewardData
{
	public int		ID;
	/// <summary>
	/// setData resets this flag to false. It is not read anywhere else here.
	/// </summary>
	public bool		bReserveDelete = false;

   public System.Collections.Generic.List<int> RandomClearRewardID = new System.Collections.Generic.List<int>();
   public System.Collections.Generic.List<float> RandomClearRewardProb = new System.Collections.Generic.List<float>();
   public System.Collections.Generic.List<int> RandomClearRewardNum = new System.Collections.Generic.List<int>();

	/// <summary>
	/// Appends to the existing lists without clearing them, so calling it twice on one instance
	/// doubles up its entries. The row has four slots of three columns (ID, probability, count)
	/// starting at columns 1, 4, 7 and 10.
	/// </summary>
	public TrainingTowerRandomRewardData setData(string[] data)
	{
		bReserveDelete = false;
		ID = System.Convert.ToInt32(data[0]);
      
      // A slot is kept only when its ID is positive, so a row like 5, 0, 0.3, 1, 7, 0.5, 2, …
      // yields one entry, for ID 7. All three lists get an entry together or none at all, which
      // keeps them the same length.
      if( System.Convert.ToInt32(data[1]) > 0 )
      {
         RandomClearRewardID.Add( System.Convert.ToInt32(data[1]) );
         RandomClearRewardProb.Add( System.Convert.ToSingle(data[2]) );
         RandomClearRewardNum.Add( System.Convert.ToInt32(data[3]) );
      }

      if( System.Convert.ToInt32(data[4]) > 0 )
      {
         RandomClearRewardID.Add( System.Convert.ToInt32(data[4]) );
         RandomClearRewardProb.Add( System.Convert.ToSingle(data[5]) );
         RandomClearRewardNum.Add( System.Convert.ToInt32(data[6]) );
      }

      if( System.Convert.ToInt32(data[7]) > 0 )
      {
         RandomClearRewardID.Add( System.Convert.ToInt32(data[7]) );
         RandomClearRewardProb.Add( System.Convert.ToSingle(data[8]) );
         RandomClearRewardNum.Add( System.Convert.ToInt32(data[9]) );
      }

      if( System.Convert.ToInt32(data[10]) > 0 )
      {
         RandomClearRewardID.Add( System.Convert.ToInt32(data[10]) );
         RandomClearRewardProb.Add( System.Convert.ToSingle(data[11]) );
         RandomClearRewardNum.Add( System.Convert.ToInt32(data[12]) );
      }

		return this;
	}	
	
	/// <summary>
	/// Appends every entry of addData to the end of this pool and leaves addData unchanged. Each
	/// list is copied separately, so the lists stay aligned only if they were the same length in
	/// both instances.
	/// </summary>
	public void MergeData(TrainingTowerRandomRewardData addData)
	{
      for (int i = 0; i < addData.RandomClearRewardID.Count; i++)
         RandomClearRewardID.Add( addData.RandomClearRewardID[i] );

      for (int i = 0; i < addData.RandomClearRewardProb.Count; i++)
         RandomClearRewardProb.Add( addData.RandomClearRewardProb[i] );

      for (int i = 0; i < addData.RandomClearRewardNum.Count; i++)
         RandomClearRewardNum.Add( addData.RandomClearRewardNum[i] );

	}
}

public class PartsSellPriceData
{
   public int grade;
   public int[] sellPrice = new int[5];
   
	/// <summary>
	/// Columns 1–5 fill sellPrice[0] through [4] for the grade in column 0.
	/// </summary>
	public PartsSellPriceData setData(string[] data)
	{
      grade = System.Convert.ToInt32(data[0]);

      sellPrice[0] = System.Convert.ToInt32(data[1]);
      sellPrice[1] = System.Convert.ToInt32(data[2]);
      sellPrice[2] = System.Convert.ToInt32(data[3]);
      sellPrice[3] = System.Convert.ToInt32(data[4]);
      sellPrice[4] = System.Convert.ToInt32(data[5]);
      
		return this;
	}
}

/// <summary>
/// Three part lists of eight slots each. Slots 0–5 are separate for each list, while slots 6 and 7
/// hold values shared by all three lists.
/// </summary>
public class ItemRefPartsData
{
   public int refID;
   public int[] WR = new int[8];
   public int[] AC = new int[8];
   public int[] WZ = new int[8];
   
	public ItemRefPartsData setData(string[] data)
	{
      refID = System.Convert.ToInt32(data[0]);

      // Column 1 is copied into slot 6 and column 2 into slot 7 of WR, AC and WZ alike.
      WR[6] = System.Convert.ToInt32(data[1]);
      AC[6] = System.Convert.ToInt32(data[1]);
      WZ[6] = System.Convert.ToInt32(data[1]);

      WR[7] = System.Convert.ToInt32(data[2]);
      AC[7] = System.Convert.ToInt32(data[2]);
      WZ[7] = System.Convert.ToInt32(data[2]);

      // Each list takes six consecutive columns for slots 0–5: WR from columns 3–8, AC from 9–14
      // and WZ from 15–20. For example, AC[2] comes from column 11.
      WR[0] = System.Convert.ToInt32(data[3]);
      WR[1] = System.Convert.ToInt32(data[4]);
      WR[2] = System.Convert.ToInt32(data[5]);
      WR[3] = System.Convert.ToInt32(data[6]);
      WR[4] = System.Convert.ToInt32(data[7]);
      WR[5] = System.Convert.ToInt32(data[8]);

      AC[0] = System.Convert.ToInt32(data[9]);
      AC[1] = System.Convert.ToInt32(data[10]);
      AC[2] = System.Convert.ToInt32(data[11]);
      AC[3] = System.Convert.ToInt32(data[12]);
      AC[4] = System.Convert.ToInt32(data[13]);
      AC[5] = System.Convert.ToInt32(data[14]);

      WZ[0] = System.Convert.ToInt32(data[15]);
      WZ[1] = System.Convert.ToInt32(data[16]);
      WZ[2] = System.Convert.ToInt32(data[17]);
      WZ[3] = System.Convert.ToInt32(data[18]);
      WZ[4] = System.Convert.ToInt32(data[19]);
      WZ[5] = System.Convert.ToInt32(data[20]);
      
		return this;
	}
}
