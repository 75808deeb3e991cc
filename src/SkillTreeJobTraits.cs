/*
 * Parses SkillTreeJobData rows. The language pass matches on SkillTreeID rather than a plain ID,
 * so each tree entry gets its localized fields from the row with the same tree id.
 */
using UnityEngine;
using System.Collections.Generic;

/*
    JOB, SKILL_TREE_ID, NAME, DESC, CLOSEDESC, ICONPATH, UNLOCK_LEVEL, MAXLEVEL, LEVEL_GRADE, ASSIGN_SP, POSITION_X, POSITION_Y, 
  ASSIGN_ITEMID, NeedSkill_ID, NEED_SKILL_LEVEL, INTERVAL 
 */

class SkillTreeJobTraits : BaseTraits<SkillTreeJobData>
{
	public SkillTreeJobTraits()
	{
	}
	
	public SkillTreeJobData setData(string[] data)
	{
		SkillTreeJobData obj = new SkillTreeJobData();
		return obj.setData(data);
	}
	
	public void setData_Lang<T>(List<T> list, string[] data)
	{
		// The cast gives null for any other list type, and Find would then throw.
		List<SkillTreeJobData> srcList = list as List<SkillTreeJobData>;	
		
		SkillTreeJobData newobj = new SkillTreeJobData();
		newobj.setData(data);
		
		SkillTreeJobData userObj = srcList.Find
		(
			delegate (SkillTreeJobData x)
			{
				// Find stops at the first match, so with repeated tree ids only the first row is
				// updated.
				return x.SkillTreeID == newobj.SkillTreeID;
			}
		);
		
		if( userObj == null)
		{
			SDebug.Log("Error Not Found... : " + newobj.SkillTreeID);
		}
		else
		{
			userObj.setData_Lang(data);
		}

		newobj = null;
	}	
}
