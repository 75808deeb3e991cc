/*
 * Keeps pooled hero and monster GameObjects for UI scenes and hands out instances by name. Each
 * prefab is loaded the first time it is asked for. Heroes use fixed arrays indexed by job type,
 * built in Init. Monsters use dictionaries keyed by the model index found through the mob list and
 * mob reference tables, so monster ids that share a model also share one pool. IssueHero and
 * IssueMon pop an instance, send it its name and id, and register it in the name lookup and a
 * list; PayBackHero and PayBackMon undo each step and push the instance back.
 */
using UnityEngine;
using System.Collections.Generic;


public static class ObjectManagerInUI
{

	/// <summary>
	/// Keyed by the model index (MobRefData.Modeling), not by monster id; a value can be null when
	/// the monster bundle info was not found.
	/// </summary>
	private static  Dictionary<int, GameObject>	m_MonSources = new Dictionary<int, GameObject>();
	/// <summary>
	/// One pool per model index; LoadMonSource adds its key together with the m_MonSources entry,
	/// and Init and Clean clear both dictionaries together.
	/// </summary>
	private	static Dictionary<int, ObjectPool> 	m_MonLists = new Dictionary<int, ObjectPool>();
	
	private static	int						m_UidCount;
	private static	int						m_MonUidCount;
		
	public static	GameObject				m_MainCamObj;
	public static	GameObject				m_MainCam;

	/// <summary>
	/// Per-job prefab cache indexed by (int)JobT; null until Init runs and again after Clean, and
	/// each slot stays null until LoadHeroSources fills it.
	/// </summary>
	private 		static GameObject[]			m_HeroSources = null;
	/// <summary>
	/// Pools parallel to m_HeroSources, using the same job index.
	/// </summary>
	private 		static ObjectPool[]			m_HeroLists = null;

		// Name inApp : Object Instance List
	private static Dictionary<string, GameObject> m_Objects = new Dictionary<string, GameObject>();
	public static List<GameObject>  m_Heros = new List<GameObject>();
	public static List<GameObject>  m_Monsters = new List<GameObject>();
	public static List<GameObject>  m_ObjMonsters = new List<GameObject>();	// 오브젝트로 변질된 넘들. 파워 사용하면 오브젝트가 된다.

	/// <summary>
	/// Pre-increments, so the first id after Init or Clean is 1.
	/// </summary>
	public static int GetUid() 		{ return ++m_UidCount; }
	public static int GetMonUid() 	{ return ++m_MonUidCount; }	// unique no.

	public static void Init()
	{
	    m_UidCount = 0;

		m_MainCamObj = GameObject.FindWithTag("MainCamObj");
		m_MainCam    = GameObject.FindWithTag("MainCamera");

	
		// Must run before any IssueHero or PayBackHero call, since both index these arrays
		// directly.
		InitAllocHero();
		
		m_MonSources.Clear();
		m_MonLists.Clear();

		m_Objects.Clear();
		m_Heros.Clear();
		m_Monsters.Clear();
		m_ObjMonsters.Clear();
	}
	/// <summary>
	/// Monster pools get Clean called on them before their dictionaries are emptied, while hero
	/// pool slots are only nulled and m_HeroSources is dropped, so Init is needed again before
	/// heroes can be issued.
	/// </summary>
	public static void Clean()
	{
        m_UidCount = 0;
		m_MainCamObj = null;
		m_MainCam = null;
			
		m_Objects.Clear();
		m_Heros.Clear();
		m_Monsters.Clear();
		m_ObjMonsters.Clear();
		
		m_HeroSources = null;
		if(m_HeroLists!=null)
		{
			for(int i=0;i<m_HeroLists.Length;i++)
			{
				m_HeroLists[i] = null;
			}
		}

		foreach(KeyValuePair<int, ObjectPool> obAInfo in m_MonLists)
		{
			ObjectPool pool = (ObjectPool)obAInfo.Value;
			pool.Clean();
		}
		m_MonLists.Clear();
		m_MonSources.Clear();
	}
	

	/// <summary>
	/// Returns null for names never issued or already paid back.
	/// </summary>
	public static GameObject FindObject(string name)
	{
			// Name inApp
		if(m_Objects.ContainsKey( name ))
			return m_Objects[name];
		
		return null;
	}

    /// <summary>
    /// Makes one null prefab slot and one empty pool per entry of HeroDefine.m_UIHeroSrcPaths; a
    /// pool is initialized only when its prefab is first loaded.
    /// </summary>
    private static void InitAllocHero()
    {
        m_HeroSources = new GameObject[HeroDefine.m_UIHeroSrcPaths.Length];
        for (int i = 0; i < HeroDefine.m_UIHeroSrcPaths.Length; ++i)
        {
            m_HeroSources[i] = null;
        }

        //--- hero pools
        m_HeroLists = new ObjectPool[ m_HeroSources.Length ];
        for(int i=0;i<m_HeroLists.Length;++i)
        {
            m_HeroLists[i] = new ObjectPool();
        }
    }
    /// <summary>
    /// Loads the prefab from Resources and initializes the job's pool only while the slot is null,
    /// so later calls for a loaded job do nothing.
    /// </summary>
    private static void LoadHeroSources(EnumDefine.JobT jobT)
    {
        if (m_HeroSources[(int)(jobT)] == null)
        {
            m_HeroSources[(int)jobT] = Resources.Load(HeroDefine.m_UIHeroSrcPaths[(int)jobT], typeof(GameObject)) as GameObject;
            m_HeroLists[(int)jobT].Init(m_HeroSources[(int)(jobT)], HeroDefine.m_HeroPoolSize, HeroDefine.m_HeroReallocSize);
        }
    }

    /// <summary>
    /// count only sets the pool size on the first load of a model; if that model index is already
    /// cached, the call returns without changes, and unknown ids log an error and load nothing.
    /// </summary>
    public static void LoadMonSource(int id, int count)
    {
        MobListData mtmpData = FileManager.findMobListFromId(id);
        if (mtmpData == null)
        {
            Debug.LogError("Invalid Monster ID: " + id);
            return;
        }
        MobRefData mtrefData = FileManager.findMobRefFromId(mtmpData.RefTbl);
        if (mtrefData == null)
        {
            Debug.LogError("Invalid Monster RefID: " + mtmpData.RefTbl);
            return;
        }

    

        int 		srcIdx = mtrefData.Modeling;
        if(m_MonSources.ContainsKey(srcIdx))
            return;
        
		GameObject src = null;

		// Every monster model comes from one asset bundle, fetched from the patch URL at the
		// version listed in its bundle info.
		AssetBundleManager.BundleInfo binfo = AssetBundleManager.GetBundleInfo("Monsters.unity3d");
		if(binfo!=null)
		{
			string url = NetworkHelper.patchUrl + binfo.name;
			AssetBundle dbundle = AssetBundleManager.getAssetBundle(url, binfo.version);

			string path = MonsterDefine.m_MonSrcPaths[srcIdx];
			// The "Monsters/" prefix is removed before the bundle lookup, so a table path
			// "Monsters/A" is loaded as "A".
			path = path.Replace("Monsters/", string.Empty);
		
			src = dbundle.Load(path, typeof(GameObject)) as GameObject;		
		}
		else
		{
			SDebug.Log("Error Get BundleInfo Error : Monsters.unity3d");
		}
        
        
        
        
        // Registered even when src is null, so the ContainsKey check above stops later load
        // attempts for this model.
        m_MonSources.Add(srcIdx, src);
        ObjectPool monPool = new ObjectPool();
        monPool.Init(src, count, 1);
        m_MonLists.Add(srcIdx, monPool);
    }

	/// <summary>
	/// The hero receives its job index as its id, which PayBackHero expects back. Dictionary.Add
	/// throws if a live object already uses the same name.
	/// </summary>
	public static GameObject IssueHero(EnumDefine.JobT jobT, string name)
    {
        int srcIdx =(int)jobT;
		if(m_HeroSources[srcIdx]==null)
		{
            LoadHeroSources(jobT);
		}

		GameObject obj = null;
		// A null from Pop is treated as having no free instance left.
		obj = m_HeroLists[srcIdx].Pop();
		if(obj==null)
		{
			Debug.LogError("In use all Object: " + srcIdx);
			return null;
		}

		
		// Name in app
		obj.SendMessage("SetName",(object)name);
		obj.SendMessage("SetId",(int)srcIdx);




		m_Objects.Add( name, obj);
		m_Heros.Add( obj);

		return obj;
	}
	/// <summary>
	/// id must be the job index sent to the hero through SetId; only the upper bound is checked.
	/// </summary>
	public static void PayBackHero(int id, GameObject pbObj)
	{
	    int srcIdx = id;
		if(srcIdx>=m_HeroSources.Length)
		{
			Debug.LogError("Not Found srcIdx: " + srcIdx);
			return;
		}
        // The name is read from the component while the object is still registered, before it goes
        // back to the pool.
        _BaseCharacter character = pbObj.GetComponent<_BaseCharacter>();

		// Name inApp
		m_Objects.Remove( character.GetName() );




		
		bool bFind = m_Heros.Exists(obj => obj == pbObj);
		
		if(bFind)
			m_Heros.Remove(pbObj);

        // Any attached controller is returned through CtrlManager before the hero itself is
        // pushed.
        _BaseCtrl ctrl = character.GetCtrl();
        if (ctrl != null)
        {
            CtrlManager.PayBackHeroCtrl(ctrl.GetId(), ctrl.gameObject);
        }
		
		bool bPush = m_HeroLists[srcIdx].Push(pbObj);
		if(!bPush)
		{
			Debug.LogError("Error PayBackHero : " + srcIdx);
		}

	
	}


    /// <summary>
    /// Follows the same id, mob list, mob reference, model index chain as LoadMonSource; a missing
    /// table row gives false.
    /// </summary>
    public static bool IsLoadedMonSource(int id)
    {
        MobListData mtmpData = FileManager.findMobListFromId(id);
        if (mtmpData == null)
        {
            return false;
        }
        MobRefData mtrefData = FileManager.findMobRefFromId(mtmpData.RefTbl);
        if (mtrefData == null)
        {
            return false;
        }

        int 		srcIdx = mtrefData.Modeling;
        if(m_MonSources.ContainsKey(srcIdx))
            return true;
		
		return false;
    }
	/// <summary>
	/// Missing table rows return null without logging, and an unloaded model is loaded with a pool
	/// size of 1. Unlike a hero, the monster receives its monster id rather than its model index,
	/// so PayBackMon can repeat the table lookup.
	/// </summary>
	public static GameObject IssueMon(int id, string name, bool bObjMon = false)
	{
		
		// Search Cache
		MobListData mtmpData = FileManager.findMobListFromId(id);
		if(mtmpData == null)
		{
			return null;
		}
		MobRefData mtrefData = FileManager.findMobRefFromId(mtmpData.RefTbl);
		if(mtrefData == null)
		{
			return null;
		}


		int 		srcIdx = mtrefData.Modeling;
		if(!m_MonSources.ContainsKey(srcIdx))
		{
            LoadMonSource(id, 1);
		}

		GameObject obj = null;
		obj = m_MonLists[srcIdx].Pop();
		if(obj==null)
		{
			Debug.LogError("In use all Object: " + srcIdx);
			return null;
		}

		
		// Name in app
		obj.SendMessage("SetName",(object)name);
		obj.SendMessage("SetId",(int)id);
        obj.SendMessage("SetStatus");

		m_Objects.Add( name, obj);

		// bObjMon picks the list that tracks the instance, and PayBackMon must get the same flag
		// to remove it from that list.
		if(bObjMon)
			m_ObjMonsters.Add(obj);
		else
			m_Monsters.Add(obj);
		
		return obj;
	}

	/// <summary>
	/// Resolves the model index from id the same way IssueMon does; if that model was never loaded,
	/// it logs an error and returns without touching the object.
	/// </summary>
	public static void PayBackMon(int id, GameObject pbObj, bool bObjMon = false)
	{

		
		// Search Cache
		MobListData mtmpData = FileManager.findMobListFromId(id);
		if(mtmpData == null)
		{
			return;
		}
		MobRefData mtrefData = FileManager.findMobRefFromId(mtmpData.RefTbl);
		if(mtrefData == null)
		{
			return;
		}
		
		int srcIdx = mtrefData.Modeling;
		if(!m_MonSources.ContainsKey(srcIdx))
		{
			Debug.LogError("Not Found srcIdx: " + srcIdx);
			return;
		}

		
		_BaseCharacter character = pbObj.GetComponent<_BaseCharacter>();

		// Name inApp
		m_Objects.Remove( character.GetName() );
		
		if(bObjMon)
		{
			bool bFind = m_ObjMonsters.Exists(obj => obj == pbObj);
			if(bFind)
				m_ObjMonsters.Remove(pbObj);
		}
		else
		{
			bool bFind = m_Monsters.Exists(obj => obj == pbObj);
			if(bFind)
				m_Monsters.Remove(pbObj);
		}

        _BaseCtrl ctrl = character.GetCtrl();
        if (ctrl != null)
        {
            CtrlManager.PayBackMonCtrl(ctrl.GetId(), ctrl.gameObject);
        }
		
		bool bPush = m_MonLists[srcIdx].Push(pbObj);
		if(!bPush)
		{
			Debug.LogError("Error PayBackMon : " + srcIdx);
		}
	}
}
