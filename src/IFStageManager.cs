/*
 * Builds and switches the infinity tower's stage zones. LoadStage reads the stage table for ids 1
 * to the stage count and collects the distinct map ids in first-seen order. It then instantiates
 * one zone prefab per map from a single asset bundle and leaves them all inactive. EnableStage
 * takes a zero-based stage index and shows the matching zone. It also preloads the monsters,
 * controllers and bullets that the zone's triggers need, and updates the scene, UI, music and
 * battle info. Init must run before LoadStage, and LoadStage before EnableStage, because both use
 * the zone arrays and map list that LoadStage fills.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// This class stores all infinity tower stage data.
/// </summary>
public static class IFStageManager
{
	private static InfinityTowerScene			m_InfinityTowerScene;
	
	private static GameObject					m_ScreenBG			= null;
	
	private static int							m_SndId;
	
	private static GameObject[]					m_Zones				= null;
	private static BaseZone[]					m_ZoneScripts		= null;
	/// <summary>
	/// Distinct map ids in load order; a map's position here is also its index in m_Zones and
	/// m_ZoneScripts.
	/// </summary>
	private static List<int>					m_ZoneInfo			= new List<int>();
	
	private static int							m_PrevMapID;
	private static int							m_CurMapID;
	/// <summary>
	/// Index of the active zone; it is -1 after Init until a stage starts.
	/// </summary>
	private static int							m_CurZoneIdx;
	
	private static int							m_CurStageIdx;
	private static int							m_StageCount;
	
	/// <summary>
	/// Largest spawn count per monster id in the active zone, used as the pool size when
	/// preloading.
	/// </summary>
	private static Dictionary<int, int>			m_MonInfo			= new Dictionary<int, int>();
	/// <summary>
	/// Total monsters per grade that the active zone's clear-check triggers wait on.
	/// </summary>
	private static Dictionary<EnumDefine.MonGrade, int>	m_MonSpawnInfo		= new Dictionary<EnumDefine.MonGrade, int>();
	
	public static int GetStageCount()
	{
		return m_StageCount;
	}
	
	public static int GetCurStageIdx()
	{
		return m_CurStageIdx;
	}
	
	/// <summary>
	/// Returns null after Init until a stage has started.
	/// </summary>
	public static BaseZone GetCurZoneScript()
	{
		if( m_CurZoneIdx < 0 )
		{
			return null;
		}
		
		return m_ZoneScripts[m_CurZoneIdx];
	}
	
	public static void Init(InfinityTowerScene ifScene, GameObject screenBG)
	{
		m_InfinityTowerScene = ifScene;
		m_ScreenBG = screenBG;
		m_PrevMapID = -1;
		m_CurMapID = -1;
		m_CurZoneIdx = -1;
		m_SndId = -1;
		m_ZoneInfo.Clear();
		m_MonInfo.Clear();
		m_MonSpawnInfo.Clear();
	}
	
	/// <summary>
	/// Requires the zone arrays that LoadStage creates; only the references are dropped here.
	/// </summary>
	public static void Clean()
	{
		for(int i=0; i<m_Zones.Length; i++)
		{
			m_Zones[i] = null;
			m_ZoneScripts[i] = null;
		}
		m_Zones = null;
		m_ZoneScripts = null;
	}
	
	public static bool LoadStage()
	{
		m_StageCount = FileManager.GetIfTowerDataCount();
		
		if (m_StageCount <= 0)
		{
            Debug.LogError("Not Set TfTowerDataList");
			return false;
		}
		
		m_ZoneInfo.Clear();
		for (int i = 0; i < m_StageCount; i++)
		{
			IfTowerData data = FileManager.findIfTowerDataFromId(i+1);
			
			// A map that is already listed is skipped, so stages on maps 3, 3, 5, 3 yield the zone
			// list [3, 5].
			bool isFind = m_ZoneInfo.Exists(mapId => mapId == (int)data.MapID);
			if (isFind == false)
			{
				m_ZoneInfo.Add((int)data.MapID);
			}
		}
		
		BattleManager.SetStageMobLv(-1);
		
		int zoneCount = m_ZoneInfo.Count;
		int zoneIdx = 0;
		m_Zones = new GameObject[zoneCount];
		m_ZoneScripts = new BaseZone[zoneCount];
		
		for (int i = 0; i < m_ZoneInfo.Count; i++)
		{
			string strDir = string.Empty;
			strDir = "Zones/InfinityTower/";

			string strZoneName = "PF_Zone_" + m_ZoneInfo[i].ToString();
			
			GameObject go = null;
			
			// The directory becomes the bundle name: "Zones/InfinityTower/" loses its trailing
			// slash, the remaining slash turns into an underscore, and ".unity3d" is appended,
			// giving "Zones_InfinityTower.unity3d".
			strDir = strDir.Substring(0, strDir.LastIndexOf("/"));
			strDir = strDir.Replace("/", "_");
			strDir += ".unity3d";
			
			AssetBundleManager.BundleInfo info = AssetBundleManager.GetBundleInfo(strDir);
			if( info != null)
			{
				string url = NetworkHelper.patchUrl + info.name;
				AssetBundle zoneBundle = AssetBundleManager.getAssetBundle( url, info.version);
				go = zoneBundle.Load( strZoneName, typeof(GameObject) ) as GameObject;
			}
			else
			{
				SDebug.Log("Error Get BundleInfo Error : " + strDir);
			}
			
			// A missing bundle or prefab aborts the load and returns false, and zones instantiated
			// earlier stay in place.
			if (go == null)
			{
                Debug.LogError("Not Found Zone Prefab: " + strZoneName);
				return false;
			}
			
			m_Zones[zoneIdx] = GameObject.Instantiate(go, Vector3.zero, Quaternion.identity) as GameObject;
			m_Zones[zoneIdx].name = strZoneName;
			m_Zones[zoneIdx].SendMessage("Init");
			
			m_ZoneScripts[zoneIdx] = m_Zones[zoneIdx].GetComponent<BaseZone>();
			
			zoneIdx++;
		}
		
		// Every zone starts inactive, and EnableStage shows one at a time.
		for (int i = 0; i < m_Zones.Length; i++)
		{
			m_Zones[i].SetActive(false);
		}
		
		m_CurStageIdx = 0;
		SDebug.Log("InfinityTower TotalStage: " + m_StageCount.ToString());
		
		return true;
	}
	
	/// <summary>
	/// idx is zero-based, while the stage table id is idx + 1. With bStartStage, the zone holding
	/// the stage's map is looked up directly; otherwise the zone advances one step whenever the map
	/// changes.
	/// </summary>
	public static bool EnableStage(int idx, bool bStartStage=false)
	{
		if (idx < 0 || idx >= GetStageCount())
		{
			return false;
		}
		
		IfTowerData data = FileManager.findIfTowerDataFromId(idx + 1);
		
		if (data == null)
		{
			SDebug.Log("Not Found StageData: " + (idx + 1).ToString());
			return false;
		}
		
		if (bStartStage == true)
		{
			m_PrevMapID = data.MapID;
			m_CurMapID = data.MapID;
			// The zone index is the position of the map id in m_ZoneInfo, which matches load
			// order.
			m_CurZoneIdx = m_ZoneInfo.IndexOf((int)data.MapID);
		}
		else
		{
			m_PrevMapID = m_CurMapID;
			m_CurMapID = data.MapID;
			
			// Advancing by one relies on the zones being listed in stage order. With zone list [3,
			// 5], moving from a map-3 stage to a map-5 stage hides zone 0 and shows zone 1, and
			// the index is clamped at the last zone.
			if( m_CurZoneIdx >= 0 && m_ZoneInfo[m_CurZoneIdx] != data.MapID )
			{
				m_Zones[m_CurZoneIdx].SetActive(false);
				m_CurZoneIdx++;
				
				if(m_CurZoneIdx >= m_Zones.Length)
				{
					m_CurZoneIdx = m_Zones.Length - 1;
				}
			}
		}
		
		m_CurStageIdx = idx;
		m_Zones[m_CurZoneIdx].SetActive(true);
		m_ZoneScripts[m_CurZoneIdx].RefreshMonSpawnInfo(data);
		
		// The order matters, because LoadMonsters fills m_MonInfo, which LoadMonCtrls and
		// LoadMonSubResources then read.
		LoadMonsters();
		LoadMonCtrls();
		LoadMonSubResources();
		ResearchMonSpawnInfo(m_Zones[m_CurZoneIdx]);
		
		m_Zones[m_CurZoneIdx].SendMessage("Enable");
		
		m_ScreenBG.SetActive(true);
		TweenHelper.PlayAlpha(m_ScreenBG, true, 2.0f, 1.0f, 0.0f, null, string.Empty);
		
		m_InfinityTowerScene.OnChangeStage(m_CurStageIdx, data.Name);
		m_InfinityTowerScene.GetMyHeroAiCtrl().OnZoneStart(idx);
		
		GuideMonPosUI.SetHideGuidePos(false);
		GuideMonPosUI.SetHideMonGuidePos(false);
		
		// Music restarts only for the first stage after Init or when the stage's sound id differs
		// from the one playing.
		if (m_SndId < 0)
		{
			m_SndId = data.SndID;
			SndManager.PlayBGM(m_SndId);
		}
		else if (m_SndId != data.SndID)
		{
			m_SndId = data.SndID;
			SndManager.PlayBGM(m_SndId);
		}
		
		PlayerDataManager.SetStageID(idx + 1);
		
		if (bStartStage == true)
		{
			BattleManager.InitBattleInfo_InfinityTower(idx + 1, true);
		}
		else
		{
			BattleManager.InitBattleInfo_InfinityTower(idx + 1, false);
		}
		
		if (bStartStage == false)
		{
			UIHelper.ZoneClearNotice(false);
		}
		
		return true;
	}
	
	private static void LoadMonsters()
	{
		/// find all the MonIds to use in this stage
		m_MonInfo.Clear();
		MonSpawnTrig[] triggers = m_Zones[m_CurZoneIdx].GetComponentsInChildren<MonSpawnTrig>();
		for (int i = 0; i < triggers.Length; i++)
		{
			if (triggers[i].m_MonId < 0)
			{
				continue;
			}

			// When several triggers spawn the same monster, the largest count is kept rather than
			// the sum, so counts 3 and 5 for one id give 5.
			if (m_MonInfo.ContainsKey(triggers[i].m_MonId))
			{
				if (triggers[i].m_MonCount > m_MonInfo[triggers[i].m_MonId])
				{
					m_MonInfo[triggers[i].m_MonId] = triggers[i].m_MonCount;
				}
			}
			else
			{
				m_MonInfo.Add(triggers[i].m_MonId, triggers[i].m_MonCount);
			}
		}
		
		/// cleanup existing resources
		ObjectManager.Clean_Mon();
		CtrlManager.Clean_MonCtrl();
		// Unused assets are released, and the collector runs twice with a finalizer wait in
		// between, so objects freed by finalizers are collected before the new sources load.
		Resources.UnloadUnusedAssets();
		GC.Collect();
		GC.WaitForPendingFinalizers();
		GC.Collect();
		
		/// load sources
		foreach (KeyValuePair<int, int> pair in m_MonInfo)
		{
			if (ObjectManager.IsLoadedMonSource(pair.Key) == false)
			{
				ObjectManager.LoadMonSource(pair.Key, pair.Value);
			}
		}
	}
	
	private static void LoadMonCtrls()
	{
		/// load sources
		foreach (KeyValuePair<int, int> pair in m_MonInfo)
		{
			if (CtrlManager.IsLoadedMonCtrlSource(pair.Key) == false)
			{
				CtrlManager.LoadMonCtrlSource(pair.Key, pair.Value);
			}
		}
	}
	
	/// <summary>
	/// Issues one temporary instance of each loaded monster to read its skill components, and
	/// preloads ten of each bullet it fires or drops. For monsters its spawn skills summon, it also
	/// preloads sources, controllers and bullets, but only for those not yet loaded. The instance
	/// is returned to the pool afterward.
	/// </summary>
	private static void LoadMonSubResources()
	{
		foreach (KeyValuePair<int, int> pair in m_MonInfo)
		{
			if (ObjectManager.IsLoadedMonSource(pair.Key) == false)
			{
				continue;
			}
			
			string monName = "Monster_" + ObjectManager.GetMonUid().ToString();
			GameObject mon = ObjectManager.IssueMon(pair.Key, monName, EnumDefine.MonGrade.Min);
			
			ShootBulletSkill[] shootBulletSkills = mon.GetComponentsInChildren<ShootBulletSkill>();
			for (int i = 0; i < shootBulletSkills.Length; i++)
			{
				if (ObjectManager.IsLoadedBulletSource(shootBulletSkills[i].m_BulletId) == false)
				{
					ObjectManager.LoadBulletSource(shootBulletSkills[i].m_BulletId, 10);
				}
			}
			
			DropBulletSkill[] dropBulletSkills = mon.GetComponentsInChildren<DropBulletSkill>();
			for (int i = 0; i < dropBulletSkills.Length; i++)
			{
				if (ObjectManager.IsLoadedBulletSource(dropBulletSkills[i].m_BulletId) == false)
				{
					ObjectManager.LoadBulletSource(dropBulletSkills[i].m_BulletId, 10);
				}
			}
			
			MonSpawnSkill[] monSpawnSkills = mon.GetComponentsInChildren<MonSpawnSkill>();
			for (int i = 0; i < monSpawnSkills.Length; i++)
			{
				for (int x = 0; x < monSpawnSkills[i].m_MonIds.Length; x++)
				{
					if (ObjectManager.IsLoadedMonSource(monSpawnSkills[i].m_MonIds[x]) == false)
					{
						ObjectManager.LoadMonSource(monSpawnSkills[i].m_MonIds[x], monSpawnSkills[i].m_MonCountMax);

						if (CtrlManager.IsLoadedMonCtrlSource(monSpawnSkills[i].m_MonIds[x]) == false)
						{
							CtrlManager.LoadMonCtrlSource(monSpawnSkills[i].m_MonIds[x], monSpawnSkills[i].m_MonCountMax);
						}
						
						LoadSpawnMonBulletSources(monSpawnSkills[i].m_MonIds[x]);
					}
				}
			}
			
			ObjectManager.PayBackMon(pair.Key, mon, EnumDefine.MonGrade.Min);
		}
		
		CtrlManager.LoadBulletCtrlsByObject();
	}
	

	/// <summary>
	/// Applies the bullet scan from LoadMonSubResources to one summoned monster; that monster's own
	/// spawn skills are not followed.
	/// </summary>
	private static void LoadSpawnMonBulletSources(int id)
	{
		string monName = "Monster_" + ObjectManager.GetMonUid().ToString();
		GameObject mon = ObjectManager.IssueMon(id, monName, EnumDefine.MonGrade.Min);
		
		ShootBulletSkill[] shootBulletSkills = mon.GetComponentsInChildren<ShootBulletSkill>();
		for (int i = 0; i < shootBulletSkills.Length; i++)
		{
			if (ObjectManager.IsLoadedBulletSource(shootBulletSkills[i].m_BulletId) == false)
			{
				ObjectManager.LoadBulletSource(shootBulletSkills[i].m_BulletId, 10);
			}
		}
		
		DropBulletSkill[] dropBulletSkills = mon.GetComponentsInChildren<DropBulletSkill>();
		for (int i = 0; i < dropBulletSkills.Length; i++)
		{
			if (ObjectManager.IsLoadedBulletSource(dropBulletSkills[i].m_BulletId) == false)
			{
				ObjectManager.LoadBulletSource(dropBulletSkills[i].m_BulletId, 10);
			}
		}
		
		ObjectManager.PayBackMon(id, mon, EnumDefine.MonGrade.Min);
	}
	
	/// <summary>
	/// Sums spawn counts per grade across all spawn triggers reached from clear-check triggers,
	/// skipping objects without a spawn trigger and monster ids of zero or less. Two triggers of
	/// one grade with counts 1 and 2 give 3.
	/// </summary>
	private static void ResearchMonSpawnInfo(GameObject zone)
	{
		m_MonSpawnInfo.Clear();
		MonClearCheckTrig[] triggers = zone.GetComponentsInChildren<MonClearCheckTrig>();
		for (int i = 0; i < triggers.Length; i++)
		{
			for (int x = 0; x < triggers[i].m_ActionTriggers.Length; x++)
			{
				MonSpawnTrig trig = triggers[i].m_ActionTriggers[x].GetComponent<MonSpawnTrig>();
				if (trig == null)
				{
					continue;
				}
				
				if( trig.m_MonId <= 0)
				{
					continue;
				}
				if (m_MonSpawnInfo.ContainsKey(trig.m_MonGrade))
				{
					 m_MonSpawnInfo[trig.m_MonGrade] += trig.m_MonCount;
				}
				else
				{
					m_MonSpawnInfo.Add(trig.m_MonGrade, trig.m_MonCount);
				}
			}
		}
	}
	
	/// <summary>
	/// Grades with no spawns return 0.
	/// </summary>
	public static int GetMonNum(EnumDefine.MonGrade monGrade)
	{
		if (m_MonSpawnInfo.ContainsKey(monGrade))
		{
			return m_MonSpawnInfo[monGrade];
		}
		
		return 0;
	}
}
