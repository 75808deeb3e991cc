using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Script on a zone prefab (one area of a stage). The stage managers send it "Init" once the zone
/// is instantiated and "Enable" each time it becomes the current zone. Init only gathers the
/// zone's triggers and counts; Enable initialises the triggers (which arms the monster spawns) and
/// places the breakable stuff, so nothing spawns in a zone that is not shown.
/// </summary>
public class BaseZone : MonoBehaviour
{
	public GameObject		m_LightRoot;		// 존 조명 루트
	public GameObject[]		m_CamMods;			// 카메라 모드별 오프셋(로컬 위치)과 회전
	public GameObject[]		m_RefPositions;		// 보스 연출 등에 쓰는 기준 위치

	protected _BaseTrig[]		m_Trigs = new _BaseTrig[0];
	protected WaypointTrig[]	m_Waypoints = new WaypointTrig[0];
	protected HeroEnterTrig[]	m_HeroEnterTrigs = new HeroEnterTrig[0];
	protected MonSpawnTrig[]	m_MonSpawnTrigs = new MonSpawnTrig[0];

	/// <summary>
	/// Breakable props placed in the zone (the objects of its StuffGroupTrigs); each one whose
	/// name is a destructible object's prefab becomes a stuff monster of that id.
	/// </summary>
	protected List<GameObject>	m_StuffObjs = new List<GameObject>();

	public virtual void Init()
	{
		m_Trigs = gameObject.GetComponentsInChildren<_BaseTrig>();
		m_Waypoints = gameObject.GetComponentsInChildren<WaypointTrig>();
		m_HeroEnterTrigs = gameObject.GetComponentsInChildren<HeroEnterTrig>();

		// Spawn triggers in the order of their ids, so table rows are handed out in that order.
		List<MonSpawnTrig> spawnTrigs = new List<MonSpawnTrig>(gameObject.GetComponentsInChildren<MonSpawnTrig>());
		spawnTrigs.Sort((a, b) => a.m_Id.CompareTo(b.m_Id));
		m_MonSpawnTrigs = spawnTrigs.ToArray();

		m_StuffObjs.Clear();
		StuffGroupTrig[] stuffGroups = gameObject.GetComponentsInChildren<StuffGroupTrig>();
		for (int i = 0; i < stuffGroups.Length; i++)
		{
			if (stuffGroups[i].m_StuffObjs == null)
			{
				continue;
			}

			for (int j = 0; j < stuffGroups[i].m_StuffObjs.Length; j++)
			{
				if (stuffGroups[i].m_StuffObjs[j] != null)
				{
					m_StuffObjs.Add(stuffGroups[i].m_StuffObjs[j]);
				}
			}
		}
	}

	public virtual void Enable()
	{
		for (int i = 0; i < m_Trigs.Length; i++)
		{
			m_Trigs[i].Init();
		}

		SpawnStuffs();
	}

	//--------------------------------------------------------------------------------
	// Triggers
	//--------------------------------------------------------------------------------
	public WaypointTrig[] GetWaypoints()
	{
		return m_Waypoints;
	}

	/// <summary>
	/// The hero enter trigger of this zone named strId (its object name), or null.
	/// </summary>
	public HeroEnterTrig GetHeroEnterTrig(string strId)
	{
		for (int i = 0; i < m_HeroEnterTrigs.Length; i++)
		{
			if (m_HeroEnterTrigs[i].gameObject.name == strId)
			{
				return m_HeroEnterTrigs[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Training tower: the monsters of the zone's spawn triggers come from the stage row. The
	/// normal, elite and boss triggers, each in id order, take the row's wave slots of that grade
	/// in wave order (Wave1_N1, Wave1_N2, Wave2_N1 ...).
	/// </summary>
	public void RefreshMonSpawnInfo(TrainingTowerStageData data)
	{
		SetSpawnMonIds(EnumDefine.MonGrade.NORMAL, new int[] { data.Wave1_N1, data.Wave1_N2, data.Wave2_N1, data.Wave2_N2, data.Wave3_N1, data.Wave3_N2 });
		SetSpawnMonIds(EnumDefine.MonGrade.ELITE, new int[] { data.Wave1_E1, data.Wave1_E2, data.Wave2_E1, data.Wave2_E2, data.Wave3_E1, data.Wave3_E2 });
		SetSpawnMonIds(EnumDefine.MonGrade.BOSS, new int[] { data.Wave1_B1, data.Wave1_B2, data.Wave2_B1, data.Wave2_B2, data.Wave3_B1, data.Wave3_B2 });
	}

	/// <summary>
	/// Infinity tower: the same, from the stage row's normal (G), elite (E) and boss (B) spawn ids.
	/// </summary>
	public void RefreshMonSpawnInfo(IfTowerData data)
	{
		SetSpawnMonIds(EnumDefine.MonGrade.NORMAL, new int[] { data.GSpawnID_1, data.GSpawnID_2, data.GSpawnID_3 });
		SetSpawnMonIds(EnumDefine.MonGrade.ELITE, new int[] { data.ESpawnID_1, data.ESpawnID_2, data.ESpawnID_3 });
		SetSpawnMonIds(EnumDefine.MonGrade.BOSS, new int[] { data.BSpawnID });
	}

	/// <summary>
	/// Triggers past the end of the slots get no monster (id 0), like an empty slot in the row.
	/// </summary>
	protected void SetSpawnMonIds(EnumDefine.MonGrade grade, int[] monIds)
	{
		int slot = 0;
		for (int i = 0; i < m_MonSpawnTrigs.Length; i++)
		{
			if (m_MonSpawnTrigs[i].m_MonGrade != grade)
			{
				continue;
			}

			m_MonSpawnTrigs[i].m_MonId = (slot < monIds.Length) ? monIds[slot] : 0;
			slot++;
		}
	}

	//--------------------------------------------------------------------------------
	// Stuff (breakable props)
	//--------------------------------------------------------------------------------
	public int GetTotalStuffCount()
	{
		int count = 0;
		foreach (KeyValuePair<int, int> pair in GetStuffCountInfo())
		{
			count += pair.Value;
		}
		return count;
	}

	/// <summary>
	/// Number of stuff monsters of each monster id the zone places.
	/// </summary>
	public Dictionary<int, int> GetStuffCountInfo()
	{
		Dictionary<int, int> info = new Dictionary<int, int>();
		for (int i = 0; i < m_StuffObjs.Count; i++)
		{
			int monId = MonsterDefine.FindDestroyObjId(m_StuffObjs[i].name);
			if (monId < 0)
			{
				continue;
			}

			if (info.ContainsKey(monId))
			{
				info[monId] += 1;
			}
			else
			{
				info.Add(monId, 1);
			}
		}
		return info;
	}

	/// <summary>
	/// Replaces each placed prop by a stuff monster at its place and facing; the prop itself is
	/// hidden. Stuff belongs to the monster team and has the stage's monster level.
	/// </summary>
	protected void SpawnStuffs()
	{
		if (PlayHelper.IsStageClear())
		{
			return;
		}

		for (int i = 0; i < m_StuffObjs.Count; i++)
		{
			GameObject stuffObj = m_StuffObjs[i];
			int monId = MonsterDefine.FindDestroyObjId(stuffObj.name);
			if (monId < 0 || !ObjectManager.IsLoadedMonSource(monId))
			{
				continue;
			}

			string uid = "Monster_" + ObjectManager.GetMonUid().ToString();
			GameObject monObj = ObjectManager.IssueMon(monId, uid, EnumDefine.MonGrade.STUFF);
			if (monObj == null)
			{
				continue;
			}

			monObj.SendMessage("SetTeamId", MonsterDefine.m_MonTeamId);
			monObj.SendMessage("SetLevel", BattleManager.GetStageMobLv());
			monObj.SendMessage("Enable", stuffObj.transform.position);
			monObj.SendMessage("Look", stuffObj.transform.forward);

			stuffObj.SetActive(false);
		}
	}

	//--------------------------------------------------------------------------------
	// Light, camera, positions
	//--------------------------------------------------------------------------------
	/// <summary>
	/// Turns the zone's light root to angle degrees about the vertical axis.
	/// </summary>
	public void RotateLightRoot(float angle)
	{
		if (m_LightRoot == null)
		{
			return;
		}

		m_LightRoot.transform.localRotation = Quaternion.AngleAxis(angle, Vector3.up);
	}

	/// <summary>
	/// Blends the main camera over time seconds to the offset and rotation of cam mode idx.
	/// </summary>
	public void ChangeCamMod(int idx, float time)
	{
		if (m_CamMods == null || idx < 0 || idx >= m_CamMods.Length || m_CamMods[idx] == null)
		{
			Debug.LogError("Not Found CamMod: " + idx);
			return;
		}

		if (ObjectManager.m_MainCamObj == null)
		{
			return;
		}

		GameCamera gameCamera = ObjectManager.m_MainCamObj.GetComponent<GameCamera>();
		if (gameCamera == null)
		{
			return;
		}

		Transform camMod = m_CamMods[idx].transform;
		gameCamera.SetCamMod(camMod.localPosition, camMod.localRotation, time);
	}

	public Vector3 GetRefPosition(int idx)
	{
		if (m_RefPositions == null || idx < 0 || idx >= m_RefPositions.Length || m_RefPositions[idx] == null)
		{
			Debug.LogError("Not Found RefPosition: " + idx);
			return Vector3.zero;
		}

		return m_RefPositions[idx].transform.position;
	}
}
