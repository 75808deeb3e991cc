/*
 * Keeps process-wide pools of reusable GameObjects for heroes, monsters, pets, bullets, game
 * items, effects and UI cards, along with registries of the objects currently issued. Scene setup
 * methods reset the id counters, find camera and scene objects, load prefab sources into arrays or
 * dictionaries, and then build one ObjectPool per source at the same index or key. Each Issue
 * method pops from a pool, sends SetName/SetId messages, and registers the object by name in
 * m_Objects and in category lists. The matching PayBack method undoes that registration, hands any
 * controller back to CtrlManager and pushes the object into its pool. Monster, pet and bullet
 * sources are loaded from asset bundles on request, effect pools fill on first issue, and Clean
 * tears all of it down.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public static class ObjectManager
{
	//==================================================
	// No.1 Member Variables
	//==================================================

	// UidCount
	static int m_UidCount = 0;
	/// <summary>
	/// Together with m_UidCount, these back GetUid, GetMonUid and GetGameItemUid. Init, InitInTown
	/// and Clean reset them to zero, so the first id handed out after a reset is 1.
	/// </summary>
	static int m_MonUidCount = 0;
	static int m_GameItemUidCount = 0;

	// Hero Value
	public static GameObject[] m_SubClassHero = new GameObject[2];
	/// <summary>
	/// Parallel to m_SubClassHero by index. LoadSubClassHeroBullets reads the script at index i
	/// whenever the GameObject at i is non-null, so the two arrays must be filled together.
	/// </summary>
	public static _BaseHero[] m_SubClassHeroScript = new _BaseHero[2];
	public static GameObject m_MyHero = null;
	public static _BaseHero m_MyHeroScript = null;
	/// <summary>
	/// Prefabs loaded from Resources in HeroDefine.m_HeroSrcPaths order. IssueHero uses the hero
	/// JobT cast to int as the index into this array and into m_HeroLists.
	/// </summary>
	static GameObject[] m_HeroSources = null;
	static ObjectPool[] m_HeroLists = null;

	// Cam Value
	public static GameObject m_MainCamObj = null;		// Main Cam 그룹
	public static GameObject m_MainCamTarget = null;	// Main Cam Target
	
	// Scene Value
	public static GameObject m_GameScene = null;
	public static GameObject m_InfinityTowerScene = null;
	
	// Mon Value
	static Dictionary<int, GameObject> m_MonSources = new Dictionary<int, GameObject>();
	/// <summary>
	/// Keyed by MobRefData.Modeling, the same key as m_MonSources, not by monster id. Monster ids
	/// that share a model therefore share one pool.
	/// </summary>
	static Dictionary<int, ObjectPool> m_MonLists = new Dictionary<int, ObjectPool>();

	// Pet Value
	static Dictionary<string, GameObject> m_PetSources = new Dictionary<string, GameObject>();
	/// <summary>
	/// Keyed by the PetData.Modeling string, matching m_PetSources.
	/// </summary>
	static Dictionary<string, ObjectPool> m_PetLists = new Dictionary<string, ObjectPool>();

	// Item Value
	static GameObject[] m_GameItemSources = null;
	/// <summary>
	/// Indexed by game item id. InitGameItem sizes each pool from GameItemDefine.m_ItemPoolSizes at
	/// the same index.
	/// </summary>
	static ObjectPool[] m_GameItemLists = null;
	
	// Bullet Value
	static Dictionary<int, GameObject> m_BulletSources = new Dictionary<int, GameObject>();
	/// <summary>
	/// Keyed by bullet id. LoadBulletSource adds an entry here and in m_BulletSources at the same
	/// time.
	/// </summary>
	static Dictionary<int, ObjectPool> m_BulletLists = new Dictionary<int, ObjectPool>();

	// Effect Value
	static GameObject[] m_EffSources = null;
	/// <summary>
	/// Lobby or town effect pools, depending on m_EffectListT. Their sources start as empty slots,
	/// and IssueEff fills a slot the first time that index is issued.
	/// </summary>
	static ObjectPool[] m_EffLists = null;
	static GameObject[] m_BattleEffSources = null;
	/// <summary>
	/// Battle effect pools. LoadBattleEffSources loads their sources all at once, but each pool is
	/// initialized only on first IssueBattleEff for its index.
	/// </summary>
	static ObjectPool[] m_BattleEffLists = null;
	static GameObject[] m_StoryEffSources = null;
	/// <summary>
	/// Story effects work like lobby and town effects: empty slots filled per index by
	/// IssueStoryEff.
	/// </summary>
	static ObjectPool[] m_StoryEffLists = null;
	
	/// <summary>
	/// Selects which effect family IssueEff and PayBackEff use. Battle routes to the battle arrays,
	/// Lobby and Town use m_EffSources/m_EffLists, and Clean sets None.
	/// </summary>
	static EffectListT m_EffectListT = EffectListT.None;
	public static EffectListT GetEffectListT() { return m_EffectListT; }
	/// <summary>
	/// Min shares the value 0 with Battle, so InitBattleEff setting Min selects Battle. Max is one
	/// past Town.
	/// </summary>
	public enum EffectListT { None = -1, Min = 0, Battle=0, Lobby=1, Town=2, Max=3 };

	// UI Value
	static GameObject m_PlayerCardSource = null;
	/// <summary>
	/// Built by InitPlayerCard and InitNpcCard only after LoadPlayerCardSource and
	/// LoadNpcCardSource have filled their sources.
	/// </summary>
	static ObjectPool m_PlayerCardPool = null;
	static GameObject m_NpcCardSource = null;
	static ObjectPool m_NpcCardPool = null;

	// etc Object
	static Dictionary<string, GameObject> m_Objects = new Dictionary<string, GameObject>();
	/// <summary>
	/// m_Heros and m_HeroScripts stay parallel. IssueHero appends to both, and PayBackHero removes
	/// from both only when the object is found in m_Heros.
	/// </summary>
	public static List<GameObject> m_Heros = new List<GameObject>();
	public static List<_BaseHero> m_HeroScripts = new List<_BaseHero>();
	public static List<GameObject> m_Monsters = new List<GameObject>();
	/// <summary>
	/// Holds monsters whose layer was 14 when issued. This is independent of the grade lists, so
	/// the same object can also sit in m_Monsters, m_ObjMonsters or m_StuffMonsters.
	/// </summary>
	public static List<GameObject> m_EliteBodyMons = new List<GameObject>();
	public static List<GameObject> m_ObjMonsters = new List<GameObject>();
	/// <summary>
	/// Filled only through AddHeroTeamMonster; PayBackMon removes the monster again.
	/// </summary>
	public static List<GameObject> m_HeroTeamMons = new List<GameObject>();
	public static List<GameObject> m_StuffMonsters = new List<GameObject>();
	public static List<GameObject> m_Pets = new List<GameObject>();

	//==================================================
	// No.2 Global Function
	//==================================================

	//=====================================
	// UID
	//=====================================

	public static int GetUid()
	{
		// Pre-increment, so after a reset the sequence runs 1, 2, 3. The counter is an int and is
		// not checked for overflow.
		return ++m_UidCount;
	}

	public static int GetMonUid()
	{
		return ++m_MonUidCount;
	}

	public static int GetGameItemUid()
	{
		return ++m_GameItemUidCount;
	}

	/// <summary>
	/// Drops only the battle effect prefabs. m_BattleEffLists is left as it is, so
	/// LoadBattleEffSources must run again before the next InitBattleEff, which otherwise logs an
	/// error and returns.
	/// </summary>
	public static void CleanForReload()
	{		
		if (m_BattleEffSources != null){
			for (int i=0; i<m_BattleEffSources.Length; ++i) {
				m_BattleEffSources[i] = null;
			}
			m_BattleEffSources = null;
		}
	}

	/// <summary>
	/// Order matters here. LoadHeroSources and LoadStoryEffSources must run before InitHero and
	/// InitStoryEff, which size their pools from those arrays. InitBattleEff needs
	/// m_BattleEffSources to be set earlier by LoadBattleEffSources; if it is null, InitBattleEff
	/// logs an error and leaves the old battle lists and m_EffectListT unchanged.
	/// </summary>
	public static void Init()
	{
		m_UidCount = 0;
		m_MonUidCount = 0;
		m_GameItemUidCount = 0;

		m_MainCamObj = GameObject.FindWithTag("MainCamObj");
		m_MainCamTarget = GameObject.FindWithTag("MainCamTarget");
		m_GameScene = GameObject.Find("_GameScene");
		m_InfinityTowerScene = GameObject.Find("_InfinityTowerScene");

		// Asks Unity to unload unreferenced assets, then runs a full collection, waits for
		// finalizers and collects again, so objects released by finalizers are reclaimed as well.
		Resources.UnloadUnusedAssets();
		GC.Collect();
		GC.WaitForPendingFinalizers ();
		GC.Collect();

		LoadHeroSources();
		LoadStoryEffSources();
		
		InitHero();
		InitBattleEff();
		InitStoryEff();
		
		// After these clears, every monster, pet and bullet must be loaded again through
		// LoadMonSource, LoadPetSource or LoadBulletSource before its Issue call can find a
		// source.
		m_MonSources.Clear();
		m_MonLists.Clear();

		m_PetSources.Clear();
		m_PetLists.Clear();

		m_BulletSources.Clear();
		m_BulletLists.Clear();

		// The name registry and all category lists start empty, so names used in the previous
		// scene can be registered again without Dictionary.Add throwing.
		m_Objects.Clear();

		m_Heros.Clear();
		m_HeroScripts.Clear();
		m_Monsters.Clear();
		m_EliteBodyMons.Clear();
		m_ObjMonsters.Clear();
		m_HeroTeamMons.Clear();
		m_StuffMonsters.Clear();
		m_Pets.Clear();
	}

	/// <summary>
	/// The loading scene only needs the camera group; no pools are built.
	/// </summary>
	public static void InitInLoadingScene()
	{
		m_MainCamObj = GameObject.FindWithTag("MainCamObj");
	} 

	/// <summary>
	/// LoadEffSourcesInLobbyScene sets m_EffectListT to Lobby and sizes m_EffSources, and
	/// InitEffInLobbyScene then builds one pool per slot. The Load calls must therefore come before
	/// the Init calls.
	/// </summary>
	public static void InitInLobbyScene()
	{
		m_MainCamObj = GameObject.FindWithTag("MainCamObj");

		LoadEffSourcesInLobbyScene();
		LoadStoryEffSources();

		InitEffInLobbyScene();
		InitStoryEff();
	}

	/// <summary>
	/// Like Init, but uses town hero pool sizes, town effects and the player/NPC card pools. It
	/// also does not look up the game or infinity tower scene objects.
	/// </summary>
	public static void InitInTown()
	{
		m_UidCount = 0;
		m_MonUidCount = 0;
		m_GameItemUidCount = 0;
		
		m_MainCamObj = GameObject.FindWithTag("MainCamObj");
		m_MainCamTarget = GameObject.FindWithTag("MainCamTarget");

		Resources.UnloadUnusedAssets();
		GC.Collect();
		GC.WaitForPendingFinalizers ();
		GC.Collect();
		
		LoadHeroSources();
		
		LoadEffSourcesInTown();
		LoadStoryEffSources();
		
		// Card sources have to load first, because InitPlayerCard and InitNpcCard log an error and
		// skip building the pool when their source is null.
		LoadPlayerCardSource();
		LoadNpcCardSource();
		
		InitHeroInTown();
		
		InitEffInTown();
		InitStoryEff();
		
		InitPlayerCard();
		InitNpcCard();
		
		m_MonSources.Clear();
		m_MonLists.Clear();
		
		m_PetSources.Clear();
		m_PetLists.Clear();
		
		m_BulletSources.Clear();
		m_BulletLists.Clear();
		
		m_Objects.Clear();
		
		m_Heros.Clear();
		m_HeroScripts.Clear();
		m_Monsters.Clear();
		m_EliteBodyMons.Clear();
		m_ObjMonsters.Clear();
		m_HeroTeamMons.Clear();
		m_StuffMonsters.Clear();
		m_Pets.Clear();
	}

	/// <summary>
	/// Tears everything down. Pools are cleaned before their arrays or dictionaries are dropped.
	/// Afterwards m_HeroSources, m_EffSources and m_StoryEffSources are null, so issuing heroes,
	/// lobby/town effects or story effects fails until the matching Init runs again.
	/// </summary>
	public static void Clean()
	{
		m_UidCount = 0;
		m_MonUidCount = 0;
		m_GameItemUidCount = 0;

		m_MyHero = null;
		m_MyHeroScript = null;
		m_MainCamObj = null;
		m_MainCamTarget = null;
		m_GameScene = null;
		m_InfinityTowerScene = null;

		m_Objects.Clear();
		m_Heros.Clear();
		m_HeroScripts.Clear();
		m_Monsters.Clear();
		m_EliteBodyMons.Clear();
		m_ObjMonsters.Clear();
		m_HeroTeamMons.Clear();
		m_StuffMonsters.Clear();
		m_Pets.Clear();

		// Each hero pool is cleaned and its slot nulled, then the whole array is dropped along
		// with its sources.
		if (m_HeroLists != null)
		{
			for (int i = 0; i < m_HeroLists.Length; ++i)
			{
				m_HeroLists[i].Clean();
				m_HeroLists[i] = null;
			}
		}
		m_HeroLists = null;
		m_HeroSources = null;

		Clean_Mon();
		Clean_Bullet();

		foreach(KeyValuePair<string, ObjectPool> _pair in m_PetLists)
		{
			ObjectPool _pool = _pair.Value;
			_pool.Clean();
		}
		m_PetLists.Clear();
		m_PetSources.Clear();

		if (m_GameItemLists != null)
		{
			for (int i = 0; i < m_GameItemLists.Length; ++i)
			{
				m_GameItemLists[i].Clean();
				m_GameItemLists[i] = null;
			}
		}
		m_GameItemLists = null;
		m_GameItemSources = null;

		// With None, IssueEff and PayBackEff no longer route to the battle arrays.
		m_EffectListT = EffectListT.None;
		if (m_EffLists != null)
		{
			for (int i = 0; i < m_EffLists.Length; ++i)
			{
				m_EffLists[i].Clean();
				m_EffLists[i] = null;
			}
		}
		m_EffLists = null;
		m_EffSources = null;
		// Only the battle pools are dropped here; m_BattleEffSources survives until
		// CleanForReload.
		if (m_BattleEffLists != null)
		{
			for (int i = 0; i < m_BattleEffLists.Length; ++i)
			{
				m_BattleEffLists[i].Clean();
				m_BattleEffLists[i] = null;
			}
		}
		m_BattleEffLists = null;
		
		if (m_StoryEffLists != null)
		{
			for (int i = 0; i < m_StoryEffLists.Length; ++i)
			{
				m_StoryEffLists[i].Clean();
				m_StoryEffLists[i] = null;
			}
		}
		m_StoryEffLists = null;
		m_StoryEffSources = null;

		if (m_PlayerCardPool != null)
		{
			m_PlayerCardPool.Clean();
			m_PlayerCardPool = null;
		}
		m_PlayerCardSource = null;
		if (m_NpcCardPool != null)
		{
			m_NpcCardPool.Clean();
			m_NpcCardPool = null;
		}
		m_NpcCardSource = null;
		
		// The two sub-class arrays keep their length of 2; only their elements are cleared.
		for (int i=0; i<m_SubClassHero.Length; ++i)
		{
			m_SubClassHero[i] = null;
		}
		
		for (int i=0; i<m_SubClassHeroScript.Length; ++i)
		{
			m_SubClassHeroScript[i] = null;
		}
	}
	
	/// <summary>
	/// Each monster pool is cleaned before both dictionaries are emptied, so a later LoadMonSource
	/// for the same model builds a fresh source and pool.
	/// </summary>
	public static void Clean_Mon()
	{
		foreach(KeyValuePair<int, ObjectPool> _pair in m_MonLists)
		{
			ObjectPool _pool = _pair.Value;
			_pool.Clean();
		}
		m_MonLists.Clear();
		
		m_MonSources.Clear();
	}
	
	
	
	public static void Clean_Bullet()
	{
		foreach(KeyValuePair<int, ObjectPool> _pair in m_BulletLists)
		{
			ObjectPool _pool = _pair.Value;
			_pool.Clean();
		}
		m_BulletLists.Clear();
		
		m_BulletSources.Clear();
	}

	/// <summary>
	/// Looks up an issued object by the name passed to its Issue call. Returns null for unknown
	/// names and for names already paid back.
	/// </summary>
	public static GameObject FindObject(string name)
	{
		if (m_Objects.ContainsKey(name))
			return m_Objects[name];
		return null;
	}

	public static int GetObjectCount()
	{
		return m_Objects.Count;
	}


	//=====================================
	// Hero
	//=====================================
	
	static void LoadHeroSources()
	{
		// The array length follows HeroDefine.m_HeroSrcPaths, and each slot holds whatever
		// Resources.Load returns for that path (null when the asset is missing).
		m_HeroSources = new GameObject[HeroDefine.m_HeroSrcPaths.Length];
		for (int i=0; i<m_HeroSources.Length; ++i)
		{
			m_HeroSources[i] = Resources.Load(HeroDefine.m_HeroSrcPaths[i], typeof(GameObject)) as GameObject;
		}
	}

	//=====================================
	// Mon
	//=====================================

	public static bool IsLoadedMonSource(int id)
	{
		// Resolves id to MobListData, then RefTbl to MobRefData, and checks the Modeling index.
		// For example, if ids 101 and 102 both map to model 3, loading 101 makes this return true
		// for 102 as well. An unknown id or RefTbl logs an error and returns false.
		MobListData _mobListData = FileManager.findMobListFromId(id);
		if (_mobListData == null) {
			Debug.LogError("Invalid Monster ID: " + id);
			return false;
		}
		
		MobRefData _mobRefData = FileManager.findMobRefFromId(_mobListData.RefTbl);
		if (_mobRefData == null) {
			Debug.LogError("Invalid Monster RefID: " + _mobListData.RefTbl);
			return false;		
		}
		
		int _srcIdx = _mobRefData.Modeling;
		if (m_MonSources.ContainsKey(_srcIdx))
			return true;
		
		return false;
	}
	/// <summary>
	/// Follows the same id → RefTbl → Modeling chain and returns the loaded prefab, or null when
	/// the data is missing or the model has not been loaded yet.
	/// </summary>
	public static GameObject GetMonSource(int id)
	{
        MobListData _mobListData = FileManager.findMobListFromId(id);
        if (_mobListData == null) {
            Debug.LogError("Invalid Monster ID: " + id);
            return null;
        }
        
        MobRefData _mobRefData = FileManager.findMobRefFromId(_mobListData.RefTbl);
        if (_mobRefData == null) {
            Debug.LogError("Invalid Monster RefID: " + _mobListData.RefTbl);
            return null;		
        }
        
        int _srcIdx = _mobRefData.Modeling;
        if (!m_MonSources.ContainsKey(_srcIdx))
            return null;
        
        return m_MonSources[_srcIdx];
	}

	/// <summary>
	/// Returns early when the model is already loaded, so the count from a later call is ignored.
	/// For example, LoadMonSource(101, 5) followed by LoadMonSource(102, 10) on the same model
	/// keeps the pool built with 5.
	/// </summary>
	public static void LoadMonSource(int id, int count)
	{
        MobListData _mobListData = FileManager.findMobListFromId(id);
        if (_mobListData == null) {
            Debug.LogError("Invalid Monster ID: " + id);
            return;
        }
        
        MobRefData _mobRefData = FileManager.findMobRefFromId(_mobListData.RefTbl);
        if (_mobRefData == null) {
            Debug.LogError("Invalid Monster RefID: " + _mobListData.RefTbl);
            return;		
        }
        
        int _srcIdx = _mobRefData.Modeling;
        if (m_MonSources.ContainsKey(_srcIdx))
            return;


		// Builds the bundle location as patchUrl plus bundle name and loads the asset named by the
		// model path with "Monsters/" removed. If the bundle info is missing, _loadSrc stays null
		// but the key is still recorded below, so IsLoadedMonSource then reports true and later
		// loads skip the model.
		GameObject _loadSrc = null;
		AssetBundleManager.BundleInfo _bundleInfo = AssetBundleManager.GetBundleInfo("Monsters.unity3d");
		if(_bundleInfo != null)
		{
			string _path = NetworkHelper.patchUrl + _bundleInfo.name;
			AssetBundle _monAssetBundle = AssetBundleManager.getAssetBundle(_path, _bundleInfo.version);
			
			string _dstPath = MonsterDefine.m_MonSrcPaths[_srcIdx];
			_dstPath = _dstPath.Replace("Monsters/", string.Empty);

			_loadSrc = _monAssetBundle.Load(_dstPath, typeof(GameObject)) as GameObject;
		}
		else
		{
			SDebug.Log("Error Get BundleInfo Error : Monsters.unity3d");
		}
		m_MonSources.Add(_srcIdx, _loadSrc);


		ObjectPool _monList = new ObjectPool();
		_monList.Init(_loadSrc, count, 1);
		m_MonLists.Add(_srcIdx, _monList);
	}

	/// <summary>
	/// Logs the number of loaded monster models and, for each model key, the pool's GetAllocNum
	/// value.
	/// </summary>
	public static void PrintMonLoadInfo()
	{
		SDebug.Log("MonSource Count: " + m_MonSources.Count);
		foreach(KeyValuePair<int, ObjectPool> _pair in m_MonLists)
		{
			ObjectPool _pool = _pair.Value;
			SDebug.Log("--- Mon_" + _pair.Key + ": " + _pool.GetAllocNum());
		}
	}


	//=====================================
	// Pet
	//=====================================

	public static bool IsLoadedPetSource(int id, int grade)
	{
		// The grade picks which PetData is used, and the check is on its Modeling string, so pets
		// sharing a model report loaded together. An unknown id/grade logs an error and returns
		// false.
		PetData _petData = FileManager.findPetData(id, grade);
		if (_petData == null)
		{
			Debug.LogError("Invalid Pet ID: " + id);
			return false;		
		}
		
		if (m_PetSources.ContainsKey(_petData.Modeling))
			return true;
		
		return false;
	}

	public static void LoadPetSource(int id, int grade, int count)
	{
		PetData _petData = FileManager.findPetData(id, grade);
		if (_petData == null)
		{
			Debug.LogError("Invalid Pet ID: " + id);
			return;		
		}

		string _srcPath = _petData.Modeling;
		if (m_PetSources.ContainsKey(_srcPath))
			return;

		GameObject _loadSrc = null;
		AssetBundleManager.BundleInfo _bundleInfo = AssetBundleManager.GetBundleInfo("Pets.unity3d");
		if(_bundleInfo != null)
		{
			string _path = NetworkHelper.patchUrl + _bundleInfo.name;
			AssetBundle _petAssetBundle = AssetBundleManager.getAssetBundle(_path, _bundleInfo.version);
			// Prepending "Pets/" and then removing every "Pets/" turns "Dog" into "Pets/Dog" and
			// back into "Dog". A Modeling value of "Pets/Dog" also ends up as "Dog".
			string _dstPath = "Pets/" + _srcPath;
			_dstPath = _dstPath.Replace("Pets/", string.Empty);
			
			_loadSrc = _petAssetBundle.Load(_dstPath, typeof(GameObject)) as GameObject;
		}
		else
		{
			SDebug.Log("Error Get BundleInfo Error : Pets.unity3d");
		}
		// As with monsters, a missing bundle still records the key with a null prefab.
		m_PetSources.Add(_srcPath, _loadSrc);
		
		ObjectPool _petList = new ObjectPool();
		_petList.Init(_loadSrc, count, 1);
		m_PetLists.Add(_srcPath, _petList);
	}


	//=====================================
	// Bullet
	//=====================================
	public static void LoadSubClassHeroBullets()
	{
		// Empty slots are skipped. AC and WZ sub-class heroes get their job's bullet ids loaded
		// with a pool count of 5, and other jobs load nothing. The IsLoadedBulletSource check is
		// required because LoadBulletSource does not test for duplicates, and a repeated
		// Dictionary.Add would throw.
		for (int i=0; i<m_SubClassHero.Length; ++i)
		{
			if (m_SubClassHero[i] == null)
				continue;
			
			EnumDefine.JobT _jobT = m_SubClassHeroScript[i].GetJobT();
			if (_jobT == EnumDefine.JobT.AC)
			{
				for (int j=0; j<BulletDefine.m_ACBulletIds.Length; ++j)
				{
					if (!IsLoadedBulletSource(BulletDefine.m_ACBulletIds[j]))
						LoadBulletSource(BulletDefine.m_ACBulletIds[j], 5);
				}
			}
			else if (_jobT == EnumDefine.JobT.WZ)
			{
				for (int j=0; j<BulletDefine.m_WZBulletIds.Length; ++j)
				{
					if (!IsLoadedBulletSource(BulletDefine.m_WZBulletIds[j]))
						LoadBulletSource(BulletDefine.m_WZBulletIds[j], 5);
				}
			}
		}
	}

	/// <summary>
	/// Works from heroes already issued into m_HeroScripts, so it only covers heroes popped by
	/// IssueHero before the call.
	/// </summary>
	public static void LoadHeroBullets()
	{
		for (int i=0; i<m_HeroScripts.Count; ++i)
		{
			EnumDefine.JobT _jobT = m_HeroScripts[i].GetJobT();
			if (_jobT == EnumDefine.JobT.AC)
			{
				for (int j=0; j<BulletDefine.m_ACBulletIds.Length; ++j)
				{
					if (!IsLoadedBulletSource(BulletDefine.m_ACBulletIds[j]))
						LoadBulletSource(BulletDefine.m_ACBulletIds[j], 5);
				}
			}
			else if (_jobT == EnumDefine.JobT.WZ)
			{
				for (int j=0; j<BulletDefine.m_WZBulletIds.Length; ++j)
				{
					if (!IsLoadedBulletSource(BulletDefine.m_WZBulletIds[j]))
						LoadBulletSource(BulletDefine.m_WZBulletIds[j], 5);
				}
			}
		}
	}

	/// <summary>
	/// Returns the live dictionary rather than a copy, so any change a caller makes alters the
	/// manager's state.
	/// </summary>
	public static Dictionary<int, GameObject> GetBulletSources()
	{
		return m_BulletSources;
	}
	
	/// <summary>
	/// Returns 0 for an id that has no pool.
	/// </summary>
	public static int GetBulletAllocCount(int id)
	{
		if (!m_BulletLists.ContainsKey(id))
			return 0;
		
		return m_BulletLists[id].GetAllocNum();
	}
	
	public static bool IsLoadedBulletSource(int id)
	{
		if (m_BulletSources.ContainsKey(id))
			return true;
		
		return false;
	}

	/// <summary>
	/// Rejects ids outside BulletDefine.m_BulletSrcPaths. Callers must check IsLoadedBulletSource
	/// first, because adding an id that is already present throws.
	/// </summary>
	public static void LoadBulletSource(int id, int count)
	{
		if (id < 0 || id >= BulletDefine.m_BulletSrcPaths.Length)
		{
			Debug.LogError("Invalid Bullet Id: " + id);
			return;		
		}
		
		GameObject _loadSrc = null;
		AssetBundleManager.BundleInfo _bundleInfo = AssetBundleManager.GetBundleInfo("Bullets.unity3d");
		if(_bundleInfo != null)
		{
			string _path = NetworkHelper.patchUrl + _bundleInfo.name;
			AssetBundle _bulletAssetBundle = AssetBundleManager.getAssetBundle(_path, _bundleInfo.version);
			
			string _dstPath = BulletDefine.m_BulletSrcPaths[id];
			_dstPath = _dstPath.Replace("Bullets/", string.Empty);
			
			_loadSrc = _bulletAssetBundle.Load(_dstPath, typeof(GameObject)) as GameObject;
		}
		else
		{
			SDebug.Log("Error Get BundleInfo Error : Bullets.unity3d");
		}
		
		// A missing bundle still registers the id with a null source and a pool built from it.
		m_BulletSources.Add(id, _loadSrc);
		ObjectPool _bulletList = new ObjectPool();
		_bulletList.Init(_loadSrc, count, 1);
		m_BulletLists.Add(id, _bulletList);
	}


	//=====================================
	// GameItem
	//=====================================

	static void LoadGameItemSources()
	{
		// The array length follows GameItemDefine.m_ItemSrcPaths, and each slot is loaded from
		// Resources at the same index.
		m_GameItemSources = new GameObject[GameItemDefine.m_ItemSrcPaths.Length];
		for (int i=0; i<m_GameItemSources.Length; ++i)
		{
			m_GameItemSources[i] = Resources.Load(GameItemDefine.m_ItemSrcPaths[i], typeof(GameObject)) as GameObject;
		}
	}

	//=====================================
	// Effect
	//=====================================

	static void LoadStoryEffSources()
	{
		// Only allocates empty slots, one per story path. IssueStoryEff loads each prefab the
		// first time its index is requested.
		m_StoryEffSources = new GameObject[EffDefine.m_StoryEffSrcPaths.Length];
	}


	// Load BattleEffs from AssitBundleMgr
	public static void LoadBattleEffSources()
	{
		// Loads every battle effect eagerly, unlike the other effect families. If the Effs bundle
		// info is missing, the array stays full of nulls, and pools later built from it start from
		// null sources.
		m_BattleEffSources = new GameObject[EffDefine.m_EffSrcPaths.Length];
		AssetBundleManager.BundleInfo _bundleInfo = AssetBundleManager.GetBundleInfo("Effs.unity3d");
		if(_bundleInfo != null)
		{
			string _path = NetworkHelper.patchUrl + _bundleInfo.name;
			AssetBundle _effAssetBundle = AssetBundleManager.getAssetBundle(_path, _bundleInfo.version);
			
			for (int i=0; i<m_BattleEffSources.Length; ++i)
			{
				string _dstPath = EffDefine.m_EffSrcPaths[i];
				_dstPath = _dstPath.Replace("Effs/", string.Empty);
				
				m_BattleEffSources[i] = _effAssetBundle.Load(_dstPath, typeof(GameObject)) as GameObject;
			}
		}
		else
		{
			SDebug.Log("Error Get BundleInfo Error : Effs.unity3d");
		}
	}
	
	static void LoadEffSources()
	{
	}

	/// <summary>
	/// Switches the effect family to Lobby and sizes empty source slots to the lobby path table.
	/// </summary>
	static void LoadEffSourcesInLobbyScene()
	{
		m_EffectListT = EffectListT.Lobby;
		m_EffSources = new GameObject[EffDefine.m_LobbySceneEffSrcPaths.Length];
	}

	/// <summary>
	/// Switches the effect family to Town and sizes empty source slots to the town path table.
	/// </summary>
	static void LoadEffSourcesInTown()
	{
		// TownEffs
		m_EffectListT = EffectListT.Town;
		m_EffSources = new GameObject[EffDefine.m_TownEffSrcPaths.Length];
	}

	/// <summary>
	/// UIHelper.LoadPrefabUIEx writes the prefab into m_PlayerCardSource through the ref argument;
	/// the second ref output is discarded.
	/// </summary>
	static void LoadPlayerCardSource()
	{
		GameObject _tmpSrc = null;
		UIHelper.LoadPrefabUIEx(
			null, ref m_PlayerCardSource, ref _tmpSrc, 
			"UIs/__Basic/ObjectUI/", "PF_PlayerCard", "BasicUI.unity3d", false);
	}

	/// <summary>
	/// Same as the player card, but for the PF_NpcCard prefab.
	/// </summary>
	static void LoadNpcCardSource()
	{
		GameObject _tmpSrc = null;
		UIHelper.LoadPrefabUIEx(
			null, ref m_NpcCardSource, ref _tmpSrc, 
			"UIs/__Basic/ObjectUI/", "PF_NpcCard", "BasicUI.unity3d", false);
	}

	/// <summary>
	/// Builds one pool per hero source at the same index, sized by HeroDefine.m_HeroPoolSize and
	/// m_HeroReallocSize. Requires LoadHeroSources to have run first.
	/// </summary>
	public static void InitHero()
	{
		if (m_HeroSources == null)
		{
			Debug.LogError("Not Set HeroSources");
			return;
		}
		
		int _listLen = m_HeroSources.Length;
		
		m_HeroLists = new ObjectPool[_listLen];
		for (int i=0; i<m_HeroLists.Length; ++i)
		{
			m_HeroLists[i] = new ObjectPool();
		}
		
		for (int i=0; i<_listLen; ++i)
		{
			m_HeroLists[i].Init(m_HeroSources[i], HeroDefine.m_HeroPoolSize, HeroDefine.m_HeroReallocSize);
		}
	}

	/// <summary>
	/// Identical to InitHero except that it uses the town pool sizes.
	/// </summary>
	public static void InitHeroInTown()
	{
		if (m_HeroSources == null)
		{
			Debug.LogError("Not Set HeroSources");
			return;
		}
		
		int _listLen = m_HeroSources.Length;
		
		m_HeroLists = new ObjectPool[_listLen];
		for (int i=0; i<m_HeroLists.Length; ++i)
		{
			m_HeroLists[i] = new ObjectPool();
		}
		
		for (int i=0; i<_listLen; ++i)
		{
			m_HeroLists[i].Init(m_HeroSources[i], HeroDefine.m_TownHeroPoolSize, HeroDefine.m_TownHeroReallocSize);
		}
	}


	/// <summary>
	/// The job value is the pool index, and only its upper bound is checked. The name becomes the
	/// m_Objects key, and Dictionary.Add throws if another issued object already uses that name.
	/// Returns null when the pool yields nothing.
	/// </summary>
	public static GameObject IssueHero(EnumDefine.JobT jobT, string name)
	{
		int _srcIdx = (int)jobT;

		if (_srcIdx >= m_HeroSources.Length)
		{
			Debug.LogError("IssueHero::Not Found srcIdx: " + _srcIdx);
			return null;
		}
			
		GameObject _go = null;
		_go = m_HeroLists[_srcIdx].Pop();
		if (_go == null)
		{
			Debug.LogError("In use all Object: " + _srcIdx);
			return null;
		}
			
		_go.SendMessage("SetName", name);
		_go.SendMessage("SetId", _srcIdx);
			
		m_Objects.Add(name, _go);
		m_Heros.Add(_go);
		m_HeroScripts.Add(_go.GetComponent<_BaseHero>());
			
		return _go;
	}
	
	/// <summary>
	/// id must be the same index used at issue time. The steps are: unregister the name, remove the
	/// object from the hero lists, return its controller to the town or battle controller pool
	/// according to PlayHelper.IsTownMode, and finally push the object back into its own pool.
	/// </summary>
	public static void PayBackHero(int id, GameObject pbObj)
	{
		int _srcIdx = id;
		if (_srcIdx >= m_HeroSources.Length)
		{
			Debug.LogError("Not Found srcIdx: " + _srcIdx);
			return;
		}
		
		_BaseCharacter _BC = pbObj.GetComponent<_BaseCharacter>();
		m_Objects.Remove(_BC.GetName());
		// The script is removed only when the object is found, which keeps m_Heros and
		// m_HeroScripts in step.
		bool _isExist = m_Heros.Exists(obj=>(obj==pbObj));
		if (_isExist)
		{
			m_Heros.Remove(pbObj);
			m_HeroScripts.Remove(pbObj.GetComponent<_BaseHero>());
		}
		
		_BaseCtrl _ctrl = _BC.GetCtrl();
		if (_ctrl != null)
		{
			if (PlayHelper.IsTownMode())
			{
				CtrlManager.PayBackTownHeroCtrl(_ctrl.GetId(), _ctrl.gameObject);
			}
			else
			{
				CtrlManager.PayBackHeroCtrl(_ctrl.GetId(), _ctrl.gameObject);
			}
		}
		
		bool _isSuccess = m_HeroLists[_srcIdx].Push(pbObj);
		if (!_isSuccess)
		{
			Debug.LogError("Error PayBackHero : " + _srcIdx);
		}
	}

	public static void AddHeroTeamMonster(GameObject obj)
	{
		m_HeroTeamMons.Add(obj);
	}

	/// <summary>
	/// The monster id is resolved to its model index to pick the pool, but SetId receives the
	/// original monster id, so PayBackMon can resolve the same chain again. Unknown data returns
	/// null without logging. A missing model logs an error.
	/// </summary>
	public static GameObject IssueMon(int id, string name, EnumDefine.MonGrade monGrade)
	{
		MobListData _mobListData = FileManager.findMobListFromId(id);
		if (_mobListData == null) {
			return null;		
		}
		
		MobRefData _mobRefData = FileManager.findMobRefFromId(_mobListData.RefTbl);
		if (_mobRefData == null) {
			return null;		
		}
		
		int _srcIdx = _mobRefData.Modeling;
		if (!m_MonSources.ContainsKey(_srcIdx))
		{
			Debug.LogError("Not Found srcIdx: " + _srcIdx);
			return null;
		}
			
		GameObject _go = null;
		_go = m_MonLists[_srcIdx].Pop();
		if (_go == null)
		{
			Debug.LogError("In use all Object: " + _srcIdx);
			return null;
		}
			
		_go.SendMessage("SetName", name);
		_go.SendMessage("SetId", id);
		_go.SendMessage("SetGrade", monGrade);
		_go.SendMessage("SetStatus");
		
		m_Objects.Add(name, _go);
		// The grade decides the category list: OBJECT and STUFF have their own lists, and every
		// other grade goes to m_Monsters.
		if (monGrade == EnumDefine.MonGrade.OBJECT)
		{
			m_ObjMonsters.Add(_go);
		}
		else if (monGrade == EnumDefine.MonGrade.STUFF)
		{
			m_StuffMonsters.Add(_go);
		}
		else
		{
			m_Monsters.Add(_go);
		}
			
		// Checked after the grade branch, so a monster on layer 14 ends up in two lists.
		if (_go.layer == 14)
		{
			m_EliteBodyMons.Add(_go);
		}
			
		return _go;
	}

	/// <summary>
	/// monGrade must match the grade used at issue, otherwise the object stays in its original
	/// category list. Every BaseEff under the monster goes to FxManager.StopEff before its
	/// controller is returned and the monster is pushed into the model's pool.
	/// </summary>
	public static void PayBackMon(int id, GameObject pbObj, EnumDefine.MonGrade monGrade)
	{
		MobListData _mobListData = FileManager.findMobListFromId(id);
		if (_mobListData == null) {
			return;		
		}
		
		MobRefData _mobRefData = FileManager.findMobRefFromId(_mobListData.RefTbl);
		if (_mobRefData == null) {
			return;		
		}
		
		int _srcIdx = _mobRefData.Modeling;
		if (!m_MonSources.ContainsKey(_srcIdx))
		{
			Debug.LogError("Not Found srcIdx: " + _srcIdx);
			return;
		}

		BaseEff[] _subEffs = pbObj.GetComponentsInChildren<BaseEff>();
		for (int i=0; i<_subEffs.Length; ++i)
		{
			FxManager.StopEff(_subEffs[i].gameObject);
		}
		
		_BaseCharacter _BC = pbObj.GetComponent<_BaseCharacter>();
		m_Objects.Remove(_BC.GetName());

		bool _isExist = false;
		if (monGrade == EnumDefine.MonGrade.OBJECT)
		{
			_isExist = m_ObjMonsters.Exists(obj=>(obj==pbObj));
			if (_isExist)
			{
				m_ObjMonsters.Remove(pbObj);
			}
		}
		else if (monGrade == EnumDefine.MonGrade.STUFF)
		{
			_isExist = m_StuffMonsters.Exists(obj=>(obj==pbObj));
			if (_isExist)
			{
				m_StuffMonsters.Remove(pbObj);
			}
		}
		else
		{
			_isExist = m_Monsters.Exists(obj=>(obj==pbObj));
			if (_isExist)
			{
				m_Monsters.Remove(pbObj);
			}
		}

		// The layer-14 list and the hero-team list are checked regardless of grade.
		_isExist = m_EliteBodyMons.Exists(obj=>(obj==pbObj));
		if (_isExist)
		{
			m_EliteBodyMons.Remove(pbObj);
		}
		
		_isExist = m_HeroTeamMons.Exists(obj=>(obj==pbObj));
		if (_isExist)
		{
			m_HeroTeamMons.Remove(pbObj);
		}
		
		_BaseCtrl _ctrl = _BC.GetCtrl();
		if (_ctrl != null)
		{
			CtrlManager.PayBackMonCtrl(_ctrl.GetId(), _ctrl.gameObject);
		}
		
		bool _isSuccess = m_MonLists[_srcIdx].Push(pbObj);
		if (!_isSuccess)
		{
			Debug.LogError("Error PayBackMon : " + _srcIdx);
		}
	}

	/// <summary>
	/// grade selects the PetData and so the pool, but only the id is sent to the object. Callers
	/// must keep the grade to pay the pet back.
	/// </summary>
	public static GameObject IssuePet(int id, int grade, string name)
	{
		PetData _petData = FileManager.findPetData(id, grade);
		if (_petData == null) {
			return null;		
		}
		string _srcPath = _petData.Modeling;

		if (!m_PetSources.ContainsKey(_srcPath))
		{
			Debug.LogError("Not Found srcName: " + _srcPath);
			return null;
		}
			
		GameObject _go = null;
		_go = m_PetLists[_srcPath].Pop();
		if (_go == null)
		{
			Debug.LogError("In use all Object: " + _srcPath);
			return null;
		}

		_go.SendMessage("SetName", name);
		_go.SendMessage("SetId", id);
			
		m_Objects.Add(name, _go);
		m_Pets.Add(_go);
			
		return _go;
	}

	/// <summary>
	/// The transform is detached and reset before the model check, so it is reset even when the
	/// payback fails with "Not Found srcName".
	/// </summary>
	public static void PayBackPet(int id, int grade, GameObject pbObj)
	{
		PetData _petData = FileManager.findPetData(id, grade);
		if (_petData == null) {
			return;		
		}
		
		pbObj.transform.parent = null;
		pbObj.transform.localPosition = Vector3.zero;
		pbObj.transform.localRotation = Quaternion.identity;
		pbObj.transform.localScale = Vector3.one;
		
		string _srcPath = _petData.Modeling;
		if (!m_PetSources.ContainsKey(_srcPath))
		{
			Debug.LogError("Not Found srcName: " + _srcPath);
			return;
		}
		
		BaseEff[] _subEffs = pbObj.GetComponentsInChildren<BaseEff>();
		for (int i=0; i<_subEffs.Length; ++i)
		{
			FxManager.StopEff(_subEffs[i].gameObject);
		}
		
		// The pet's name and controller come from _BasePet, and the controller is returned
		// together with the grade.
		_BasePet _BC = pbObj.GetComponent<_BasePet>();
		m_Objects.Remove(_BC.GetName());
		
		bool _isExist = false;

		_isExist = m_Pets.Exists(obj=>(obj==pbObj));
		if (_isExist)
		{
			m_Pets.Remove(pbObj);
		}
		
		_BaseCtrl _ctrl = _BC.GetCtrl();
		if (_ctrl != null)
		{
			CtrlManager.PayBackPetCtrl(_ctrl.GetId(), grade, _ctrl.gameObject);
		}
		
		bool _isSuccess = m_PetLists[_srcPath].Push(pbObj);
		if (!_isSuccess)
		{
			Debug.LogError("Error PayBackMon : " + _srcPath);
		}
	}

	/// <summary>
	/// The bullet id is both the pool key and the value sent through SetId. The name must be unique
	/// among issued objects because of m_Objects.Add.
	/// </summary>
	public static GameObject IssueBullet(int id, string name)
	{
		int _srcIdx = id;
		if (!m_BulletSources.ContainsKey(id))
		{
			Debug.LogError("Not Found srcIdx: " + _srcIdx);
			return null;
		}
		
		GameObject _go = null;
		_go = m_BulletLists[_srcIdx].Pop();
		if (_go == null)
		{
			Debug.LogError("In use all Object: " + _srcIdx);
			return null;
		}
		
		_go.SendMessage("SetName", name);
		_go.SendMessage("SetId", id);
		
		m_Objects.Add(name, _go);
		
		return _go;
	}

	/// <summary>
	/// Unregisters the name, returns any controller to CtrlManager, then pushes the bullet back
	/// into the pool for that id.
	/// </summary>
	public static void PayBackBullet(int id, GameObject pbObj)
	{
		int _srcIdx = id;
		if (!m_BulletSources.ContainsKey(id))
		{
			Debug.LogError("Not Found srcIdx: " + _srcIdx);
			return;
		}
		
		_BaseBullet _BC = pbObj.GetComponent<_BaseBullet>();
		m_Objects.Remove(_BC.GetName());
		
		_BaseCtrl _ctrl = _BC.GetCtrl();
		if (_ctrl != null)
		{
			CtrlManager.PayBackBulletCtrl(_ctrl.GetId(), _ctrl.gameObject);
		}
		
		bool _isSuccess = m_BulletLists[_srcIdx].Push(pbObj);
		if (!_isSuccess)
		{
			Debug.LogError("Error PayBackBullet : " + _srcIdx);
		}
	}


	//=====================================
	// GameItem
	//=====================================

	public static void InitGameItem()
	{
		// Needs m_GameItemSources, and GameItemDefine.m_ItemPoolSizes must have at least as many
		// entries as there are sources.
		if (m_GameItemSources == null)
		{
			Debug.LogError("Not Set GameItemSources");
			return;
		}
		
		int _listLen = m_GameItemSources.Length;
		
		m_GameItemLists = new ObjectPool[_listLen];
		for (int i=0; i<m_GameItemLists.Length; ++i)
		{
			m_GameItemLists[i] = new ObjectPool();
		}
		
		for (int i=0; i<_listLen; ++i)
		{
			m_GameItemLists[i].Init(m_GameItemSources[i], GameItemDefine.m_ItemPoolSizes[i], 1);
		}
	}

	/// <summary>
	/// Only the upper bound of the id is checked, and m_GameItemSources must be set, because its
	/// Length is read.
	/// </summary>
	public static GameObject IssueGameItem(int id, string name)
	{
		int _srcIdx = id;
		if (_srcIdx >= m_GameItemSources.Length)
		{
			Debug.LogError("Not Found srcIdx: " + _srcIdx);
			return null;
		}

		GameObject _go = null;
		_go = m_GameItemLists[_srcIdx].Pop();
		if (_go == null)
		{
			Debug.LogError("In use all Object: " + _srcIdx);
			return null;
		}

		_go.SendMessage("SetName", name);
		_go.SendMessage("SetId", id);
		
		m_Objects.Add(name, _go);
		
		return _go;
	}
	
	/// <summary>
	/// Unregisters the item's name through _BaseGameItem and pushes the item back into the pool for
	/// that id.
	/// </summary>
	public static void PayBackGameItem(int id, GameObject pbObj)
	{
		int _srcIdx = id;
		if (_srcIdx >= m_GameItemSources.Length)
		{
			Debug.LogError("Not Found srcIdx: " + _srcIdx);
			return;
		}
		
		_BaseGameItem _BC = pbObj.GetComponent<_BaseGameItem>();
		m_Objects.Remove(_BC.GetName());
		bool _isSuccess = m_GameItemLists[_srcIdx].Push(pbObj);
		if (!_isSuccess)
		{
			Debug.LogError("Error PayBackGameItem : " + _srcIdx);
		}
	}


	//=====================================
	// Effect
	//=====================================
	
	public static void InitStoryEff()
	{
		// Creates uninitialized pools, one per story slot; IssueStoryEff initializes each on first
		// use. m_StoryEffSources must already be allocated by LoadStoryEffSources.
		m_StoryEffLists = new ObjectPool[m_StoryEffSources.Length];
		for (int i=0; i<m_StoryEffLists.Length; ++i)
		{
			m_StoryEffLists[i] = new ObjectPool();
		}
	}

	/// <summary>
	/// Setting Min, which has the same value as Battle, makes IssueEff and PayBackEff use the
	/// battle arrays from this point on.
	/// </summary>
	public static void InitBattleEff()
	{
		if (m_BattleEffSources == null)
		{
			Debug.LogError("Not Set BattleEffSources");
			return;
		}
		
		int _listLen = m_BattleEffSources.Length;
		
		m_BattleEffLists = new ObjectPool[_listLen];
		for (int i=0; i<m_BattleEffLists.Length; ++i)
		{
			m_BattleEffLists[i] = new ObjectPool();
		}
		
		m_EffectListT = EffectListT.Min;
	}

	/// <summary>
	/// Creates one uninitialized pool per lobby effect slot. m_EffSources must already be sized by
	/// LoadEffSourcesInLobbyScene.
	/// </summary>
	public static void InitEffInLobbyScene()
	{		
		int _listLen = m_EffSources.Length;
		
		m_EffLists = new ObjectPool[_listLen];
		for (int i=0; i<m_EffLists.Length; ++i)
		{
			m_EffLists[i] = new ObjectPool();
		}		
	}

	/// <summary>
	/// Creates one uninitialized pool per town effect slot, after LoadEffSourcesInTown has sized
	/// m_EffSources.
	/// </summary>
	public static void InitEffInTown()
	{		
		int _listLen = m_EffSources.Length;
		
		m_EffLists = new ObjectPool[_listLen];
		for (int i=0; i<m_EffLists.Length; ++i)
		{
			m_EffLists[i] = new ObjectPool();
		}		
	}

	public static GameObject IssueStoryEff(int effId)
	{
		int _srcIdx = effId;;
		if (_srcIdx >= m_StoryEffSources.Length)
		{
			Debug.LogError("Not Found srcIdx: " + _srcIdx);
			return null;
		}
		GameObject _go = null;

		// On first use of an index, the prefab is loaded from the Effs bundle with "Effs/"
		// stripped. The pool is then initialized with the size from m_StoryEffPoolSizes at that
		// index and 0 as its last argument.
		if (!m_StoryEffLists[_srcIdx].IsInit())
		{
			AssetBundleManager.BundleInfo _bundleInfo = AssetBundleManager.GetBundleInfo("Effs.unity3d");
			if(_bundleInfo != null)
			{
				string _path = NetworkHelper.patchUrl + _bundleInfo.name;
				AssetBundle _effAssetBundle = AssetBundleManager.getAssetBundle(_path, _bundleInfo.version);
				
				string _dstPath = EffDefine.m_StoryEffSrcPaths[_srcIdx];
				_dstPath = _dstPath.Replace("Effs/", string.Empty);
				
				m_StoryEffSources[_srcIdx] = _effAssetBundle.Load(_dstPath, typeof(GameObject)) as GameObject;
			}
			else
			{
				SDebug.Log("Error Get BundleInfo Error : Effs.unity3d");
			}
			m_StoryEffLists[_srcIdx].Init(m_StoryEffSources[_srcIdx], EffDefine.m_StoryEffPoolSizes[_srcIdx], 0);			
		}

		_go = m_StoryEffLists[_srcIdx].Pop();
		
		if (_go == null)
		{
			Debug.LogError("In use all Object: " + _srcIdx);
			return null;
		}

		_go.SendMessage("SetId", effId);
		
		return _go;
	}


	/// <summary>
	/// For Lobby or Town, the path and pool size both come from that family's tables at effId. For
	/// example, in Town with effId 2, the effect loads m_TownEffSrcPaths[2] into a pool of
	/// m_TownEffPoolSizes[2] on its first issue.
	/// </summary>
	public static GameObject IssueEff(int effId)
	{
		if (m_EffectListT == EffectListT.Battle)
		{
			return IssueBattleEff(effId);
		}

		int _srcIdx = effId;
		if (_srcIdx >= m_EffSources.Length)
		{
			Debug.LogError("Not Found srcIdx: " + _srcIdx);
			return null;
		}

		GameObject _go = null;

		if (!m_EffLists[_srcIdx].IsInit())
		{
			string _effSrcLink = string.Empty;
			int _poolSize = 0;

			if (m_EffectListT == EffectListT.Battle)
			{
				_effSrcLink = EffDefine.m_EffSrcPaths[_srcIdx];
				_poolSize = EffDefine.m_EffPoolSizes[_srcIdx];
			}
			else if (m_EffectListT == EffectListT.Lobby)
			{
				_effSrcLink = EffDefine.m_LobbySceneEffSrcPaths[_srcIdx];
				_poolSize = EffDefine.m_LobbySceneEffPoolSizes[_srcIdx];
			}
			else if (m_EffectListT == EffectListT.Town)
			{
				_effSrcLink = EffDefine.m_TownEffSrcPaths[_srcIdx];
				_poolSize = EffDefine.m_TownEffPoolSizes[_srcIdx];
			}

			AssetBundleManager.BundleInfo _bundleInfo = AssetBundleManager.GetBundleInfo("Effs.unity3d");
			if(_bundleInfo != null)
			{
				string _path = NetworkHelper.patchUrl + _bundleInfo.name;
				AssetBundle _effAssetBundle = AssetBundleManager.getAssetBundle(_path, _bundleInfo.version);
				
				string _dstPath = _effSrcLink;
				_dstPath = _dstPath.Replace("Effs/", string.Empty);
				
				m_EffSources[_srcIdx] = _effAssetBundle.Load(_dstPath, typeof(GameObject)) as GameObject;
			}
			else
			{
				SDebug.Log("Error Get BundleInfo Error : Effs.unity3d");
			}
			m_EffLists[_srcIdx].Init(m_EffSources[_srcIdx], _poolSize, 0);			
		}

		_go = m_EffLists[_srcIdx].Pop();

		if (_go == null)
		{
			Debug.LogError("In use all Object: " + _srcIdx);
			return null;
		}
		// Detached from any parent, so each issued effect starts at the scene root.
		_go.transform.parent = null;

		_go.SendMessage("SetId", effId);
		
		return _go;
	}
	
	/// <summary>
	/// The battle sources are already loaded, so first use only initializes the pool with
	/// m_EffPoolSizes at this index.
	/// </summary>
	static GameObject IssueBattleEff(int effId)
	{
		int _srcIdx = effId;
		if (_srcIdx >= m_BattleEffSources.Length)
		{
			Debug.LogError("Not Found srcIdx: " + _srcIdx);
			return null;
		}

		GameObject _go = null;

		if (!m_BattleEffLists[_srcIdx].IsInit())
		{
			string _effSrcLink = string.Empty;
			int _poolSize = 0;
			
			_effSrcLink = EffDefine.m_EffSrcPaths[_srcIdx];
			_poolSize = EffDefine.m_EffPoolSizes[_srcIdx];

			m_BattleEffLists[_srcIdx].Init(m_BattleEffSources[_srcIdx], _poolSize, 0);			
		}

		_go = m_BattleEffLists[_srcIdx].Pop();

		if (_go == null)
		{
			Debug.LogError("In use all Object: " + _srcIdx);
			return null;
		}
		_go.transform.parent = null;

		_go.SendMessage("SetId", effId);
		
		return _go;
	}

	/// <summary>
	/// Detaches the effect before pushing it back into its story pool.
	/// </summary>
	public static void PayBackStoryEff(int effId, GameObject pbObj)
	{
		int _srcIdx = effId;
		
		if (_srcIdx >= m_StoryEffSources.Length)
		{
			Debug.LogError("Not Found srcIdx: " + _srcIdx);
			return;
		}
		
		pbObj.transform.parent = null;
		
		bool _isSuccess = m_StoryEffLists[_srcIdx].Push(pbObj);
		if (!_isSuccess)
		{
			Debug.LogError("Error PayBackStoryEff : " + _srcIdx);
		}		
	}

	/// <summary>
	/// Must run under the same m_EffectListT as the matching IssueEff. If the family changed in
	/// between, the index is checked and pushed against a different set of pools.
	/// </summary>
	public static void PayBackEff(int effId, GameObject pbObj)
	{
		if (m_EffectListT == EffectListT.Battle)
		{
			PayBackBattleEff(effId, pbObj);
			return;	
		}

		int _srcIdx = effId;
		if (_srcIdx >= m_EffSources.Length)
		{
			Debug.LogError("Not Found srcIdx: " + _srcIdx);
			return;
		}

		pbObj.transform.parent = null;

		bool _isSuccess = m_EffLists[_srcIdx].Push(pbObj);
		if (!_isSuccess)
		{
			Debug.LogError("Error PayBackEff : " + _srcIdx);
		}
	}

	/// <summary>
	/// Detaches the effect and returns it to the battle pool at effId.
	/// </summary>
	static void PayBackBattleEff(int effId, GameObject pbObj)
	{
		int _srcIdx = effId;
		if (_srcIdx >= m_BattleEffSources.Length)
		{
			Debug.LogError("Not Found srcIdx: " + _srcIdx);
			return;
		}
		
		pbObj.transform.parent = null;
		
		bool _isSuccess = m_BattleEffLists[_srcIdx].Push(pbObj);
		if (!_isSuccess)
		{
			Debug.LogError("Error PayBackBattleEff : " + _srcIdx);
		}
	}



	//=====================================
	// UI Equipment
	//=====================================

	public static void InitPlayerCard()
	{
		// Builds the pool with Init(source, 5, 5), only when LoadPlayerCardSource has produced a
		// source.
		if (m_PlayerCardSource == null)
		{
			Debug.LogError("Not Set PlayerCard Source");
			return;
		}
		
		m_PlayerCardPool = new ObjectPool();
		m_PlayerCardPool.Init(m_PlayerCardSource, 5, 5);
	}

	/// <summary>
	/// The card is parented under parentObj and its local transform is reset, so it sits at the
	/// parent's origin with unit scale. parentObj must be non-null.
	/// </summary>
	public static GameObject IssuePlayerCard(GameObject parentObj)
	{
		GameObject _ret = m_PlayerCardPool.Pop();
		if (_ret == null)
		{
			Debug.LogError("In use all PlayerCard");
			return null;
		}

		_ret.transform.parent = parentObj.transform;
		_ret.transform.localPosition = Vector3.zero;
		_ret.transform.localRotation = Quaternion.identity;
		_ret.transform.localScale = Vector3.one;
		
		return _ret;
	}

	/// <summary>
	/// Unparents the card before pushing it, so pooled cards are not left under UI objects that may
	/// be destroyed.
	/// </summary>
	public static void PayBackPlayerCard(GameObject pbObj)
	{
		pbObj.transform.parent = null;
  
		bool _isSuccess = m_PlayerCardPool.Push(pbObj);
		if (!_isSuccess)
		{
			Debug.LogError("Error PayBackPalyerCard");
		}
	}

	/// <summary>
	/// Builds the pool with Init(source, 2, 1) when the NPC card prefab has loaded.
	/// </summary>
	public static void InitNpcCard()
	{
		if (m_NpcCardSource == null)
		{
			Debug.LogError("Not Set NpcCard Source");
			return;
		}
		
		m_NpcCardPool = new ObjectPool();
		m_NpcCardPool.Init(m_NpcCardSource, 2, 1);
	}

	/// <summary>
	/// Same as IssuePlayerCard, but draws from the NPC card pool.
	/// </summary>
	public static GameObject IssueNpcCard(GameObject parentObj)
	{
		GameObject _ret = m_NpcCardPool.Pop();
		if (_ret == null)
		{
			Debug.LogError("In use all NpcCard");
			return null;
		}

		_ret.transform.parent = parentObj.transform;
		_ret.transform.localPosition = Vector3.zero;
		_ret.transform.localRotation = Quaternion.identity;
		_ret.transform.localScale = Vector3.one;
		
		return _ret;
	}

	/// <summary>
	/// Unparents the card and returns it to the NPC card pool.
	/// </summary>
	public static void PayBackNpcCard(GameObject pbObj)
	{
		pbObj.transform.parent = null;
  
		bool _isSuccess = m_NpcCardPool.Push(pbObj);
		if (!_isSuccess)
		{
			Debug.LogError("Error PayBackNpcCard");
		}
	}
}
