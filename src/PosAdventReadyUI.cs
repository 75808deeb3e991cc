/*
 * Runs the preparation screen for one chapter and difficulty. SetInfo loads the chapter's large
 * image and boss info, registers PushBackBtn as the back-button target and fills the three
 * character slots. The shop and gacha buttons pass the press on to a scene object found by name.
 * The start button checks the remaining time, then either loads the game scene directly in local
 * test mode or sends a start request carrying the active job's skill slot ids. PushBackBtn hides
 * this object and reactivates the parent given to SetParent, so SetParent must be called before
 * the back button is used.
 */
using System;
using UnityEngine;

public class PosAdventReadyUI : MonoBehaviour {

	GameObject m_ParentObj;

	public UILabel m_LabelTitle;
	public UILabel m_LabelTitleS;

	public UILabel m_LabelShopBtn;
	public UILabel m_LabelGachaBtn;

	public UISprite m_ImgSprite;

	public UILabel		m_LabelStartBtn;

	public BossInfoUI			m_BossInfosc;

	public PosAdventReady_CharInfoUI[]			m_CharInfoUIs;

	/// <summary>
	/// Stored by SetInfo and sent with the start request in PushStartBtn.
	/// </summary>
	int						m_Chapter;
	EnumDefine.PosAdventDiffT		m_Diff;

	//----

	public void SetParent(GameObject parent)
	{
		m_ParentObj = parent;
	}

	//----

	// Use this for initialization
	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelTitle);	//pos_adventure
		UIHelper.ResetUILabelContent(m_LabelTitleS);	//pos_adventure
		UIHelper.ResetUILabelContent(m_LabelShopBtn);		//shop
		UIHelper.ResetUILabelContent(m_LabelGachaBtn);		//gacha
		UIHelper.ResetUILabelContent(m_LabelStartBtn);	//pos_adventure_start
	}

	void OnDestroy()
	{
		m_ParentObj = null;
		m_LabelTitle = null;
		m_LabelTitleS = null;
		m_LabelShopBtn = null;
		m_LabelGachaBtn = null;
		m_ImgSprite = null;
		m_LabelStartBtn = null;
		m_BossInfosc = null;
		for(int ii=0; ii<m_CharInfoUIs.Length; ii++) {
			m_CharInfoUIs[ii] = null;
		}
		m_CharInfoUIs = null;
	}

	// Use this for initialization
	void Start()
	{
		UIHelper.SetLabelContent(m_LabelTitle, 5489);	//포스어드벤쳐
		UIHelper.SetLabelContent(m_LabelTitleS, 5489);	//포스어드벤쳐
		UIHelper.SetLabelContent(m_LabelShopBtn, 710, true);	//상점
		UIHelper.SetLabelContent(m_LabelGachaBtn, 918, true);	//가챠
		UIHelper.SetLabelContent(m_LabelStartBtn, 5501);	//임무수행
	}
		
	//---------

	public void SetInfo(int chapter, EnumDefine.PosAdventDiffT diff)
	{
		m_Chapter = chapter;
		m_Diff = diff;

		// Makes the back button call PushBackBtn on this object.
		UIHelper.SetObjForBackBtn(null, null, this.gameObject, "PushBackBtn");

		// When no data matches, the image and boss info keep whatever they showed before, but the
		// character slots are still filled below.
		PosAdventData posAdventData = FileManager.findPosAdventData(chapter, diff);
		if(posAdventData != null) {
			UIAtlas atlas = UIHelper.LoadAtlas("UIs/__Basic/", posAdventData.AtlasName_Big, "BasicUI.unity3d");
			m_ImgSprite.atlas = atlas;
			m_ImgSprite.spriteName = posAdventData.SpriteName_Big;

			//---
			m_BossInfosc.Init(posAdventData.ID, EnumDefine.GameModeT.POSADVENT);
		}

		//1. Char 
		int index = 0;
		// Two passes put the enabled heroes first in job order and the rest after them. For
		// example, if only job 1 is enabled, slot 0 gets job 1 and slots 1 and 2 get jobs 0 and 2.
		// Each job lands in exactly one pass, so three slots are always written and m_CharInfoUIs
		// needs at least three entries.
		for(int ii=0; ii<3; ii++) {					
			PlayerDataManager.HeroInfo playerHero = PlayerDataManager.GetHeroInfo((EnumDefine.JobT)ii);
			if(playerHero == null || !playerHero.m_bEnable)
				continue;

			m_CharInfoUIs[index].SetInfo(playerHero.m_JobT);
			index++;
		}		

		for(int ii=0; ii<3; ii++) {					
			PlayerDataManager.HeroInfo playerHero = PlayerDataManager.GetHeroInfo((EnumDefine.JobT)ii);
			if(playerHero != null && playerHero.m_bEnable)
				continue;
			
			// The slot checks enablement itself and shows these jobs as empty.
			m_CharInfoUIs[index].SetInfo((EnumDefine.JobT)ii);
			index++;
		}
	}

	//--

	public void PushShopBtn()
	{
		// If no object named "_LobbyScene" exists, the press does nothing.
		GameObject lobbyObj = GameObject.Find("_LobbyScene");
		if(lobbyObj != null) {
			lobbyObj.SendMessage("PushShopBtn");
		}
	}

	public void PushGachaBtn()
	{
		GameObject lobbyObj = GameObject.Find("_LobbyScene");
		if(lobbyObj != null) {
			lobbyObj.SendMessage("PushGachaBtn");
		}
	}

	public void PushStartBtn()
	{
		// Once the time is up, only the popup is shown and nothing starts.
		if(PosAdventUI.GetRemainTime() <= 0.0f) {
			UIHelper.PopupUI_SmallOk(5503, null);		//포스어드벤쳐 시작시간 종료
			return;
		}

		if(DebugForTestUI.IsLocalTest()) {
			//Test Scene Call
			PlayerDataManager.SetStageID(1);
			PlayerDataManager.SetGameModeT(EnumDefine.GameModeT.POSADVENT);
			PlayerDataManager.ClearGamePlayerInfo();				

			//포스어드벤쳐
			PosAdventManager.Init();
			
			// Each enabled hero other than the active one takes the next pair of indices, with
			// spawn counting down from -1 and backup counting up from 1. With job 0 active and
			// jobs 1 and 2 enabled, job 1 gets (-1, 1) and job 2 gets (-2, 2).
			int backupSubIndex = 1;
			int subSpawnIndex = -1;
			for(int ii=0; ii<3; ii++) {
				PlayerDataManager.HeroInfo playerHero = PlayerDataManager.GetHeroInfo((EnumDefine.JobT)ii);
				if(playerHero == null || !playerHero.m_bEnable)
					continue;

				if(playerHero.m_JobT == PlayerDataManager.GetActiveJobT())
					continue;

				CommonHelper.SetSubClassInGamePlayerInfo((EnumDefine.JobT)ii, subSpawnIndex, backupSubIndex, PlayerDataManager.GetHeroInfo((EnumDefine.JobT)ii).m_SubClassSpawnCount);
				subSpawnIndex--;
				backupSubIndex++;
			}

			if(NetworkHelper.bNetworkOnOff) {
				PlayerDataManager.SetGameRoomT(EnumDefine.GameRoomT.SINGLE);
			} else {
				PlayerDataManager.SetGameRoomT(EnumDefine.GameRoomT.Min);
			}

			ResetScene.LoadLevel("04_GameScene", true);
		} else {

			//Skill Sort
			EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();
			// The shared builder is also used by the character slots, so it has to be cleared
			// before use.
			GeneralDefine.m_SB.Length = 0;
			for(int k=0; k<GeneralDefine.m_SkillSlotMax; k++) {
				PlayerDataManager.SkillInfo skillInfo = PlayerDataManager.GetSkillSlotInfo(jobT, k);
				int id = skillInfo.m_Id;
				SkillTreeData skillTreeData = FileManager.findSkillTreeJobFromId(jobT, id);
				// An id not found in this job's skill tree is sent as -1. Every slot is followed
				// by a semicolon, giving a string like "12;-1;7;".
				if(skillTreeData == null) {
					id = -1;
				}

				GeneralDefine.m_SB.Append(id.ToString());
				GeneralDefine.m_SB.Append(";");
			}

			HttpSendHelper.Instance.SendMsg_PosAdventStart(m_Chapter, GeneralDefine.m_SB.ToString());
		}
	}

	//---------

	public void PushBackBtn()
	{
		// The back registration is removed before this screen hides and the parent is shown again.
		UIHelper.BackRemove();

		this.gameObject.SetActive(false);
		m_ParentObj.SetActive(true);
	}	
	
	// Update is called once per frame
	void Update()
	{
	}

}
