/*
 * Builds one ChExpData per split table row through that type's own setData. The language pass does
 * nothing.
 */
using UnityEngine;
using System.Collections.Generic;

/*
  LV, EXP 
 */

class ChExpTraits : BaseTraits<ChExpData>
{
	public ChExpTraits()
	{
	}
	
	public ChExpData setData(string[] data)
	{
		ChExpData obj = new ChExpData();
		return obj.setData(data);
	}

	public void setData_Lang<T>(List<T> list, string[] data)
	{
	}
}
