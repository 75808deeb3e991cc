using System.Collections.Generic;

/*
  LEVEL, IF_SSID, STATE, IF_TOWER_IMG, IF_TOWER_NAME, 
  MAXLEVEL, OPENLEVEL, UNLOCKLEVEL, OPENDATA, UNLOCK_QUEST, 
  ENEMYGROUPID, REWARDGROUPID, 
  ALPHA_FACE_POSX, ALPHA_FACE_POSY, BGM, WEATHER, DEFENCE, 
  Reward_Normal_allClear_00, Reward_Normal_allClear_01, Reward_Normal_allClear_02, Reward_Normal_allClear_03, 
  Reward_Party_allClear_00, Reward_Party_allClear_01, Reward_Party_allClear_02, Reward_Party_allClear_03, 
  MobCnt_Game, MobCnt_Sen, MobCnt_Gas 
 */

class IfTowerTraits : BaseTraits<IfTowerData>
{
	public IfTowerTraits()
	{
	}
	
	public IfTowerData setData(string[] data)
	{
		IfTowerData obj = new IfTowerData();
		return obj.setData(data);
	}
	
	/// <summary>
	/// Matches on StageID rather than on an ID field, so the language row's stage id must match a
	/// loaded row; a miss is only logged. T must be IfTowerData.
	/// </summary>
	public void setData_Lang<T>(List<T> list, string[] data)
	{
		List<IfTowerData> srcList = list as List<IfTowerData>;	
		
		IfTowerData newobj = new IfTowerData();
		newobj.setData(data);
		
		IfTowerData userObj = srcList.Find
		(
			delegate (IfTowerData x)
			{
				return x.StageID == newobj.StageID;
			}
		);
		
		if( userObj == null)
		{
			SDebug.Log("Error Not Found... : " + newobj.StageID);
		}
		else
		{
			userObj.setData_Lang(data);
		}	

		newobj = null;
	}	

}
