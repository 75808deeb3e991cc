using UnityEngine;

/// <summary>
/// Holds load-time part info of reference part, name, job, grade, damage attribute, and two skill
/// ID/level pairs. setData_Lang later replaces only Name.
/// </summary>
public class PartsInfoInLoadData {
	public int ID;
	public int RefPartsID;
	public string Name;
	public EnumDefine.JobT JobT;
	public int Grade;
	public EnumDefine.DmgAttT Att;
	public int WP_SkillId;
	public int WP_SkillLv;
	public int DEF_SkillId;
	public int DEF_SkillLv;

	public PartsInfoInLoadData() {}

	public PartsInfoInLoadData setData( string[] data) {	//데이타 셋
		ID					= System.Convert.ToInt32( data[0]);
		RefPartsID			= System.Convert.ToInt32( data[ 1]);
		Name				= data[ 2];
		JobT				= (EnumDefine.JobT)System.Convert.ToInt32( data[ 3]);
		Grade				= System.Convert.ToInt32( data[ 4]);
		Att					= (EnumDefine.DmgAttT)System.Convert.ToInt32( data[ 5]);

		// The weapon skill pair comes from cells 6-7 and the defense skill pair from cells 8-9.
		WP_SkillId			= System.Convert.ToInt32( data[ 6]);
		WP_SkillLv			= System.Convert.ToInt32( data[ 7]);
		DEF_SkillId			= System.Convert.ToInt32( data[ 8]);
		DEF_SkillLv			= System.Convert.ToInt32( data[ 9]);
		
		return this;
	}
	
	/// <summary>
	/// Indexes cell 2 only, so numeric fields keep their setData values.
	/// </summary>
	public PartsInfoInLoadData setData_Lang( string[] data) {	//데이타 셋
		Name				= data[ 2];
		
		return this;
	}
}
