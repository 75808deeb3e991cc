using System.Collections.Generic;

/*
  Level, ID, Name, Desc1, Desc2, MAP_BG, PACK_RES, MAP_IMG, MaxCount, Mode, 
  scenePreviewRP00, scenePreviewRP01, scenePreviewRP02, scenePreviewRP03, 
  scenePreviewRS00, scenePreviewRS01, scenePreviewRS02, scenePreviewRS03, 
  SpawnGuard0, SpawnGuard1, SpawnGuard2, 
  SpawnPointRight0, SpawnPointRight1, SpawnPointRight2, 
  SpawnPointLeft0, SpawnPointLeft1, SpawnPointLeft2 
 */

class PvpMapDataTraits : BaseTraits<PvpMapData>
{
	public PvpMapDataTraits()
	{
	}
	
	/// <summary>
	/// Builds one PvpMapData per map row.
	/// </summary>
	public PvpMapData setData(string[] data)
	{
		PvpMapData obj = new PvpMapData();
		return obj.setData(data);
	}

	/// <summary>
	/// Name and description columns are not merged from language rows.
	/// </summary>
	public void setData_Lang<T>(List<T> list, string[] data)
	{
	}
}
