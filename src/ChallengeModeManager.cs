/*
 * Tracks one active challenge-mode mission in static state and decides, when a game or a private
 * PvP match ends, whether that mission has been cleared. Init loads the mission's job, main type,
 * subtype and their values from FileManager's challenge data, and seeds the progress count from
 * the server. During play, OnUseActiveSkill records any skill use. At the end, OnGameEnd or
 * OnPvPEnd routes to one type-specific check that reads the current mode, room, stage and job from
 * PlayerDataManager. Both evaluators do nothing unless the challenge season event is on and a real
 * mission id is loaded, and once success is set it stays set until Init loads a different id or
 * ResetInfo runs.
 */
using UnityEngine;

public static class ChallengeModeManager {

	/// <summary>
	/// Sentinel values kept in m_CurClgId: 0 means no mission is loaded and -1 means the challenge
	/// is finished. Either one makes the evaluating methods return early.
	/// </summary>
	public enum EventStatT
	{
		NoEvent = 0,
		ChallengeComplete = -1,
	};

	static int							m_CurClgId;
	static EnumDefine.JobT				m_CurJobT;
	static EnumDefine.ChallengeModeT	m_CurType;
	static EnumDefine.ChallengeModeSubT	m_CurSubType;
	/// <summary>
	/// What this holds depends on m_CurType: the exact stage id for stage clears, a floor that the
	/// infinity tower stage must exceed, or the target count for the private PvP types.
	/// </summary>
	static int							m_CurTypeValue;
	/// <summary>
	/// Minimum rank for the GRADE subtype, compared after a cast to StageRankT.
	/// </summary>
	static int 							m_CurSubTypeValue;
	/// <summary>
	/// Progress for the PvP types. Init seeds it from the server and the PvP checks add to it
	/// locally, so GetCurServerCount returns the server value plus this session's increments.
	/// </summary>
	static int 							m_CurCount;
	/// <summary>
	/// Latched result, which the evaluators check before doing any work.
	/// </summary>
	static bool 						m_bSuccess;
	/// <summary>
	/// Read only when the subtype is NORMAL. Init, ResetInfo and ResetCheckFlag clear it.
	/// </summary>
	static bool							m_bUseActiveSkill;

	//---------------------------
	static public int GetCurChallengeID() {
		return m_CurClgId;
	}

	static public int GetCurServerCount() {
		return m_CurCount;
	}

	static public bool IsSuccess() {
		return m_bSuccess;
	}


	/// <summary>
	/// Clears only the skill flag and leaves the mission, count and success unchanged.
	/// </summary>
	static public void ResetCheckFlag() {
		m_bUseActiveSkill = false;
	}

	//---------------------------
	static public void ResetInfo() {
		// Id 0 turns OnUseActiveSkill, OnGameEnd and OnPvPEnd into no-ops until a later Init loads
		// a mission.
		m_CurClgId = 0;
		m_CurType = EnumDefine.ChallengeModeT.None;
		m_CurSubType = EnumDefine.ChallengeModeSubT.None;
		m_CurTypeValue = 0;
		m_CurSubTypeValue = 0;
		m_CurCount = 0;
		m_bSuccess = false;
		m_bUseActiveSkill = false;
	}

	//---------------------------
	static public void Init(int clgId, int serverCount) {
		//S,D에서 초기화하지 않음, M은 없음
		if (clgId == 0) {
			return;
		}

		//ended일 때는 curClgId에 -1들어왔다꼭!!!
		if (clgId == (int)EventStatT.ChallengeComplete) {
			// Only the id is replaced here. The other fields keep their old values, and they are
			// not evaluated while the id is -1.
			m_CurClgId = clgId;
			return;
		}

		ChallengeModeData data = FileManager.findChallengeModeData(clgId);
		// An id with no challenge data leaves the previous mission untouched.
		if(data == null) {
			return;
		}

		//이미 클리어한거면 패스
		if (m_CurClgId == clgId && m_bSuccess) {
			SDebug.Log("Already Cleared Challenge!");
			return;
		}

		m_CurClgId = clgId;
		m_CurJobT = data.JobT;
		m_CurType = data.MainT;
		m_CurSubType = data.SubT;
		m_CurTypeValue = data.MainTValue;
		m_CurSubTypeValue = data.SubTValue;
		m_CurCount = serverCount;
		m_bSuccess = false;
		m_bUseActiveSkill = false;
	}

	//---------------------------
	static public void OnUseActiveSkill() {
		if (!PlayerDataManager.IsOnSeasonEvent(EnumDefine.SeasonEventT.EVENT_CHALLENGEMODE_01)) {
			return;
		}
		
		// Skill use is recorded only while a real mission is loaded, so any use before Init does
		// not count against it.
		if (m_CurClgId == 0 || m_CurClgId == (int)EventStatT.ChallengeComplete) {
			return;
		}
		
		//각성기 침범검사
		m_bUseActiveSkill = true;
	}

	//게임이 끝났을 때 호출하는거꼭
	//게임 Gui에서 호출하면돼
	//미션이 인게임인가? , '미션이 밖에서 지켜져야할것'인게임에 달린것은 미션에서 관여하지 x
	static public void OnGameEnd(EnumDefine.StageRankT curRank) {
		if (!PlayerDataManager.IsOnSeasonEvent(EnumDefine.SeasonEventT.EVENT_CHALLENGEMODE_01)) {
			return;
		}

		//챌린지ID가 0이거나 이미 완료한것에 해당하면 리턴
		if (m_CurClgId == 0 || m_CurClgId == (int)EventStatT.ChallengeComplete) {
			return;
		}

		// Returning here stops a cleared mission from being evaluated again.
		if (m_bSuccess) {
			return;
		}

		// Only stage-based types are handled here. The PvP types, and any other value, leave
		// m_bSuccess false.
		if (m_CurType == EnumDefine.ChallengeModeT.NORMAL_CLEAR) {
			m_bSuccess = IsClear_Normal(curRank);
		}
		else if (m_CurType == EnumDefine.ChallengeModeT.TIMEATTACK_CLEAR) {
			m_bSuccess = IsClear_TimeAttack(curRank);
		}
		else if (m_CurType == EnumDefine.ChallengeModeT.RAID_CLEAR) {
			m_bSuccess = IsClear_Raid(curRank);
		}
		else if (m_CurType == EnumDefine.ChallengeModeT.ADVENT_CLEAR) {
			m_bSuccess = IsClear_Advent(curRank);
		}
		else if (m_CurType == EnumDefine.ChallengeModeT.DAILY_CLEAR) {
			m_bSuccess = IsClear_Daily(curRank);
		}
		else if (m_CurType == EnumDefine.ChallengeModeT.TRAIN_CLEAR) {
			m_bSuccess = IsClear_TrainTower(curRank);
		}
		else if (m_CurType == EnumDefine.ChallengeModeT.IFTOWER_CLEAR) {
			m_bSuccess = IsClear_InfinityTower();
		}

		if (m_bSuccess) {
			SDebug.Log("Clear ChallengeMode: " + m_CurClgId);
		}
	}

	//게임이 끝났을 때 호출하는거꼭
	//시즌이벤트서버에선 pvp를 관여하지 않고 private로만 관여가능함. 이벤트는 룸에서...
	static public void OnPvPEnd(EnumDefine.PvpResult result) {
		if (!PlayerDataManager.IsOnSeasonEvent(EnumDefine.SeasonEventT.EVENT_CHALLENGEMODE_01)) {
			return;
		}

		//챌린지ID가 0이거나 이미 완료한것에 해당하면 리턴
		if (m_CurClgId == 0 || m_CurClgId == (int)EventStatT.ChallengeComplete) {
			return;
		}

		// For the PvP types this return also stops further counting once the target has been
		// reached.
		if (m_bSuccess) {
			return;
		}

		// Each call counts one finished match toward the target held in m_CurTypeValue.
		if (m_CurType == EnumDefine.ChallengeModeT.PVPPRIVATE_ATTEND) {
			m_bSuccess = IsAttend_PvpPrivate();
		}
		else if (m_CurType == EnumDefine.ChallengeModeT.PVPPRIVATE_WIN) {
			m_bSuccess = IsWin_PvpPrivate(result);
		}

		if (m_bSuccess) {
			SDebug.Log("Clear ChallengeMode: " + m_CurClgId);
		}
	}

	/// <summary>
	/// A job of None stands for whichever job is active. Any nonzero equipment slot fails the
	/// check, and so do attached sub parts.
	/// </summary>
	static bool IsNoEquip(EnumDefine.JobT jobT) {
		if (jobT == EnumDefine.JobT.None) {
			jobT = PlayerDataManager.GetActiveJobT();
		}

		PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(jobT);
		for (int ii = 0; ii < heroInfo.m_Equip.Length; ii++) {
			if (heroInfo.m_Equip [ii] != 0) {
				return false;
			}
		}

		// When no hero script exists, only the equipment slots decide the result.
		if (ObjectManager.m_MyHeroScript != null) {
			if (ObjectManager.m_MyHeroScript.GetSubPartsNum() > 0) {
				return false;
			}
		}

		return true;
	}

	//---------------------------
	// Normal Mission -> Check in GameFinish_Gui
	//---------------------------
	static bool IsClear_Normal(EnumDefine.StageRankT curRank) {
		EnumDefine.GameModeT gameModeT = PlayerDataManager.GetGameModeT();
		if (gameModeT != EnumDefine.GameModeT.NORMAL) {
			return false;
		}

		EnumDefine.StageClearT stageClearT = PlayerDataManager.GetStageClearT();
		if (stageClearT != EnumDefine.StageClearT.NORMAL) {
			return false;
		}

		EnumDefine.GameRoomT gameRoomT = PlayerDataManager.GetGameRoomT();
		if (gameRoomT != EnumDefine.GameRoomT.SINGLE) {//파티도x
			return false;
		}

		int curStageId = PlayerDataManager.GetStageID();
		if (curStageId != m_CurTypeValue) {
			return false;
		}
		
		if (m_CurJobT != EnumDefine.JobT.None) {
			if (m_CurJobT != PlayerDataManager.GetActiveJobT()) {
				return false;
			}
		}

		if (m_CurSubType == EnumDefine.ChallengeModeSubT.NORMAL) {
			if (m_bUseActiveSkill) {
				return false;
			}
		}
		else if (m_CurSubType == EnumDefine.ChallengeModeSubT.GRADE) {
			// Enums compare by their underlying values. With m_CurSubTypeValue 2, a rank whose
			// value is 1 fails and ranks 2 and above pass.
			if (curRank < (EnumDefine.StageRankT)m_CurSubTypeValue) {
				return false;
			}
		}
		else if (m_CurSubType == EnumDefine.ChallengeModeSubT.NOEQUIP) {
			if(!IsNoEquip(m_CurJobT)) {
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Same rules as IsClear_Normal, except that the stage-clear type must be TIMEATTACK.
	/// </summary>
	static bool IsClear_TimeAttack(EnumDefine.StageRankT curRank) {
		EnumDefine.GameModeT gameModeT = PlayerDataManager.GetGameModeT();
		if (gameModeT != EnumDefine.GameModeT.NORMAL) {
			return false;
		}

		EnumDefine.StageClearT stageClearT = PlayerDataManager.GetStageClearT();
		if (stageClearT != EnumDefine.StageClearT.TIMEATTACK) {
			return false;
		}

		EnumDefine.GameRoomT gameRoomT = PlayerDataManager.GetGameRoomT();
		if (gameRoomT != EnumDefine.GameRoomT.SINGLE) {//파티도x
			return false;
		}

		int curStageId = PlayerDataManager.GetStageID();
		if (curStageId != m_CurTypeValue) {
			return false;
		}
		
		if (m_CurJobT != EnumDefine.JobT.None) {
			if (m_CurJobT != PlayerDataManager.GetActiveJobT()) {
				return false;
			}
		}

		if (m_CurSubType == EnumDefine.ChallengeModeSubT.NORMAL) {
			if (m_bUseActiveSkill) {
				return false;
			}
		}
		else if (m_CurSubType == EnumDefine.ChallengeModeSubT.GRADE) {
			if (curRank < (EnumDefine.StageRankT)m_CurSubTypeValue) {
				return false;
			}
		}
		else if (m_CurSubType == EnumDefine.ChallengeModeSubT.NOEQUIP) {
			if(!IsNoEquip(m_CurJobT)) {
				return false;
			}
		}

		return true;
	}

	//---------------------------
	// Raid -> Mission Manager에서 보고 넘겨줌
	//---------------------------
	static bool IsClear_Raid(EnumDefine.StageRankT curRank) {
		//레이드, 싱글, 각종 체크해야할것
		EnumDefine.GameModeT gameModeT = PlayerDataManager.GetGameModeT();
		// The raid, advent, daily and training checks follow the normal-clear rules but never read
		// the stage-clear type. Each one only changes the required game mode.
		if (gameModeT != EnumDefine.GameModeT.RAID) {
			return false;
		}

		EnumDefine.GameRoomT gameRoomT = PlayerDataManager.GetGameRoomT();
		if (gameRoomT != EnumDefine.GameRoomT.SINGLE) {//파티도x
			return false;
		}

		int curStageId = PlayerDataManager.GetStageID();
		if (curStageId != m_CurTypeValue) {
			return false;
		}
		
		if (m_CurJobT != EnumDefine.JobT.None) {
			if (m_CurJobT != PlayerDataManager.GetActiveJobT()) {
				return false;
			}
		}

		if (m_CurSubType == EnumDefine.ChallengeModeSubT.NORMAL) {
			if (m_bUseActiveSkill) {
				return false;
			}
		}
		else if (m_CurSubType == EnumDefine.ChallengeModeSubT.GRADE) {
			if (curRank < (EnumDefine.StageRankT)m_CurSubTypeValue) {
				return false;
			}
		}
		else if (m_CurSubType == EnumDefine.ChallengeModeSubT.NOEQUIP) {
			if(!IsNoEquip(m_CurJobT)) {
				return false;
			}
		}

		return true;
	}



	//---------------------------
	// Advent -> Mission Manager에서 보고 넘겨줌
	//---------------------------
	static bool IsClear_Advent(EnumDefine.StageRankT curRank) {
		EnumDefine.GameModeT gameModeT = PlayerDataManager.GetGameModeT();
		// Advent variant of the shared rules.
		if (gameModeT != EnumDefine.GameModeT.ADVENT) {
			return false;
		}

		EnumDefine.GameRoomT gameRoomT = PlayerDataManager.GetGameRoomT();
		if (gameRoomT != EnumDefine.GameRoomT.SINGLE) {//파티도x
			return false;
		}

		int curStageId = PlayerDataManager.GetStageID();
		if (curStageId != m_CurTypeValue) {
			return false;
		}
		
		if (m_CurJobT != EnumDefine.JobT.None) {
			if (m_CurJobT != PlayerDataManager.GetActiveJobT()) {
				return false;
			}
		}

		if (m_CurSubType == EnumDefine.ChallengeModeSubT.NORMAL) {
			if (m_bUseActiveSkill) {
				return false;
			}
		}
		else if (m_CurSubType == EnumDefine.ChallengeModeSubT.GRADE) {
			if (curRank < (EnumDefine.StageRankT)m_CurSubTypeValue) {
				return false;
			}
		}
		else if (m_CurSubType == EnumDefine.ChallengeModeSubT.NOEQUIP) {
			if(!IsNoEquip(m_CurJobT)) {
				return false;
			}
		}

		return true;
	}

	//---------------------------
	// Daily -> Mission Manager에서 보고 넘겨줌
	//---------------------------
	static bool IsClear_Daily(EnumDefine.StageRankT curRank) {
		EnumDefine.GameModeT gameModeT = PlayerDataManager.GetGameModeT();
		// Daily variant of the shared rules.
		if (gameModeT != EnumDefine.GameModeT.DAILY) {
			return false;
		}

		EnumDefine.GameRoomT gameRoomT = PlayerDataManager.GetGameRoomT();
		if (gameRoomT != EnumDefine.GameRoomT.SINGLE) {//파티도x
			return false;
		}

		int curStageId = PlayerDataManager.GetStageID();
		if (curStageId != m_CurTypeValue) {
			return false;
		}
		
		if (m_CurJobT != EnumDefine.JobT.None) {
			if (m_CurJobT != PlayerDataManager.GetActiveJobT()) {
				return false;
			}
		}

		if (m_CurSubType == EnumDefine.ChallengeModeSubT.NORMAL) {
			if (m_bUseActiveSkill) {
				return false;
			}
		}
		else if (m_CurSubType == EnumDefine.ChallengeModeSubT.GRADE) {
			if (curRank < (EnumDefine.StageRankT)m_CurSubTypeValue) {
				return false;
			}
		}
		else if (m_CurSubType == EnumDefine.ChallengeModeSubT.NOEQUIP) {
			if(!IsNoEquip(m_CurJobT)) {
				return false;
			}
		}

		return true;
	}

	//---------------------------
	// TrainTower -> Mission Manager에서 보고 넘겨줌
	//---------------------------
	static bool IsClear_TrainTower(EnumDefine.StageRankT curRank) {
		EnumDefine.GameModeT gameModeT = PlayerDataManager.GetGameModeT();
		// Training variant of the shared rules.
		if (gameModeT != EnumDefine.GameModeT.TRAINING) {
			return false;
		}

		EnumDefine.GameRoomT gameRoomT = PlayerDataManager.GetGameRoomT();
		if (gameRoomT != EnumDefine.GameRoomT.SINGLE) {//파티도x
			return false;
		}

		int curStageId = PlayerDataManager.GetStageID();
		if (curStageId != m_CurTypeValue) {
			return false;
		}
		
		if (m_CurJobT != EnumDefine.JobT.None) {
			if (m_CurJobT != PlayerDataManager.GetActiveJobT()) {
				return false;
			}
		}

		if (m_CurSubType == EnumDefine.ChallengeModeSubT.NORMAL) {
			if (m_bUseActiveSkill) {
				return false;
			}
		}
		else if (m_CurSubType == EnumDefine.ChallengeModeSubT.GRADE) {
			if (curRank < (EnumDefine.StageRankT)m_CurSubTypeValue) {
				return false;
			}
		}
		else if (m_CurSubType == EnumDefine.ChallengeModeSubT.NOEQUIP) {
			if(!IsNoEquip(m_CurJobT)) {
				return false;
			}
		}

		return true;
	}

	//---------------------------
	// InfinityTower -> Mission Manager에서 보고 넘겨줌
	//---------------------------
	static bool IsClear_InfinityTower() {
		// Unlike the other stage checks, this one has no room check, and it needs a stage past a
		// threshold rather than an exact id.
		EnumDefine.GameModeT gameModeT = PlayerDataManager.GetGameModeT();
		if (gameModeT != EnumDefine.GameModeT.INFINITY_TOWER) {
			return false;
		}

		int curStageId = PlayerDataManager.GetStageID();
		// With m_CurTypeValue 10, stage 10 fails and stage 11 passes.
		if (curStageId <= m_CurTypeValue) {
			return false;
		}
		
		if (m_CurJobT != EnumDefine.JobT.None) {
			if (m_CurJobT != PlayerDataManager.GetActiveJobT()) {
				return false;
			}
		}

		// There is no GRADE branch here, so a GRADE subtype adds no rank condition for this type.
		if (m_CurSubType == EnumDefine.ChallengeModeSubT.NORMAL) {
			if (m_bUseActiveSkill) {
				return false;
			}
		}
		else if (m_CurSubType == EnumDefine.ChallengeModeSubT.NOEQUIP) {
			if(!IsNoEquip(m_CurJobT)) {
				return false;
			}
		}

		return true;
	}

	//---------------------------
	// Private: Attend 몇판 하는 동안 아무연산x -> PVP Manager
	//---------------------------
	static bool IsAttend_PvpPrivate() {
		// Every call adds to the count whatever the match result was. For example, with a target
		// of 3 and a server count of 1, the second call reaches 3 and succeeds.
		m_CurCount++;
		if (m_CurCount < m_CurTypeValue) {
			return false;
		}
		return true;
	}

	//---------------------------
	// Attend 몇승했는지 -> PVP Manager
	//---------------------------
	static bool IsWin_PvpPrivate(EnumDefine.PvpResult result) {
		// Only a WIN adds to the count, but the target is checked on every call. A server count
		// that already meets the target therefore succeeds even on a loss.
		if (result == EnumDefine.PvpResult.WIN) {
			m_CurCount++;
		}
		if (m_CurCount < m_CurTypeValue) {
			return false;
		}
		return true;
	}
}
