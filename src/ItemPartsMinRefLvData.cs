/*
 * Stores a grade and a per-quality row sized 5 plus GeneralDefine.m_LimitBreakMaxCnt.
 */
using UnityEngine;

public class ItemPartsMinRefLvData {
	public int				Grade;
	public int[]			Quality	= new int[ 5 + GeneralDefine.m_LimitBreakMaxCnt];
	
	public ItemPartsMinRefLvData() {}
	
	public ItemPartsMinRefLvData setData( string[] data) {
		Grade				= System.Convert.ToInt32(data[ 0]);
		// Quality[i] comes from cell i+1, so the loop bound and the array length must stay equal.
		for ( int i = 0; i < 5 + GeneralDefine.m_LimitBreakMaxCnt; i++) {
			Quality[ i]		= System.Convert.ToInt32(data[ i + 1]);
		}
		
		return this;
	}
}
