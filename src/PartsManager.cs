/*
 * Builds a hero's look for the UI by merging skinned mesh parts into one SkinnedMeshRenderer on
 * the hero's animated child, and by copying weapon meshes onto the hero's weapon nodes. Part
 * prefabs are loaded on demand from per-job asset bundles and cached in per-job arrays that Init
 * sizes from the file tables. AddParts takes explicit part ids, while RefreshPartsVisual reads the
 * hero's equipped ids and fills empty slots with default items. Both instantiate each part,
 * collect its meshes, materials and bones, destroy the copy, then replace the renderer. Init must
 * run before any part is loaded.
 */
using System.Collections.Generic;
using UnityEngine;

public static class PartsManager
{
	#region Member Variables

	/// <summary>
	/// One array per job type, indexed by the Count field of PartsJobSrcData; entries stay null
	/// until GetPartsSource loads them.
	/// </summary>
	private static List<GameObject[]>	m_PartsSources  = new List<GameObject[]>();

	/// <summary>
	/// Makes repeated Init calls keep the cache; CleanForReload resets it so the next Init rebuilds
	/// the arrays.
	/// </summary>
	private static bool					m_bInit			= false;
	/// <summary>
	/// Only stored and returned by the preview accessors.
	/// </summary>
	private static bool					m_bPrevie		= false;

	#endregion	// Member Variables





	#region Public Methods

	/// <summary>
	/// Drops the arrays entirely, so Init must run again before any part lookup.
	/// </summary>
	public static void CleanForReload()
	{
		m_bInit = false;
		m_PartsSources.Clear();
	}





	public static void Init()
	{
		if (m_bInit == true)
			return;

		m_bInit = true;
		m_PartsSources.Clear();

		for (int jobT = 0; jobT < (int)EnumDefine.JobT.Max; ++jobT)
		{
			int		maxPartsId	= FileManager.GetNumPartsJobSrcFromId((EnumDefine.JobT)jobT);



			m_PartsSources.Add(new GameObject[maxPartsId]);

			for (int partsId = 0; partsId < maxPartsId; ++partsId)
			{
				m_PartsSources[jobT][partsId] = null;
			}
		}
	}

	
	/// <summary>
	/// Empties the cached prefabs but keeps the arrays, so it relies on Init having built an array
	/// for every job; later lookups load again from the bundles.
	/// </summary>
	public static void Clean()
	{
		SDebug.Log("----- PartsManager.Clean()");
		for (int jobT = 0; jobT < (int)EnumDefine.JobT.Max; ++jobT)
		{
			int		maxPartsId	= FileManager.GetNumPartsJobSrcFromId((EnumDefine.JobT)jobT);


			for (int partsId = 0; partsId < maxPartsId; ++partsId)
			{
				m_PartsSources[jobT][partsId] = null;
			}
		}
	}



	/// <summary>
	/// partsIds is indexed by slot: index 0 goes to AddWeapon and indices 1 to PartsT.Max - 1 are
	/// skinned parts, so the array needs at least PartsT.Max entries. If a part has no matching
	/// SkinnedMeshRenderer, it returns false before the hero's renderer is replaced.
	/// </summary>
	public static bool AddParts(GameObject hero, EnumDefine.JobT jobT, int[] partsIds)
	{
		Animation ani = hero.GetComponentInChildren<Animation>();
		if (ani == null)
		{
			Debug.LogError("Not Found Animation Comp in Hero.");
			return false;
		}



		// The object holding the Animation receives the combined renderer, and bones are looked up
		// beneath it.
		GameObject head = ani.gameObject;

		List<CombineInstance> 	combineListAll = new List<CombineInstance>();
		List<Material> 			matListAll     = new List<Material>();
		List<Transform>			tfListAll      = new List<Transform>();


		// GetComponentsInChildren includes head itself, so a bone with head's name maps to head.
		Transform[] tfs = head.GetComponentsInChildren<Transform>();
		for (int i = 1; i < (int)EnumDefine.PartsT.Max; ++i)
		{
			int partsId = partsIds[i];



            PartsJobSrcData pData = FileManager.findPartsJobSrcFromId(jobT, partsId);
			// Each part is read from a temporary copy of the cached prefab, which is destroyed at
			// the end of this iteration.
			GameObject temp = (GameObject)GameObject.Instantiate(GetPartsSource((int)jobT, pData.Count));

			SkinnedMeshRenderer smr = FindPartsMesh(temp, (EnumDefine.PartsT)i);
			if (smr == null)
			{
				Debug.LogError("Not Found Parts SkinnedMeshRenderer");
				return false;
			}



			// Materials are appended in part order and each submesh gets its own CombineInstance,
			// so with one material per submesh the lists line up; a part with 2 submeshes adds
			// subMeshIndex 0 and 1 and its 2 materials.
			matListAll.AddRange(smr.materials);
			for (int k = 0; k < smr.sharedMesh.subMeshCount; ++k)
			{
				CombineInstance combineInst;
				combineInst			= new CombineInstance();
				combineInst.mesh	= smr.sharedMesh;
				combineInst.subMeshIndex	= k;
				combineListAll.Add(combineInst);
			}


			
			// Each part bone is matched by name to the hero's transforms, the first match wins,
			// and a name with no match adds nothing.
			for (int k = 0; k < smr.bones.Length; ++k)
			{
				for (int j = 0; j < tfs.Length; ++j)
				{
					if (tfs[j].name != smr.bones[k].name)
						continue;

					tfListAll.Add(tfs[j]);
					break;
				}
			}



			GameObject.DestroyImmediate(temp);
		}













		// A GameObject holds only one renderer, so the old one is removed before a fresh
		// SkinnedMeshRenderer is added.
		SkinnedMeshRenderer skin = head.GetComponent<SkinnedMeshRenderer>();
		if (skin != null)
		{
			GameObject.DestroyImmediate(skin);
		}
		skin = head.AddComponent<SkinnedMeshRenderer>();
		skin.sharedMesh	= new Mesh();
		// mergeSubMeshes false keeps one submesh per CombineInstance to match its material, and
		// useMatrices false combines vertices without applying transforms.
		skin.sharedMesh.CombineMeshes(combineListAll.ToArray(), false, false);
		skin.bones 		= tfListAll.ToArray();
		skin.materials	= matListAll.ToArray();

		AddWeapon(hero, jobT, partsIds[0]);
		hero.SendMessage("RefreshMaterialInfo");



		return true;
	}
	public static bool GetPreviewMode()
	{
		return m_bPrevie;
	}
	public static void SetPreviewMode(bool ispreview)
	{
		m_bPrevie = ispreview;
	}

	/// <summary>
	/// Removes every MeshRenderer under head, then copies the prefab's renderers named "WP_0" and
	/// "WP_1" onto nodes[0] and nodes[1]. The prefab must have exactly as many MeshRenderers as the
	/// hero has weapon nodes.
	/// </summary>
	private static bool AddWeapon(GameObject hero, EnumDefine.JobT jobT, int partsId)
	{
		_BaseHero _hero = hero.GetComponent<_BaseHero>();
		if (_hero == null)
		{
			Debug.LogError("Not Found _BaseHero");
			return false;
		}

		Animation ani = hero.GetComponentInChildren<Animation>();
		if (ani == null)
		{
			Debug.LogError("Not Found Animation Comp in Hero.");
			return false;
		}

		PartsJobSrcData partsData = FileManager.findPartsJobSrcFromId(jobT, partsId);
		GameObject head = ani.gameObject;
		GameObject[] nodes = _hero.GetWeaponNodes();
		
		
		
		
		GameObject temp = (GameObject)GameObject.Instantiate(GetPartsSource((int)jobT, partsData.Count));

		// Current weapons are destroyed before the count check below, so a false return leaves the
		// hero without a weapon.
		MeshRenderer[] curMrs = head.GetComponentsInChildren<MeshRenderer>();
		for(int i=0;i<curMrs.Length;++i)
		{
			GameObject.DestroyImmediate(curMrs[i].gameObject);
		}
		
		MeshRenderer[] wMrs = temp.GetComponentsInChildren<MeshRenderer>();
		
		if(wMrs.Length!=nodes.Length)
		{
			Debug.LogError("Not Matched: wMrs, nodes");
			return false;
		}

		GameObject weapon = null;
		for(int i=0;i<wMrs.Length;++i)
		{
			if(wMrs[i].name=="WP_0")
			{
				// Instantiated at the origin, then parented, and its local position and rotation
				// are reset below so it sits exactly on the node.
				weapon = (GameObject)GameObject.Instantiate(wMrs[i].gameObject, Vector3.zero, Quaternion.identity);
				weapon.transform.parent = nodes[0].transform;
			}
			if(wMrs[i].name=="WP_1")
			{
				weapon = (GameObject)GameObject.Instantiate(wMrs[i].gameObject, Vector3.zero, Quaternion.identity);
				weapon.transform.parent = nodes[1].transform;
			}
			
			weapon.transform.localPosition = Vector3.zero;
			weapon.transform.localRotation = Quaternion.identity;
		}
		GameObject.DestroyImmediate(temp);

		return true;
	}


	/// <summary>
	/// Rebuilds the combined body mesh as AddParts does, but from the hero's equipped ids. An empty
	/// slot (-1) falls back to a default: the weapon slot is skipped, Hs uses 1001, Hh uses item
	/// 200 plus the hair index (hair index 3 gives item 203), and other slots use base item 1. If
	/// the fallback item row is missing, that slot is left out of the mesh.
	/// </summary>
	static public bool RefreshPartsVisual(GameObject hero)
	{
		_BaseHero _hero = hero.GetComponent<_BaseHero>();
		if (_hero == null)
		{
			Debug.LogError("Not Found _BaseHero");
			return false;
		}
		Animation animation = hero.GetComponentInChildren<Animation>();
		if (animation == null)
		{
			Debug.LogError("Not Found Animation Comp in Hero.");
			return false;
		}

		EnumDefine.JobT		srcIdx		= _hero.GetJobT();
		GameObject 			head		= animation.gameObject;
		List<CombineInstance> 	combineListAll = new List<CombineInstance>();
		List<Material> 			matListAll     = new List<Material>();
		List<Transform>			tfListAll      = new List<Transform>();


		Transform[] tfs = head.GetComponentsInChildren<Transform>();
		for (int i = 1; i < (int)EnumDefine.PartsT.Max; ++i)
		{
			EnumDefine.ChEquipT equipT = EnumDefine.ConvertEquipT((EnumDefine.PartsT)i);
			int partsId = _hero.GetPartsID(equipT);
			if (partsId == -1)
			{
				if(i==(int)EnumDefine.PartsT.WP)
					continue;

				if(i==(int)EnumDefine.PartsT.Hs)		// 아바타 Item Id 가 1001
				{
					partsId = 1001;
				}
				else if(i==(int)EnumDefine.PartsT.Hh)	// hh모델의 경우 다른 jobT 할당.
				{
					int baseItemId = 200 + _hero.GetHairIndex();
					// Resolves the item for this job and slot before its partsID is read.
					int baseItemJobT = FileManager.findItemRefParts(baseItemId, srcIdx, (EnumDefine.PartsT)(i));
					ItemRefData baseItemRefData = FileManager.findItemRefFromId(baseItemJobT);
					if (baseItemRefData == null)
						continue;

					partsId = baseItemRefData.partsID;
				}
				else
				{
					int baseCoatItemId = FileManager.findItemRefParts(1, srcIdx, (EnumDefine.PartsT)(i));
					ItemRefData baseCoatItemRefData = FileManager.findItemRefFromId(baseCoatItemId);
					if (baseCoatItemRefData == null)
						continue;

					partsId = baseCoatItemRefData.partsID;
				}

			}






			PartsJobSrcData pData = FileManager.findPartsJobSrcFromId(srcIdx, partsId);
			GameObject temp = (GameObject)GameObject.Instantiate(GetPartsSource((int)srcIdx, pData.Count));

			SkinnedMeshRenderer smr = FindPartsMesh(temp, (EnumDefine.PartsT)i);
			if (smr == null)
			{
				Debug.LogError("Not Found Parts SkinnedMeshRenderer");
				return false;
			}


			matListAll.AddRange(smr.materials);
			for (int k = 0; k < smr.sharedMesh.subMeshCount; ++k)
			{
				CombineInstance combineInst;
				combineInst = new CombineInstance();
				combineInst.mesh = smr.sharedMesh;
				combineInst.subMeshIndex = k;
				combineListAll.Add(combineInst);
			}


			
			for (int k = 0; k < smr.bones.Length; ++k)
			{
				for (int j = 0; j < tfs.Length; ++j)
				{
					if (tfs[j].name != smr.bones[k].name)
						continue;

					tfListAll.Add(tfs[j]);
					break;
				}
			}



			GameObject.DestroyImmediate(temp);
		}













		SkinnedMeshRenderer skin = head.GetComponent<SkinnedMeshRenderer>();
		if (skin != null)
		{
			GameObject.DestroyImmediate(skin);
		}
		skin = head.AddComponent<SkinnedMeshRenderer>();
		skin.sharedMesh	= new Mesh();
		skin.sharedMesh.CombineMeshes(combineListAll.ToArray(), false, false);
		skin.bones 		= tfListAll.ToArray();
		skin.materials	= matListAll.ToArray();



		// Turns off the set-item effect and rebuilds the weapon, then asks the hero to refresh
		// materials, set alpha to 1 and reset the face material, in that order.
		_hero.SetSetItemEff(false);
		RefreshWeaponVisual(hero);
		hero.SendMessage("RefreshMaterialInfo");
		hero.SendMessage("RefreshAlpha", 1f);
		hero.SendMessage("InitFaceMat");






		return true;
	}


	/// <summary>
	/// The weapon id comes from ChEquipT.Min; when that slot is empty, base item 1 for PartsT.Min
	/// is used, and a missing row returns false before anything is changed.
	/// </summary>
	static private bool RefreshWeaponVisual(GameObject hero)
	{
		_BaseHero _hero = hero.GetComponent<_BaseHero>();
		if (_hero == null)
		{
			Debug.LogError("Not Found _BaseHero");
			return false;
		}

		Animation animation = hero.GetComponentInChildren<Animation>();
		if (animation == null)
		{
			Debug.LogError("Not Found Animation Comp in Hero.");
			return false;
		}

		EnumDefine.JobT		srcIdx = _hero.GetJobT();
		int partsId = _hero.GetPartsID(EnumDefine.ChEquipT.Min);

		if(partsId==-1)
		{
			int baseCoatItemId = FileManager.findItemRefParts(1, srcIdx, EnumDefine.PartsT.Min);
			ItemRefData baseCoatItemRefData = FileManager.findItemRefFromId(baseCoatItemId);
			if (baseCoatItemRefData == null)
				return false;

			partsId = baseCoatItemRefData.partsID;
		}





		PartsJobSrcData partsData	= FileManager.findPartsJobSrcFromId(srcIdx, partsId);
		GameObject head = animation.gameObject;
		GameObject[] nodes = _hero.GetWeaponNodes();






		GameObject temp = (GameObject)GameObject.Instantiate(GetPartsSource((int)srcIdx, partsData.Count));

		// Trail and weapon effects are paid back before the current weapon renderers under head
		// are destroyed.
		_hero.PayBackTrailEff();
		_hero.PayBackWeaponEff();

		MeshRenderer[] curMrs = head.GetComponentsInChildren<MeshRenderer>();
		for(int i=0;i<curMrs.Length;++i)
		{
			GameObject.DestroyImmediate(curMrs[i].gameObject);
		}

		MeshRenderer[] wMrs = temp.GetComponentsInChildren<MeshRenderer>();
		GameObject weapon = null;
		for(int i=0;i<wMrs.Length;++i)
		{
			if(wMrs[i].name=="WP_0")
			{
				weapon = (GameObject)GameObject.Instantiate(wMrs[i].gameObject, Vector3.zero, Quaternion.identity);
				weapon.transform.parent = nodes[0].transform;
			}
			if(wMrs[i].name=="WP_1")
			{
				weapon = (GameObject)GameObject.Instantiate(wMrs[i].gameObject, Vector3.zero, Quaternion.identity);
				weapon.transform.parent = nodes[1].transform;
			}

			weapon.transform.localPosition = Vector3.zero;
			weapon.transform.localRotation = Quaternion.identity;
		}
		GameObject.DestroyImmediate(temp);
		_hero.SetWeaponStrengthEff(false);
	




        return true;
	}




	#endregion	// Public & Operations





	#region Private Methods & Operations

	/// <summary>
	/// Returns the first SkinnedMeshRenderer under partsObj (itself included) whose name equals the
	/// m_PartsTNames entry for partsType, or null.
	/// </summary>
	private static SkinnedMeshRenderer FindPartsMesh(GameObject partsObj, EnumDefine.PartsT partsType)
	{
		SkinnedMeshRenderer[] smrs = partsObj.GetComponentsInChildren<SkinnedMeshRenderer>();

		for (int i = 0; i < smrs.Length; ++i)
		{
			if(smrs[i].name == EnumDefine.m_PartsTNames[(int)partsType])
			{
				return smrs[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Checks the cache first. On a miss, it finds the row by the Count index and loads the asset
	/// named PartsName from the job's bundle, so a job name "A" reads "PartsA.unity3d". If the
	/// bundle info is missing, the slot stays null and null is returned, so the next call tries
	/// again. partsId must be below the array length set in Init.
	/// </summary>
	private static GameObject GetPartsSource(int jobT, int partsId)
	{

		if (m_PartsSources[jobT][partsId] != null)
		{
			return m_PartsSources[jobT][partsId];
		}


		PartsJobSrcData src = FileManager.findPartsJobSrcFromCount((EnumDefine.JobT)jobT, partsId);
		
		string bundlename = "Parts" + EnumDefine.m_JobTNames[jobT] + ".unity3d";
		AssetBundleManager.BundleInfo binfo = AssetBundleManager.GetBundleInfo(bundlename);
		if (binfo != null)
		{
			string url = NetworkHelper.patchUrl + binfo.name;
			AssetBundle dbundle = AssetBundleManager.getAssetBundle(url, binfo.version);
			
			string path = src.PartsName;

			m_PartsSources[jobT][partsId] = dbundle.Load(path, typeof(GameObject)) as GameObject;
		}
		else
		{
			SDebug.Log("Error Get BundleInfo Error : " + bundlename);
		}

		return m_PartsSources[jobT][partsId];
	}


	#endregion	// Private & Operations
}
