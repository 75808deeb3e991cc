/*
 * Parses one EquipExpData per split row via that type's setData. The language hook is
 * intentionally a no-op.
 */
using System.Collections.Generic;

/*
  LV, EXP 
 */

class EquipExpTraits : BaseTraits<EquipExpData>
{
	public EquipExpTraits()
	{
	}
	
	public EquipExpData setData(string[] data)
	{
		EquipExpData obj = new EquipExpData();
		return obj.setData(data);
	}

	public void setData_Lang<T>(List<T> list, string[] data)
	{
	}
}
