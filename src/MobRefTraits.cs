/*
 * Parses MobRefData rows. In the language pass, a language row is re-parsed only to read its ID,
 * and the loaded row with that ID gets the raw fields through setData_Lang.
 */
using System.Collections.Generic;

/*
  ID, NAME, NORMAL_STATE_ANITIME, NORMAL_ATTACK_ANITIME, SKILL_STATE_ANITIME, 
  PROJECTILE_DATANUM, BULLET_FIRE_COUNT, PROJ_LIFE_TIME, PROJ_SPEED, 
  NORMAL_ATK_SELECT_PERCENT, NORMAL_ATK_SELECT_PERCENT_1, NORMAL_ATK_SELECT_PERCENT_2
 */

class MobRefTraits : BaseTraits<MobRefData>
{
	public MobRefTraits()
	{
	}
	
	public MobRefData setData(string[] data)
	{
		MobRefData obj = new MobRefData();
		return obj.setData(data);
	}
	
	public void setData_Lang<T>(List<T> list, string[] data)
	{
		// The cast yields null unless list is a List<MobRefData>, and the Find call would then
		// throw.
		List<MobRefData> srcList = list as List<MobRefData>;	
		
		MobRefData newobj = new MobRefData();
		newobj.setData(data);
		
		MobRefData userObj = srcList.Find
		(
			delegate (MobRefData x)
			{
				return x.ID == newobj.ID;
			}
		);
		
		// A missing match is only logged. When IDs repeat, Find returns the first match, so only
		// that row is updated.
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
