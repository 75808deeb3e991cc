/*
 * Builds PvpExpData from each split row via its own setData. There is no language handling.
 */
using System.Collections.Generic;

/*
  LV , EXP 
 */

class PvpExpTraits : BaseTraits<PvpExpData>
{
	public PvpExpTraits()
	{
	}
	
	public PvpExpData setData(string[] data)
	{
		PvpExpData obj = new PvpExpData();
		return obj.setData(data);
	}

	public void setData_Lang<T>(List<T> list, string[] data)
	{
	}
}
