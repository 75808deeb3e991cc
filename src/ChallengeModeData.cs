/*
 * Holds one challenge row that setData parses from 14 cells, casting cells 1, 2, 4 and 6 to enums
 * without range checks. setData_Lang later overwrites only the text fields, leaving the numeric
 * ones as setData set them.
 */
using UnityEngine;

public class ChallengeModeData {
	public int					ID;
	public EnumDefine.JobT		JobT;
	public EnumDefine.ChallengeModeT	MainT;
	public int					MainTValue;
	public EnumDefine.ChallengeModeSubT	SubT;
	public int					SubTValue;
	public EnumDefine.MailT		RewardType;
	public int					RewardValue;
	public int					RewardCount;
	public int					ObjID;
	public string				ObjDesc;
	public string				AtlasName;
	public string				SpriteName;
	public string				Name;

	public ChallengeModeData() {}

	public ChallengeModeData setData( string[] data) {
		ID					= System.Convert.ToInt32(data[ 0]);
		JobT				= (EnumDefine.JobT)System.Convert.ToInt32( data[ 1]);
		MainT				= (EnumDefine.ChallengeModeT)System.Convert.ToInt32( data[ 2]); 
		MainTValue			= System.Convert.ToInt32(data[ 3]);
		SubT				= (EnumDefine.ChallengeModeSubT)System.Convert.ToInt32(data[ 4]);
		SubTValue			= System.Convert.ToInt32(data[ 5]);
		RewardType			= (EnumDefine.MailT)System.Convert.ToInt32( data[ 6]);
		RewardValue			= System.Convert.ToInt32(data[ 7]);
		RewardCount			= System.Convert.ToInt32(data[ 8]);
		ObjID				= System.Convert.ToInt32(data[ 9]);
		ObjDesc				= data[ 10];
		AtlasName			= data[ 11];
		SpriteName			= data[ 12];
		Name				= data[ 13];

		return this;
	}
	
	/// <summary>
	/// Reads the same cell positions as setData (10 and 13), so a language row must still have at
	/// least 14 cells even though only two are used.
	/// </summary>
	public ChallengeModeData setData_Lang( string[] data) {
		ObjDesc				= data[ 10];
		Name				= data[ 13];

		return this;
	}
}
