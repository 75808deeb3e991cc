/*
 * Fills one row of the item source list: a label naming the stage or dungeon, and a move button
 * whose state depends on whether the active job can play it. SetInfo looks up the guide entry by
 * index, builds the label for its category in the shared GeneralDefine.m_SB builder, and picks a
 * MoveT state that drives the button. PushMove looks the entry up again by the stored index,
 * closes the parent popup through the object given to SetParent, and asks the lobby scene to move
 * to the matching room. SetParent and SetInfo must both run before PushMove.
 */
using UnityEngine;


public class Popup_PetItemStageList_UnitUI : cUIScrollListBase
{
	/// <summary>
	/// Button states. Min is defined as Possible, so both equal 0, and the code tests Min for the
	/// playable case. Impossible is 1 and Desc is 2.
	/// </summary>
	enum MoveT
	{
		None = -1,
		
		Min = Possible,
		Possible = 0,
		Impossible,
		Desc,
		Max,
	};
	
	private GameObject	m_ParentObj = null;
	public UILabel		m_LabelName = null;
	public UILabel		m_LabelMove = null;
	public UIButton		m_BtnMove = null;
	
	/// <summary>
	/// Stored by SetInfo even when the lookup then fails, and reused by PushMove to fetch the same
	/// entry.
	/// </summary>
	int					m_ItemGainGuideIndex;
	
	#region Unity Base Function
	
	public void SetParent(GameObject obj)
	{
		m_ParentObj = obj;
	}

	void OnEnable()
	{
	}

	void OnDisable()
	{
	}

	void OnDestroy()
	{
		m_ParentObj = null;
		
		m_LabelName = null;
		m_LabelMove = null;
		m_BtnMove = null;
	}

	// Use this for initialization
	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelName);
		UIHelper.ResetUILabelContent(m_LabelMove);
	}

	void Start()
	{
	}

	void Update()
	{
	}

	#endregion Unity Base Function
	
	
	public void SetInfo(int itemGainGuideIndex)
	{
		EnumDefine.JobT activeJobT = PlayerDataManager.GetActiveJobT();		// 현재 활성화 되어 있는 것
		
		// This is the default when no play check passes, and it shows the button but disables it.
		// Any category not handled below, such as POSADVENT, keeps this state, and the name label
		// is not set in this method.
		MoveT moveT = MoveT.Impossible;
		
		m_ItemGainGuideIndex = itemGainGuideIndex;
		
		ItemGainGuideData itemGainGuideData = FileManager.findItemGainGuideDataByIndex(m_ItemGainGuideIndex);
		if (null == itemGainGuideData){
			return;
		}
		
		TextData desTextData = null;
		TextData normalTextData = null;
		int stageID = itemGainGuideData.StageID;
		
		//----------------------------------------------------------------------------
		//-- 일반스테이지
		//----------------------------------------------------------------------------
		if ((EnumDefine.ItemGuideCategoryT.NORMAL == itemGainGuideData.Category) ||
			(EnumDefine.ItemGuideCategoryT.TIMEATTACK == itemGainGuideData.Category)){
			
			StageData tempStageData = FileManager.findStageDataFromId(stageID, true);
			
			// Difficulty is clamped to 0..2 before it indexes m_StoryStageDifTID. For example, 5
			// becomes 2 and -1 becomes 0.
			int stageDiff = (int)tempStageData.StageDifT;
			if (stageDiff < 0){
				stageDiff = 0;
			}
			else if (stageDiff >= 3){
				stageDiff = 2;
			}
			
			desTextData = FileManager.findTextDataFromId(EnumDefine.m_StoryStageDifTID[stageDiff]);
			normalTextData = FileManager.findTextDataFromId(714);			// 일반(48)
			
			// The shared builder is emptied before each use. Replace then turns stored backslash-n
			// pairs into line breaks.
			GeneralDefine.m_SB.Length = 0;
			
			// Both kinds use the same format and text 714. Normal stages show its name and time
			// attack stages show its description.
			if (EnumDefine.ItemGuideCategoryT.NORMAL == itemGainGuideData.Category){
				GeneralDefine.m_SB.AppendFormat("[{0} ({1})] {2}-{3}",
					desTextData.name, normalTextData.name, tempStageData.Chapter, tempStageData.Stage);
			}
			else{
				GeneralDefine.m_SB.AppendFormat("[{0} ({1})] {2}-{3}",
					desTextData.name, normalTextData.desc, tempStageData.Chapter, tempStageData.Stage);
			}
			
			UIHelper.SetContent(m_LabelName, GeneralDefine.m_SB.Replace("\\n", "\n").ToString());
			
			// 일반
			if (CommonHelper.IsPlayPossibleDungeon(activeJobT, EnumDefine.GameModeT.Min, stageID)){
				moveT = MoveT.Min;
			}
		}
		//----------------------------------------------------------------------------
		//-- 데일리
		//----------------------------------------------------------------------------
		else if ((EnumDefine.ItemGuideCategoryT.DAILY == itemGainGuideData.Category) ||
		         (EnumDefine.ItemGuideCategoryT.RAID == itemGainGuideData.Category ||
		          (EnumDefine.ItemGuideCategoryT.ADVENT == itemGainGuideData.Category))){
			// Stays -1 when no dungeon data is found, and for daily dungeons also when the name
			// text is missing. The clamp below turns -1 into 0.
			int dungeonDiff = -1;
			string dungeonCategoryName = string.Empty;
			string dungeonChapterName = string.Empty;
			EnumDefine.GameModeT gameModeT = EnumDefine.GameModeT.None;
			
			TextData textDataTmp = null;
			
			if (EnumDefine.ItemGuideCategoryT.DAILY == itemGainGuideData.Category){
				gameModeT = EnumDefine.GameModeT.DAILY;
				
				textDataTmp = FileManager.findTextDataFromId(740);		// 데일리 던전
				dungeonCategoryName = textDataTmp.name;
				
				DailyDungeonData tempDailyDungeonData = FileManager.findDailyDungeonDataFromId(stageID);
				if (null != tempDailyDungeonData){
					textDataTmp = FileManager.findTextDataFromId(tempDailyDungeonData.NameID);	// 경험의 섬
					if (null != textDataTmp){
						dungeonChapterName = textDataTmp.name;
						dungeonDiff = tempDailyDungeonData.Diff;
					}
				}
			}
			else if (EnumDefine.ItemGuideCategoryT.RAID == itemGainGuideData.Category){
				gameModeT = EnumDefine.GameModeT.RAID;
				
				textDataTmp = FileManager.findTextDataFromId(732);		// 공격대 던전 732
				dungeonCategoryName = textDataTmp.name;
				
				RaidData tempRaidData = FileManager.findRaidDataFromId(stageID);
				if (null != tempRaidData){
					// Raid chapters are numbered from 1, so Chapter 1 reads index 0 of
					// m_ExtraDungeonNameTID.
					textDataTmp = FileManager.findTextDataFromId(EnumDefine.m_ExtraDungeonNameTID[tempRaidData.Chapter-1]);	//	공격대 던전
					if (null != textDataTmp){
						dungeonChapterName = textDataTmp.name;
					}
					
					dungeonDiff = tempRaidData.Diff;
				}
			}
			else if (EnumDefine.ItemGuideCategoryT.ADVENT == itemGainGuideData.Category){
				gameModeT = EnumDefine.GameModeT.ADVENT;
				
				textDataTmp = FileManager.findTextDataFromId(737);		// 원정 던전 737
				dungeonCategoryName = textDataTmp.name;
				
				AdventData tempAdventData = FileManager.findAdventDataFromId(stageID);
				if (null != tempAdventData){
					textDataTmp = FileManager.findTextDataFromId(tempAdventData.NameID);
					if (null != textDataTmp){
						dungeonChapterName = textDataTmp.name;
					}
					
					dungeonDiff = tempAdventData.Diff;
				}
			}
			
			// Clamped to 0..m_SpecialDungeonMaxLevel-1. For example, with a max level of 3, a
			// difficulty of 4 reads index 2.
			int iDungeonDif = dungeonDiff;
			if(iDungeonDif < 0){
				iDungeonDif = 0;
			}
			else if (iDungeonDif >= GeneralDefine.m_SpecialDungeonMaxLevel){
				iDungeonDif = GeneralDefine.m_SpecialDungeonMaxLevel-1;
			}
			
			desTextData = FileManager.findTextDataFromId(EnumDefine.m_SpecialDungeonDifTID[iDungeonDif]);
			
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("[{0}] {1} ({2})", dungeonCategoryName, dungeonChapterName, desTextData.name);
			
			UIHelper.SetContent(m_LabelName, GeneralDefine.m_SB.Replace("\\n", "\n").ToString());
			
			if (CommonHelper.IsPlayPossibleDungeon(activeJobT, gameModeT, stageID))
			{
				moveT = MoveT.Min;
			}
		}
		//----------------------------------------------------------------------------
		//-- 수련장
		//----------------------------------------------------------------------------
		else if (EnumDefine.ItemGuideCategoryT.TRAINING == itemGainGuideData.Category){
			TrainingTowerStageData trainingTowerStage = FileManager.findTrainingTowerStageDataFromId(stageID, true);					// 해당 기사의 수련장
			desTextData = FileManager.findTextDataFromId(5226);		// 탑의 수련장
			normalTextData = FileManager.findTextDataFromId(trainingTowerStage.NameID);
			
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("[{0}] {1}", desTextData.name, normalTextData.name);
			
			UIHelper.SetContent(m_LabelName, GeneralDefine.m_SB.Replace("\\n", "\n").ToString());
			
			if (CommonHelper.IsPlayPossibleDungeon(activeJobT, EnumDefine.GameModeT.TRAINING, stageID)){
				moveT = MoveT.Min;
			}
		}
		//-----------------------------------------------------------------------
		//-- 직접 입력
		//-----------------------------------------------------------------------
		else if (EnumDefine.ItemGuideCategoryT.DESC == itemGainGuideData.Category){
			// Free-text entries show their stored description and get no move button.
			UIHelper.SetContent(m_LabelName, itemGainGuideData.Desc);
			
			moveT = MoveT.Desc;
		}
		
		//--------------------------------------------------------------------------
		//-- 하단의 이동 버튼을 세팅한다.
		//--------------------------------------------------------------------------
		// 일반적인 이동
		if (MoveT.Min == moveT){
			// Playable: the button is visible and enabled, and its label takes the button's normal
			// tint and text 5396.
			m_BtnMove.gameObject.SetActive(true);
			m_BtnMove.isEnabled = true;
			m_LabelMove.color = m_BtnMove.defaultColor;
			UIHelper.SetContent(m_LabelMove, 5396, false);
		}
		// 불가능
		else if (MoveT.Impossible == moveT){
			// Not playable: the button stays visible but disabled, with the disabled tint and text
			// 5407.
			m_BtnMove.gameObject.SetActive(true);
			m_BtnMove.isEnabled = false;
			m_LabelMove.color = m_BtnMove.disabledColor;
			UIHelper.SetContent(m_LabelMove, 5407, false);
		}
		// 이동버튼 없음
		else if (MoveT.Desc == moveT){
			// Desc hides the button entirely, so PushMove cannot be reached from this row.
			m_BtnMove.gameObject.SetActive(false);
		}
	}
	
	//----------------------------------------------
	//-- 해당 스테이지로 이동 
	//----------------------------------------------
	public void PushMove()
	{	
		// The entry is looked up again rather than cached. PushMove does nothing if the entry or
		// the _LobbyScene object is missing.
		ItemGainGuideData itemGainGuideData = FileManager.findItemGainGuideDataByIndex(m_ItemGainGuideIndex);
		if (null == itemGainGuideData){
			return;
		}
		
		GameObject lobbySceneObj = GameObject.Find("_LobbyScene");
		if (null == lobbySceneObj){
			return;
		}
		
		// Fetched before the parent closes. It may be null, so each branch checks it before
		// sending a message.
		GameObject tempPetSummonUI = UIHelper.GetPopUpPetSummonUI();
		
		LobbyScene sceneScript = lobbySceneObj.GetComponent<LobbyScene>();
		
		// GuidUI --> ParentObj(Popup_PetItemStageListUI) --> Close --> PetSummonUI
		EnumDefine.ItemGuideCategoryT category = itemGainGuideData.Category;
		int stageID = itemGainGuideData.StageID;
		
		//---------------------------------------------
		//-- PetSummonUI, ItemStageListUI Clost
		//---------------------------------------------
		// 일반
		if (EnumDefine.ItemGuideCategoryT.NORMAL == category){
			// Order matters here. The parent's PushBackBtn closes the list popup and reactivates
			// its backed-up summon UI. The summon UI is then hidden for the move. Only after that
			// is the scene asked to move to stageID as a StageClearT.Min room, and its pet summon
			// stage list reservation flag is set.
			m_ParentObj.SendMessage("PushBackBtn");
			
			if (null != tempPetSummonUI){
				tempPetSummonUI.SendMessage("HideUIForStageMove");
			}
			
			sceneScript.AutoMoveToRoom(EnumDefine.StageClearT.Min, stageID);
			sceneScript.SetReservePetSummonStageListUI(true);
		}
		// 시간공격
		else if (EnumDefine.ItemGuideCategoryT.TIMEATTACK == category){
			// Same sequence as normal stages, with the TIMEATTACK room type.
			m_ParentObj.SendMessage("PushBackBtn");
			
			if (null != tempPetSummonUI){
				tempPetSummonUI.SendMessage("HideUIForStageMove");
			}
			
			sceneScript.AutoMoveToRoom(EnumDefine.StageClearT.TIMEATTACK, stageID);
			sceneScript.SetReservePetSummonStageListUI(true);
		}
		// 데일리
		else if (EnumDefine.ItemGuideCategoryT.DAILY == category){
			// Same sequence, with the DAILY room type.
			m_ParentObj.SendMessage("PushBackBtn");
			
			if (null != tempPetSummonUI){
				tempPetSummonUI.SendMessage("HideUIForStageMove");
			}
			
			sceneScript.AutoMoveToRoom(EnumDefine.StageClearT.DAILY, stageID);
			sceneScript.SetReservePetSummonStageListUI(true);
		}
		// 공격대
		else if (EnumDefine.ItemGuideCategoryT.RAID == category){
			// Raid entries move with StageClearT.MISSION_Max as the room type.
			m_ParentObj.SendMessage("PushBackBtn");
			
			if (null != tempPetSummonUI){
				tempPetSummonUI.SendMessage("HideUIForStageMove");
			}
			
			sceneScript.AutoMoveToRoom(EnumDefine.StageClearT.MISSION_Max, stageID);
			sceneScript.SetReservePetSummonStageListUI(true);
		}
		// 원정
		else if (EnumDefine.ItemGuideCategoryT.ADVENT == category){
			// Same sequence, with the ADVENT room type.
			m_ParentObj.SendMessage("PushBackBtn");
			
			if (null != tempPetSummonUI){
				tempPetSummonUI.SendMessage("HideUIForStageMove");
			}
			
			sceneScript.AutoMoveToRoom(EnumDefine.StageClearT.ADVENT, stageID);
			sceneScript.SetReservePetSummonStageListUI(true);
		}
		// 수련장
		else if (EnumDefine.ItemGuideCategoryT.TRAINING == category){
			// Training only calls the lobby's town button. The list popup and summon UI are not
			// closed or hidden here.
			sceneScript.PushTownBtn();
		}
		else if (EnumDefine.ItemGuideCategoryT.DESC == category){
		}
		else if (EnumDefine.ItemGuideCategoryT.POSADVENT == category){
			// Same sequence, with the POSADVENT room type.
			m_ParentObj.SendMessage("PushBackBtn");
			
			if (null != tempPetSummonUI){
				tempPetSummonUI.SendMessage("HideUIForStageMove");
			}
			
			sceneScript.AutoMoveToRoom(EnumDefine.StageClearT.POSADVENT, stageID);
			sceneScript.SetReservePetSummonStageListUI(true);
		}
	}
}
