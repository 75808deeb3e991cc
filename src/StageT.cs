/*
 * Parses the stage tables for adventure, daily dungeon, raid and tower modes, plus the tower's
 * weekly ranking rewards. Every type fills public fields by fixed column index in setData and
 * returns itself. Gold, optional gold and exp are the exception: they are held in private fields
 * and only ever pass through AhHelper.XEncInt on the way in and AhHelper.XDecToInt on the way out.
 * Callers must therefore use the Get/Set pairs and not read those fields directly. The three stage
 * types share most of their layout, but their column positions shift where a type has a column the
 * others lack.
 */
using UnityEngine;

/// <summary>
/// A single adventure stage parsed from a row of at least 24 columns.
/// </summary>
public class AdventData
{
	public int ID;	
	public int Chapter;	
	public int Diff;
	public int Level;
	public int NeedTorch;
	public int NameID;
	public int ZoneCnt;
	public int SndID;
	public int RewardID;

	/// <summary>
	/// These hold only values produced by AhHelper.XEncInt. Reading them without GetGold or GetExp
	/// returns the stored form, not the amount.
	/// </summary>
	private int GoldEnc;		
	private int ExpEnc;		

	public int TimeForRank;
	
	public int BossID;
	public string CamName;

	public float MonAttCRT;
	public float MonDefCRT;
	public float NormalMonHPRate;
	public float EliteMonHPRate;
	public float BossMonHPRate;

	public string QuestImg;
	public string TapjoyLogName;

	public int ReqLevel;
   public int AutoGold;

	/// <summary>
	/// Returns the value last passed to SetGold, run back through AhHelper.XDecToInt. Before any
	/// SetGold call it decodes the default field value of 0.
	/// </summary>
	public int GetGold()
	{
		return AhHelper.XDecToInt(GoldEnc);
	}

	public void SetGold(int gold)
	{
		GoldEnc = AhHelper.XEncInt(gold);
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
	/// Column 21 is never read: ReqLevel comes from column 22 and AutoGold from column 23. A
	/// maintainer adding a field here must keep this gap in mind.
	/// </summary>
	public AdventData setData(string[] data)
	{
		ID = System.Convert.ToInt32(data[0]);
		Chapter = System.Convert.ToInt32(data[1]);

		Diff = System.Convert.ToInt32(data[2]);
		Level = System.Convert.ToInt32(data[3]);
		NeedTorch = System.Convert.ToInt32(data[4]);
		
		NameID = System.Convert.ToInt32(data[5]);
		ZoneCnt = System.Convert.ToInt32(data[6]);
		
		SndID = System.Convert.ToInt32(data[7]);
		RewardID = System.Convert.ToInt32(data[8]);
		
		// Gold and exp go through the setters so that the stored fields only ever hold
		// AhHelper.XEncInt output.
		SetGold(System.Convert.ToInt32(data[9]));
		SetExp(System.Convert.ToInt32(data[10]));
		
		TimeForRank = System.Convert.ToInt32(data[11]);
		
		BossID = System.Convert.ToInt32(data[12]);
		
		CamName = data[13];
		
		// The five monster multipliers are parsed with the current culture's decimal separator.
		MonAttCRT			= System.Convert.ToSingle(data[14]);
		MonDefCRT			= System.Convert.ToSingle(data[15]);
		NormalMonHPRate	= System.Convert.ToSingle(data[16]);
		EliteMonHPRate		= System.Convert.ToSingle(data[17]);
		BossMonHPRate		= System.Convert.ToSingle(data[18]);

		QuestImg = System.Convert.ToString(data[19]);		
		TapjoyLogName = data[20];
		
		ReqLevel = System.Convert.ToInt32(data[22]);
      AutoGold = System.Convert.ToInt32(data[23]);
		return this;
	}
}

/// <summary>
/// Like AdventData, but it adds an optional-gold value in column 10. That pushes every later column
/// one place to the right, so the row needs at least 25 columns.
/// </summary>
public class DailyDungeonData
{
	public int ID;	
	public int Chapter;	
	public int Diff;
	public int Level;
	public int NeedTorch;
	public int NameID;
	public int ZoneCnt;
	public int SndID;
	public int RewardID;

	/// <summary>
	/// OGoldEnc follows the same rule as GoldEnc and ExpEnc: write it through SetOGold and read it
	/// through GetOGold.
	/// </summary>
	private int GoldEnc;		
	private int OGoldEnc;		
	private int ExpEnc;		

	public int   TimeForRank;

	public int BossID;
	public string CamName;

	public float MonAttCRT;
	public float MonDefCRT;
	public float NormalMonHPRate;
	public float EliteMonHPRate;
	public float BossMonHPRate;
	
	public string ResPrefix;
	public string TapjoyLogName;

	public int ReqLevel;
   public int AutoGold;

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

	public DailyDungeonData setData(string[] data)
	{
		ID = System.Convert.ToInt32(data[0]);
		Chapter = System.Convert.ToInt32(data[1]);

		Diff = System.Convert.ToInt32(data[2]);
		Level = System.Convert.ToInt32(data[3]);
		NeedTorch = System.Convert.ToInt32(data[4]);
		
		NameID = System.Convert.ToInt32(data[5]);
		ZoneCnt = System.Convert.ToInt32(data[6]);
		
		SndID = System.Convert.ToInt32(data[7]);
		RewardID = System.Convert.ToInt32(data[8]);
		
		// Columns 9, 10 and 11 are gold, optional gold and exp. They are stored through the
		// encoding setters in that order.
		SetGold(System.Convert.ToInt32(data[9]));
		SetOGold(System.Convert.ToInt32(data[10]));
		SetExp(System.Convert.ToInt32(data[11]));
		
		TimeForRank = System.Convert.ToInt32(data[12]);
		
		BossID = System.Convert.ToInt32(data[13]);
		
		CamName = data[14];
		
		MonAttCRT			= System.Convert.ToSingle(data[15]);
		MonDefCRT			= System.Convert.ToSingle(data[16]);
		NormalMonHPRate	= System.Convert.ToSingle(data[17]);
		EliteMonHPRate		= System.Convert.ToSingle(data[18]);
		BossMonHPRate		= System.Convert.ToSingle(data[19]);
		
		ResPrefix = data[20];		
		TapjoyLogName = data[21];

		// Column 22 is skipped, so ReqLevel is read from 23 and AutoGold from 24.
		ReqLevel = System.Convert.ToInt32(data[23]);
      AutoGold = System.Convert.ToInt32(data[24]);
		return this;
	}
}


/// <summary>
/// A raid stage. It has no NeedTorch column, so NameID starts at column 4 rather than 5. NeedHorn
/// is added near the end of the row.
/// </summary>
public class RaidData
{
	public int ID;	
	public int Chapter;	
	public int Diff;
	public int Level;
	public int NameID;
	public int ZoneCnt;
	public int SndID;
	public int RewardID;

	private int GoldEnc;		
	private int OGoldEnc;		
	private int ExpEnc;		

	public int   TimeForRank;

	public int BossID;
	public string CamName;

	public float MonAttCRT;
	public float MonDefCRT;
	public float NormalMonHPRate;
	public float EliteMonHPRate;
	public float BossMonHPRate;

	public int OpenStageID;
	public string TapjoyLogName;

	public int ReqLevel;
	public int NeedHorn;
   public int AutoGold;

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

	public RaidData setData(string[] data)
	{
		ID = System.Convert.ToInt32(data[0]);
		Chapter = System.Convert.ToInt32(data[1]);

		Diff = System.Convert.ToInt32(data[2]);
		Level = System.Convert.ToInt32(data[3]);

		// With no torch column, each column from here on sits one place to the left of its
		// DailyDungeonData counterpart. For example, SndID is at 6 here but at 7 there.
		NameID = System.Convert.ToInt32(data[4]);
		ZoneCnt = System.Convert.ToInt32(data[5]);
		
		SndID = System.Convert.ToInt32(data[6]);
		RewardID = System.Convert.ToInt32(data[7]);
		
		SetGold(System.Convert.ToInt32(data[8]));
		SetOGold(System.Convert.ToInt32(data[9]));
		SetExp(System.Convert.ToInt32(data[10]));
		
		TimeForRank = System.Convert.ToInt32(data[11]);
		
		BossID = System.Convert.ToInt32(data[12]);
		
		CamName = data[13];
		
		MonAttCRT			= System.Convert.ToSingle(data[14]);
		MonDefCRT			= System.Convert.ToSingle(data[15]);
		NormalMonHPRate	= System.Convert.ToSingle(data[16]);
		EliteMonHPRate		= System.Convert.ToSingle(data[17]);
		BossMonHPRate		= System.Convert.ToSingle(data[18]);
		
		OpenStageID = System.Convert.ToInt32(data[19]);
		TapjoyLogName = data[20];

		// Column 21 is skipped. ReqLevel, NeedHorn and AutoGold then take columns 22–24, so the
		// row needs at least 25 columns.
		ReqLevel = System.Convert.ToInt32(data[22]);
		NeedHorn = System.Convert.ToInt32(data[23]);
      AutoGold = System.Convert.ToInt32(data[24]);

		return this;
	}
}


/// <summary>
/// A tower floor record. It has one gold value stored through AhHelper, three spawn IDs of each G
/// and E kind, and one B spawn ID.
/// </summary>
public class IfTowerData
{
	public int StageID;
	public int Level;
	public string Name;
	public int MapID;
	public int SndID;
	public int InstantClearRewardLevel;
	
   /// <summary>
   /// Set only through SetGold, so it always holds AhHelper.XEncInt output.
   /// </summary>
   private int GoldEnc;

   public int GSpawnID_1;
   public int GSpawnID_2;
   public int GSpawnID_3;

   public int ESpawnID_1;
   public int ESpawnID_2;
   public int ESpawnID_3;

   public int BSpawnID;

	public float MonAttCRT;
	public float MonDefCRT;
	public float NormalMonHPRate;
	public float EliteMonHPRate;
	public float BossMonHPRate;

	public int GetGold()
	{
		return AhHelper.XDecToInt(GoldEnc);
	}

	public void SetGold(int gold)
	{
		GoldEnc = AhHelper.XEncInt(gold);
	}

   /// <summary>
   /// Reads exactly columns 0–18. The seven spawn IDs come from columns 7–13 in the order G1–G3,
   /// E1–E3, B.
   /// </summary>
   public IfTowerData setData(string[] data)
   {
      StageID = System.Convert.ToInt32(data[0]);
      Level = System.Convert.ToInt32(data[1]);
      Name = data[2];
      MapID = System.Convert.ToInt32(data[3]);
      SndID = System.Convert.ToInt32(data[4]);
      InstantClearRewardLevel = System.Convert.ToInt32(data[5]);

      SetGold(System.Convert.ToInt32(data[6]));

      GSpawnID_1 = System.Convert.ToInt32(data[7]);
      GSpawnID_2 = System.Convert.ToInt32(data[8]);
      GSpawnID_3 = System.Convert.ToInt32(data[9]);

      ESpawnID_1 = System.Convert.ToInt32(data[10]);
      ESpawnID_2 = System.Convert.ToInt32(data[11]);
      ESpawnID_3 = System.Convert.ToInt32(data[12]);

      BSpawnID = System.Convert.ToInt32(data[13]);

      MonAttCRT = System.Convert.ToSingle(data[14]);
      MonDefCRT = System.Convert.ToSingle(data[15]);
      NormalMonHPRate = System.Convert.ToSingle(data[16]);
      EliteMonHPRate = System.Convert.ToSingle(data[17]);
      BossMonHPRate = System.Convert.ToSingle(data[18]);

      return this;
   }

   /// <summary>
   /// Overwrites only Name, taken from column 2 as in setData.
   /// </summary>
   public IfTowerData setData_Lang(string[] data)
	{
		Name = data[2];
		
		return this;
	}
}

/// <summary>
/// One band of the tower's weekly ranking rewards, with its ranking type and Min/Max bounds.
/// </summary>
public class IfTowerWeekRewardData
{
	public int ID;
	public EnumDefine.IFTowerRankingT RankingT;
	public int Min;
	public int Max;
	public int RewardNum;
	
	public IfTowerWeekRewardData setData(string[] data)
	{
		ID = System.Convert.ToInt32(data[0]);
		RankingT = (EnumDefine.IFTowerRankingT)System.Convert.ToInt32(data[1]);
		
		// Min and Max are stored as given. Nothing here orders or validates them against each
		// other.
		Min = System.Convert.ToInt32(data[2]);
		Max = System.Convert.ToInt32(data[3]);
		
		RewardNum = System.Convert.ToInt32(data[4]);
		return this;
	}
}
