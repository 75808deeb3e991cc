/*
 * Parses one MobBasicStatData per split row with that type's setData. The language pass is a no-op
 * for this table.
 */
using UnityEngine;
using System.Collections.Generic;

/*
  CODE, HP, ATTK, WALK_SPEED, JUMP_SPEED, SEARCHRADUIS, ATTACKRANGE 
 */

class MobBasicStatTraits : BaseTraits<MobBasicStatData>
{
	public MobBasicStatTraits()
	{
	}
	
	public MobBasicStatData setData(string[] data)
	{
		MobBasicStatData obj = new MobBasicStatData();
		return obj.setData(data);
	}

	public void setData_Lang<T>(List<T> list, string[] data)
	{
	}
}
