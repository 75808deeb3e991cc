using UnityEngine;
using System.Collections.Generic;

/*
  Level, STAGE_SSID, STAGE_NAME, ENEMYGROUPID, 
  MAXLEVEL, OPENLEVEL, UNLOCKLEVEL, OPENDATA, UNLOCK_QUEST, 
  GROUPID, STAGE_IMG, STAGE_MAP, STAGE_BG, 
  LOADING_IMG, LOADING_DESC, BOSS_ID, BOSS_TYPE, PLAY_TIME, REWARD_ID_DEFAULT, REWARD_ID_CLEAR, REWARD_ID_FAIL, 
  ALPHA_FACE_POSX, ALPHA_FACE_POSY, BGM, WEATHER, DEFENCE, MobCnt_Game, MobCnt_Sen, MobCnt_Gas 
 */

class StageTraits : BaseTraits<StageData>
{
	public StageTraits()
	{
	}
	
	/// <summary>
	/// Builds one StageData per stage row.
	/// </summary>
	public StageData setData(string[] data)
	{
		StageData obj = new StageData();
		return obj.setData(data);
	}

	/// <summary>
	/// No translated columns are merged for stages.
	/// </summary>
	public void setData_Lang<T>(List<T> list, string[] data)
	{
	}
}
