/*
 * Loads gacha and cinema zone prefabs from the Zones_Etc asset bundle, keeps one inactive instance
 * per id, and shows them over the lobby on request. Enabling a zone first saves the first
 * lightmap, fog and ambient settings and disabling restores them, so Enable and Disable calls must
 * pair. Loading a cinema also preloads its monsters and monster controls through ObjectManagerInUI
 * and CtrlManager. Reserved cinemas form a queue: closing a cinema arms a one-second timer that
 * Update counts down before the next queued id is loaded and shown.
 */
using UnityEngine;
using System.Collections.Generic;

public static class EtcStageManager
{
	/// <summary>
	/// Resets per-lobby state but keeps loaded zone instances; Clean drops those.
	/// </summary>
	public static void Init(LobbyScene lobbyScene, GameObject screenBG)
	{
		m_LobbyScene = lobbyScene;
		m_ScreenBG = screenBG;

		m_CinemaMonInfo.Clear();
		m_ReservedCinemaIds.Clear();
		m_CurGachaZone = null;
	}

	public static void Clean()
	{
		m_CurGachaZone = null;
		m_GachaZones.Clear();
		m_GachaZoneScripts.Clear();

		m_CinemaZones.Clear();
		m_CinemaZoneScripts.Clear();
		m_CinemaMonInfo.Clear();
		m_ReservedCinemaIds.Clear();
	}

	public static LobbyScene GetLobbyScene()
	{
		return m_LobbyScene;
	}

	/// <summary>
	/// Ids queue in call order and duplicates are kept; the queue is drained only by
	/// PlayReservedCinema.
	/// </summary>
	public static void ReserveCinema(int id)
	{
		m_ReservedCinemaIds.Add(id);
	}

	public static void ClearReservedCinema()
	{
		m_ReservedCinemaIds.Clear();
		m_ReservedCinemaTimer = 0.0f;
	}

	/// <summary>
	/// Saves only the first lightmap, so the lightmap array must have at least one entry or
	/// indexing it throws.
	/// </summary>
	private static void BackupRenderInfo()
	{
		// light
		LightmapData[] lightMaps = LightmapSettings.lightmaps;
		m_BackupRenderInfo.lightMap = lightMaps[0];

		// fog
		m_BackupRenderInfo.fog = RenderSettings.fog;
		m_BackupRenderInfo.fogColor = RenderSettings.fogColor;
		m_BackupRenderInfo.fogMode = RenderSettings.fogMode;
		m_BackupRenderInfo.fogDensity = RenderSettings.fogDensity;
		m_BackupRenderInfo.fogStartDistance = RenderSettings.fogStartDistance;
		m_BackupRenderInfo.fogEndDistnace = RenderSettings.fogEndDistance;

		// ambient
		m_BackupRenderInfo.ambientLight = RenderSettings.ambientLight;
	}

	public static void RevertRenderInfo()
	{
		// light
		LightmapData[] lightMaps = LightmapSettings.lightmaps;
		lightMaps[0] = m_BackupRenderInfo.lightMap;
		LightmapSettings.lightmaps = lightMaps;

		// fog
		RenderSettings.fog = m_BackupRenderInfo.fog;
		RenderSettings.fogColor = m_BackupRenderInfo.fogColor;
		RenderSettings.fogMode = m_BackupRenderInfo.fogMode;
		RenderSettings.fogDensity = m_BackupRenderInfo.fogDensity;
		RenderSettings.fogStartDistance = m_BackupRenderInfo.fogStartDistance;
		RenderSettings.fogEndDistance = m_BackupRenderInfo.fogEndDistnace;

		// ambient
		RenderSettings.ambientLight = m_BackupRenderInfo.ambientLight;
	}

	/// <summary>
	/// A cached id just becomes the current gacha zone. A new one is instantiated at the origin,
	/// named after its prefab, sent Init, stored, and left inactive until EnableGachaZone. Returns
	/// false when the prefab cannot be found.
	/// </summary>
	public static bool LoadGachaStage(int id)
	{		
		if(m_GachaZones.ContainsKey(id))
		{
			m_CurGachaZone = m_GachaZones[id];		
			return true;
		}

		GameObject zonePrefab = null;
		string prefabName = "PF_Zone_Gacha_" + id.ToString();
		AssetBundleManager.BundleInfo info = AssetBundleManager.GetBundleInfo("Zones_Etc.unity3d");
		if (info != null)
		{
			string url = NetworkHelper.patchUrl + info.name;
			AssetBundle targetAsset = AssetBundleManager.getAssetBundle(url, info.version);
			zonePrefab = targetAsset.Load(prefabName, typeof(GameObject)) as GameObject;
		}
		else
		{
			SDebug.Log("Error Get BundleInfo Error : Zones_Etc.unity3d");
		}
		if(zonePrefab == null)
		{
			Debug.LogError("Not Found Zone Prefab: " + prefabName);
			return false;
		}

		GameObject zone = Object.Instantiate(zonePrefab, Vector3.zero, Quaternion.identity) as GameObject;
		zone.name = prefabName;

		zone.SendMessage("Init");
		m_CurGachaZone = zone;
		GachaZone zoneScript = zone.GetComponent<GachaZone>();

		m_GachaZones.Add(id, zone);
		m_GachaZoneScripts.Add(id, zoneScript);
		zone.SetActive(false);

		return true;
	}

	/// <summary>
	/// Unlike LoadGachaStage this sets no current zone; the id is passed to EnableCinemaZone
	/// instead. A cached id returns true without loading monsters again.
	/// </summary>
	public static bool LoadCinemaStage(int id)
	{
		if (m_CinemaZones.ContainsKey(id))
		{
			return true;
		}

		GameObject zonePrefab = null;
		string prefabName = "PF_Zone_Cinema_" + id.ToString();
		AssetBundleManager.BundleInfo info = AssetBundleManager.GetBundleInfo("Zones_Etc.unity3d");
		if (info != null)
		{
			string url = NetworkHelper.patchUrl + info.name;
			AssetBundle targetAsset = AssetBundleManager.getAssetBundle(url, info.version);
			zonePrefab = targetAsset.Load(prefabName, typeof(GameObject)) as GameObject;
		}
		else
		{
			SDebug.Log("Error Get BundleInfo Error : Zones_Etc.unity3d");
		}
		if(zonePrefab == null)
		{
			Debug.LogError("Not Found Zone Prefab: " + prefabName);
			return false;
		}

		GameObject zone = Object.Instantiate(zonePrefab, Vector3.zero, Quaternion.identity) as GameObject;
		zone.name = prefabName;

		zone.SendMessage("Init");
		BaseZone zoneScript = zone.GetComponent<BaseZone>();

		m_CinemaZones.Add(id, zone);
		m_CinemaZoneScripts.Add(id, zoneScript);
		LoadCinemaMonsters(id);
		LoadCinemaMonCtrls();
		zone.SetActive(false);

		return true;
	}

	/// <summary>
	/// Keeps, per monster id, the largest m_MonCount over the zone's spawn triggers; triggers for
	/// monster 7 with counts 2 and 5 record 5. The map spans every cinema loaded since Init, so all
	/// its entries are passed on again each time.
	/// </summary>
	private static void LoadCinemaMonsters(int id)
	{
		if (!m_CinemaZones.ContainsKey(id))
		{
			Debug.LogError("Not Loaded Cinema Zone: " + id);
			return;
		}

		MonSpawnTrig[] trigs = m_CinemaZones[id].GetComponentsInChildren<MonSpawnTrig>();
		for (int i = 0; i < trigs.Length; i++)
		{
			if (m_CinemaMonInfo.ContainsKey(trigs[i].m_MonId))
			{
				if (trigs[i].m_MonCount > m_CinemaMonInfo[trigs[i].m_MonId])
				{
					m_CinemaMonInfo[trigs[i].m_MonId] = trigs[i].m_MonCount;
				}
			}
			else
			{
				m_CinemaMonInfo.Add(trigs[i].m_MonId, trigs[i].m_MonCount);
			}
		}

		foreach (KeyValuePair<int, int> info in m_CinemaMonInfo)
		{
			ObjectManagerInUI.LoadMonSource(info.Key, info.Value);
		}
	}

	/// <summary>
	/// LoadMonCtrlSource returns early for control values already loaded, so a larger count from a
	/// later cinema does not grow an existing pool.
	/// </summary>
	private static void LoadCinemaMonCtrls()
	{
		foreach (KeyValuePair<int, int> info in m_CinemaMonInfo)
		{
			CtrlManager.LoadMonCtrlSource(info.Key, info.Value);
		}
	}

	public static bool IsGachaActive()
	{
		if (m_CurGachaZone == null)
		{
			return false;
		}

		return m_CurGachaZone.activeSelf;
	}

	public static GameObject GetCurGachaZone()
	{
		return m_CurGachaZone;
	}

	/// <summary>
	/// Returns false without touching render settings when no gacha zone was loaded; popUpResultUI
	/// is passed to the zone's DoAction message.
	/// </summary>
	public static bool EnableGachaZone(GameObject popUpResultUI)
	{
		if (m_CurGachaZone == null)
		{
			return false;
		}

		BackupRenderInfo();

		m_CurGachaZone.SetActive(true);
		m_CurGachaZone.SendMessage("Enable");
		m_CurGachaZone.SendMessage("DoAction", popUpResultUI);

		return true;
	}

	public static void DisableGachaZone()
	{
		RevertRenderInfo();

		if (m_CurGachaZone != null)
		{
			m_CurGachaZone.SetActive(false);
			m_CurGachaZone = null;
		}
	}

	/// <summary>
	/// Stores the zone id and the select-stage UI's chapter so DisableCurCinemaZone can restore the
	/// lobby view, then hides the top menu and stage map and moves the stage UI out.
	/// </summary>
	public static bool EnableCinemaZone(int id)
	{
		if (!m_CinemaZones.ContainsKey(id))
		{
			return false;
		}

		GameObject selectStageUI = m_LobbyScene.GetSelectStageUI();
		SelectStageExUI selectStageEx = selectStageUI.GetComponent<SelectStageExUI>();

		m_CurCinemaZoneId = id;
		m_BackupChapter = selectStageEx.GetCurChapter();

		BackupRenderInfo();

		m_CinemaZones[id].SetActive(true);
		m_CinemaZones[id].SendMessage("Enable");
		m_CinemaZones[id].SendMessage("DoAction");

		m_LobbyScene.GetBaseTopMenu().SetActive(false);
		if (m_LobbyScene.IsCreateStageMap())
		{
			m_LobbyScene.GetStageMap().SetActive(false);
		}
		m_LobbyScene.GetSelectStageUI().SendMessage("MovePosOut");

		return true;
	}

	/// <summary>
	/// Must follow EnableCinemaZone: the zone is found by m_CurCinemaZoneId, and the indexer throws
	/// KeyNotFoundException if that id is not a loaded cinema.
	/// </summary>
	public static void DisableCurCinemaZone()
	{
		SndManager.PlayBGM(36);
		m_LobbyScene.GetSelectStageUI().SendMessage("MovePosIn");
		m_CinemaZones[m_CurCinemaZoneId].SetActive(false);
		RevertRenderInfo();

		// Reactivated only if created, matching the hide in EnableCinemaZone.
		if (m_LobbyScene.IsCreateStageMap())
		{
			m_LobbyScene.GetStageMap().SetActive(true);
		}
		m_LobbyScene.GetBaseTopMenu().SetActive(true);
		// refresh stageMap pos
		m_LobbyScene.SetChapterCamRef(m_BackupChapter, false, false);

		m_CurCinemaZoneId = 0;

		// With cinemas still queued, the screen background fades and a one-second timer is armed
		// for Update.
		if (m_ReservedCinemaIds.Count > 0)
		{
			TweenHelper.PlayAlpha(m_LobbyScene.m_ScreenBG, true, 0.2f, 1.0f, 1.0f);
			m_ReservedCinemaTimer = 1.0f;
		}
		TimeManager.DeactiveBackBtn(2.0f);
	}

	/// <summary>
	/// Plays the oldest reservation; if its load fails, EnableCinemaZone finds no zone and returns
	/// false, and the id is already removed.
	/// </summary>
	public static void PlayReservedCinema()
	{
		if (m_ReservedCinemaIds.Count <= 0)
		{
			return;
		}

		int id = m_ReservedCinemaIds[0];
		m_ReservedCinemaIds.RemoveAt(0);

		LoadCinemaStage(id);
		EnableCinemaZone(id);
	}

	/// <summary>
	/// Counts the reservation timer down by frame delta; at a delta of about 0.0167, the armed 1.0
	/// reaches zero after about 60 frames, is clamped to 0, and the next cinema plays once.
	/// </summary>
	public static void Update(float delta)
	{
		if (m_ReservedCinemaTimer > 0.0f)
		{
			m_ReservedCinemaTimer -= delta;
			if (m_ReservedCinemaTimer <= 0.0f)
			{
				m_ReservedCinemaTimer = 0.0f;
				PlayReservedCinema();
			}
		}
	}

	static LobbyScene m_LobbyScene = null;
	static GameObject m_ScreenBG = null;
	
	static Dictionary<int, GameObject> m_GachaZones = new Dictionary<int, GameObject>();
	static Dictionary<int, GachaZone> m_GachaZoneScripts = new Dictionary<int, GachaZone>();

	static Dictionary<int, GameObject> m_CinemaZones = new Dictionary<int, GameObject>();
	static Dictionary<int, BaseZone> m_CinemaZoneScripts = new Dictionary<int, BaseZone>();
	/// <summary>
	/// Monster id to the largest spawn count seen in loaded cinemas.
	/// </summary>
	static Dictionary<int, int> m_CinemaMonInfo = new Dictionary<int, int>();

	static List<int> m_ReservedCinemaIds = new List<int>();

	static ZoneRenderInfo m_BackupRenderInfo;
	static int m_BackupChapter = 0;

	static GameObject m_CurGachaZone = null;
	static int m_CurCinemaZoneId = 0;
	/// <summary>
	/// Seconds left before the next reserved cinema; 0 means no countdown is running.
	/// </summary>
	static float m_ReservedCinemaTimer = 0.0f;
}
