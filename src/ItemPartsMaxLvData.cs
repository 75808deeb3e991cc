/*
 * Stores a grade and a row of per-quality values whose length is 5 plus
 * GeneralDefine.m_LimitBreakMaxCnt.
 */
using UnityEngine;

public class ItemPartsMaxLvData {
	public int				Grade;
	public int[]			Quality	= new int[ 5 + GeneralDefine.m_LimitBreakMaxCnt];
	
	public ItemPartsMaxLvData() {}
	
	public ItemPartsMaxLvData setData( string[] data) {
		Grade				= System.Convert.ToInt32(data[ 0]);
		// Reads cells 1 through 5+m_LimitBreakMaxCnt. If that count were 2, cells 1-7 are read and
		// the row needs 8 cells.
		for ( int i = 0; i < 5 + GeneralDefine.m_LimitBreakMaxCnt; i++) {
			Quality[ i]		= System.Convert.ToInt32(data[ i + 1]);
		}
		
		return this;
	}
}
