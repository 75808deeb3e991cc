using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Helpers the battle objects share: which scene and mode the play is in and who is in charge of
/// it (PlayHelper.Init is called by each battle, town and character select scene), searches for
/// enemies and positions, collision switches, the camera target, the cinema scenes, and the
/// normalizations applied to damage, buffs and debuffs before they are sent.
/// </summary>
public static class PlayHelper
{
	static GameScene				m_GameScene = null;
	static InfinityTowerScene		m_InfinityTowerScene = null;
	static PvPScene					m_PvPScene = null;
	static TownScene				m_TownScene = null;
	static CharacterSelectScene		m_CharSelectScene = null;

	static bool						m_bStartSinglePlay = false;
	static bool						m_bActiveCinemaTrig = false;

	/// <summary>
	/// A monster waits 1 to 3 seconds before its first action, so a group does not act as one.
	/// </summary>
	const float						m_MonInitCoolTimeMin = 1f;
	const float						m_MonInitCoolTimeMax = 3f;

	/// <summary>
	/// Monsters close in to this part of their attack sight.
	/// </summary>
	const float						m_EnemyNearRate = 0.8f;

	//--------------------------------------------------------------------------------
	// Scene
	//--------------------------------------------------------------------------------
	static void ClearScenes()
	{
		m_GameScene = null;
		m_InfinityTowerScene = null;
		m_PvPScene = null;
		m_TownScene = null;
		m_CharSelectScene = null;
	}

	public static void Init(GameScene scene)
	{
		ClearScenes();
		m_GameScene = scene;
		m_bActiveCinemaTrig = false;
	}

	public static void Init(InfinityTowerScene scene)
	{
		ClearScenes();
		m_InfinityTowerScene = scene;
		m_bActiveCinemaTrig = false;
	}

	public static void Init(PvPScene scene)
	{
		ClearScenes();
		m_PvPScene = scene;
		m_bActiveCinemaTrig = false;
	}

	public static void Init(TownScene scene)
	{
		ClearScenes();
		m_TownScene = scene;
		m_bActiveCinemaTrig = false;
	}

	public static void Init(CharacterSelectScene scene)
	{
		ClearScenes();
		m_CharSelectScene = scene;
		m_bActiveCinemaTrig = false;
	}

	public static GameScene GetGameScene()
	{
		return m_GameScene;
	}

	public static PvPScene GetPvPScene()
	{
		return m_PvPScene;
	}

	public static TownScene GetTownScene()
	{
		return m_TownScene;
	}

	public static CharacterSelectScene GetCharSelectScene()
	{
		return m_CharSelectScene;
	}

	public static bool IsLobbyScene()
	{
		return Application.loadedLevelName == "03_LobbyScene";
	}

	public static bool IsTownMode()
	{
		return Application.loadedLevelName == "08_TownScene";
	}

	public static bool IsPvPMode()
	{
		return Application.loadedLevelName == "06_PvPScene";
	}

	/// <summary>
	/// Played with other clients through the relay: a party room, or a PvP match.
	/// </summary>
	public static bool IsMultiPlay()
	{
		if (IsTownMode() || IsLobbyScene())
		{
			return false;
		}

		return PlayerDataManager.GetGameRoomT() == EnumDefine.GameRoomT.PARTY || IsPvPMode();
	}

	/// <summary>
	/// The client that runs the monsters and reports the end of the game: the one the server
	/// named, or this client when it plays alone.
	/// </summary>
	public static bool IsSuperPeer()
	{
		if (!IsMultiPlay())
		{
			return true;
		}

		return PlayerDataManager.GetSuperPeerId() == PlayerDataManager.GetAccountID();
	}

	public static void SetStartSinglePlay(bool flag)
	{
		m_bStartSinglePlay = flag;
	}

	public static bool IsStartSinglePlay()
	{
		return m_bStartSinglePlay;
	}

	public static bool IsPlayerAllReady()
	{
		if (m_GameScene != null) return m_GameScene.IsPlayerAllReady();
		if (m_InfinityTowerScene != null) return m_InfinityTowerScene.IsPlayerAllReady();
		if (m_PvPScene != null) return m_PvPScene.IsPlayerAllReady();
		return true;
	}

	public static bool IsStageClear()
	{
		if (m_GameScene != null) return m_GameScene.IsStageClear();
		if (m_InfinityTowerScene != null) return m_InfinityTowerScene.IsStageClear();
		if (m_PvPScene != null) return m_PvPScene.IsStageClear();
		return false;
	}

	public static void SetStageClear(bool flag)
	{
		if (m_GameScene != null) m_GameScene.SetStageClear(flag);
		if (m_InfinityTowerScene != null) m_InfinityTowerScene.SetStageClear(flag);
		if (m_PvPScene != null) m_PvPScene.SetStageClear(flag);
	}

	/// <summary>
	/// The stage (or match) is over: it is marked clear, so nothing more spawns, and the scene
	/// moves on to its result.
	/// </summary>
	public static void StageClear()
	{
		SetStageClear(true);

		if (m_InfinityTowerScene != null)
		{
			InfinityTowerSceneManager.StageClear();
		}
		else if (m_PvPScene != null)
		{
			PvPSceneManager.StageClear();
		}
		else if (m_GameScene != null)
		{
			GameSceneManager.StageClear();
		}
	}

	public static _HeroAiCtrl GetMyHeroAiCtrl()
	{
		if (m_GameScene != null) return m_GameScene.GetMyHeroAiCtrl();
		if (m_InfinityTowerScene != null) return m_InfinityTowerScene.GetMyHeroAiCtrl();
		if (m_PvPScene != null) return m_PvPScene.GetMyHeroAiCtrl();
		if (ObjectManager.m_MyHeroScript != null) return ObjectManager.m_MyHeroScript.GetAiCtrl() as _HeroAiCtrl;
		return null;
	}

	//--------------------------------------------------------------------------------
	// Zone
	//--------------------------------------------------------------------------------
	public static int GetZoneCount()
	{
		if (m_InfinityTowerScene != null) return IFStageManager.GetStageCount();
		if (m_PvPScene != null) return 1;
		return StageManager.GetZoneCount();
	}

	public static int GetCurZoneIdx()
	{
		if (m_InfinityTowerScene != null) return IFStageManager.GetCurStageIdx();
		if (m_PvPScene != null) return PvPStageManager.GetCurZoneIdx();
		return StageManager.GetCurZoneIdx();
	}

	/// <summary>
	/// Opens zone idx; in the infinity tower a zone is a floor.
	/// </summary>
	public static bool EnableZone(int idx)
	{
		if (m_InfinityTowerScene != null) return IFStageManager.EnableStage(idx);
		if (m_PvPScene != null) return PvPStageManager.EnableZone();
		return StageManager.EnableZone(idx);
	}

	public static BaseZone GetCurZoneScript()
	{
		if (m_InfinityTowerScene != null) return IFStageManager.GetCurZoneScript();
		if (m_PvPScene != null) return PvPStageManager.GetCurZoneScript();
		if (m_TownScene != null) return TownStageManager.GetCurZoneScript();
		return StageManager.GetCurZoneScript();
	}

	public static void RefreshTrigs()
	{
		if (m_GameScene != null)
		{
			StageManager.RefreshTrigs();
		}
	}

	public static WaypointTrig SearchNextWaypoint(GameObject src)
	{
		// The infinity tower's floors are IFStageManager's zones and the PvP arena PvPStageManager's
		// (StageManager holds none there): the same pick, the unblocked waypoint of the highest index.
		if (m_InfinityTowerScene != null || m_PvPScene != null)
		{
			BaseZone zone = GetCurZoneScript();
			WaypointTrig nextWaypoint = null;
			WaypointTrig[] waypoints = zone != null ? zone.GetWaypoints() : new WaypointTrig[0];
			for (int i = 0; i < waypoints.Length; i++)
			{
				if (!IsWallInSight(src.transform.position, waypoints[i].transform.position) && (nextWaypoint == null || waypoints[i].m_Index > nextWaypoint.m_Index))
				{
					nextWaypoint = waypoints[i];
				}
			}
			return nextWaypoint;
		}
		return StageManager.SearchNextWaypoint(src);
	}

	/// <summary>
	/// Whether a map wall stands on the line from src to dest.
	/// </summary>
	public static bool IsWallInSight(Vector3 src, Vector3 dest)
	{
		Vector3 dir = dest - src;
		float distance = dir.magnitude;
		if (distance <= 0f)
		{
			return false;
		}
		dir.Normalize();

		RaycastHit hit;
		return Physics.Raycast(src, dir, out hit, distance, 1 << LayerMask.NameToLayer("MapCol"));
	}

	//--------------------------------------------------------------------------------
	// Heroes
	//--------------------------------------------------------------------------------
	public static bool IsMyHero(string name)
	{
		if (ObjectManager.m_MyHeroScript == null)
		{
			return false;
		}
		return ObjectManager.m_MyHeroScript.GetName() == name;
	}

	public static bool IsMyHero(GameObject obj)
	{
		if (ObjectManager.m_MyHero == null || obj == null)
		{
			return false;
		}
		return ObjectManager.m_MyHero == obj;
	}

	public static _BaseHero FindHero(string name)
	{
		for (int i = 0; i < ObjectManager.m_HeroScripts.Count; ++i)
		{
			if (ObjectManager.m_HeroScripts[i].GetName() == name)
			{
				return ObjectManager.m_HeroScripts[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Living heroes of this player's team.
	/// </summary>
	public static int GetAliveHeroCount()
	{
		int teamId = (ObjectManager.m_MyHeroScript != null) ? ObjectManager.m_MyHeroScript.GetTeamId() : 0;

		int count = 0;
		for (int i = 0; i < ObjectManager.m_HeroScripts.Count; ++i)
		{
			_BaseHero hero = ObjectManager.m_HeroScripts[i];
			if (hero.GetTeamId() == teamId && !hero.IsDead())
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// A hero that joins the play appears 2 units behind this player's hero.
	/// </summary>
	public static Vector3 GetHeroSpawnPosition()
	{
		if (ObjectManager.m_MyHeroScript == null)
		{
			return Vector3.zero;
		}

		_BaseHero myHero = ObjectManager.m_MyHeroScript;
		return myHero.transform.position - myHero.GetDirection() * 2f;
	}

	/// <summary>
	/// A reborn hero rises beside the first living hero of this player's team, or where this
	/// player's hero is when none lives.
	/// </summary>
	public static Vector3 GetRebirthPosition()
	{
		if (ObjectManager.m_MyHeroScript == null)
		{
			return Vector3.zero;
		}

		int teamId = ObjectManager.m_MyHeroScript.GetTeamId();
		for (int i = 0; i < ObjectManager.m_HeroScripts.Count; ++i)
		{
			_BaseHero hero = ObjectManager.m_HeroScripts[i];
			if (hero.GetTeamId() == teamId && !hero.IsDead())
			{
				return hero.transform.position;
			}
		}

		return ObjectManager.m_MyHeroScript.transform.position;
	}

	public static _BaseHero SpawnFriendHero()
	{
		if (m_GameScene == null)
		{
			return null;
		}
		return m_GameScene.SpawnFriendHero();
	}

	public static void OnDeadSpawnedHero(_BaseHero hero)
	{
		if (m_GameScene != null)
		{
			m_GameScene.OnDeadSpawnedHero(hero);
		}
	}

	public static void OnDeadHero(_BaseHero hero)
	{
		if (m_GameScene != null)
		{
			m_GameScene.OnDeadHero(hero);
		}
	}

	public static void OnRebirthHero(string name)
	{
		if (m_GameScene != null)
		{
			m_GameScene.OnRebirthHero(name);
		}
	}

	/// <summary>
	/// Level of the monsters of a PvP zone: the highest level among the players of the match.
	/// </summary>
	public static int GetPvpMonsterLevel()
	{
		int level = 1;
		int playerCnt = PlayerDataManager.GetGamePlayerNum();
		for (int i = 0; i < playerCnt; ++i)
		{
			PlayerDataManager.GamePlayerInfo info = PlayerDataManager.GetGamePlayerInfo(i);
			if (info != null && info.m_Lv > level)
			{
				level = info.m_Lv;
			}
		}
		return level;
	}

	/// <summary>
	/// The chapter of the stage the active hero plays next (1 to the number of chapter bosses).
	/// </summary>
	public static int FindSmartFocusChapter()
	{
		int clearStageId = PlayerDataManager.GetClearStageID(PlayerDataManager.GetActiveJobT());

		int stageId = CommonHelper.GetNextStageID(clearStageId);
		if (stageId <= 0)
		{
			stageId = clearStageId;
		}

		StageData data = FileManager.findStageDataFromId(stageId, false);
		if (data == null)
		{
			return 1;
		}

		return Mathf.Clamp(data.Chapter, 1, MonsterDefine.m_ChapterBossMonIds.Length);
	}

	//--------------------------------------------------------------------------------
	// Pets (a pet item's sub type is its PetData ID, as the pet screens read it)
	//--------------------------------------------------------------------------------
	/// <summary>
	/// Equips the pets a player brought to the match (their items per slot); bForBattle gives
	/// them controllers.
	/// </summary>
	public static void EquipPets_ForBattle_GamePlayerInfo(_BaseHero hero, PlayerDataManager.GamePlayerInfo info, bool bForBattle)
	{
		for (int i = 0; i < info.m_PetEquipInfo.Length; ++i)
		{
			_BaseItem item = info.m_PetEquipInfo[i];
			if (item == null || item.GetId() <= 0)
			{
				continue;
			}
			hero.EquipPet((int)item.GetItemSubType(), item.GetGrade(), item.GetLevel(), i, bForBattle);
		}

		hero.RefreshEquipedPetState();
	}

	/// <summary>
	/// Equips this player's pets of the hero (uids in the hero record). bRefreshState puts them on
	/// their nodes at once.
	/// </summary>
	public static void EquipPets_ForBattle_HeroInfo(_BaseHero hero, PlayerDataManager.HeroInfo heroInfo, bool bForBattle = true, bool bRefreshState = true)
	{
		for (int i = 0; i < heroInfo.m_PetEquip.Length; ++i)
		{
			int uid = heroInfo.m_PetEquip[i];
			if (uid <= 0)
			{
				continue;
			}

			_BaseItem item = PlayerDataManager.m_PetItemList.Find(x => x.GetUid() == uid);
			if (item == null)
			{
				continue;
			}
			hero.EquipPet((int)item.GetItemSubType(), item.GetGrade(), item.GetLevel(), i, bForBattle);
		}

		if (bRefreshState)
		{
			hero.RefreshEquipedPetState();
		}
	}

	/// <summary>
	/// Pets of another player in town: shown only, without controllers.
	/// </summary>
	public static void EquipPets_InTown(_BaseHero hero, TownPlayerInfo info)
	{
		for (int i = 0; i < info.m_PetEquipInfo.Length; ++i)
		{
			_BaseItem item = info.m_PetEquipInfo[i];
			if (item == null || item.GetId() <= 0)
			{
				continue;
			}
			hero.EquipPet((int)item.GetItemSubType(), item.GetGrade(), item.GetLevel(), i, false);
		}

		hero.RefreshEquipedPetState();
	}

	public static void SetAwakeMyCtrlPets(bool flag)
	{
		if (ObjectManager.m_MyHeroScript == null)
		{
			return;
		}

		List<_BasePet> pets = ObjectManager.m_MyHeroScript.GetEquipedPetList();
		for (int i = 0; i < pets.Count; ++i)
		{
			_BaseCtrl ctrl = pets[i].GetCtrl();
			if (ctrl != null)
			{
				ctrl.SetAwake(flag);
			}
		}
	}

	//--------------------------------------------------------------------------------
	// Monsters
	//--------------------------------------------------------------------------------
	public static float GetMonInitCoolTime()
	{
		return Random.Range(m_MonInitCoolTimeMin, m_MonInitCoolTimeMax);
	}

	public static void SetAwakeMonsters(bool flag)
	{
		for (int i = 0; i < CtrlManager.m_MonCtrls.Count; ++i)
		{
			_BaseCtrl ctrl = CtrlManager.m_MonCtrls[i].GetComponent<_BaseCtrl>();
			if (ctrl != null)
			{
				ctrl.SetAwake(flag);
			}
		}
	}

	/// <summary>
	/// Lobby scenes list the same effect ids, so a body effect keeps its id there.
	/// </summary>
	public static int ConvertMonBodyEffInLobby(int effId)
	{
		return effId;
	}

	/// <summary>
	/// Spawns a monster for a cinema scene: no controller, on the monster team, facing dir. In
	/// the lobby it comes from the UI objects. monLv -1 takes the stage's monster level.
	/// </summary>
	public static _BaseMonster SpawnCinemaMon(int monId, Vector3 pos, Vector3 dir, int monLv = -1)
	{
		string name = "Monster_" + ObjectManager.GetMonUid().ToString();
		GameObject monObj = null;

		if (IsLobbyScene())
		{
			monObj = ObjectManagerInUI.IssueMon(monId, name, false);
		}
		else
		{
			if (!ObjectManager.IsLoadedMonSource(monId))
			{
				ObjectManager.LoadMonSource(monId, 1);
			}
			monObj = ObjectManager.IssueMon(monId, name, EnumDefine.MonGrade.BOSS);
		}

		if (monObj == null)
		{
			Debug.LogError("SpawnCinemaMon::Not Found Monster: " + monId);
			return null;
		}

		if (monLv < 0)
		{
			monLv = BattleManager.GetStageMobLv();
		}

		monObj.SendMessage("SetTeamId", MonsterDefine.m_MonTeamId);
		if (monLv > 0)
		{
			monObj.SendMessage("SetLevel", monLv);
		}
		monObj.SendMessage("Enable", pos);
		monObj.SendMessage("Look", dir);

		return monObj.GetComponent<_BaseMonster>();
	}

	//--------------------------------------------------------------------------------
	// Search
	//--------------------------------------------------------------------------------
	/// <summary>
	/// Ground distance (heights ignored).
	/// </summary>
	public static float GetDistance(GameObject src, GameObject dest)
	{
		Vector3 srcPos = src.transform.position;
		Vector3 destPos = dest.transform.position;
		srcPos.y = 0f;
		destPos.y = 0f;
		return Vector3.Distance(srcPos, destPos);
	}

	static bool IsSearchTarget(_BaseCharacter target, int teamId, List<GameObject> exceptObjs)
	{
		if (target == null || !target.gameObject.activeSelf)
		{
			return false;
		}
		if (target.GetTeamId() == teamId)
		{
			return false;
		}
		if (target.IsDead() || !target.IsPossibleAttackedSearch())
		{
			return false;
		}
		if (exceptObjs != null && exceptObjs.Contains(target.gameObject))
		{
			return false;
		}
		return true;
	}

	static void SearchNear(List<GameObject> objs, int teamId, GameObject src, float range, List<GameObject> exceptObjs, ref float nearDist, ref GameObject nearObj)
	{
		for (int i = 0; i < objs.Count; ++i)
		{
			if (objs[i] == null || objs[i] == src)
			{
				continue;
			}

			_BaseCharacter target = objs[i].GetComponent<_BaseCharacter>();
			if (!IsSearchTarget(target, teamId, exceptObjs))
			{
				continue;
			}

			float dist = GetDistance(src, objs[i]);
			if (dist <= range && (nearObj == null || dist < nearDist))
			{
				nearDist = dist;
				nearObj = objs[i];
			}
		}
	}

	/// <summary>
	/// The nearest hero, or hero-side monster, that a monster at src may attack within sight.
	/// </summary>
	public static GameObject GetNearEnemyHero(float sight, GameObject src)
	{
		_BaseActor srcActor = src.GetComponent<_BaseActor>();
		int teamId = (srcActor != null) ? srcActor.GetTeamId() : MonsterDefine.m_MonTeamId;

		float nearDist = 0f;
		GameObject nearObj = null;
		SearchNear(ObjectManager.m_Heros, teamId, src, sight, null, ref nearDist, ref nearObj);
		SearchNear(ObjectManager.m_HeroTeamMons, teamId, src, sight, null, ref nearDist, ref nearObj);
		return nearObj;
	}

	/// <summary>
	/// Distance to the nearest enemy of the hero within range, -1 when there is none.
	/// </summary>
	public static float GetNearEnemyDistance(_BaseHero hero, float range, out GameObject nearObj)
	{
		return GetNearEnemyDistance(hero.GetTeamId(), hero.gameObject, range, out nearObj, null);
	}

	/// <summary>
	/// Distance to the nearest enemy of teamId (monsters, objects and heroes of other teams, no
	/// stuff) within range of src, skipping exceptObjs; -1 when there is none.
	/// </summary>
	public static float GetNearEnemyDistance(int teamId, GameObject src, float range, out GameObject nearObj, List<GameObject> exceptObjs)
	{
		float nearDist = 0f;
		nearObj = null;
		SearchNear(ObjectManager.m_Monsters, teamId, src, range, exceptObjs, ref nearDist, ref nearObj);
		SearchNear(ObjectManager.m_ObjMonsters, teamId, src, range, exceptObjs, ref nearDist, ref nearObj);
		SearchNear(ObjectManager.m_Heros, teamId, src, range, exceptObjs, ref nearDist, ref nearObj);

		return (nearObj != null) ? nearDist : -1f;
	}

	/// <summary>
	/// Like GetNearEnemyDistance, for the breakable stuff only.
	/// </summary>
	public static float GetNearStuffDistance(int teamId, GameObject src, float range, out GameObject nearObj, List<GameObject> exceptObjs)
	{
		float nearDist = 0f;
		nearObj = null;
		SearchNear(ObjectManager.m_StuffMonsters, teamId, src, range, exceptObjs, ref nearDist, ref nearObj);

		return (nearObj != null) ? nearDist : -1f;
	}

	/// <summary>
	/// Where a monster at src should go to attack enemy: within its attack sight of the enemy, on
	/// the side it comes from turned by chaseAngle degrees (0 straight in, 90 and -90 from the
	/// flanks).
	/// </summary>
	public static Vector3 GetEnemyNearPosition(GameObject src, GameObject enemy, float attackSight, float chaseAngle)
	{
		Vector3 enemyPos = enemy.transform.position;
		Vector3 dir = src.transform.position - enemyPos;
		dir.y = 0f;
		if (dir == Vector3.zero)
		{
			dir = -enemy.transform.forward;
		}
		dir.Normalize();

		dir = Quaternion.AngleAxis(chaseAngle, Vector3.up) * dir;

		Vector3 pos = enemyPos + dir * (attackSight * m_EnemyNearRate);
		pos.y = src.transform.position.y;
		return pos;
	}

	/// <summary>
	/// A living member of the hero's team to give a single-target buff to: the one with the
	/// lowest HP rate among those without the buff, else the hero itself.
	/// </summary>
	public static _BaseHero FindBuffToOneTarget(_BaseHero hero, int buffId)
	{
		_BaseHero target = null;
		float lowestRate = float.MaxValue;
		for (int i = 0; i < ObjectManager.m_HeroScripts.Count; ++i)
		{
			_BaseHero member = ObjectManager.m_HeroScripts[i];
			if (member.IsDead() || member.GetTeamId() != hero.GetTeamId())
			{
				continue;
			}
			if (member.HasBuff((EnumDefine.BuffT)buffId))
			{
				continue;
			}

			float rate = member.GetRemainHpRate();
			if (rate < lowestRate)
			{
				lowestRate = rate;
				target = member;
			}
		}

		return (target != null) ? target : hero;
	}

	//--------------------------------------------------------------------------------
	// Collision
	//--------------------------------------------------------------------------------
	static void IgnoreCollision(GameObject obj, GameObject other, bool flag)
	{
		if (obj == null || other == null || obj == other)
		{
			return;
		}

		Collider col = obj.GetComponent<Collider>();
		Collider otherCol = other.GetComponent<Collider>();
		if (col == null || otherCol == null)
		{
			return;
		}

		Physics.IgnoreCollision(col, otherCol, flag);
	}

	public static void IgnoreCollisionToHeros(GameObject obj, bool flag)
	{
		for (int i = 0; i < ObjectManager.m_Heros.Count; ++i)
		{
			IgnoreCollision(obj, ObjectManager.m_Heros[i], flag);
		}
	}

	public static void IgnoreCollisionToEliteBodyMonsters(GameObject obj, bool flag)
	{
		for (int i = 0; i < ObjectManager.m_EliteBodyMons.Count; ++i)
		{
			IgnoreCollision(obj, ObjectManager.m_EliteBodyMons[i], flag);
		}
	}

	/// <summary>
	/// Lets obj pass through the walls (the "MapCol" colliders) of the current zone.
	/// </summary>
	public static void IgnoreMapCollision(GameObject obj, bool flag)
	{
		Collider col = obj.GetComponent<Collider>();
		BaseZone zone = GetCurZoneScript();
		if (col == null || zone == null)
		{
			return;
		}

		int mapLayer = LayerMask.NameToLayer("MapCol");
		Collider[] zoneCols = zone.gameObject.GetComponentsInChildren<Collider>();
		for (int i = 0; i < zoneCols.Length; ++i)
		{
			if (zoneCols[i].gameObject.layer == mapLayer)
			{
				Physics.IgnoreCollision(col, zoneCols[i], flag);
			}
		}
	}

	/// <summary>
	/// Lets obj (a pet) pass through the doors of the current zone.
	/// </summary>
	public static void IgnoreDoorCollison(GameObject obj, bool flag)
	{
		Collider col = obj.GetComponent<Collider>();
		BaseZone zone = GetCurZoneScript();
		if (col == null || zone == null)
		{
			return;
		}

		DoorTrig[] doors = zone.gameObject.GetComponentsInChildren<DoorTrig>();
		for (int i = 0; i < doors.Length; ++i)
		{
			Collider[] doorCols = doors[i].gameObject.GetComponentsInChildren<Collider>();
			for (int j = 0; j < doorCols.Length; ++j)
			{
				Physics.IgnoreCollision(col, doorCols[j], flag);
			}
		}
	}

	//--------------------------------------------------------------------------------
	// Camera, cinema
	//--------------------------------------------------------------------------------
	/// <summary>
	/// The camera target is sprung to target's body; without bSmooth it is put on the target at
	/// once instead of being pulled there.
	/// </summary>
	public static void SetCameraChaseTarget(GameObject target, bool bSmooth = true)
	{
		if (ObjectManager.m_MainCamTarget == null || target == null)
		{
			return;
		}

		SpringJoint joint = ObjectManager.m_MainCamTarget.GetComponent<SpringJoint>();
		if (joint != null)
		{
			joint.connectedBody = target.rigidbody;
		}

		if (!bSmooth)
		{
			ObjectManager.m_MainCamTarget.transform.position = target.transform.position;
		}
	}

	/// <summary>
	/// A cinema scene starts: the game UI is hidden, the camera leaves the hero and the battle
	/// clocks stop until EndCinemaScene.
	/// </summary>
	public static void PrepareCinemaScene()
	{
		m_bActiveCinemaTrig = true;

		if (!IsLobbyScene())
		{
			UIHelper.SetActiveControlPad(false);
			UIHelper.SetActiveGameTopUIs(false);
			GuideMonPosUI.SetHideGuidePos(true);
			GuideMonPosUI.SetHideMonGuidePos(true);

			BattleManager.SetBattleTimeStop(true);
			BattleManager.MonsterUpTimeStop();
		}

		if (ObjectManager.m_MainCamObj != null)
		{
			ObjectManager.m_MainCamObj.SendMessage("SetCinemaMode", true);
		}
	}

	public static void EndCinemaScene()
	{
		m_bActiveCinemaTrig = false;

		if (ObjectManager.m_MainCamObj != null)
		{
			ObjectManager.m_MainCamObj.SendMessage("StopCamAni");
			ObjectManager.m_MainCamObj.SendMessage("SetCinemaMode", false);
		}

		if (!IsLobbyScene())
		{
			UIHelper.SetActiveControlPad(true);
			UIHelper.SetActiveGameTopUIs(true);
			GuideMonPosUI.SetHideGuidePos(false);
			GuideMonPosUI.SetHideMonGuidePos(false);

			BattleManager.SetBattleTimeStop(false);
			BattleManager.MonsterUpTimeStart();
		}
	}

	public static bool IsActiveCinemaTrig()
	{
		return m_bActiveCinemaTrig;
	}

	//--------------------------------------------------------------------------------
	// Town
	//--------------------------------------------------------------------------------
	public static Vector3 ConverTo(Packet.cVector3 v)
	{
		return new Vector3(v.x, v.y, v.z);
	}

	//--------------------------------------------------------------------------------
	// Effects, sprites
	//--------------------------------------------------------------------------------
	/// <summary>
	/// Hit effect by the attribute of the hit: fire, thunder, ice and poison have their own, every
	/// other attribute (and the stiff/slide kinds) the normal one.
	/// </summary>
	public static int GetAttackedEffId(EnumDefine.DmgAttT attT, EnumDefine.AttackedEffT attackedEffT)
	{
		switch (attT)
		{
			case EnumDefine.DmgAttT.FR: return 21;
			case EnumDefine.DmgAttT.TD: return 139;
			case EnumDefine.DmgAttT.IC: return 243;
			case EnumDefine.DmgAttT.PS: return 244;
		}
		return 1;
	}

	/// <summary>
	/// Damage number shown on a hit taken by a character (the number's colour by attribute).
	/// </summary>
	public static int GetDamageNumEffId(EnumDefine.DmgAttT attT)
	{
		switch (attT)
		{
			case EnumDefine.DmgAttT.FR: return 239;
			case EnumDefine.DmgAttT.IC: return 240;
			case EnumDefine.DmgAttT.PS: return 241;
			case EnumDefine.DmgAttT.TD: return 242;
		}
		return 238;
	}

	/// <summary>
	/// As above; damage a hero takes without an attribute has the hero's own number.
	/// </summary>
	public static int GetDamageNumEffId(EnumDefine.ObjType objType, EnumDefine.DmgAttT attT)
	{
		if (objType != EnumDefine.ObjType.MON && (attT == EnumDefine.DmgAttT.Min || attT == EnumDefine.DmgAttT.None))
		{
			return 237;
		}
		return GetDamageNumEffId(attT);
	}

	public static string GetBuffSprName(EnumDefine.BuffT buffT)
	{
		return "Icon_Buff_" + buffT.ToString();
	}

	public static string GetDebuffSprName(EnumDefine.DebuffT debuffT)
	{
		return "Icon_Debuff_" + debuffT.ToString();
	}

	/// <summary>
	/// Sprite of the buff's variation (its icon with the up mark) for the status windows.
	/// </summary>
	public static string GetBuffVariationSprName(EnumDefine.BuffT buffT)
	{
		return "Icon_Buff_" + buffT.ToString() + "_Up";
	}

	//--------------------------------------------------------------------------------
	// Damage and buff normalization
	//--------------------------------------------------------------------------------
	/// <summary>
	/// Extra damage rate of a hit on the weak point the enemy shows for this skill.
	/// </summary>
	public static float GetWeakpointDamageRate(_BaseCharacter enemy, EnumDefine.SkillID skillId)
	{
		if (enemy.GetWeakpointSkillID() == skillId)
		{
			return enemy.GetWeakpointRefValue();
		}
		return 0f;
	}

	/// <summary>
	/// The attacker's BLESS buff raises its damage rate by the buff's value in percent.
	/// </summary>
	public static float GetBuffDamageRate(_BaseCharacter enemy, _BaseCharacter attacker, float damageRate)
	{
		float blessRate = attacker.GetBuffValue(EnumDefine.BuffT.BLESS);
		if (blessRate > 0f)
		{
			damageRate += damageRate * (blessRate / 100f);
		}
		return damageRate;
	}

	/// <summary>
	/// A hero's hit on an enemy under a debuff gains the hero's item passive for attacking
	/// through that debuff (percent per debuff the enemy carries).
	/// </summary>
	public static float GetItemPassiveDamageRate(_BaseCharacter enemy, _BaseCharacter attacker, float damageRate, EnumDefine.AttackerType attackerType)
	{
		if (attackerType != EnumDefine.AttackerType.HeroAttack && attackerType != EnumDefine.AttackerType.HeroSkill)
		{
			return damageRate;
		}

		_BaseHero hero = attacker as _BaseHero;
		if (hero == null)
		{
			return damageRate;
		}

		float upRate = 0f;
		List<BaseDebuff> debuffs = enemy.GetDebuffList();
		for (int i = 0; i < debuffs.Count; ++i)
		{
			upRate += hero.GetItemPassiveAccumRefValue1_OnDebuff((int)EnumDefine.ItemPassiveSkillID.UP_ATT_ON_DEBUFF, debuffs[i].GetDebuffType());
		}

		return damageRate + damageRate * (upRate / 100f);
	}

	/// <summary>
	/// The value of an elemental debuff is cut by the target's resist of that element in percent
	/// (poison, ice, fire, thunder); other debuffs keep it.
	/// </summary>
	public static float GetNormalizedSkillParam2(_BaseCharacter target, EnumDefine.DebuffT debuffT, float param2)
	{
		EnumDefine.OptT resistT = EnumDefine.OptT.None;
		switch (debuffT)
		{
			case EnumDefine.DebuffT.CommonDebuffMin: resistT = EnumDefine.OptT.Poison_Resist; break;
			case EnumDefine.DebuffT.IC: resistT = EnumDefine.OptT.Icing_Resist; break;
			case EnumDefine.DebuffT.FR: resistT = EnumDefine.OptT.Burning_Resist; break;
			case EnumDefine.DebuffT.TD: resistT = EnumDefine.OptT.Holy_Resist; break;
		}

		if (resistT == EnumDefine.OptT.None)
		{
			return param2;
		}

		float resist = Mathf.Clamp(target.GetStatusOption(resistT), 0f, 100f);
		return param2 - param2 * (resist / 100f);
	}

	/// <summary>
	/// A buff the hero gives lasts longer by the hero's rune set option for buff time (percent).
	/// </summary>
	public static float GetNormalizedBuffTimeFromItemPassive(_BaseHero hero, int buffId, float time)
	{
		float upRate = hero.GetStatusOption(EnumDefine.OptT.RS_DT_UP);
		if (upRate > 0f)
		{
			time += time * (upRate / 100f);
		}
		return time;
	}

	/// <summary>
	/// In PvP the value of a party buff is cut like that of a debuff, by m_PvPDebuffDecRate
	/// percent.
	/// </summary>
	public static float GetNormalizedPartyBuffSkillParam2(_BaseHero hero, EnumDefine.BuffT buffT, float param2, int level)
	{
		if (IsPvPMode())
		{
			param2 -= param2 * (GeneralDefine.m_PvPDebuffDecRate * 0.01f);
		}
		return param2;
	}

	/// <summary>
	/// The extra damage (percent of the enemy's max HP) of an attack on a debuffed enemy; cut in
	/// PvP by m_PvPDebuffDecRate percent like the other debuff values.
	/// </summary>
	public static float GetNormalizedUpRateAttackToDebuffEnemy(_BaseHero hero, EnumDefine.DebuffT debuffT, float refValue1, int level)
	{
		if (IsPvPMode())
		{
			refValue1 -= refValue1 * (GeneralDefine.m_PvPDebuffDecRate * 0.01f);
		}
		return refValue1;
	}

	/// <summary>
	/// With nobody else on the hero's side, a party-wide item skill works on the hero alone: the
	/// party kinds become their single-target kinds.
	/// </summary>
	public static EnumDefine.ItemSkillTrigType GetNormalizedItemSkillTrigType(_BaseHero hero, int debuffId, EnumDefine.ItemSkillTrigType trigType)
	{
		int memberCount = 0;
		for (int i = 0; i < ObjectManager.m_HeroScripts.Count; ++i)
		{
			_BaseHero member = ObjectManager.m_HeroScripts[i];
			if (member != hero && member.GetTeamId() == hero.GetTeamId() && !member.IsDead())
			{
				memberCount++;
			}
		}

		if (memberCount == 0)
		{
			if (trigType == EnumDefine.ItemSkillTrigType.BuffToParty)
			{
				return EnumDefine.ItemSkillTrigType.BuffToOne;
			}
			if (trigType == EnumDefine.ItemSkillTrigType.RemoveDebuffToParty)
			{
				return EnumDefine.ItemSkillTrigType.RemoveDebuffToOne;
			}
		}
		return trigType;
	}

	/// <summary>
	/// Buffs a hit takes off the enemy: with the chance (percent) of the hero's item passive for
	/// removing buffs, one of the enemy's buffs picked at random.
	/// </summary>
	public static List<int> GetRemoveBuffIdsFromItemPassiveNOpt(_BaseHero hero, _BaseCharacter enemy)
	{
		List<int> removeBuffIds = new List<int>();

		List<BaseBuff> buffs = enemy.GetBuffList();
		if (buffs.Count == 0)
		{
			return removeBuffIds;
		}

		float chance = hero.GetItemPassiveAccumRefValue1((int)EnumDefine.ItemPassiveSkillID.BR_DOWN);
		if (chance <= 0f)
		{
			return removeBuffIds;
		}

		int rv = Random.Range(1, 101);
		if (rv <= chance)
		{
			int idx = Random.Range(0, buffs.Count);
			removeBuffIds.Add((int)buffs[idx].GetBuffType());
		}
		return removeBuffIds;
	}

	/// <summary>
	/// After a debuff was taken off the target, the target is kept safe from that debuff for
	/// GeneralDefine.m_DebuffBlockCoolTime seconds by the matching block buff (BR_...).
	/// </summary>
	public static void DoBuffOnRemoveDebuff(_BaseHero target, _BaseHero hero, EnumDefine.DebuffT debuffT)
	{
		string blockName = (debuffT == EnumDefine.DebuffT.CommonDebuffMin) ? "BR_PS" : ("BR_" + debuffT.ToString());

		EnumDefine.BuffT blockBuffT;
		if (!System.Enum.TryParse<EnumDefine.BuffT>(blockName, out blockBuffT))
		{
			return;
		}

		SendObjMsgHelper.SendMsg_Buff(target.GetName(), hero.GetName(), (int)blockBuffT, GeneralDefine.m_DebuffBlockCoolTime, 0f, 0f);
	}

	/// <summary>
	/// The hero's strong move makes every enemy within radius flinch (critical stiff) for time
	/// seconds.
	/// </summary>
	public static void DoCriticalStiff(_BaseHero hero, float radius, float time)
	{
		List<GameObject> targets = new List<GameObject>();
		targets.AddRange(ObjectManager.m_Monsters);
		targets.AddRange(ObjectManager.m_Heros);

		for (int i = 0; i < targets.Count; ++i)
		{
			_BaseCharacter enemy = targets[i].GetComponent<_BaseCharacter>();
			if (!IsSearchTarget(enemy, hero.GetTeamId(), null))
			{
				continue;
			}
			if (!enemy.IsPossibleAttacked() || enemy.IsBlockAttackedEff(EnumDefine.AttackedEffT.CR_STF))
			{
				continue;
			}
			if (GetDistance(hero.gameObject, targets[i]) > radius)
			{
				continue;
			}

			SendObjMsgHelper.SendMsg_AttackedEff(enemy.GetName(), hero.GetName(), enemy.transform.position, hero.transform.position,
				Vector3.zero, (int)EnumDefine.AttackedEffT.CR_STF, time, (int)EnumDefine.AttackerType.HeroSkill);
		}
	}
}
