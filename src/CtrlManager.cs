/*
 * Pools reusable control GameObjects for heroes, town heroes, monsters, pets and bullets, loading
 * each control prefab from Resources once and handing out instances through CtrlPool. Hero and
 * town-hero pools are arrays indexed by hero id and built eagerly by Init or InitInTown. Monster,
 * pet and bullet pools are dictionaries filled on demand by the Load methods, which must run
 * before the matching Issue call. Each Issue pops an instance, initialises it, links it to the
 * target and records it by name in m_Ctrls; each PayBack removes that name and pushes the instance
 * back into the pool it came from.
 */
using UnityEngine;
using System.Collections.Generic;

public static class CtrlManager
{
	public static GameObject m_MyHeroCtrl = null;

	/// <summary>
	/// Hero control prefabs, slot i loaded from HeroDefine.m_HeroCtrlSrcPaths[i]; m_HeroCtrlLists
	/// holds the pool for the same slot, so both arrays use the hero id as index.
	/// </summary>
	static GameObject[] m_HeroCtrlSources = null;
	static CtrlPool[] m_HeroCtrlLists = null;

	static GameObject[] m_TownHeroCtrlSources = null;
	static CtrlPool[] m_TownHeroCtrlLists = null;

	/// <summary>
	/// Keyed by MobRefData.Control, not by monster id, so monster ids that share a control value
	/// share one prefab and one pool.
	/// </summary>
	static Dictionary<int, GameObject> m_MonCtrlSources = new Dictionary<int, GameObject>();
	static Dictionary<int, CtrlPool> m_MonCtrlLists = new Dictionary<int, CtrlPool>();
	
	/// <summary>
	/// Keyed by the PetData.Control string, which is also the prefab name under Pets/_Ctrls/.
	/// </summary>
	static Dictionary<string, GameObject> m_PetCtrlSources = new Dictionary<string, GameObject>();
	static Dictionary<string, CtrlPool> m_PetCtrlLists = new Dictionary<string, CtrlPool>();

	/// <summary>
	/// Keyed by _BaseBullet.m_CtrlId, which also indexes BulletDefine.m_BulletCtrlSrcPaths.
	/// </summary>
	static Dictionary<int, GameObject> m_BulletCtrlSources = new Dictionary<int, GameObject>();
	static Dictionary<int, CtrlPool> m_BulletCtrlLists = new Dictionary<int, CtrlPool>();

	// Key: Name
	static Dictionary<string, GameObject> m_Ctrls = new Dictionary<string, GameObject>();
	public static List<GameObject> m_MonCtrls = new List<GameObject>(); // 출력되고 있는 Monster
	public static List<GameObject> m_PetCtrls = new List<GameObject>();

	/// <summary>
	/// Hero sources must be loaded before InitHeroCtrl builds pools from them. The name, monster,
	/// pet and bullet registries are emptied so the Load and Issue methods refill them; the
	/// town-hero arrays are left as they are.
	/// </summary>
	public static void Init()
	{
		LoadHeroCtrlSources();
		InitHeroCtrl();
		m_Ctrls.Clear();

		m_MonCtrls.Clear();
		m_PetCtrls.Clear();
		
		m_MonCtrlSources.Clear();
		m_MonCtrlLists.Clear();
		m_PetCtrlSources.Clear();
		m_PetCtrlLists.Clear();

		m_BulletCtrlSources.Clear();
		m_BulletCtrlLists.Clear();
	}

	//Init Town Hero
	public static void InitInTown()
	{
		// Town counterpart of Init, building the town-hero pools and leaving the battle-hero
		// arrays as they are.
		LoadTownHeroCtrlSources();
		InitTownHeroCtrl();
		m_Ctrls.Clear();

		m_MonCtrls.Clear();
		m_PetCtrls.Clear();

		m_MonCtrlSources.Clear();
		m_MonCtrlLists.Clear();
		m_PetCtrlSources.Clear();
		m_PetCtrlLists.Clear();

		m_BulletCtrlSources.Clear();
		m_BulletCtrlLists.Clear();
	}

	/// <summary>
	/// Hero and town-hero pools are dropped by nulling their slots, while pet, monster and bullet
	/// pools each get CtrlPool.Clean before their dictionaries are emptied. m_Ctrls, m_MonCtrls and
	/// m_PetCtrls are cleared by Init and InitInTown, not here.
	/// </summary>
	public static void Clean()
	{
		m_HeroCtrlSources = null;
		if (m_HeroCtrlLists != null)
		{
			for (int i = 0; i < m_HeroCtrlLists.Length; i++)
			{
				m_HeroCtrlLists[i] = null;
			}
		}

		m_TownHeroCtrlSources = null;
		if (m_TownHeroCtrlLists != null)
		{
			for (int j = 0; j < m_TownHeroCtrlLists.Length; j++)
			{
				m_TownHeroCtrlLists[j] = null;
			}
		}

		foreach (KeyValuePair<string, CtrlPool> iter in m_PetCtrlLists)
		{
			CtrlPool pet = iter.Value;
			pet.Clean();
		}

		m_PetCtrlLists.Clear();
		m_PetCtrlSources.Clear();

		Clean_MonCtrl();

		Clean_BulletCtrl();
	}

	/// <summary>
	/// Can be called on its own to drop every monster pool; sources are cleared too, so a later
	/// LoadMonCtrlSource loads the prefab again.
	/// </summary>
	public static void Clean_MonCtrl()
	{
		foreach (KeyValuePair<int, CtrlPool> iter in m_MonCtrlLists)
		{
			CtrlPool mon = iter.Value;
			mon.Clean();
		}

		m_MonCtrlLists.Clear();
		m_MonCtrlSources.Clear();
	}

	public static void Clean_BulletCtrl()
	{
		foreach (KeyValuePair<int, CtrlPool> iter in m_BulletCtrlLists)
		{
			CtrlPool bullet = iter.Value;
			bullet.Clean();
		}
		
		m_BulletCtrlLists.Clear();
		m_BulletCtrlSources.Clear();
	}

	/// <summary>
	/// Looks up an issued control by name; the Dictionary indexer throws KeyNotFoundException when
	/// no control with that name is issued.
	/// </summary>
	public static GameObject FindCtrl(string name)
	{
		return m_Ctrls[name];
	}

	/// <summary>
	/// A path with no GameObject asset leaves its slot null, and that null is handed to the pool in
	/// InitHeroCtrl.
	/// </summary>
	static void LoadHeroCtrlSources()
	{
		m_HeroCtrlSources = new GameObject[HeroDefine.m_HeroCtrlSrcPaths.Length];

		for (int i = 0; i < m_HeroCtrlSources.Length; i++)
		{
			m_HeroCtrlSources[i] = Resources.Load(HeroDefine.m_HeroCtrlSrcPaths[i], typeof(GameObject)) as GameObject;
		}
	}

	static void LoadTownHeroCtrlSources()
	{
		m_TownHeroCtrlSources = new GameObject[HeroDefine.m_TownHeroCtrlSrcPaths.Length];

		for (int i = 0; i < m_TownHeroCtrlSources.Length; i++)
		{
			m_TownHeroCtrlSources[i] = Resources.Load(HeroDefine.m_TownHeroCtrlSrcPaths[i], typeof(GameObject)) as GameObject;
		}
	}

	/// <summary>
	/// Resolves the monster id through the mob list table to its ref table entry, then checks
	/// whether that entry's Control value already has a prefab; unknown ids log an error and report
	/// false.
	/// </summary>
	public static bool IsLoadedMonCtrlSource(int monId)
	{
		MobListData mobList = FileManager.findMobListFromId(monId);
		if (mobList == null)
		{
			Debug.LogError("Invalid Monster ID: " + monId);
			return false;
		}

		MobRefData mobRef = FileManager.findMobRefFromId(mobList.RefTbl);
		if (mobRef == null)
		{
			Debug.LogError("Invalid Monster RefID: " + mobList.RefTbl);
			return false;
		}

		int srcIdx = mobRef.Control;
		if (m_MonCtrlSources.ContainsKey(srcIdx))
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// If monsters 101 and 102 both resolve to Control 3, the first call loads path index 3 with
	/// its count and the second returns early, so the pool keeps the first call's count.
	/// </summary>
	public static void LoadMonCtrlSource(int monId, int count)
	{
		MobListData mobList = FileManager.findMobListFromId(monId);
		if (mobList == null)
		{
			Debug.LogError("Invalid Monster ID: " + monId);
			return;
		}

		MobRefData mobRef = FileManager.findMobRefFromId(mobList.RefTbl);
		if (mobRef == null)
		{
			Debug.LogError("Invalid Monster RefID: " + mobList.RefTbl);
			return;
		}

		int srcIdx = mobRef.Control;
		if (m_MonCtrlSources.ContainsKey(srcIdx))
		{
			return;
		}

		// Control must be a valid index into MonsterDefine.m_MonCtrlSrcPaths, since the array is
		// read with no range check.
		GameObject monCtrl = Resources.Load(MonsterDefine.m_MonCtrlSrcPaths[srcIdx], typeof(GameObject)) as GameObject;
		m_MonCtrlSources.Add(srcIdx, monCtrl);

		CtrlPool pool = new CtrlPool();
		pool.Init(monCtrl, count, 1);
		m_MonCtrlLists.Add(srcIdx, pool);
	}

	/// <summary>
	/// Pets are looked up by id and grade together, so the same id at another grade may resolve to
	/// different PetData.
	/// </summary>
	public static bool IsLoadedPetCtrlSource(int petId, int grade)
	{
		PetData petData = FileManager.findPetData(petId, grade);
		if (petData == null)
		{
			Debug.LogError("Invalid Pet ID: " + petId);
			return false;
		}

		if (m_PetCtrlSources.ContainsKey(petData.Control))
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Same early-return rule as monsters: the first call for a Control string fixes the pool size.
	/// A Control of "A" loads Resources path "Pets/_Ctrls/A".
	/// </summary>
	public static void LoadPetCtrlSource(int petId, int grade, int count)
	{
		PetData petData = FileManager.findPetData(petId, grade);
		if (petData == null)
		{
			Debug.LogError("Invalid Pet ID: " + petId);
			return;
		}

		string keyVal = petData.Control;
		string _path = "Pets/_Ctrls/";

		if (m_PetCtrlSources.ContainsKey(keyVal))
		{
			return;
		}

		GameObject petCtrl = Resources.Load(_path + keyVal, typeof(GameObject)) as GameObject;
		m_PetCtrlSources.Add(keyVal, petCtrl);

		CtrlPool pool = new CtrlPool();
		pool.Init(petCtrl, count, 1);
		m_PetCtrlLists.Add(keyVal, pool);
	}

	/// <summary>
	/// Builds bullet control pools for each bullet prefab ObjectManager holds, sizing each by that
	/// prefab's allocation count. Bullets sharing an m_CtrlId share one pool, sized by whichever is
	/// reached first in dictionary order.
	/// </summary>
	public static void LoadBulletCtrlsByObject()
	{
		Dictionary<int, GameObject> objBulletSources = ObjectManager.GetBulletSources();
		foreach (KeyValuePair<int, GameObject> iter in objBulletSources)
		{
			int allocCount = ObjectManager.GetBulletAllocCount(iter.Key);

			// Bullets with no allocation get no control pool, so IssueBulletCtrl returns null for
			// them.
			if (allocCount > 0)
			{
				GameObject objBullet = iter.Value as GameObject;
				_BaseBullet baseBullet = objBullet.GetComponent<_BaseBullet>();
				if (!m_BulletCtrlSources.ContainsKey(baseBullet.m_CtrlId))
				{
					LoadBulletCtrlSource(baseBullet.m_CtrlId, allocCount);
				}
			}
		}
	}

	public static bool IsLoadedBulletCtrlSource(int id)
	{
		int srdIdx = id;
		if (m_BulletCtrlSources.ContainsKey(srdIdx))
		{
			return true;
		}
		return false;
	}

	public static void LoadBulletCtrlSource(int id, int count)
	{
		int srdIdx = id;
		if (m_BulletCtrlSources.ContainsKey(srdIdx))
		{
			return;
		}

		GameObject bulletCtrl = Resources.Load(BulletDefine.m_BulletCtrlSrcPaths[srdIdx], typeof(GameObject)) as GameObject;
		m_BulletCtrlSources.Add(srdIdx, bulletCtrl);
		
		CtrlPool pool = new CtrlPool();
		pool.Init(bulletCtrl, count, 1);
		m_BulletCtrlLists.Add(srdIdx, pool);
	}

	/// <summary>
	/// Requires LoadHeroCtrlSources to have run; otherwise it logs and leaves the previous pools in
	/// place.
	/// </summary>
	public static void InitHeroCtrl()
	{
		if (m_HeroCtrlSources == null)
		{
			Debug.LogError("Not Set HeroCtrlSources");
			return;
		}

		// All pools are created before any is initialised; each uses HeroDefine.m_HeroPoolSize and
		// m_HeroReallocSize.
		m_HeroCtrlLists = new CtrlPool[m_HeroCtrlSources.Length];
		for (int i = 0; i < m_HeroCtrlLists.Length; i++)
		{
			m_HeroCtrlLists[i] = new CtrlPool();
		}

		for (int i = 0; i < m_HeroCtrlSources.Length; i++)
		{
			m_HeroCtrlLists[i].Init(m_HeroCtrlSources[i], HeroDefine.m_HeroPoolSize, HeroDefine.m_HeroReallocSize);
		}
	}

	/// <summary>
	/// The pool slot is the hero's own GetId(), so hero ids double as indexes into the source
	/// arrays. On success the control is initialised with that slot and the hero's name, linked to
	/// the hero, and recorded in m_Ctrls under the control's name.
	/// </summary>
	public static GameObject IssueHeroCtrl(GameObject targetObj)
	{
		_BaseHero baseHero = targetObj.GetComponent<_BaseHero>();
		int srdIdx = baseHero.GetId();
		if (srdIdx >= CtrlManager.m_HeroCtrlSources.Length)
		{
			Debug.LogError("IssueHeroCtrl::Not Found srcIdx: " + srdIdx);
			return null;
		}

		GameObject chrCtrl = null;
		chrCtrl = m_HeroCtrlLists[srdIdx].Pop();
		// An exhausted pool is logged and null is returned to the caller.
		if (chrCtrl == null)
		{
			Debug.LogError("In use all Ctrl: " + srdIdx);
			return null;
		}

		_HeroCtrl baseCtrl = chrCtrl.GetComponent<_HeroCtrl>();
		baseCtrl.Init(srdIdx, baseHero.GetName());
		baseHero.SetCtrl(baseCtrl);

		// Dictionary.Add throws ArgumentException if a control with this name is already issued,
		// so names must be unique among live controls.
		m_Ctrls.Add(baseCtrl.GetName(), chrCtrl);

		return chrCtrl;
	}

	/// <summary>
	/// id must be the slot used at issue time (the hero id); the name entry is removed before the
	/// push, so it is gone even when Push reports failure.
	/// </summary>
	public static void PayBackHeroCtrl(int id, GameObject pbObj)
	{
		int srdIdx = id;
		if (srdIdx >= CtrlManager.m_HeroCtrlSources.Length)
		{
			Debug.LogError("Not Found srcIdx: " + srdIdx);
			return;
		}

		_BaseCtrl baseCtrl = pbObj.GetComponent<_BaseCtrl>();
		m_Ctrls.Remove(baseCtrl.GetName());
		bool isSuccess = m_HeroCtrlLists[srdIdx].Push(pbObj);
		if (!isSuccess)
		{
			Debug.LogError("Error PayBackHeroCtrl : " + srdIdx);
		}
	}

	public static void InitTownHeroCtrl()
	{
		if (m_TownHeroCtrlSources == null)
		{
			Debug.LogError("Not Set TownHeroCtrlSources");
			return;
		}

		m_TownHeroCtrlLists = new CtrlPool[m_TownHeroCtrlSources.Length];
		for (int i = 0; i < m_TownHeroCtrlLists.Length; i++)
		{
			m_TownHeroCtrlLists[i] = new CtrlPool();
		}

		for (int i = 0; i < m_TownHeroCtrlSources.Length; i++)
		{
			m_TownHeroCtrlLists[i].Init(m_TownHeroCtrlSources[i], HeroDefine.m_TownHeroPoolSize, HeroDefine.m_TownHeroReallocSize);
		}
	}

	/// <summary>
	/// Unlike IssueHeroCtrl, the slot comes from the caller's id, not from the hero, and the
	/// control is read as _BaseCtrl.
	/// </summary>
	public static GameObject IssueTownHeroCtrl(GameObject targetObj, int id)
	{
		_BaseHero baseHero = targetObj.GetComponent<_BaseHero>();
		int srdIdx = id;
		if (srdIdx >= CtrlManager.m_TownHeroCtrlSources.Length)
		{
			Debug.LogError("IssueTownHeroCtrl::Not Found srcIdx: " + srdIdx);
			return null;
		}

		GameObject chrCtrl = null;
		chrCtrl = m_TownHeroCtrlLists[srdIdx].Pop();
		if (chrCtrl == null)
		{
			Debug.LogError("In use all Ctrl: " + srdIdx);
			return null;
		}

		_BaseCtrl baseCtrl = chrCtrl.GetComponent<_BaseCtrl>();
		baseCtrl.Init(srdIdx, baseHero.GetName());
		baseHero.SetCtrl(baseCtrl);

		m_Ctrls.Add(baseCtrl.GetName(), chrCtrl);

		return chrCtrl;
	}

	/// <summary>
	/// id must match the one given to IssueTownHeroCtrl for this object, or the push targets
	/// another slot's pool.
	/// </summary>
	public static void PayBackTownHeroCtrl(int id, GameObject pbObj)
	{
		int srdIdx = id;
		if (srdIdx >= CtrlManager.m_TownHeroCtrlSources.Length)
		{
			Debug.LogError("Not Found srcIdx: " + srdIdx);
			return;
		}
		
		_BaseCtrl baseCtrl = pbObj.GetComponent<_BaseCtrl>();
		m_Ctrls.Remove(baseCtrl.GetName());
		bool isSuccess = m_TownHeroCtrlLists[srdIdx].Push(pbObj);
		if (!isSuccess)
		{
			Debug.LogError("Error PayBackTownHeroCtrl : " + srdIdx);
		}
	}

	/// <summary>
	/// Resolves the pool through monster id, mob list and ref table as LoadMonCtrlSource does,
	/// returning null without a log if either table lookup fails. The control is initialised with
	/// the monster id rather than the pool key and is also added to m_MonCtrls.
	/// </summary>
	public static GameObject IssueMonCtrl(GameObject targetObj)
	{
		_BaseMonster baseMon = targetObj.GetComponent<_BaseMonster>();
		MobListData mobList = FileManager.findMobListFromId(baseMon.GetId());
		if (mobList == null)
		{
			return null;
		}

		MobRefData mobRef = FileManager.findMobRefFromId(mobList.RefTbl);
		if (mobRef == null)
		{
			return null;
		}

		int srdIdx = mobRef.Control;
		if (!m_MonCtrlSources.ContainsKey(srdIdx))
		{
			Debug.LogError("Not Found srdIdx: " + srdIdx);
			return null;
		}

		GameObject chrCtrl = null;
		chrCtrl = m_MonCtrlLists[srdIdx].Pop();
		if (chrCtrl == null)
		{
			Debug.LogError("In use all Ctrl: " + srdIdx);
			return null;
		}

		_MonCtrl baseCtrl = chrCtrl.GetComponent<_MonCtrl>();
		baseCtrl.Init(baseMon.GetId(), baseMon.GetName());
		baseMon.SetCtrl(baseCtrl);
	
		m_Ctrls.Add(baseCtrl.GetName(), chrCtrl);

		m_MonCtrls.Add(chrCtrl); // 출력되고 있는 Mon Ctrl 담아두기

		return chrCtrl;
	}

	/// <summary>
	/// monId is the monster id, not the Control key; it goes through the same tables so the
	/// instance returns to the pool it was popped from.
	/// </summary>
	public static void PayBackMonCtrl(int monId, GameObject pbObj)
	{
		MobListData mobList = FileManager.findMobListFromId(monId);
		if (mobList == null)
		{
			return;
		}

		MobRefData mobRef = FileManager.findMobRefFromId(mobList.RefTbl);
		if (mobRef == null)
		{
			return;
		}

		int srdIdx = mobRef.Control;
		if (!m_MonCtrlSources.ContainsKey(srdIdx))
		{
			Debug.LogError("Not Found srdIdx: " + srdIdx);
			return;
		}

		_BaseCtrl baseCtrl = pbObj.GetComponent<_BaseCtrl>();
		m_Ctrls.Remove(baseCtrl.GetName());

		bool isFind = m_MonCtrls.Exists(delegate (GameObject obj)
												{
													return obj == pbObj;
												});
		if (isFind)
		{
			m_MonCtrls.Remove(pbObj);
		}

		bool isSuccess = m_MonCtrlLists[srdIdx].Push(pbObj);
		if (!isSuccess)
		{
			Debug.LogError("Error PayBackMonCtrl : " + srdIdx);
		}
	}

	/// <summary>
	/// The pool is found from the pet's id and grade via PetData.Control; the control is
	/// initialised with the pet id and listed in m_PetCtrls.
	/// </summary>
	public static GameObject IssuePetCtrl(GameObject targetObj)
	{
		_BasePet basePet = targetObj.GetComponent<_BasePet>();
		PetData petData = FileManager.findPetData(basePet.GetId(), basePet.GetGrade());
		if (petData == null)
		{
			return null;
		}

		string srdIdx = petData.Control;
		if (!m_PetCtrlSources.ContainsKey(srdIdx))
		{
			Debug.LogError("Not Found srdIdx: " + srdIdx);
			return null;
		}

		GameObject chrCtrl = null;
		chrCtrl = m_PetCtrlLists[srdIdx].Pop();
		if (chrCtrl == null)
		{
			Debug.LogError("In use all Ctrl: " + srdIdx);
			return null;
		}

		_PetCtrl baseCtrl = chrCtrl.GetComponent<_PetCtrl>();
		baseCtrl.Init(basePet.GetId(), basePet.GetName());
		basePet.SetCtrl(baseCtrl);

		m_Ctrls.Add(baseCtrl.GetName(), chrCtrl);

		m_PetCtrls.Add(chrCtrl);

		return chrCtrl;
	}
	
	/// <summary>
	/// petId and grade must match the pet the control was issued for, so the lookup reaches the
	/// same Control string and pool.
	/// </summary>
	public static void PayBackPetCtrl(int petId, int grade, GameObject pbObj)
	{
		PetData petData = FileManager.findPetData(petId, grade);
		if (petData == null)
		{
			return;
		}

		string srdIdx = petData.Control;
		if (!m_PetCtrlSources.ContainsKey(srdIdx))
		{
			Debug.LogError("Not Found srdIdx: " + srdIdx);
			return;
		}

		_BaseCtrl baseCtrl = pbObj.GetComponent<_BaseCtrl>();
		m_Ctrls.Remove(baseCtrl.GetName());

		bool isFind = m_PetCtrls.Exists(delegate (GameObject obj)
		{
			return obj == pbObj;
		});

		if (isFind)
		{
			m_PetCtrls.Remove(pbObj);
		}

		bool isSuccess = m_PetCtrlLists[srdIdx].Push(pbObj);
		if (!isSuccess)
		{
			Debug.LogError("Error PayBackPetCtrl : " + srdIdx);
		}
	}

	/// <summary>
	/// The pool key is the bullet's m_CtrlId, so a bullet Load method must have covered it first;
	/// bullets are not kept in a live list like monsters and pets.
	/// </summary>
	public static GameObject IssueBulletCtrl(GameObject targetObj)
	{
		int srdIdx;

		_BaseBullet baseBullet = targetObj.GetComponent<_BaseBullet>();
		srdIdx = baseBullet.m_CtrlId;
		if (!m_BulletCtrlSources.ContainsKey(srdIdx))
		{
			Debug.LogError("IssueBulletCtrl::Not Found srcIdx: " + srdIdx);
			return null;
		}

		GameObject chrCtrl = null;
		chrCtrl = m_BulletCtrlLists[srdIdx].Pop();
		if (chrCtrl == null)
		{
			Debug.LogError("In use all Ctrl: " + srdIdx);
			return null;
		}

		BulletCtrl baseCtrl = chrCtrl.GetComponent<BulletCtrl>();
		baseCtrl.Init(srdIdx, baseBullet.GetName());
		baseBullet.SetCtrl(baseCtrl);

		m_Ctrls.Add(baseCtrl.GetName(), chrCtrl);

		return chrCtrl;
	}

	/// <summary>
	/// id is the bullet's m_CtrlId from issue time; BulletCtrl is read here as in IssueBulletCtrl.
	/// </summary>
	public static void PayBackBulletCtrl(int id, GameObject pbObj)
	{
		int srdIdx = id;
		if (!m_BulletCtrlSources.ContainsKey(srdIdx))
		{
			Debug.LogError("Not Found srcIdx: " + srdIdx);
			return;
		}

		BulletCtrl baseCtrl = pbObj.GetComponent<BulletCtrl>();
		m_Ctrls.Remove(baseCtrl.GetName());
		bool isSuccess = m_BulletCtrlLists[srdIdx].Push(pbObj);
		if (!isSuccess)
		{
			Debug.LogError("Error PayBackBulletCtrl : " + srdIdx);
		}
	}
}
