/*
 * Holds one guild skill level row of required level, description, option type and increase value.
 * setData_Lang swaps only Desc from cell 2.
 */
using UnityEngine;

public class GuildSkillBaseData {
	
	public int		ID;
	public int		NeedLv;
	public string	Desc;
	public EnumDefine.OptT	OptT;
	public float	UpPercent;

	public GuildSkillBaseData(){}
	
	public GuildSkillBaseData setData( string[] data) {	
		ID					= System.Convert.ToInt32(data[ 0]);
		NeedLv				= System.Convert.ToInt32(data[ 1]);
		Desc				= data[2];
		OptT				= (EnumDefine.OptT)System.Convert.ToInt32( data[ 3]);	
		// Parsed as a float using the current culture because no format provider is given.
		UpPercent			= System.Convert.ToSingle(data[ 4]);
		
		return this;
	}
	
	//다국어 데이터
	public GuildSkillBaseData setData_Lang( string[] data) {
		Desc				= data[ 2];
		
		return this;
	}
			
}
