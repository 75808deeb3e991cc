/*
 * Builds and shows a town zone. Init stores the scene and screen overlay, and LoadStage creates
 * the zone prefab from an asset bundle, preloads the NPC resources its spawn triggers need and
 * leaves the zone inactive. EnableZone later switches it on, starts the BGM and runs an alpha
 * tween on the overlay. The remaining methods forward to the cached TownZone script and depend on
 * a successful LoadStage.
 */
using UnityEngine;
using System.Collections.Generic;

public static class TownStageManager
{
	private static TownScene		m_TownScene = null;
	private static GameObject m_ScreenBG;
	
	private static int m_SndId = 0;
	
	private static GameObject		m_Zone = null;
	private static TownZone			m_ZoneScript = null;
	/// <summary>
	/// Maps each monster id to the largest count that any single spawn trigger in the zone asks
	/// for.
	/// </summary>
	private static Dictionary<int, int> m_NpcInfo = new Dictionary<int, int>();
	
	/// <summary>
	/// 초기화
	/// </summary>
	public static void Init(TownScene townScene, GameObject screenBG)
	{
		m_TownScene = townScene;
		m_ScreenBG = screenBG;
		
		m_NpcInfo.Clear();
	}

	/// <summary>
	/// 본 파일 정리
	/// </summary>
	public static void Clean()
	{
		// Only drops the references; it does not destroy the created zone object.
		m_Zone = null;
		m_ZoneScript = null;
		
		m_NpcInfo.Clear();
	}

	/// <summary>
	/// 현재 지역을 얻음
	/// </summary>
	public static int GetCurZoneIdx()
	{
		// Always returns 0, whichever stage is loaded.
		return 0;
	}
	
	public static GameObject GetCurZone()
	{
		return m_Zone;
	}
	
	/// <summary>
	/// 현재 지역 Zone Script를 얻음
	/// </summary>
	public static BaseZone GetCurZoneScript()
	{
		return m_ZoneScript;
	}
	
	/// <summary>
	/// For id 3 the prefab looked up is PF_Zone_Town_3. Returns false when the bundle info or the
	/// prefab is missing. The sound id set first is the BGM that EnableZone plays.
	/// </summary>
	public static bool LoadStage(int id)
	{
		m_SndId = 160;

		GameObject zoneRes = null;

		//Zone Prefab Name
		string zoneRes_name = "PF_Zone_Town_" + id.ToString();

		AssetBundleManager.BundleInfo bundleInfo = AssetBundleManager.GetBundleInfo( "Zones_Town.unity3d" );
		
		if(bundleInfo != null)
		{
			string bundleUrl = NetworkHelper.patchUrl + bundleInfo.name;
			AssetBundle bundle = AssetBundleManager.getAssetBundle( bundleUrl, bundleInfo.version );
			
			zoneRes = bundle.Load(zoneRes_name, typeof(GameObject)) as GameObject;
		}
		else
		{
			SDebug.Log("Error Get BundleInfo Error : Zones_TOWN.unity3d");
		}
		
		if (zoneRes == null)
		{
			Debug.LogError("Not Found Zone Prefab: " + zoneRes_name);
			return false;
		}
		
		m_Zone = MonoBehaviour.Instantiate (zoneRes, Vector3.zero, Quaternion.identity) as GameObject;
		// Renaming removes the "(Clone)" suffix that Unity adds on Instantiate.
		m_Zone.name = zoneRes_name;	//생성된 이름을 원본 명칭과 같게 항상 맞추도록 한다.

		m_Zone.SendMessage("Init");
		
		// LoadNpcs fills m_NpcInfo from this zone's children and LoadNpcCtrls reads it, so this
		// order matters.
		LoadNpcs();
		LoadNpcCtrls();
		
		m_ZoneScript = m_Zone.GetComponent<TownZone>();
		// The zone stays inactive until EnableZone.
		m_Zone.SetActive(false);

		return true;
	}

	
	private static void LoadNpcs()
	{
		m_NpcInfo.Clear();

		// 현재 스테이지의 SpawnTrig을 전부 찾아서 필요한 몬스터의 수량을 파악한다.
		TownNpcSpawnTrig[] spawnTrigs = m_Zone.GetComponentsInChildren<TownNpcSpawnTrig>();
		
		// Counts are not added up: triggers (7,2), (7,5) and (9,1) give 7 with 5 and 9 with 1.
		for (int i = 0; i < spawnTrigs.Length; ++i)
		{
			if (m_NpcInfo.ContainsKey(spawnTrigs[i].m_MonId) == true)
			{
				if (spawnTrigs[i].m_MonCount > m_NpcInfo[spawnTrigs[i].m_MonId])
				{
					m_NpcInfo[spawnTrigs[i].m_MonId] = spawnTrigs[i].m_MonCount;
				}
			}
			else
			{
				m_NpcInfo.Add(spawnTrigs[i].m_MonId, spawnTrigs[i].m_MonCount);	
			}
		}
		
		foreach (KeyValuePair<int, int> pair in m_NpcInfo)
		{
			ObjectManager.LoadMonSource(pair.Key, pair.Value);
		}
	}
	
	private static void LoadNpcCtrls()
	{
		foreach (KeyValuePair<int, int> pair in m_NpcInfo)
		{
			CtrlManager.LoadMonCtrlSource(pair.Key, pair.Value);
		}
	}
	
	/// <summary>
	/// Zone 활성화
	/// </summary>
	public static bool EnableZone()
	{
		// Depends on a successful LoadStage and on Init having received a screen object, since
		// both are used directly here.
		SndManager.PlayBGM(m_SndId);
		
		m_Zone.SetActive(true);
		m_Zone.SendMessage("Enable");
		
		
		// 스크린에 암전연출.
		m_ScreenBG.SetActive(true);
		TweenHelper.PlayAlpha(m_ScreenBG, true, 2.0f, 1f, 0f, null, string.Empty, 0.0f);
		
		return true;
	}

	public static void RotateZoneLightRoot(float angle)
	{
		m_ZoneScript.RotateLightRoot(angle);
	}	

	public static void ChangeCamMod (int idx, float time)
	{
		m_ZoneScript.ChangeCamMod(idx, time);
	}

	public static SphereCollider GetPortalInfo (int idx)
	{
		return m_ZoneScript.GetPortalCol(idx);
	}

}
