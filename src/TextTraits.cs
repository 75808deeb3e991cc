/*
 * Parses TextData rows. A language pass matches on the lowercase id field and hands the raw fields
 * to the loaded row's setData_Lang.
 */
using UnityEngine;
using System.Collections.Generic;

/*
  ID, ENG, KOR, JAPAN, FRANCE, JAPAN_ROMA 
 */

class TextTraits : BaseTraits<TextData>
{
	public TextTraits()
	{
	}
	
	public TextData setData(string[] data)
	{
		TextData obj = new TextData();
		return obj.setData(data);
	}
	
	public void setData_Lang<T>(List<T> list, string[] data)
	{
		// list must be a List<TextData>; any other list casts to null and Find throws.
		List<TextData> srcList = list as List<TextData>;	
		
		TextData newobj = new TextData();
		newobj.setData(data);
		
		TextData userObj = srcList.Find
		(
			delegate (TextData x)
			{
				return x.id == newobj.id;
			}
		);

		// Unknown ids are only logged. With repeated ids, only the first row is updated.
		if( userObj == null)
		{
			SDebug.Log("Error Not Found... : " + newobj.id);
		}
		else
		{
			userObj.setData_Lang(data);
		}	

		newobj = null;
	}
}
