/*
 * Holds a guild skill tree whose ten level slots reference skill base IDs read from cells 4-13.
 * The name and description come from cells 14 and 15. setData_Lang overwrites only those two text
 * fields.
 */
using UnityEngine;

public class GuildSkillTreeData {
	
	public int		SkillTreeID;
	public string	AtlasName;
	public string	IconName;
	public int		MaxLvNum;
	/// <summary>
	/// Always has ten entries regardless of MaxLvNum. Nothing here limits which slots are used.
	/// </summary>
	public int[]	SkillBaseID	= new int[ 10];
	public string	SkillName;
	public string	SkillDesc;

	public GuildSkillTreeData(){}


	public GuildSkillTreeData setData( string[] data) {	
		SkillTreeID			= System.Convert.ToInt32(data[ 0]);
		AtlasName			= data[1];
		IconName			= data[2];
		MaxLvNum			= System.Convert.ToInt32(data[3]);
		// Cell 4+k fills SkillBaseID[k], so slot 9 comes from cell 13.
		SkillBaseID[ 0]		= System.Convert.ToInt32( data[ 4]);
		SkillBaseID[ 1]		= System.Convert.ToInt32( data[ 5]);
		SkillBaseID[ 2]		= System.Convert.ToInt32( data[ 6]);
		SkillBaseID[ 3]		= System.Convert.ToInt32( data[ 7]);
		SkillBaseID[ 4]		= System.Convert.ToInt32( data[ 8]);
		SkillBaseID[ 5]		= System.Convert.ToInt32( data[ 9]);
		SkillBaseID[ 6]		= System.Convert.ToInt32( data[ 10]);
		SkillBaseID[ 7]		= System.Convert.ToInt32( data[ 11]);
		SkillBaseID[ 8]		= System.Convert.ToInt32( data[ 12]);
		SkillBaseID[ 9]		= System.Convert.ToInt32( data[ 13]);
		SkillName			= data[ 14];
		SkillDesc			= data[ 15];
		
		return this;
	}
	
	//다국어 데이터
	public GuildSkillTreeData setData_Lang( string[] data) {
		SkillName			= data[ 14];
		SkillDesc			= data[ 15];	
		
		return this;
	}
	
}
