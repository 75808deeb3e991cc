/*
 * Mission window with four tabs, each listing the player's missions of one type from
 * PlayerDataManager. Init runs on the first Update; after that, each re-enable rebuilds the list
 * and refreshes the markers. Tab presses change m_CurMissionT and rebuild the highlight, the list
 * and the collect-all button. RecvAllReward and RecvMissionReward apply results to the local
 * mission data, refresh the list and markers, and play a sound. Update also keeps the Google Play
 * login and achievements buttons in line with the sign-in state.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionUI : MonoBehaviour 
{	
	/// <summary>
	/// Set by Init on the first Update; until then OnEnable skips its refreshes.
	/// </summary>
	bool							m_bInit = false;

	public GameObject				m_PopupRewardObj;
	public GameObject				Item; // Define by _EquipItemList in Prefab
	public GameObject 				m_GridObj = null; // Define by scrollview in Prefab
	public GameObject				m_ScrollViewObj;
	public UIScrollView				m_ScrollView; // Define by scrollview in Prefab

	public UILabel					m_LabelTitle = null;
	public UILabel					m_LabelTitleS = null;
	public UILabel					m_LabelConfirm = null;

	public UILabel[]				m_LabelTopBtns;
	public UILabel					m_LabelCloseBtn = null;
	public UILabel					m_LabelGetAllRewardBtn = null;

	public GameObject[]				m_TabButtonCheckObjs;
	public GameObject[]				m_TabButtonNewMarkObjs;
	public UIButton					m_BtnGetAllReward;

	/// <summary>
	/// The selected tab; its integer value indexes the tab arrays and m_bGetAllRewardState, so it
	/// must be 0–3.
	/// </summary>
	public EnumDefine.MissionT		m_CurMissionT;
	/// <summary>
	/// Per tab, true when that tab holds a completed but unclaimed mission. RefreshNewMark writes
	/// it and CheckAllRewardBtn reads it.
	/// </summary>
	bool[]							m_bGetAllRewardState = new bool[4];
	
	public GameObject 				m_GoogleLoginBtnObj; // uGUI
	public GameObject 				m_GoogleShowAchievementsBtnObj;
	public UILabel 					m_LabelGoogleLoginBtn;
	

	void Awake() 
	{		
		UIHelper.ResetUILabelContent(m_LabelTitle);
		UIHelper.ResetUILabelContent(m_LabelTitleS);
		UIHelper.ResetUILabelContent(m_LabelConfirm);

		UIHelper.ResetUILabelContentArray(m_LabelTopBtns);
		UIHelper.ResetUILabelContent(m_LabelCloseBtn);
		UIHelper.ResetUILabelContent(m_LabelGetAllRewardBtn);
		UIHelper.ResetUILabelContent(m_LabelGoogleLoginBtn);

		// The reward popup and both Google buttons start hidden; Update shows the Google buttons
		// only when those features are switched on.
		m_PopupRewardObj.SetActive(false);

		m_GoogleLoginBtnObj.SetActive(false);
		m_GoogleShowAchievementsBtnObj.SetActive(false);
	}

	void OnEnable()
	{
		UIHelper.SetObjForBackBtn(null, null, this.gameObject, "PushCloseBtn");
		if(m_bInit == true)
		{
			SetListInfo();
			CheckAllRewardBtn();
			RefreshNewMark();
		}
	}

	void OnDisable()
	{

	}

	void OnDestroy()
	{
		m_LabelConfirm = null;
		m_PopupRewardObj = null;
		Item = null; // Define by _EquipItemList in Prefab
		m_GridObj = null; // Define by scrollview in Prefab
		m_ScrollViewObj = null;
		m_ScrollView = null; // Define by scrollview in Prefab
		m_LabelTitle = null;
		m_LabelTitleS = null;

		for(int i=0;i<m_LabelTopBtns.Length;i++)
			m_LabelTopBtns[i] = null;
		m_LabelTopBtns = null;

		m_LabelCloseBtn = null;
		m_LabelGetAllRewardBtn = null;

		for(int i=0;i<m_TabButtonCheckObjs.Length;i++)
			m_TabButtonCheckObjs[i] = null;
		m_TabButtonCheckObjs = null;

		for(int i=0;i<m_TabButtonNewMarkObjs.Length;i++)
			m_TabButtonNewMarkObjs[i] = null;
		m_TabButtonNewMarkObjs = null;

		m_BtnGetAllReward = null;
		m_bGetAllRewardState = null;

		m_GoogleLoginBtnObj = null;
		m_GoogleShowAchievementsBtnObj = null;
		m_LabelGoogleLoginBtn = null;
	}

	void Init()
	{
		if(m_bInit == true)
			return;

		m_bInit = true;

		m_CurMissionT = EnumDefine.MissionT.Min;

		RefreshCheckBtn();
		SetListInfo();	

		RefreshNewMark();
	}
	
	void Start () 
	{			
		UIHelper.SetLabelContent(m_LabelTitle, (int)myWord.Mission_Title,	false);
		UIHelper.SetLabelContent(m_LabelTitleS, (int)myWord.Mission_Title,	false);
		UIHelper.SetLabelContent(m_LabelConfirm, (int)myWord.Basic_OK,	false);

		UIHelper.SetLabelContent(m_LabelTopBtns[3], (int)myWord.Mission_Button_Event,false);
		UIHelper.SetLabelContent(m_LabelTopBtns[1], (int)myWord.Mission_Button_Today,false);
		UIHelper.SetLabelContent(m_LabelTopBtns[0], (int)myWord.Mission_Button_Weekly,false);
		UIHelper.SetLabelContent(m_LabelTopBtns[2], (int)myWord.Mission_Button_Success,false);
		UIHelper.SetLabelContent(m_LabelCloseBtn, (int)myWord.Mission_Button_Close,false);
		UIHelper.SetLabelContent(m_LabelGetAllRewardBtn, (int)myWord.Mission_Button_GetAllReward,false);
		UIHelper.SetLabelContent(m_LabelGoogleLoginBtn, (int)myWord.Guide_Button_Login,false);

		
	}

	void SetListInfo()
	{		
		if(m_GridObj == null) 
			return;

		List<PlayerDataManager.MissionInfo> backupInfo = PlayerDataManager.GetMissionList();

		// The row count is the sum of mission levels, because each mission takes one row per level
		// reached. For example, missions at levels 3 and 1 need four rows.
		int totalCount = 0;
		for(int i=0; i<backupInfo.Count; ++i)
		{
			if(backupInfo[i].missionT != m_CurMissionT)
				continue;

			totalCount += backupInfo[i].missionLv;
		}
		
		// The GetChild calls below rely on the grid holding at least totalCount children after
		// this call.
		UIHelper.MakeGridNum(m_GridObj, totalCount, Item, false);
		
		int index = 0;
		for(int i=0; i<backupInfo.Count; ++i)
		{
			if(backupInfo[i].missionT != m_CurMissionT)
				continue;

			GameObject obj = m_GridObj.transform.GetChild(index++).gameObject;
			obj.SetActive(true);
			obj.transform.localScale = new Vector3(1f, 1f, 1f);
			
			Mission_UnitUI mUnitUI = obj.GetComponent<Mission_UnitUI>();	
			mUnitUI.SetInfo(backupInfo[i].missionT, backupInfo[i].missionID, backupInfo[i].missionLv, backupInfo[i].curCount, backupInfo[i].bGetReward, backupInfo[i].bComplete);
			mUnitUI.SetParent(this.gameObject);
			mUnitUI.SetPopupRewardUI(m_PopupRewardObj);

			// Rows for levels 1 to lv-1 follow the current-level row and are shown completed and
			// rewarded with a count of 0.
			if(backupInfo[i].missionLv > 1)
			{
				for(int j=1; j<backupInfo[i].missionLv; ++j)
				{
					obj = m_GridObj.transform.GetChild(index++).gameObject;
					obj.SetActive(true);
					obj.transform.localScale = new Vector3(1f, 1f, 1f);
					
					mUnitUI = obj.GetComponent<Mission_UnitUI>();
					mUnitUI.SetInfo(backupInfo[i].missionT, backupInfo[i].missionID, j, 0, true, true);
					mUnitUI.SetParent(this.gameObject);
					mUnitUI.SetPopupRewardUI(m_PopupRewardObj);
				}
			}
		}//for(int i=0; i<backupInfo.Count; ++i)

		// After the rebuild, the rows are laid out again and the scroll view position is reset.
		m_GridObj.GetComponent<UIGridMission>().Reposition();
		m_ScrollView.ResetPosition();
	}

	void RefreshCheckBtn()
	{
		// The selected tab's label is drawn at full alpha with its check mark; the other tabs are
		// drawn at half alpha without it.
		for(int i=0; i<4; ++i)
		{
			if(i == (int)m_CurMissionT)
			{
				Color color = m_LabelTopBtns[i].color;
				color.a = 1.0f;
				m_LabelTopBtns[i].color = color;
				m_TabButtonCheckObjs[i].SetActive(true);
			}
			else
			{
				Color color = m_LabelTopBtns[i].color;
				color.a = 0.5f;
				m_LabelTopBtns[i].color = color;
				m_TabButtonCheckObjs[i].SetActive(false);
			}
		}	
	}

	void CheckAllRewardBtn()
	{
		// The button's enabled state and label colour follow the current tab's flag.
		if(m_bGetAllRewardState[(int)m_CurMissionT] == true)
		{
			m_BtnGetAllReward.isEnabled = true;
			m_LabelGetAllRewardBtn.color = m_BtnGetAllReward.defaultColor;
		}
		else
		{
			m_BtnGetAllReward.isEnabled = false;
			m_LabelGetAllRewardBtn.color = m_BtnGetAllReward.disabledColor;
		}
	}

	public void PushEventBtn()
	{
		// Each tab handler returns if its tab is already selected; otherwise it updates the
		// highlight, the list and the collect-all button, in that order.
		if(m_CurMissionT == EnumDefine.MissionT.EVENT)
			return;

		m_CurMissionT = EnumDefine.MissionT.EVENT;
		
		RefreshCheckBtn();
		SetListInfo();
		CheckAllRewardBtn();
	}

	public void PushDailyBtn()
	{
		if(m_CurMissionT == EnumDefine.MissionT.Min)
			return;

		m_CurMissionT = EnumDefine.MissionT.Min;
		
		RefreshCheckBtn();
		SetListInfo();
		CheckAllRewardBtn();
	}

	public void PushWeeklyBtn()
	{
		if(m_CurMissionT == EnumDefine.MissionT.WEEKLY)
			return;

		m_CurMissionT = EnumDefine.MissionT.WEEKLY;

		RefreshCheckBtn();
		SetListInfo();
		CheckAllRewardBtn();
	}

	public void PushContinueBtn()
	{
		if(m_CurMissionT == EnumDefine.MissionT.CONTINUE)
			return;

		m_CurMissionT = EnumDefine.MissionT.CONTINUE;

		RefreshCheckBtn();
		SetListInfo();
		CheckAllRewardBtn();
	}

	public void PushCloseBtn()
	{
		UIHelper.BackRemove();
		this.gameObject.SetActive(false);
	}

	public void RecvAllReward(EnumDefine.MissionT missionT, int coin, int ruby)
	{
		// coin and ruby are the new totals, so the gains are computed before the totals are
		// overwritten. For example, gold 1000 and coin 1500 with ruby unchanged give gold 500 and
		// gem 0, which shows the gold-only popup. If neither total rose, no popup appears.
		int gold = coin - PlayerDataManager.GetGold();
		int gem = ruby - PlayerDataManager.GetRuby();
		
		PlayerDataManager.SetGold(coin);
		PlayerDataManager.SetRuby(ruby);
		
		SndManager.PlaySnd(67);

		List<PlayerDataManager.MissionInfo> backupInfo = PlayerDataManager.GetMissionList();
		for(int i=0; i<backupInfo.Count; ++i)
		{
			if(backupInfo[i].missionT != missionT)
				continue;

			// Each completed but unclaimed mission of this type is marked claimed and CheckNext is
			// called on it before the list is rebuilt.
			if(backupInfo[i].bComplete == true && backupInfo[i].bGetReward == false)
			{
				backupInfo[i].bGetReward = true;
				backupInfo[i].CheckNext();
			}
		}

		MissionRewardPopupUI kSC = m_PopupRewardObj.GetComponent<MissionRewardPopupUI>();
		
		if(gem > 0 && gold > 0)
		{
			m_PopupRewardObj.SetActive(true);
			kSC.SetInfoRubyAndGold(gem, gold);
		}
		else if(gem > 0)
		{
			m_PopupRewardObj.SetActive(true);
			kSC.SetInfo(EnumDefine.MailT.RUBY, gem);
		}
		else if(gold > 0)
		{
			m_PopupRewardObj.SetActive(true);
			kSC.SetInfo(EnumDefine.MailT.Min, gold);
		}

		SetListInfo();
		RefreshNewMark();		
	}

	public void PushGetAllRewardBtn()
	{
		// In local test mode nothing is sent; otherwise this only sends the request and changes no
		// local data.
		if(DebugForTestUI.IsLocalTest() == true)
			return;
			
		HttpSendHelper.Instance.SendMsg_MissionAllReward((int)m_CurMissionT);
	}

	public void RefreshNewMark()
	{
		// For each tab, the whole mission list is scanned; the first completed, unclaimed mission
		// of that type turns on the tab's mark and its collect-all flag.
		for(int i=0; i<4; ++i)
		{
			bool bNewMark = false;
			List<PlayerDataManager.MissionInfo> backupInfo = PlayerDataManager.GetMissionList();
			for(int j=0; j<backupInfo.Count; ++j)
			{
				if((int)backupInfo[j].missionT != i)
					continue;
					
				if(backupInfo[j].bComplete == true && backupInfo[j].bGetReward == false)
				{
					bNewMark = true;
					break;
				}

			}

			m_TabButtonNewMarkObjs[i].SetActive(bNewMark);
			m_bGetAllRewardState[i] = bNewMark;
		}

		CheckAllRewardBtn();

		// The lobby's bottom menu is told to refresh its mission mark; each null check lets this
		// do nothing outside the lobby.
		GameObject lobySceneObj = GameObject.Find("_LobbyScene");
		if(lobySceneObj != null)
		{
			LobbyScene kLobbyScene = lobySceneObj.GetComponent<LobbyScene>();
			if(kLobbyScene != null)
			{
				GameObject kBaseBottomMenuUI = kLobbyScene.GetBaseBottomMenuUI();
				if(kBaseBottomMenuUI != null)
				{
					kBaseBottomMenuUI.SendMessage("RefreshNewMarkMission");
				}
			}
		}
	}

	public void RecvMissionReward()
	{
		// The popup takes its title from the MISSION text and its body from Noti_CompleteReward.
		TextData textData1 = FileManager.findTextDataFromId((int)myWord.Noti_CompleteReward);
		TextData textData2 = FileManager.findTextDataFromId((int)myWord.MISSION);
		UIHelper.PopupUI_SmallOk(textData2.name, textData1.name, null);

		SetListInfo();
		RefreshNewMark();
		SndManager.PlaySnd(67);
	}

	public void PushGoogleLoginBtn()
	{
		GPGHelper.Login(GPGHelper.State.InLobbyScene);
	}

	public void PushGoogleShowAchievementsUI()
	{
		GPGHelper.ShowAchievementsUI();
	}
	
	void Update()
	{
		// Init sets m_bInit itself, so it runs only on the first frame.
		if(m_bInit == false)
		{
			Init();
		}
		
		// The Google buttons are handled only when both flags are on. The activeSelf checks make
		// SetActive and SaveLogoutPrefs run only when a state changes, so logout prefs are saved
		// once each time the login button goes from hidden to shown.
		if(GeneralDefine.m_UseGooglePlay && GeneralDefine.m_bUseGPG)
		{
			// uGUI ///////////////////////////////
			if(GPGHelper.Authenticated() == true)
			{
				if(m_GoogleLoginBtnObj.activeSelf == true)
				{
					m_GoogleLoginBtnObj.SetActive(false);
				}
				if(m_GoogleShowAchievementsBtnObj.activeSelf == false)
				{
					m_GoogleShowAchievementsBtnObj.SetActive(true);
				}
			}
			else
			{
				if(m_GoogleLoginBtnObj.activeSelf == false)
				{
					GPGHelper.SaveLogoutPrefs(); // for Auto Login
					m_GoogleLoginBtnObj.SetActive(true);
				}
				if(m_GoogleShowAchievementsBtnObj.activeSelf == true)
				{
					m_GoogleShowAchievementsBtnObj.SetActive(false);
				}
			}
		}
	}
}
