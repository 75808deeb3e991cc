/*
 * Numbers rows in load order through a static counter that all instances share.
 */
using UnityEngine;

#region String convert
//! 문자열 변환용 클래스
public class PartsJobSrcData
{
	public int Count;
	public int ID;
	public string PartsName;
	
	// 카운트용 임시 변수
	static int checkCount = 0;
	public static void ResetCheckCount()
	{
		checkCount = 0;
	}
	
	public PartsJobSrcData setData( string[] data){
		// Count takes the counter before the increment, so after ResetCheckCount the third row
		// gets Count 2.
		Count =  checkCount;
		ID = 		System.Convert.ToInt32(data[0]);
		PartsName = data[1];
		
		checkCount=checkCount + 1;
		
		return this;
	}
}
#endregion
