/*
 * Parses KEY/CONTENTS rows into GlobalRefData through that type's setData. There is no language
 * handling.
 */
using System.Collections.Generic;

/*
  KEY, CONTENTS 
 */

class GlobalRefTraits : BaseTraits<GlobalRefData>
{
	public GlobalRefTraits()
	{
	}
	
	public GlobalRefData setData(string[] data)
	{
		GlobalRefData obj = new GlobalRefData();
		return obj.setData(data);
	}

	public void setData_Lang<T>(List<T> list, string[] data)
	{
	}	
}
