using UnityEngine;
using System.Collections.Generic;

/*
  LEVEL, TTS_SSID, STAGE_NAME, ENEMYGROUPID, 
  MAXLEVEL, OPENLEVEL, UNLOCKLEVEL, OPENDATA, UNLOCK_QUEST, 
  GROUPID, STAGE_IMG, STAGE_MAP, STAGE_BG, 
  LOADING_IMG, LOADING_DESC, BOSS_ID, BOSS_TYPE, PLAY_TIME, ConsumeHeart, 

  ALPHA_FACE_POSX, ALPHA_FACE_POSY, BGM, WEATHER, DEFENCE, 
  REWARD_ID_DEFAULT, REWARD_CNT_DEFAULT, REWARD_ID_CLEAR, REWARD_CNT_CLEAR, REWARD_ID_FAIL, REWARD_CNT_FAIL, 
  MobCnt_Game, MobCnt_Sen, MobCnt_Gas, ticketPrice
 */

class TrainingTowerStageTraits : BaseTraits<TrainingTowerStageData>
{
	public TrainingTowerStageTraits()
	{
	}
	
	/// <summary>
	/// Builds one TrainingTowerStageData per tower level row.
	/// </summary>
	public TrainingTowerStageData setData(string[] data)
	{
		TrainingTowerStageData obj = new TrainingTowerStageData();
		return obj.setData(data);
	}

	/// <summary>
	/// No translated columns are merged for tower stages.
	/// </summary>
	public void setData_Lang<T>(List<T> list, string[] data)
	{
	}
}
