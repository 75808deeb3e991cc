/*
 * Parses one GuideInLoadData per split row using its own setData. setData_Lang is empty, so
 * language rows are ignored.
 */
using UnityEngine;
using System.Collections.Generic;

/*
 * ID, STATE, IMG, DEFAULT_ICON, TEXT_TITLE, TEXT_INFO, RATE
 */

class GuideInLoadTraits : BaseTraits<GuideInLoadData>
{
	public GuideInLoadTraits()
	{
	}
	
	public GuideInLoadData setData(string[] data)
	{
		GuideInLoadData obj = new GuideInLoadData();
		return obj.setData(data);
	}

	public void setData_Lang<T>(List<T> list, string[] data)
	{
	}
}
