/*
 * Turns each split row into NoRegistNickData through that type's setData. Language rows are
 * ignored.
 */
using UnityEngine;
using System.Collections.Generic;

/*
    ID, LEVEL, NAME_0, NAME_1 
 */

class NoRegistNickTraits : BaseTraits<NoRegistNickData>
{
	public NoRegistNickTraits()
	{
	}
	
	public NoRegistNickData setData(string[] data)
	{
		NoRegistNickData obj = new NoRegistNickData();
		return obj.setData(data);
	}

	public void setData_Lang<T>(List<T> list, string[] data)
	{
	}
}
