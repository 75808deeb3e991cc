/*
 * Parses SkillBaseData rows. In the language pass, each language row is matched by ID to a loaded
 * row, which receives the raw fields through setData_Lang.
 */
using UnityEngine;
using System.Collections.Generic;

/*
    SKILL_ID, NAME, DESC, CLOSEDESC,  ICONPATH, STATE , JOB , MAXLEVEL , MAXLEVELGROWTH , ASSIGN_SP , POSITION_X , POSITION_Y , 
  ASSIGN_ITEMID , INTERVAL ,  LV 
 */

class SkillBaseTraits : BaseTraits<SkillBaseData>
{
	public SkillBaseTraits()
	{
	}
	
	public SkillBaseData setData(string[] data)
	{
		SkillBaseData obj = new SkillBaseData();
		return obj.setData(data);
	}
	
	public void setData_Lang<T>(List<T> list, string[] data)
	{
		// list must be a List<SkillBaseData>; otherwise the cast gives null and Find throws.
		List<SkillBaseData> srcList = list as List<SkillBaseData>;	
		
		SkillBaseData newobj = new SkillBaseData();
		newobj.setData(data);
		
		SkillBaseData userObj = srcList.Find
		(
			delegate (SkillBaseData x)
			{
				return x.ID == newobj.ID;
			}
		);
		
		// A language row with no match is only logged. With duplicate IDs, only the first is
		// updated.
		if( userObj == null)
		{
			SDebug.Log("Error Not Found... : " + newobj.ID);
		}
		else
		{
			userObj.setData_Lang(data);
		}	

		newobj = null;
	}	

}
