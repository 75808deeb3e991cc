/*
 * Sets up a playable single hero in a standalone scene. Start settles the job type, resets the
 * shared effect and sound systems and creates the object and control managers. It then calls
 * PreparePlay_Single, which issues the hero, equips costume and gear, sets skills and stats, and
 * attaches a controller and the camera. OnDestroy tears the managers down again, but only when the
 * system reports that it was initialised.
 */
using System.Collections.Generic;

using UnityEngine;

public class MapDesignScene : MonoBehaviour 
{
    public EnumDefine.JobT m_JobType;

	void Awake()
	{
        // 초기화 필요한 스크립트가 없는 경우를 대비해 InitSystem 호출한다.
        // CheckSystemInit는 내부에서 InitSystem이 한번만 실행되도록 한다.
        InitScene.CheckSystemInit(Application.loadedLevelName);
	}

	private void InitManagers()
	{
		ObjectManager.Init();
		CtrlManager.Init();
	}

	/// <summary>
	/// Cleans the managers in the reverse of InitManagers' order, controllers before objects, and
	/// also cleans PartsManager, which InitManagers never initialised.
	/// </summary>
	private void CleanManagers()
	{
		CtrlManager.Clean();
		ObjectManager.Clean();
		PartsManager.Clean();
		// The collect, wait and collect sequence lets the second pass reclaim objects whose
		// finalizers ran during the wait.
		System.GC.Collect();
		System.GC.WaitForPendingFinalizers();
		System.GC.Collect();
	}

	void Start()
	{
        // With the network on, the stored active job overrides the inspector value. With it off,
        // the inspector value is pushed into the player data instead.
        if( NetworkHelper.bNetworkOnOff == true )
        {
            m_JobType = PlayerDataManager.GetActiveJobT();
        }
        else
        {
            PlayerDataManager.SetActiveJobT(m_JobType);
        }

        // The managers must exist before PreparePlay_Single, because it issues the hero and its
        // controller through them.
        UIManager.AttachCommonUIAll(GameObject.Find("UI Root/Camera"));
        FxManager.Reset();
        SndManager.Reset();
        SndManager.InitBGM();
        InitManagers();
        PreparePlay_Single();
	}

	void OnDestroy()
	{
        // If initialisation never completed, there is nothing to clean, so the managers are left
        // alone.
        if (InitScene.IsInit() == true)
            CleanManagers();
	}

	/// <summary>
	/// The order matters: the hero is issued and levelled, then its parts are equipped and
	/// refreshed, then skills and stats are set, and the controller and camera are attached last.
	/// </summary>
	private void PreparePlay_Single()
	{
		// Hero 발행		
		PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(m_JobType);
        // The account ID, turned into a string, is the second argument to IssueHero.
        string sSec = PlayerDataManager.GetAccountID().ToString();
		GameObject objHero = ObjectManager.IssueHero(m_JobType, sSec);
		objHero.SendMessage("SetTeamId", 0);
		objHero.SendMessage("Enable", Vector3.zero);
		objHero.SendMessage("SetLevel", heroInfo.m_Lv);

        ObjectManager.m_MyHero = objHero;

		// Hero Parts 발행
		_BaseHero heroScript = objHero.GetComponent<_BaseHero>();
        // Costume slots are equipped first. This pass uses five slots and has no FC, MAX_COSTUME
        // or ring slots.
        heroScript.EquipParts(EnumDefine.ItemT.Costume, EnumDefine.ChEquipT.Min, PlayerDataManager.GetCostumeEquipItem(EnumDefine.ChEquipT.Min, EnumDefine.JobT.None));
        heroScript.EquipParts(EnumDefine.ItemT.Costume, EnumDefine.ChEquipT.HM,  PlayerDataManager.GetCostumeEquipItem(EnumDefine.ChEquipT.HM, EnumDefine.JobT.None));
        heroScript.EquipParts(EnumDefine.ItemT.Costume, EnumDefine.ChEquipT.UP,  PlayerDataManager.GetCostumeEquipItem(EnumDefine.ChEquipT.UP, EnumDefine.JobT.None));
        heroScript.EquipParts(EnumDefine.ItemT.Costume, EnumDefine.ChEquipT.LW,  PlayerDataManager.GetCostumeEquipItem(EnumDefine.ChEquipT.LW, EnumDefine.JobT.None));
        heroScript.EquipParts(EnumDefine.ItemT.Costume, EnumDefine.ChEquipT.BK,  PlayerDataManager.GetCostumeEquipItem(EnumDefine.ChEquipT.BK, EnumDefine.JobT.None));

        // The regular equipment pass covers nine slots. Every lookup on both passes uses JobT.None
        // rather than m_JobType.
        heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.Min,        PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.Min, EnumDefine.JobT.None));
        heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.HM,         PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.HM, EnumDefine.JobT.None));
        heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.FC,         PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.FC, EnumDefine.JobT.None));
        heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.UP,         PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.UP, EnumDefine.JobT.None));
        heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.LW,         PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.LW, EnumDefine.JobT.None));
        heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.BK,         PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.BK, EnumDefine.JobT.None));
        heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.MAX_COSTUME, PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.MAX_COSTUME, EnumDefine.JobT.None));
        heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.RG1,        PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.RG1, EnumDefine.JobT.None));
        heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.RG2,        PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.RG2, EnumDefine.JobT.None));

        // This runs only after every EquipParts call, so it sees the complete costume and gear
        // set.
        PartsManager.RefreshPartsVisual(objHero);

		// 스킬 정보 셋
		EnumDefine.JobT eHeroJobT = PlayerDataManager.GetActiveJobT();
		List<PlayerDataManager.SkillInfo> lstSkillInfo = PlayerDataManager.GetHeroSkillInfoList(eHeroJobT);
		// An empty list leaves the hero with no skill info set.
		for (int idx = 0; idx < lstSkillInfo.Count; ++idx)
		{
			heroScript.SetSkillInfo(lstSkillInfo[idx].m_Id, lstSkillInfo[idx].m_Lv);
		}

        // Takes the same heroInfo.m_Lv that was passed to SetLevel.
        heroScript.Init_HP_MP(heroInfo.m_Lv);
        heroScript.SetTrailEff();
        heroScript.SetBattleId(0); // Hero를 BattleId가 0

		// Hero Ctrl 발행
		GameObject objHeroCtrl = CtrlManager.IssueHeroCtrl(objHero);
		objHeroCtrl.SendMessage("SetAwake", true);
		CtrlManager.m_MyHeroCtrl = objHeroCtrl;

        // 카메라 Hero주시
        PlayHelper.SetCameraChaseTarget(objHero, false);
	}

	/// <summary>
	/// Sound timing advances only through this per-frame tick.
	/// </summary>
	void Update()
	{
		SndManager.Update(Time.deltaTime);
	}
}
