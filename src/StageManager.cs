/*
 * Loads a stage's zone prefabs from asset bundles, preloads the monsters, controllers and bullets
 * those zones use, and counts spawns by grade. It then switches which single zone is active during
 * play. All state is static: Init resets it, and a Load*Stage method fills m_Zones and
 * m_ZoneScripts. Each Load*Stage method then runs LoadMonsters, LoadMonCtrls, LoadMonSubResources
 * and ResearchMonSpawnInfo in that order, and EnableZone activates zones one at a time by index.
 * Most per-zone queries index by m_CurZoneIdx, so they need a zone to be enabled first.
 * OnBreakStuff runs only on the super peer and turns every Nth broken stuff object into a randomly
 * picked buff or monster spawn sent as a message.
 */
using System.Collections.Generic;
using UnityEngine;
using static EnumDefine;

public static class StageManager
{
	/// <summary>
	/// Set by Init; EnableZone uses the scene to reach the hero AI and uses m_ScreenBG as the
	/// overlay it shows and tweens.
	/// </summary>
	static GameScene m_GameScene;
	static GameObject m_ScreenBG;

	/// <summary>
	/// Monster id to the largest count any single trigger or stuff group in the loaded zones asks
	/// for; this is the preload size passed to the object and controller pools.
	/// </summary>
	static Dictionary<int, int> m_MonInfo = new Dictionary<int, int>();
	/// <summary>
	/// Total monsters per grade across all zones, summed by ResearchMonSpawnInfo and read through
	/// GetMonNum; only Init and Clean empty it.
	/// </summary>
	static Dictionary<MonGrade, int> m_MonSpawnInfo = new Dictionary<MonGrade, int>();

	/// <summary>
	/// BGM id from the stage's data row, played by EnableZone.
	/// </summary>
	static int m_SndId;
	static int m_DoorSndId;

	/// <summary>
	/// Parallel arrays: m_ZoneScripts[i] is the BaseZone component of m_Zones[i].
	/// </summary>
	static GameObject[] m_Zones;
	static BaseZone[] m_ZoneScripts;
	/// <summary>
	/// -1 means no zone has been enabled yet; Init sets it and EnableZone changes it.
	/// </summary>
	static int m_CurZoneIdx;

	static bool m_bDefenseFail;
	/// <summary>
	/// Breaks counted since the last buff roll; reset to 0 each time it reaches the threshold.
	/// </summary>
	static int m_CurStuffBreakCount;
	
	static public int GetZoneCount()
	{
		return m_Zones.Length;
	}	

	static public int GetCurZoneIdx()
	{
		return m_CurZoneIdx;
	}

	static public GameObject GetCurZone()
	{
		// Returns null before the first EnableZone because the index is still -1.
		if (m_CurZoneIdx < 0)
		{
			return null;
		}

		return m_Zones[m_CurZoneIdx];
	}

	static public BaseZone GetCurZoneScript()
	{
		if (m_CurZoneIdx < 0)
		{
			return null;
		}

		return m_ZoneScripts[m_CurZoneIdx];
	}

	static public int GetDoorSndId()
	{
		return m_DoorSndId;
	}

	static public void SetDefenseFail(bool flag)
	{
		m_bDefenseFail = flag;
	}

	static public bool IsDefenseFail()
	{
		return m_bDefenseFail;
	}

	/// <summary>
	/// Counts broken stuff objects and, on every m_StuffBreakBuffCount-th break, picks one
	/// StuffBuffData by weighted roll and sends its effect as messages.
	/// </summary>
	static public void OnBreakStuff(_BaseMonster stuff)
	{
		// Other peers return at once, so the count and the roll exist only on the super peer.
		if (!PlayHelper.IsSuperPeer())
		{
			return;
		}

		m_CurStuffBreakCount++;

		// With a threshold of 5, breaks 1 to 4 only increment the counter and break 5 triggers the
		// roll.
		if (m_CurStuffBreakCount >= GeneralDefine.m_StuffBreakBuffCount)
		{
			// The counter resets before the pick, so a roll that selects nothing or is skipped
			// below still uses up that turn.
			m_CurStuffBreakCount = 0;

			List<StuffBuffData> list = FileManager.GetStuffBuffDataList();
			float appearRatio = UnityEngine.Random.Range(0f, 100f);
			float ratioMin = 0f;
			float ratioMax = 0f;
			StuffBuffData pickedData = null;
			// Each entry owns the band [sum of earlier rates, sum including its own). For rates
			// 30, 50, 20 and a roll of 65, the bands are [0,30), [30,80) and [80,100), so the
			// second entry is picked.
			for (int i = 0; i < list.Count; i++)
			{
				ratioMax += list[i].Rate;

				if (appearRatio >= ratioMin && appearRatio < ratioMax)
				{
					pickedData = list[i];
					break;
				}

				ratioMin = ratioMax;
			}
			
			// pickedData stays null when the roll lands at or above the total of all rates, and
			// nothing happens.
			if (pickedData != null)
			{
				_BaseHero hero = ObjectManager.m_MyHeroScript;

				// 시간 증가 버프는 타임어택에서만 나온다.
				if (PlayerDataManager.GetStageClearT() != StageClearT.TIMEATTACK
					&& pickedData.ID == StuffBuffID.TM_UP)
				{
					return;
				}

				if (pickedData.ID == StuffBuffID.GEN_BOMB)
				{
					// A GEN_BOMB pick spawns monsters at the broken object's position and
					// direction, with Param1 and Param2 cast to int as spawn arguments. No hero
					// buff message is sent.
					SendObjMsgHelper.SendMsg_CreateMonsters(hero.GetName(), hero.GetName(), stuff.transform.position, stuff.GetDirection(), 0f, (int)pickedData.Param1, (int)pickedData.Param2, 1, 1);
					return;
				}

				// Any other buff goes to each living hero on the local hero's team, the local hero
				// included, with the local hero named as the sender.
				for (int i = 0; i < ObjectManager.m_HeroScripts.Count; i++)
				{
					_BaseHero peerHero = ObjectManager.m_HeroScripts[i];
					if (peerHero.GetTeamId() != hero.GetTeamId())
					{
						continue;
					}

					if (peerHero.IsDead())
					{
						continue;
					}

					SendObjMsgHelper.SendMsg_StuffBuff(peerHero.GetName(), ObjectManager.m_MyHeroScript.GetName(), (int)pickedData.ID, stuff.GetDirection(), stuff.transform.position);
				}
			}
		}
	}

	/// <summary>
	/// Must run before any load or EnableZone: it stores the scene references and clears the zone
	/// index, the fail flag, the break counter and both monster tables.
	/// </summary>
	static public void Init(GameScene gameScene, GameObject screenBG)
	{
		m_GameScene = gameScene;
		m_ScreenBG = screenBG;
		m_CurZoneIdx = -1;
		m_bDefenseFail = false;
		m_CurStuffBreakCount = 0;
		m_MonInfo.Clear();
		m_MonSpawnInfo.Clear();
	}

	/// <summary>
	/// Drops the zone references and empties both tables; it does not destroy the zone GameObjects
	/// or reset m_CurZoneIdx. m_Zones must be non-null, because its length is read.
	/// </summary>
	static public void Clean()
	{

		for (int i = 0; i < m_Zones.Length; i++)
		{
			m_Zones[i] = null;
			m_ZoneScripts[i] = null;
		}

		m_Zones = null;
		m_ZoneScripts = null;
		m_MonInfo.Clear();
		m_MonSpawnInfo.Clear();
	}

	/// <summary>
	/// Finds the stage row and instantiates ZoneCnt zone prefabs from the difficulty's chapter
	/// bundle. It then preloads monster resources, tallies spawns and leaves every zone inactive;
	/// it returns false if the row or any prefab is missing.
	/// </summary>
	static public bool LoadStage(StageDifT stageDifT, int chapter, int stage)
	{
		StageData data = FileManager.findStageData(stageDifT, chapter, stage);

		if (data == null)
		{
			UnityEngine.Debug.LogError("Not Found StageData - stageDifT: " + stageDifT.ToString() + ", Ch : " + chapter.ToString()  + ", stage: " + stage.ToString());
			return false;
		}

		int zoneCnt = data.ZoneCnt;

		// When all three test fields are set (not -1), chapter, stage and zone count come from
		// them. This changes the door sound and the asset paths, but Level and SndID still come
		// from the original row.
		if ((data.TestChapter != -1) &&
			(data.TestStage != -1) &&
			(data.TestZoneCnt != -1))
		{
			chapter = data.TestChapter;
			stage = data.TestStage;
			zoneCnt = data.TestZoneCnt;
		}

		BattleManager.SetStageMobLv(data.Level);

		m_SndId = data.SndID;
		m_DoorSndId = StageDefine.GetDoorSndId(chapter);

		m_Zones = new GameObject[zoneCnt];
		m_ZoneScripts = new BaseZone[zoneCnt];
		for (int i = 0; i < m_Zones.Length; i++)
		{
			string folder = string.Empty;
			// Any difficulty other than these three leaves folder empty.
			if (stageDifT == StageDifT.EASY)
				folder = "Zones/01_Easy/Chapter_" + chapter.ToString() + "/";
			else if (stageDifT == StageDifT.NORMAL)
				folder = "Zones/02_Normal/Chapter_" + chapter.ToString() + "/";
			else if (stageDifT == StageDifT.HARD)
				folder = "Zones/03_Hard/Chapter_" + chapter.ToString() + "/";

			// Chapter 3, stage 2, zone 0 gives "PF_Zone_3_2_0".
			string prefab = "PF_Zone_" + chapter.ToString() + "_" + stage.ToString() + "_" + i.ToString();

            GameObject pfObj = null;

            // The folder path becomes the bundle file name: "Zones/01_Easy/Chapter_3/" becomes
            // "Zones/01_Easy/Chapter_3", then "Zones_01_Easy_Chapter_3", then
            // "Zones_01_Easy_Chapter_3.unity3d".
            folder = folder.Substring(0, folder.LastIndexOf("/"));
            folder = folder.Replace("/", "_");
            folder += ".unity3d";

            AssetBundleManager.BundleInfo bundleInfo = AssetBundleManager.GetBundleInfo(folder);
            if (bundleInfo != null)
            {
                string bundleURL = NetworkHelper.patchUrl + bundleInfo.name;
                AssetBundle bundle = AssetBundleManager.getAssetBundle(bundleURL, bundleInfo.version);
                pfObj = bundle.Load(prefab, typeof(GameObject)) as GameObject;
            }
            else
            {
                SDebug.Log("Error Get BundleInfo Error : " + folder);
            }


			// An early return leaves the zones already made in this loop in m_Zones, still active,
			// and the monster steps below do not run.
			if (pfObj == null)
			{
				UnityEngine.Debug.LogError("Not Found Zone Prefab: " + prefab);
				return false;
			}

			// Each zone is placed at the origin and receives an "Init" message before its BaseZone
			// is cached.
			m_Zones[i] = GameObject.Instantiate(pfObj, Vector3.zero, Quaternion.identity) as GameObject;
			m_Zones[i].name = prefab;
			m_Zones[i].SendMessage("Init");
			m_ZoneScripts[i] = m_Zones[i].GetComponent<BaseZone>();
		}

		// LoadMonsters fills m_MonInfo, which the next two calls iterate, so it must come first.
		LoadMonsters();
		LoadMonCtrls();
		LoadMonSubResources();
		ResearchMonSpawnInfo();

		// All zones start hidden; EnableZone shows them one at a time.
		for (int i = 0; i < m_Zones.Length; i++)
		{
			m_Zones[i].SetActive(false);
		}

		return true;
	}
	
	/// <summary>
	/// Works like LoadStage but has no test override. The bundle is chosen by diff + 1, and prefab
	/// names use only chapter and zone index.
	/// </summary>
	static public bool LoadRaidStage(int diff, int chapter)
	{
		RaidData data = FileManager.findRaidData(diff, chapter);

		if (data == null)
		{
			UnityEngine.Debug.LogError("Not Found RaidData - stageDifT: " + diff.ToString() + ", Ch : " + chapter.ToString());
			return false;
		}

		int zoneCnt = data.ZoneCnt;

		BattleManager.SetStageMobLv(data.Level);

		m_SndId = data.SndID;
		m_DoorSndId = StageDefine.GetDoorSndId(chapter);

		m_Zones = new GameObject[zoneCnt];
		m_ZoneScripts = new BaseZone[zoneCnt];
		for (int i = 0; i < m_Zones.Length; i++)
		{
			string folder = string.Empty;

			// diff 0 gives realDiff 1, so the bundle is "Zones_Raid_1.unity3d".
			int realDiff = diff + 1;

			folder = "Zones/Raid/" + realDiff.ToString() + "/";

			string prefab = "PF_Zone_" + chapter.ToString() + "_" + i.ToString();

            GameObject pfObj = null;

            folder = folder.Substring(0, folder.LastIndexOf("/"));
            folder = folder.Replace("/", "_");
            folder += ".unity3d";

            AssetBundleManager.BundleInfo bundleInfo = AssetBundleManager.GetBundleInfo(folder);
            if (bundleInfo != null)
            {
                string bundleURL = NetworkHelper.patchUrl + bundleInfo.name;
                AssetBundle bundle = AssetBundleManager.getAssetBundle(bundleURL, bundleInfo.version);
                pfObj = bundle.Load(prefab, typeof(GameObject)) as GameObject;
            }
            else
            {
                SDebug.Log("Error Get BundleInfo Error : " + folder);
            }


			if (pfObj == null)
			{
				UnityEngine.Debug.LogError("Not Found Zone Prefab: " + prefab);
				return false;
			}

			m_Zones[i] = GameObject.Instantiate(pfObj, Vector3.zero, Quaternion.identity) as GameObject;
			m_Zones[i].name = prefab;
			m_Zones[i].SendMessage("Init");
			m_ZoneScripts[i] = m_Zones[i].GetComponent<BaseZone>();
		}

		LoadMonsters();
		LoadMonCtrls();
		LoadMonSubResources();
		ResearchMonSpawnInfo();

		for (int i = 0; i < m_Zones.Length; i++)
		{
			m_Zones[i].SetActive(false);
		}

		return true;
	}


	static public bool LoadAdventStage(int diff, int chapter)
	{
		AdventData data = FileManager.findAdventData(diff, chapter);

		if (data == null)
		{
			UnityEngine.Debug.LogError("Not Found AdventData - stageDifT: " + diff.ToString() + ", Ch : " + chapter.ToString());
			return false;
		}

		int zoneCnt = data.ZoneCnt;

		BattleManager.SetStageMobLv(data.Level);

		m_SndId = data.SndID;
		// Uses the Advent lookup for the door sound instead of the chapter-based one used by
		// normal and raid stages.
		m_DoorSndId = StageDefine.GetDoorSndId_Advent(chapter);

		m_Zones = new GameObject[zoneCnt];
		m_ZoneScripts = new BaseZone[zoneCnt];
		for (int i = 0; i < m_Zones.Length; i++)
		{
			string folder = string.Empty;

			int realDiff = diff + 1;

			folder = "Zones/Advent/" + realDiff.ToString() + "/";

			string prefab = "PF_Zone_" + chapter.ToString() + "_" + i.ToString();

            GameObject pfObj = null;

            folder = folder.Substring(0, folder.LastIndexOf("/"));
            folder = folder.Replace("/", "_");
            folder += ".unity3d";

            AssetBundleManager.BundleInfo bundleInfo = AssetBundleManager.GetBundleInfo(folder);
            if (bundleInfo != null)
            {
                string bundleURL = NetworkHelper.patchUrl + bundleInfo.name;
                AssetBundle bundle = AssetBundleManager.getAssetBundle(bundleURL, bundleInfo.version);
                pfObj = bundle.Load(prefab, typeof(GameObject)) as GameObject;
            }
            else
            {
                SDebug.Log("Error Get BundleInfo Error : " + folder);
            }

			if (pfObj == null)
			{
				UnityEngine.Debug.LogError("Not Found Zone Prefab: " + prefab);
				return false;
			}

			m_Zones[i] = GameObject.Instantiate(pfObj, Vector3.zero, Quaternion.identity) as GameObject;
			m_Zones[i].name = prefab;
			m_Zones[i].SendMessage("Init");
			m_ZoneScripts[i] = m_Zones[i].GetComponent<BaseZone>();
		}

		LoadMonsters();
		LoadMonCtrls();
		LoadMonSubResources();
		ResearchMonSpawnInfo();

		for (int i = 0; i < m_Zones.Length; i++)
		{
			m_Zones[i].SetActive(false);
		}

		return true;
	}

	/// <summary>
	/// Works like LoadRaidStage, but prefab names come from the row's ResPrefix plus "_" and the
	/// zone index, and the door sound from the Daily lookup.
	/// </summary>
	static public bool LoadDailyStage(int diff, int chapter)
	{
		DailyDungeonData data = FileManager.findDailyDungeonData(diff, chapter);

		if (data == null)
		{
			UnityEngine.Debug.LogError("Not Found DailyDungeonData - stageDifT: " + diff.ToString() + ", Ch : " + chapter.ToString());
			return false;
		}

		int zoneCnt = data.ZoneCnt;

		BattleManager.SetStageMobLv(data.Level);

		m_SndId = data.SndID;
		m_DoorSndId = StageDefine.GetDoorSndId_Daily(chapter);

		m_Zones = new GameObject[zoneCnt];
		m_ZoneScripts = new BaseZone[zoneCnt];
		for (int i = 0; i < m_Zones.Length; i++)
		{
			string folder = string.Empty;

			int realDiff = diff + 1;

			folder = "Zones/Daily/" + realDiff.ToString() + "/";

			string prefab = data.ResPrefix + "_" + i.ToString();

            GameObject pfObj = null;

            folder = folder.Substring(0, folder.LastIndexOf("/"));
            folder = folder.Replace("/", "_");
            folder += ".unity3d";

            AssetBundleManager.BundleInfo bundleInfo = AssetBundleManager.GetBundleInfo(folder);
            if (bundleInfo != null)
            {
                string bundleURL = NetworkHelper.patchUrl + bundleInfo.name;
                AssetBundle bundle = AssetBundleManager.getAssetBundle(bundleURL, bundleInfo.version);
                pfObj = bundle.Load(prefab, typeof(GameObject)) as GameObject;
            }
            else
            {
                SDebug.Log("Error Get BundleInfo Error : " + folder);
            }


			if (pfObj == null)
			{
				UnityEngine.Debug.LogError("Not Found Zone folderName : " + folder + ", Prefab: " + prefab);
				return false;
			}

			m_Zones[i] = GameObject.Instantiate(pfObj, Vector3.zero, Quaternion.identity) as GameObject;
			m_Zones[i].name = prefab;
			m_Zones[i].SendMessage("Init");
			m_ZoneScripts[i] = m_Zones[i].GetComponent<BaseZone>();
		}

		LoadMonsters();
		LoadMonCtrls();
		LoadMonSubResources();
		ResearchMonSpawnInfo();

		for (int i = 0; i < m_Zones.Length; i++)
		{
			m_Zones[i].SetActive(false);
		}

		return true;
	}


	/// <summary>
	/// Training tower stages always have exactly one zone. Its prefab name and door sound come
	/// straight from the data row.
	/// </summary>
	static public bool LoadTrainingStage(int stageId)
	{
		TrainingTowerStageData data = FileManager.findTrainingTowerStageDataFromId(stageId, true);

		if (data == null)
		{
			UnityEngine.Debug.LogError("Not Found TrainingTowerStageData - stageId: " + stageId);
			return false;
		}

		int zoneCnt = 1;

		BattleManager.SetStageMobLv(data.Level);

		m_SndId = data.SndID;
		m_DoorSndId = data.DoorSndID;

		m_Zones = new GameObject[zoneCnt];
		m_ZoneScripts = new BaseZone[zoneCnt];
		for (int i = 0; i < m_Zones.Length; i++)
		{
			string folder = string.Empty;

			folder = "Zones/TrainingTower/";

			string prefab = data.ZoneName;

            GameObject pfObj = null;

            // The fixed folder becomes the bundle "Zones_TrainingTower.unity3d".
            folder = folder.Substring(0, folder.LastIndexOf("/"));
            folder = folder.Replace("/", "_");
            folder += ".unity3d";

            AssetBundleManager.BundleInfo bundleInfo = AssetBundleManager.GetBundleInfo(folder);
            if (bundleInfo != null)
            {
                string bundleURL = NetworkHelper.patchUrl + bundleInfo.name;
                AssetBundle bundle = AssetBundleManager.getAssetBundle(bundleURL, bundleInfo.version);
                pfObj = bundle.Load(prefab, typeof(GameObject)) as GameObject;
            }
            else
            {
                SDebug.Log("Error Get BundleInfo Error : " + folder);
            }


            if (pfObj == null)
			{
				UnityEngine.Debug.LogError("Not Found Zone folderName : " + folder + ", Prefab: " + prefab);
				return false;
			}

			m_Zones[i] = GameObject.Instantiate(pfObj, Vector3.zero, Quaternion.identity) as GameObject;
			m_Zones[i].name = prefab;
			m_Zones[i].SendMessage("Init");
			m_ZoneScripts[i] = m_Zones[i].GetComponent<BaseZone>();
		}

		// Runs before LoadMonsters and the spawn tally, so those scans see whatever this call
		// changes in the zone.
		m_ZoneScripts[0].RefreshMonSpawnInfo(data);


		LoadMonsters();
		LoadMonCtrls();
		LoadMonSubResources();
		ResearchMonSpawnInfo();

		for (int i = 0; i < m_Zones.Length; i++)
		{
			m_Zones[i].SetActive(false);
		}

		return true;
	}

	/// <summary>
	/// diff is cast to PosAdventDiffT for the lookup, but the bundle folder still uses diff + 1.
	/// </summary>
	static public bool LoadPosAdventStage(int diff, int chapter)
	{
		PosAdventData data = FileManager.findPosAdventData(chapter, (PosAdventDiffT)diff);

		if (data == null)
		{
			UnityEngine.Debug.LogError("Not Found PosAdventData - stageDifT: " + diff.ToString() + ", Ch : " + chapter.ToString());
			return false;
		}

		int zoneCnt = data.ZoneCnt;

		BattleManager.SetStageMobLv(data.Level);

		m_SndId = data.SndID;
		m_DoorSndId = StageDefine.GetDoorSndId_PosAdvent(chapter);

		m_Zones = new GameObject[zoneCnt];
		m_ZoneScripts = new BaseZone[zoneCnt];
		for (int i = 0; i < m_Zones.Length; i++)
		{
			string folder = string.Empty;

			int realDiff = diff + 1;

			folder = "Zones/PosAdvent/" + realDiff.ToString() + "/";

			string prefab = "PF_Zone_" + chapter.ToString() + "_" + i.ToString();

            GameObject pfObj = null;

            folder = folder.Substring(0, folder.LastIndexOf("/"));
            folder = folder.Replace("/", "_");
            folder += ".unity3d";

            AssetBundleManager.BundleInfo bundleInfo = AssetBundleManager.GetBundleInfo(folder);
            if (bundleInfo != null)
            {
                string bundleURL = NetworkHelper.patchUrl + bundleInfo.name;
                AssetBundle bundle = AssetBundleManager.getAssetBundle(bundleURL, bundleInfo.version);
                pfObj = bundle.Load(prefab, typeof(GameObject)) as GameObject;
            }
            else
            {
                SDebug.Log("Error Get BundleInfo Error : " + folder);
            }


			if (pfObj == null)
			{
				UnityEngine.Debug.LogError("Not Found Zone Prefab: " + prefab);
				return false;
			}

			m_Zones[i] = GameObject.Instantiate(pfObj, Vector3.zero, Quaternion.identity) as GameObject;
			m_Zones[i].name = prefab;
			m_Zones[i].SendMessage("Init");
			m_ZoneScripts[i] = m_Zones[i].GetComponent<BaseZone>();
		}

		LoadMonsters();
		LoadMonCtrls();
		LoadMonSubResources();
		ResearchMonSpawnInfo();

		for (int i = 0; i < m_Zones.Length; i++)
		{
			m_Zones[i].SetActive(false);
		}

		return true;
	}
	 
	/// <summary>
	/// Adds per-grade monster counts to m_MonSpawnInfo from the spawn triggers each zone's enter,
	/// clear-check and cinema triggers fire, plus the zone's stuff count under STUFF.
	/// </summary>
	static void ResearchMonSpawnInfo()
	{
		for (int i = 0; i < m_Zones.Length; i++)
		{
			HeroEnterTrig[] triggers = m_Zones[i].GetComponentsInChildren<HeroEnterTrig>();
			for (int j = 0; j < triggers.Length; j++)
			{
				for (int n = 0; n < triggers[j].m_ActionTriggers.Length; n++)
				{
					MonSpawnTrig spawnTrigger = triggers[j].m_ActionTriggers[n].GetComponent<MonSpawnTrig>();
					if (spawnTrigger == null)
					{
						continue;
					}

					// Triggers with no monster id contribute nothing.
					if (spawnTrigger.m_MonId <= 0)
					{
						continue;
					}

					// Counts are summed, not maxed: two NORMAL triggers spawning 3 and 4 give
					// NORMAL = 7.
					if (m_MonSpawnInfo.ContainsKey(spawnTrigger.m_MonGrade))
					{
						m_MonSpawnInfo[spawnTrigger.m_MonGrade] += spawnTrigger.m_MonCount;
					}
					else 
					{
						m_MonSpawnInfo.Add(spawnTrigger.m_MonGrade, spawnTrigger.m_MonCount);
					}
				}
			}

			// Spawns fired when a clear check passes are counted the same way.
			MonClearCheckTrig[] monClearTriggers = m_Zones[i].GetComponentsInChildren<MonClearCheckTrig>();
			for (int j = 0; j < monClearTriggers.Length; j++)
			{
				for (int n = 0; n < monClearTriggers[j].m_ActionTriggers.Length; n++)
				{
					MonSpawnTrig spawnTrigger = monClearTriggers[j].m_ActionTriggers[n].GetComponent<MonSpawnTrig>();
					if (spawnTrigger == null)
					{
						continue;
					}

					if (spawnTrigger.m_MonId <= 0)
					{
						continue;
					}

					if (m_MonSpawnInfo.ContainsKey(spawnTrigger.m_MonGrade))
					{
						m_MonSpawnInfo[spawnTrigger.m_MonGrade] += spawnTrigger.m_MonCount;
					}
					else
					{
						m_MonSpawnInfo.Add(spawnTrigger.m_MonGrade, spawnTrigger.m_MonCount);
					}
				}
			}

			// Cinema triggers expose their action objects through GetActionTrigObj, which may be
			// null.
			_BaseCinemaTrig[] cinemaTriggers = m_Zones[i].GetComponentsInChildren<_BaseCinemaTrig>();
			for (int j = 0; j < cinemaTriggers.Length; j++)
			{
				GameObject[] condTriggers = cinemaTriggers[j].GetActionTrigObj();
				if (condTriggers == null)
				{
					continue;
				}

				for (int n = 0; n < condTriggers.Length; n++)
				{
					MonSpawnTrig spawnTrigger = condTriggers[n].GetComponent<MonSpawnTrig>();
					if (spawnTrigger == null)
					{
						continue;
					}

					if (spawnTrigger.m_MonId <= 0)
					{
						continue;
					}

					if (m_MonSpawnInfo.ContainsKey(spawnTrigger.m_MonGrade))
					{
						m_MonSpawnInfo[spawnTrigger.m_MonGrade] += spawnTrigger.m_MonCount;
					}
					else
					{
						m_MonSpawnInfo.Add(spawnTrigger.m_MonGrade, spawnTrigger.m_MonCount);
					}
				}
			}

			// Stuff objects are counted per zone and added under MonGrade.STUFF only when the zone
			// has any.
			int stuffCount = m_ZoneScripts[i].GetTotalStuffCount();
			if (stuffCount > 0)
			{
				if (m_MonSpawnInfo.ContainsKey(MonGrade.STUFF))
				{
					m_MonSpawnInfo[MonGrade.STUFF] += stuffCount;
				}
				else
				{
					m_MonSpawnInfo.Add(MonGrade.STUFF, stuffCount);
				}
			}
		}
	}

	/// <summary>
	/// Builds m_MonInfo from every MonSpawnTrig under each zone and from each zone's stuff groups,
	/// then preloads each monster source at that size.
	/// </summary>
	static void LoadMonsters()
	{
		m_MonInfo.Clear();

		for (int i = 0; i < m_Zones.Length; i++)
		{
			MonSpawnTrig[] triggers = m_Zones[i].GetComponentsInChildren<MonSpawnTrig>();
			for (int j = 0; j < triggers.Length; j++)
			{
				// Keeps the largest single count per id, not the total: triggers for id 101 with
				// counts 3 and 5 give 101 = 5.
				if (m_MonInfo.ContainsKey(triggers[j].m_MonId))
				{
					if (triggers[j].m_MonCount > m_MonInfo[triggers[j].m_MonId])
					{
						m_MonInfo[triggers[j].m_MonId] = triggers[j].m_MonCount;
					}
				}
				else if (triggers[j].m_MonId > 0)
				{
					m_MonInfo.Add(triggers[j].m_MonId, triggers[j].m_MonCount);
				}
			}

			// Stuff ids merge the same way; unlike triggers, their keys are not filtered for ids
			// of 0 or below.
			Dictionary<int, int> stuffInfos = m_ZoneScripts[i].GetStuffCountInfo();
			foreach (KeyValuePair<int, int> pair in stuffInfos)
			{
				if (m_MonInfo.ContainsKey(pair.Key))
				{
					if (pair.Value > m_MonInfo[pair.Key])
					{
						m_MonInfo[pair.Key] = pair.Value;
					}
				}
				else
				{
					m_MonInfo.Add(pair.Key, pair.Value);
				}
			}
		}

		foreach (KeyValuePair<int, int> pair in m_MonInfo)
		{
			ObjectManager.LoadMonSource(pair.Key, pair.Value);
		}
	}

	/// <summary>
	/// Loads one controller source per monster id, sized by the same count as the monster pool.
	/// </summary>
	static void LoadMonCtrls()
	{
		foreach (KeyValuePair<int, int> pair in m_MonInfo)
		{
			CtrlManager.LoadMonCtrlSource(pair.Key, pair.Value);
		}
	}

	/// <summary>
	/// For each loaded monster type, takes one instance from the pool, reads its skill components
	/// to preload their bullet sources and any monsters its spawn skills summon, then returns the
	/// instance.
	/// </summary>
	static void LoadMonSubResources()
	{
		foreach (KeyValuePair<int, int> pair in m_MonInfo)
		{
			// Ids whose source failed to load are skipped, since IssueMon needs a loaded source.
			if (!ObjectManager.IsLoadedMonSource(pair.Key))
			{
				continue;
			}

			// A fresh uid is drawn for each probe instance.
			string uid = "Monster_" + ObjectManager.GetMonUid().ToString();
			GameObject monObj = ObjectManager.IssueMon(pair.Key, uid, MonGrade.Min);
			ShootBulletSkill[] shootSkills = monObj.GetComponentsInChildren<ShootBulletSkill>();
			for (int i = 0; i < shootSkills.Length; i++)
			{
				if (!ObjectManager.IsLoadedBulletSource(shootSkills[i].m_BulletId))
				{
					ObjectManager.LoadBulletSource(shootSkills[i].m_BulletId, 10);
				}
			}

			DropBulletSkill[] dropSkills = monObj.GetComponentsInChildren<DropBulletSkill>();
			for (int i = 0; i < dropSkills.Length; i++)
			{
				if (!ObjectManager.IsLoadedBulletSource(dropSkills[i].m_BulletId))
				{
					ObjectManager.LoadBulletSource(dropSkills[i].m_BulletId, 10);
				}
			}

			// Summoned monsters are loaded with m_MonCountMax as their pool size, together with
			// their controllers and their own bullets. Their own spawn skills are not inspected.
			MonSpawnSkill[] monSpawnSkills = monObj.GetComponentsInChildren<MonSpawnSkill>();
			for (int i = 0; i < monSpawnSkills.Length; i++)
			{
				for (int j = 0; j < monSpawnSkills[i].m_MonIds.Length; j++)
				{
					if (!ObjectManager.IsLoadedMonSource(monSpawnSkills[i].m_MonIds[j]))
					{
						ObjectManager.LoadMonSource(monSpawnSkills[i].m_MonIds[j], monSpawnSkills[i].m_MonCountMax);
						if (!CtrlManager.IsLoadedMonCtrlSource(monSpawnSkills[i].m_MonIds[j]))
						{
							CtrlManager.LoadMonCtrlSource(monSpawnSkills[i].m_MonIds[j], monSpawnSkills[i].m_MonCountMax);
						}
						LoadSpawnMonBulletSources(monSpawnSkills[i].m_MonIds[j]);
					}
				}
			}

			// The probe instance goes back to the pool at the same grade it was issued with.
			ObjectManager.PayBackMon(pair.Key, monObj, MonGrade.Min);
		}
	
		// Runs once, after every bullet source above has been loaded.
		CtrlManager.LoadBulletCtrlsByObject();
	}

	/// <summary>
	/// Takes one instance of a summoned monster to preload its shoot and drop bullet sources, then
	/// returns it to the pool.
	/// </summary>
	static void LoadSpawnMonBulletSources(int id)
	{
		string uid = "Monster_" + ObjectManager.GetMonUid().ToString();
		GameObject monObj = ObjectManager.IssueMon(id, uid, MonGrade.Min);
		ShootBulletSkill[] shootSkills = monObj.GetComponentsInChildren<ShootBulletSkill>();
		for (int i = 0; i < shootSkills.Length; i++)
		{
			if (!ObjectManager.IsLoadedBulletSource(shootSkills[i].m_BulletId))
			{
				ObjectManager.LoadBulletSource(shootSkills[i].m_BulletId, 10);
			}
		}

		DropBulletSkill[] dropSkills = monObj.GetComponentsInChildren<DropBulletSkill>();
		for (int i = 0; i < dropSkills.Length; i++)
		{
			if (!ObjectManager.IsLoadedBulletSource(dropSkills[i].m_BulletId))
			{
				ObjectManager.LoadBulletSource(dropSkills[i].m_BulletId, 10);
			}
		}

		ObjectManager.PayBackMon(id, monObj, MonGrade.Min);
	}

	/// <summary>
	/// Makes zone idx the only active zone, picks its BGM, fades in the overlay and restarts battle
	/// time. It returns false and changes nothing when idx is out of range.
	/// </summary>
	static public bool EnableZone(int idx)
	{
		if (idx < 0 || idx >= GetZoneCount())
		{
			return false;
		}

		// The previous zone is hidden only if one was enabled.
		if (m_CurZoneIdx >= 0)
		{
			m_Zones[m_CurZoneIdx].SetActive(false);
		}

		// Advent and PosAdvent modes always play the stage BGM. Other modes stop it on the last
		// zone and play the fixed id 55 instead; with 4 zones, idx 3 takes that branch.
		GameModeT gameModeT = PlayerDataManager.GetGameModeT();
		if (gameModeT == GameModeT.ADVENT)
		{
			SndManager.PlayBGM(m_SndId);
		}
		else if (gameModeT == GameModeT.POSADVENT)
		{
			SndManager.PlayBGM(m_SndId);
		}
		else
		{
			if (idx == GetZoneCount() - 1)
			{
				SndManager.StopBGM();
				SndManager.PlayBGM(55);
			}
			else
			{
				SndManager.PlayBGM(m_SndId);
			}
		}

		// The index is updated before activation, because the hero AI and later queries read it.
		m_CurZoneIdx = idx;

		m_Zones[m_CurZoneIdx].SetActive(true);
		m_Zones[m_CurZoneIdx].SendMessage("Enable");

		m_ScreenBG.SetActive(true);
		// The overlay is shown, then an alpha tween runs on it.
		TweenHelper.PlayAlpha(m_ScreenBG, true, 2f, 1f, 0f, null, string.Empty, 0f);

		m_GameScene.GetMyHeroAiCtrl().OnZoneStart(m_CurZoneIdx);

		GuideMonPosUI.SetHideGuidePos(false);
		GuideMonPosUI.SetHideMonGuidePos(false);

		// Battle time resumes only after the zone and UI are set up.
		BattleManager.SetBattleTimeStop(false);

		return true;
	}

	/// <summary>
	/// Only training mode does anything: it fires the first TTCinemaTrig_001 under the current
	/// zone, if there is one. A zone must already be enabled.
	/// </summary>
	static public void OnEnterGame()
	{
		GameModeT gameModeT = PlayerDataManager.GetGameModeT();

		if (gameModeT == GameModeT.TRAINING)
		{
            var cinemaTrigger = m_Zones[m_CurZoneIdx].GetComponentInChildren<TTCinemaTrig_001>();
            if(cinemaTrigger !=null)
                cinemaTrigger.OnAction();
		}
	}

	/// <summary>
	/// Like the other current-zone forwards below, this needs m_CurZoneIdx &gt;= 0.
	/// </summary>
	static public void RotateZoneLightRoot(float angle)
	{
		m_ZoneScripts[m_CurZoneIdx].RotateLightRoot(angle);
	}

	/// <summary>
	/// Returns the spawn tally for the grade, or 0 when no zone spawned that grade.
	/// </summary>
	static public int GetMonNum(MonGrade monGrade)
	{
		if (m_MonSpawnInfo.ContainsKey(monGrade))
		{
			return m_MonSpawnInfo[monGrade];
		}

		return 0;
	}

	/// <summary>
	/// Calls OnRefresh on every hero-enter trigger in the current zone.
	/// </summary>
	static public void RefreshTrigs()
	{
		HeroEnterTrig[] triggers = m_Zones[m_CurZoneIdx].GetComponentsInChildren<HeroEnterTrig>();
		for (int i = 0; i < triggers.Length; i++)
		{
			triggers[i].OnRefresh();
		}
	}

	/// <summary>
	/// Among the current zone's waypoints that have no wall between them and src, returns the one
	/// with the highest m_Index, or null if none qualify.
	/// </summary>
	static public WaypointTrig SearchNextWaypoint(GameObject src)
	{
		WaypointTrig[] waypoints = m_ZoneScripts[m_CurZoneIdx].GetWaypoints(); 
		if (waypoints.Length <= 0)
		{
			return null;
		}

		WaypointTrig nextWaypoint = null;

		for (int i = 0; i < waypoints.Length; i++)
		{
			// Blocked waypoints are skipped entirely, so a visible waypoint with a low index beats
			// a hidden one with a high index.
			if (PlayHelper.IsWallInSight(src.transform.position, waypoints[i].transform.position))
			{
				continue;
			}

			if (nextWaypoint == null)
			{
				nextWaypoint = waypoints[i];
			}
			else
			{
				if (waypoints[i].m_Index > nextWaypoint.m_Index)
				{
					nextWaypoint = waypoints[i];
				}
			}
		}

		return nextWaypoint;
	}

	/// <summary>
	/// Finds the waypoint nearest to src, ignoring walls, and returns what GetNextWaypoint gives
	/// for it. It returns null for a null or empty list.
	/// </summary>
	static public WaypointTrig SearchGuideWaypoint(GameObject src)
	{
		WaypointTrig[] waypoints = m_ZoneScripts[m_CurZoneIdx].GetWaypoints();
		if (waypoints == null)
		{
			return null;
		}

		if (waypoints.Length <= 0)
		{
			return null;
		}

		WaypointTrig nearWaypoint = null;
		float nearDistance = 0f;

		// A strict less-than keeps the earlier waypoint when distances tie.
		for (int i = 0; i < waypoints.Length; i++)
		{
			if (nearWaypoint == null)
			{
				nearDistance = PlayHelper.GetDistance(src, waypoints[i].gameObject);
				nearWaypoint = waypoints[i];
			}
			else
			{
				float distance = PlayHelper.GetDistance(src, waypoints[i].gameObject);
				if (distance < nearDistance)
				{
					nearDistance = distance;
					nearWaypoint = waypoints[i];
				}
			}
		}

		return GetNextWaypoint(nearWaypoint);
	}

	/// <summary>
	/// Returns the first waypoint, in array order, whose m_Index is greater than src's. If none is
	/// greater, src itself is returned, so the last waypoint points to itself.
	/// </summary>
	static WaypointTrig GetNextWaypoint(WaypointTrig src)
	{
		if (src == null)
		{
			return null;
		}

		WaypointTrig[] waypoints = m_ZoneScripts[m_CurZoneIdx].GetWaypoints();
		if (waypoints.Length <= 0)
		{
			return null;
		}

		for (int i = 0; i < waypoints.Length; i++)
		{
			if (src.m_Index < waypoints[i].m_Index)
			{
				return waypoints[i];
			}
		}

		return src;
	}

	/// <summary>
	/// Passes the camera mode change straight to the current zone.
	/// </summary>
	static public void ChangeCamMod(int idx, float time)
	{
		m_ZoneScripts[m_CurZoneIdx].ChangeCamMod(idx, time);
	}

	/// <summary>
	/// Returns the current zone's reference position for idx, as that zone defines it.
	/// </summary>
	static public Vector3 GetRefPosition(int idx)
	{
		return m_ZoneScripts[m_CurZoneIdx].GetRefPosition(idx);
	}
}
