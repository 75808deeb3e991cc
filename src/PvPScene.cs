using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Entry script of 06_PvPScene (object "_PvPScene"), for the 1:1, 3:3, GvG and siege matches.
/// Like GameScene it sets up the managers, spawns every player of the match (the teams come from
/// the match server's player list), loads the PvP zone and reports itself loaded; the match
/// starts when the server says every player is loaded (OnAllUserReady). The match itself is run by
/// the zone's clear check triggers; PvPSceneManager switches to the result.
/// </summary>
public class PvPScene : MonoBehaviour
{
	public Camera				m_UICam;
	public Camera				m_WorldCam;
	public GameObject			m_ScreenBG;
	public GameObject			m_PlayerNameUI;

	public GameObject			m_BaseCamInfo;
	public GameObject			m_FarBaseCamInfo;

	public GameObject			m_WarriorAiCtrl;
	public GameObject			m_ArcherAiCtrl;
	public GameObject			m_WizardAiCtrl;

	private bool				m_bPlayerAllReady;
	private bool				m_bStageClear;

	private _HeroAiCtrl			m_MyHeroAiCtrl;
	private List<_HeroAiCtrl>	m_EnemyAiCtrls = new List<_HeroAiCtrl>();

	private GameObject			m_GetSkillInfoUISrc;
	private GameObject			m_GetSkillInfoUI;

	void Awake()
	{
		InitScene.CheckSystemInit(Application.loadedLevelName);

		CommonHelper.SetScreenAdjust(m_UICam, m_WorldCam);
	}

	public bool IsPlayerAllReady()
	{
		return m_bPlayerAllReady;
	}

	public void SetStageClear(bool flag)
	{
		m_bStageClear = flag;
	}

	public bool IsStageClear()
	{
		return m_bStageClear;
	}

	public _HeroAiCtrl GetMyHeroAiCtrl()
	{
		return m_MyHeroAiCtrl;
	}

	private void InitManagers()
	{
		ObjectManager.Init();
		CtrlManager.Init();
		PvPStageManager.Init(this, m_ScreenBG);
	}

	private void CleanManagers()
	{
		PvPStageManager.Clean();
		CtrlManager.Clean();
		ObjectManager.Clean();
		PartsManager.Clean();
	}

	void Start()
	{
		UIHelper.BackInfoClear();
		Time.timeScale = 1.0f;

		m_bPlayerAllReady = false;
		m_bStageClear = false;

		PlayHelper.Init(this);

		UIManager.AttachCommonUIAll(GameObject.Find("UI Root/Camera"));

		FxManager.Reset();
		SndManager.Reset();
		SndManager.InitBGM();

		InitManagers();

		UIManager.InitGameScene(PlayerDataManager.GetActiveJobT());

		if (OptionUI.GetFarCamera() > 0)
		{
			ObjectManager.m_MainCamObj.SendMessage("SetBaseOffset", m_FarBaseCamInfo.transform.localPosition);
			ObjectManager.m_MainCamObj.SendMessage("SetBaseRot", m_FarBaseCamInfo.transform.localRotation);
		}
		else
		{
			ObjectManager.m_MainCamObj.SendMessage("SetBaseOffset", m_BaseCamInfo.transform.localPosition);
			ObjectManager.m_MainCamObj.SendMessage("SetBaseRot", m_BaseCamInfo.transform.localRotation);
		}

		// The clocks stand still until every player is loaded.
		BattleManager.InitBattleInfo_PvP();
		BattleManager.SetBattleTimeStop(true);
		BattleManager.SetPvpModeStop(true);

		EnumDefine.GameModeT gameModeT = PlayerDataManager.GetGameModeT();
		PvPStageManager.LoadStage(gameModeT, PlayerDataManager.GetStageID());

		PreparePlay();

		PvPManager.Init();
		PvPManager.Reset();

		PvPSceneManager.Init();
		PvPSceneManager.ChangeProcess(PvPSceneManager.eProcess.Game);

		// The siege is fought here against a stored defender the AI plays, with no match server
		// to wait for.
		if (DebugForTestUI.IsLocalTest() || gameModeT == EnumDefine.GameModeT.GVG_SIEGE)
		{
			OnAllUserReady();
		}
		else
		{
			TcpSendHelper.Instance.sendMsg_PvPGameLoaded(MakeSkillSlotInfo());
		}
	}

	/// <summary>
	/// Spawns every player of the match with its team, at the zone's reference position of the
	/// team. The local player's hero is built from the local data, the others from what the
	/// match server sent.
	/// </summary>
	private void PreparePlay()
	{
		BaseZone zone = PvPStageManager.GetCurZoneScript();

		int playerCnt = PlayerDataManager.GetGamePlayerNum();
		for (int i = 0; i < playerCnt; ++i)
		{
			PlayerDataManager.GamePlayerInfo info = PlayerDataManager.GetGamePlayerInfo(i);
			string name = info.m_AccountId.ToString();

			// The siege's stored defender comes with no team (WaitFor_GvGSiegeStart): it fights on
			// the monster team, whose win GvGSiegeManager.GainMedalCalc takes for the player's loss,
			// from the second team's place.
			int teamId = info.m_TeamId;
			if (PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.GVG_SIEGE && info.m_AccountId != PlayerDataManager.GetAccountID())
			{
				teamId = MonsterDefine.m_MonTeamId;
			}

			Vector3 spawnPos = Vector3.zero;
			if (zone != null)
			{
				spawnPos = zone.GetRefPosition(teamId == MonsterDefine.m_MonTeamId ? 1 : Mathf.Max(0, teamId - 1));
			}

			GameObject heroObj = ObjectManager.IssueHero(info.m_JobT, name);

			heroObj.SendMessage("SetTeamId", teamId);
			heroObj.SendMessage("Enable", spawnPos);
			heroObj.SendMessage("SetLevel", info.m_Lv);

			heroObj.SendMessage("ChangeHair", info.m_HairIndex);
			heroObj.SendMessage("ChangeFace", info.m_FaceIndex);

			_BaseHero heroScript = heroObj.GetComponent<_BaseHero>();
			heroScript.SetNickName(info.m_NickName);
			heroScript.SetGuildName(info.m_GuildName);
			heroScript.SetMarkBack(info.m_GuildEmblemLayer1);
			heroScript.SetMarkFront(info.m_GuildEmblemLayer2);
			for (int j = 0; j < info.m_GuildSkillInfo.Count; ++j)
			{
				heroScript.SetGuildSkillInfo(info.m_GuildSkillInfo[j].m_Id, info.m_GuildSkillInfo[j].m_Lv);
			}

			if (info.m_AccountId == PlayerDataManager.GetAccountID())
			{
				EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();
				List<PlayerDataManager.SkillInfo> skills = PlayerDataManager.GetHeroSkillInfoList(jobT);
				for (int j = 0; j < skills.Count; ++j)
				{
					heroScript.SetSkillInfo(skills[j].m_Id, skills[j].m_Lv);
				}

				List<_BaseItem> subparts = ItemHelper.GetEquipedSubPartsList(jobT);
				for (int j = 0; j < subparts.Count; ++j)
				{
					heroScript.EquipParts(EnumDefine.ItemT.Min, subparts[j].GetEquip(), subparts[j]);
				}

				for (int j = 0; j < (int)EnumDefine.ChEquipT.Max; ++j)
				{
					_BaseItem item = PlayerDataManager.GetEquipItem((EnumDefine.ChEquipT)j);
					if (item != null)
					{
						heroScript.EquipParts(EnumDefine.ItemT.Min, (EnumDefine.ChEquipT)j, item);
					}
				}
			}
			else
			{
				for (int j = 0; j < info.m_SkillInfo.Count; ++j)
				{
					heroScript.SetSkillInfo(info.m_SkillInfo[j].m_Id, info.m_SkillInfo[j].m_Lv);
				}
				for (int j = 0; j < info.m_SubPartsInfo.Count; ++j)
				{
					heroScript.EquipParts(EnumDefine.ItemT.Min, info.m_SubPartsInfo[j].GetEquip(), info.m_SubPartsInfo[j]);
				}
				for (int j = 0; j < info.m_EquipInfo.Length; ++j)
				{
					if (info.m_EquipInfo[j] != null && info.m_EquipInfo[j].GetId() != 0)
					{
						heroScript.EquipParts(EnumDefine.ItemT.Min, (EnumDefine.ChEquipT)j, info.m_EquipInfo[j]);
					}
				}
				for (int j = 0; j < info.m_CostumeEquipInfo.Length; ++j)
				{
					if (info.m_CostumeEquipInfo[j] != null && info.m_CostumeEquipInfo[j].GetId() != 0)
					{
						heroScript.EquipParts(EnumDefine.ItemT.Costume, (EnumDefine.ChEquipT)j, info.m_CostumeEquipInfo[j]);
					}
				}
			}

			heroScript.Init_HP_MP(info.m_Lv);
			PartsManager.RefreshPartsVisual(heroObj);

			heroScript.SetTrailEff();
			heroScript.SetAccountId(info.m_AccountId);
			heroScript.SetBattleId(info.m_BattleId);

			GameObject heroCtrlObj = CtrlManager.IssueHeroCtrl(heroObj);
			if (info.m_AccountId == PlayerDataManager.GetAccountID())
			{
				ObjectManager.m_MyHero = heroObj;
				ObjectManager.m_MyHeroScript = heroScript;
				CtrlManager.m_MyHeroCtrl = heroCtrlObj;

				m_MyHeroAiCtrl = AttachAiCtrl(heroScript);
			}
			else if (info.m_bAiInPvPPrivate)
			{
				// An opponent the server plays by AI is run by the super peer's client.
				_HeroAiCtrl aiCtrl = AttachAiCtrl(heroScript);
				heroScript.SetAutoPlay(true);
				m_EnemyAiCtrls.Add(aiCtrl);
			}

			if (GeneralDefine.m_bPetSystem)
			{
				PlayHelper.EquipPets_ForBattle_GamePlayerInfo(heroScript, info, false);
			}

			heroScript.SetOutLineShader(true);
		}

		m_PlayerNameUI.SetActive(true);
		m_PlayerNameUI.SendMessage("RefreshPlayerNames");

		ObjectManager.LoadHeroBullets();
		CtrlManager.LoadBulletCtrlsByObject();

		PlayHelper.SetAwakeMyCtrlPets(false);
	}

	/// <summary>
	/// The hero's AI from the job's prefab, for auto play.
	/// </summary>
	_HeroAiCtrl AttachAiCtrl(_BaseHero hero)
	{
		GameObject aiCtrlSrc = m_WarriorAiCtrl;
		if (hero.GetJobT() == EnumDefine.JobT.AC)
		{
			aiCtrlSrc = m_ArcherAiCtrl;
		}
		else if (hero.GetJobT() == EnumDefine.JobT.WZ)
		{
			aiCtrlSrc = m_WizardAiCtrl;
		}

		GameObject aiCtrlObj = Instantiate(aiCtrlSrc, Vector3.zero, Quaternion.identity) as GameObject;
		_HeroAiCtrl aiCtrl = aiCtrlObj.GetComponent<_HeroAiCtrl>();
		aiCtrl.Init(0, hero.GetName());
		hero.SetAiCtrl(aiCtrl);

		return aiCtrl;
	}

	/// <summary>
	/// "id;id;...;" of the active job's skill slots, -1 for a slot whose skill is not the job's.
	/// </summary>
	string MakeSkillSlotInfo()
	{
		EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();
		GeneralDefine.m_SB.Length = 0;
		for (int s = 0; s < GeneralDefine.m_SkillSlotMax; ++s)
		{
			PlayerDataManager.SkillInfo data = PlayerDataManager.GetSkillSlotInfo(jobT, s);
			int skillID = data.m_Id;
			if (FileManager.findSkillTreeJobFromId(jobT, skillID) == null)
			{
				skillID = -1;
			}

			GeneralDefine.m_SB.Append(skillID.ToString());
			GeneralDefine.m_SB.Append(";");
		}
		return GeneralDefine.m_SB.ToString();
	}

	/// <summary>
	/// Every player is loaded: the zone is shown and the match clocks and controllers start; the
	/// heroes' AI (auto play, an AI rival) is told the zone started, as a stage's zone start does, or
	/// it stands idle until the match time runs out.
	/// </summary>
	public void OnAllUserReady()
	{
		SDebug.Log("OnAllUserReady");

		m_bPlayerAllReady = true;

		PvPStageManager.EnableZone();
		m_MyHeroAiCtrl.OnZoneStart(0);

		BattleManager.SetBattleTimeStop(false);
		BattleManager.SetPvpModeStop(false);

		CtrlManager.m_MyHeroCtrl.SendMessage("SetAwake", true);

		UIManager.RefreshAutoPlayBtn();

		if (GeneralDefine.m_bPetSystem)
		{
			PlayHelper.SetAwakeMyCtrlPets(true);
		}

		if (PlayHelper.IsSuperPeer())
		{
			for (int i = 0; i < m_EnemyAiCtrls.Count; ++i)
			{
				m_EnemyAiCtrls[i].GetHero().GetCtrl().SetAwake(true);
				m_EnemyAiCtrls[i].SetAwake(true);
				m_EnemyAiCtrls[i].OnZoneStart(0);
			}
		}
	}

	/// <summary>
	/// Leaves the match (option menu): reported to the game server as a give-up of this player;
	/// the reply comes back as RecvGiveupGame.
	/// </summary>
	public void GiveupGame()
	{
		Time.timeScale = 1.0f;

		EnumDefine.GameModeT gameMode = PlayerDataManager.GetGameModeT();
		if (DebugForTestUI.IsLocalTest() || gameMode != EnumDefine.GameModeT.PVP_PRIVATE)
		{
			RecvGiveupGame();
			return;
		}

		float myAtt = ObjectManager.m_MyHeroScript.GetStatusBase(EnumDefine.BaseStatT.ATT);
		float myDef = ObjectManager.m_MyHeroScript.GetStatusBase(EnumDefine.BaseStatT.DEF);
		HttpSendHelper.Instance.SendMsg_PvPPrivateGameEnd(EnumDefine.PvpResult.eLose, (EnumDefine.PvpGameEndType)2, (int)myAtt, (int)myDef);
	}

	public void RecvGiveupGame()
	{
		BattleManager.ApplyRewardGoldAndExp();

		PlayerDataManager.SetRoomID(0);
		PlayerDataManager.SetGameRoomT(EnumDefine.GameRoomT.None);
		TcpNetworks.Instance.Disconnect(TcpNetworks.ConnectT.Min);

		ResetScene.LoadLevel("03_LobbyScene", true);
	}

	//-------------------------------------------------------------------------------
	// UI
	public GameObject GetSkillInfo()
	{
		UIHelper.LoadPrefabUIEx(m_UICam.transform, ref m_GetSkillInfoUISrc, ref m_GetSkillInfoUI,
								"UIs/__Basic/", "PF_PopUp_DescSkill", "BasicUI.unity3d");
		return m_GetSkillInfoUI;
	}

	void Update()
	{
		NetworkCheckManager.CheckUpdate();

		TimeManager.Update();
		TouchManager.Update();

		UIHelper.CheckBackBtn();

		FxManager.Update(Time.deltaTime);
		SndManager.Update(Time.deltaTime);

		TcpNetworks.Instance.FlushQueue();
		TcpNetworks.Instance.Flush();
		TcpChatNetworks.Instance.FlushQueue();
	}

	void OnDestroy()
	{
		m_UICam = null;
		m_WorldCam = null;
		m_ScreenBG = null;
		m_PlayerNameUI = null;
		m_MyHeroAiCtrl = null;
		m_EnemyAiCtrls.Clear();
		m_GetSkillInfoUISrc = null;
		m_GetSkillInfoUI = null;

		if (InitScene.IsInit())
		{
			CleanManagers();

			Resources.UnloadUnusedAssets();
			System.GC.Collect();
			System.GC.WaitForPendingFinalizers();
			System.GC.Collect();
		}
	}
}
