/*
 * Runs the character-select screen for three hero jobs, each shown by a preview hero whose index
 * in m_MyHeros matches the job value. Awake and Start set up managers, sound, labels and the
 * preview heroes, then Update ticks the shared managers and network queues each frame. Update also
 * pushes the static reserved process into SetProcess and drives the drag rotation of the selected
 * hero. Button handlers either send a create request for a job, or confirm, check gold and buy
 * one, with hair and face choices kept in per-job arrays. OnDestroy drops all references and, once
 * the system is initialised, cleans the managers and forces garbage collection.
 */
using System;
using UnityEngine;

public class CharacterSelectScene : MonoBehaviour
{
	/// <summary>
	/// Process steps; Min and CHARSEL share the value 0, and Max is one past the last real step.
	/// </summary>
	public enum eProcess
	{
		None = -1,

		Min = 0,

		CHARSEL = 0,
		CHARSELEND,

		Max
	};

	/// <summary>
	/// Gold price of one hero, read in Start from the global ref "HBPR" (its Max, cast to int),
	/// shown on the price labels and checked in GoBuyCharacter.
	/// </summary>
	private int m_PriceBuyHero;

	public Camera			m_UICam;
	public Camera			m_WorldCam;
	public GameObject m_NoInputObj;
	public GameObject m_ScreenBG;
	public GameObject m_BottmBtns;
	public GameObject m_BackBtn;

	public GameObject[]	m_HeroUIRoots;
	public GameObject[]	m_HeroRotRects;

	public GameObject[]  m_CreateJobObj; //Characters UI AutoCreate
	public GameObject[]  m_CreateNewJobObj; //Characters NEW UI AutoCreate
	public GameObject[]  m_CreatebyGoldJobObj; //Characters  UI
	public UILabel[]  m_LabelCreateGoldAmount; 
	public UILabel[]  m_LabelCreateCharacterGold; //Buy Hero by Gold
	public UILabel[]  m_LabelCreateCharacterNew; //Create Hero by New

	public GameObject[]  m_JobDescObj;
	public UILabel[]  m_LabelJobNames;
	public UILabel[]  m_LabelJobDesc;

	public UILabel[]	m_LabelWRStats;
	public UILabel[]	m_LabelACStats;
	public UILabel[]	m_LabelWZStats;

	public GameObject[]  m_HeroCustmizeUI;

	public GameObject	m_GoLobbyObj;

	public GameObject m_StatusBoxUI;
	public UILabel m_LabelStatus;

	public UILabel	m_LabelBackToLobby;

	/// <summary>
	/// Starts at None, so it differs from the static reserve on the first Update, which then calls
	/// SetProcess.
	/// </summary>
	private eProcess m_CurProcess = eProcess.None; //select 

	/// <summary>
	/// Three preview heroes indexed by job value; filled in InitMyHeros and indexed with (int)jobT
	/// throughout.
	/// </summary>
	private _BaseHero[]	m_MyHeros = new _BaseHero[3];
	/// <summary>
	/// Hair and face choices per job, sent with create and buy requests; Start sets every entry to
	/// 1, matching what InitMyHeros applies.
	/// </summary>
	private int[] m_MyHeros_HairID = new int[3];
	private int[] m_MyHeros_FaceID = new int[3];

    /// <summary>
    /// Countdown in seconds; when it crosses zero in Update the fourth cutscene character is told
    /// to StartAni.
    /// </summary>
    public float m_AniDelayTimer;

	/// <summary>
	/// Elements 0 to 2 supply the preview heroes' local transforms and receive their m_FBX; element
	/// 3 is only messaged from Update.
	/// </summary>
	public GameObject[]   m_CutsceneChars;

	/// <summary>
	/// Static, so the value outlives this component; Update copies it into the scene whenever it
	/// differs from m_CurProcess.
	/// </summary>
	static private eProcess m_ReserveProcess = eProcess.CHARSEL; //select 

	/// <summary>
	/// Callable before or during the scene; the change reaches SetProcess on the next Update of a
	/// live instance.
	/// </summary>
	static public void ReserveProcess(eProcess process)
	{
		m_ReserveProcess = process;
	}
	
	private void Awake()
	{
		// Label arrays are reset here in Awake, before Start writes their content.
		UIHelper.ResetUILabelContentArray(m_LabelCreateGoldAmount);        
		UIHelper.ResetUILabelContentArray(m_LabelCreateCharacterGold);        
		UIHelper.ResetUILabelContentArray(m_LabelCreateCharacterNew);        
		UIHelper.ResetUILabelContentArray(m_LabelJobNames);
		UIHelper.ResetUILabelContentArray(m_LabelJobDesc);
		UIHelper.ResetUILabelContentArray(m_LabelWRStats);
		UIHelper.ResetUILabelContentArray(m_LabelACStats);
		UIHelper.ResetUILabelContentArray(m_LabelWZStats);        
		UIHelper.ResetUILabelContent(m_LabelStatus);        
		UIHelper.ResetUILabelContent(m_LabelBackToLobby);        


		// Passes the name of the loaded level to InitScene.CheckSystemInit, then fits the UI and
		// world cameras to the screen.
		InitScene.CheckSystemInit(Application.loadedLevelName);
		CommonHelper.SetScreenAdjust(m_UICam, m_WorldCam);
	}

	void OnDestroy()
	{
		m_UICam = null;
		m_WorldCam = null;
		m_NoInputObj = null;
		m_ScreenBG = null;
		m_BottmBtns = null;
		m_BackBtn = null;

		// Each array is emptied element by element before the field itself is nulled.
		for (int i = 0; i < m_HeroUIRoots.Length; i++)
			m_HeroUIRoots[i] = null;
		m_HeroUIRoots = null;

		for (int i = 0; i < m_HeroRotRects.Length; i++)
			m_HeroRotRects[i] = null;
		m_HeroRotRects = null;

		for (int i = 0; i < m_CreateJobObj.Length; i++)
			m_CreateJobObj[i] = null;
		m_CreateJobObj = null;

		for (int i = 0; i < m_CreateNewJobObj.Length; i++)
			m_CreateNewJobObj[i] = null;
		m_CreateNewJobObj = null;

		for (int i = 0; i < m_CreatebyGoldJobObj.Length; i++)
			m_CreatebyGoldJobObj[i] = null;
		m_CreatebyGoldJobObj = null;

		for (int i = 0; i < m_LabelCreateGoldAmount.Length; i++)
			m_LabelCreateGoldAmount[i] = null;
		m_LabelCreateGoldAmount = null;

		for (int i = 0; i < m_LabelCreateCharacterGold.Length; i++)
			m_LabelCreateCharacterGold[i] = null;
		m_LabelCreateCharacterGold = null;

		for (int i = 0; i < m_LabelCreateCharacterNew.Length; i++)
			m_LabelCreateCharacterNew[i] = null;
		m_LabelCreateCharacterNew = null;


		for (int i = 0; i < m_JobDescObj.Length; i++)
			m_JobDescObj[i] = null;
		m_JobDescObj = null;

		for (int i = 0; i < m_LabelJobNames.Length; i++)
			m_LabelJobNames[i] = null;
		m_LabelJobNames = null;

		for (int i = 0; i < m_LabelJobDesc.Length; i++)
			m_LabelJobDesc[i] = null;
		m_LabelJobDesc = null;

		for (int i = 0; i < m_HeroCustmizeUI.Length; i++)
			m_HeroCustmizeUI[i] = null;
		m_HeroCustmizeUI = null;

		m_GoLobbyObj = null;

		m_StatusBoxUI = null;
		m_LabelStatus = null;

		for (int i = 0; i < m_CutsceneChars.Length; i++)
			m_CutsceneChars[i] = null;
		m_CutsceneChars = null;

		for (int i = 0; i < m_MyHeros.Length; i++)
			m_MyHeros[i] = null;
		m_MyHeros = null;

		m_MyHeros_HairID = null;
		m_MyHeros_FaceID = null;

		// Manager cleanup and memory reclaim run only once InitScene reports the system as
		// initialised. The second GC.Collect, after WaitForPendingFinalizers, reclaims objects
		// whose finalizers ran during the first pass.
		if (InitScene.IsInit())
		{
			CleanManagers();
			
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
			System.GC.WaitForPendingFinalizers();
			System.GC.Collect(); //twice!
		}
	}

	private void InitManagers()
	{
		ObjectManager.InitInLobbyScene();
		ObjectManagerInUI.Init();
	}

	private void CleanManagers()
	{
		ObjectManager.Clean();
		ObjectManagerInUI.Clean();
		PartsManager.Clean();
	}

	void OnEnable()
	{
	}

	// Use this for initialization
	private void Start()
	{
		// Restores normal time speed before anything animates.
		Time.timeScale = 1.0f;

		CommonHelper.SetStatusBoxUIInLogin(m_StatusBoxUI, m_LabelStatus);

		InitManagers();
		FxManager.Reset();

		SndManager.Reset();
		SndManager.InitBGM();
		SndManager.PlayBGM(149);

		UIManager.AttachCommonUIAll(GameObject.Find("UI Root/Camera"));        
		PlayHelper.Init(this);

		m_NoInputObj.SetActive(false);

		// Price is read once per scene start; the cast to int truncates any fraction in Max.
		m_PriceBuyHero = (int)FileManager.findGlobalRefFromId("HBPR").Max;

		// Job description objects are switched on while their labels are filled and switched off
		// again further down.
		for (int i = 0; i < 3; i++)
			m_JobDescObj[i].SetActive(true);

		for (int i = 0; i < 3; i++)
			m_CreatebyGoldJobObj[i].SetActive(true);

		for (int i = 0; i < 3; i++)
		{
			int curTexID = i + 701; //이거 중요 !!!

			UIHelper.SetLabelContent(m_LabelWRStats[i], curTexID);
			UIHelper.SetLabelContent(m_LabelACStats[i], curTexID);
			UIHelper.SetLabelContent(m_LabelWZStats[i], curTexID);        
		}

		UIHelper.SetLabelContent(m_LabelJobNames[0], 4000);        
		UIHelper.SetLabelContent(m_LabelJobNames[1], 4001);        
		UIHelper.SetLabelContent(m_LabelJobNames[2], 4002);        

		UIHelper.SetLabelContent(m_LabelJobDesc[0], 128);        
		UIHelper.SetLabelContent(m_LabelJobDesc[1], 129);        
		UIHelper.SetLabelContent(m_LabelJobDesc[2], 130);        

		// The shared GeneralDefine.m_SB is cleared by setting Length to 0 before each use.
		// "{0:n0}" adds group separators with no decimals, so 50000 becomes "50,000" under an
		// English culture; the separator follows the current culture.
		for (int i = 0; i < 3; i++)
		{
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0:n0}", m_PriceBuyHero);
			m_LabelCreateGoldAmount[i].text = GeneralDefine.m_SB.ToString();
		}

		for (int i = 0; i < m_LabelCreateCharacterGold.Length; i++)
			UIHelper.SetContent(m_LabelCreateCharacterGold[i], 929);

		for (int i = 0; i < m_LabelCreateCharacterNew.Length; i++)
			UIHelper.SetContent(m_LabelCreateCharacterNew[i], 929);


		for (int i = 0; i < 3; i++)
			m_JobDescObj[i].SetActive(false);

		UIHelper.SetLabelContent(m_LabelBackToLobby, 103, true);

		// Bottom buttons start hidden; the first Update calls SetProcess(CHARSEL), which shows
		// them again.
		m_BottmBtns.SetActive(false);
		m_BackBtn.SetActive(false);
		m_GoLobbyObj.SetActive(false);

		m_StatusBoxUI.SetActive(false);

		m_ScreenBG.SetActive(true);
		// Screen background is shown and faded in over the scene.
		TweenHelper.PlayAlpha(m_ScreenBG, true, 1.0f, 1.0f, 0.0f, null, String.Empty, 2.0f);


		ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_HandHeld_001");

		m_AniDelayTimer = 0.5f;

		// InitMyHeros must run before the hair and face arrays are reset and before RefreshMyHeros
		// and ChangeState, which all use the filled m_MyHeros.
		InitMyHeros();

		for (int i = 0; i < m_MyHeros_HairID.Length; i++)
			m_MyHeros_HairID[i] = 1;

		for (int i = 0; i < m_MyHeros_FaceID.Length; i++)
			m_MyHeros_FaceID[i] = 1;

		// Owned heroes get their stored hair and face, and create or buy UI is shown for unowned
		// ones, only when the reserved process is CHARSEL.
		if (m_ReserveProcess == eProcess.CHARSEL)
		{
			RefreshMyHeros();
		}

		m_MyHeros[0].ChangeState(46);
		m_MyHeros[1].ChangeState(43);
		m_MyHeros[2].ChangeState(43);


		// No job selected and no cooldown, so no rotation rect is shown and drag rotation stays
		// idle until OnEndHeroIntroAction picks a job.
		m_CharRotCoolTime = 0;
		m_CurSelectedJobT = EnumDefine.JobT.None;
		RefreshHeroRotRect(m_CurSelectedJobT);

		UIHelper.SetBackBtnDisableCoolTime();
	}

	/// <summary>
	/// Hides every rotation rect, then shows only the one at the index of the given job; None
	/// leaves all hidden.
	/// </summary>
	private void RefreshHeroRotRect(EnumDefine.JobT activeJobT)
	{
		for (int i = 0; i < m_HeroRotRects.Length; i++)
			m_HeroRotRects[i].SetActive(false);

		if (activeJobT != EnumDefine.JobT.None)
			m_HeroRotRects[(int)activeJobT].SetActive(true);
	}

	/// <summary>
	/// Copies local position, rotation and scale from cutscene character i onto hero i, which also
	/// undoes any drag rotation. Needs m_CutsceneChars to hold at least as many entries as
	/// m_MyHeros.
	/// </summary>
	public void ResetHeroTransforms()
	{
		for (int i = 0; i < m_MyHeros.Length; i++)    
		{
			m_MyHeros[i].gameObject.transform.localPosition = m_CutsceneChars[i].transform.localPosition;
			m_MyHeros[i].gameObject.transform.localRotation = m_CutsceneChars[i].transform.localRotation;
			m_MyHeros[i].gameObject.transform.localScale = m_CutsceneChars[i].transform.localScale;
		}
	}

	/// <summary>
	/// Builds the three preview heroes with jobs 0, 1 and 2. Names come out as "TitleHero__0",
	/// "TitleHero__1" and "TitleHero__2", and that same name is passed to RefreshMyPartsInUI. Each
	/// hero's m_FBX is handed to the matching cutscene character, and default parts are picked by
	/// index: 0 WR, 1 AC, 2 WZ.
	/// </summary>
	private void InitMyHeros()
	{
		string name = "TitleHero_";

		for (int i = 0; i < 3; i++)
		{
			string customName = name + "_" + i;

			GameObject newHeroObj = ObjectManagerInUI.IssueHero((EnumDefine.JobT)i, customName);
			newHeroObj.SendMessage("Enable", Vector3.zero);
			newHeroObj.SendMessage("SetLevel", 1);
			newHeroObj.SendMessage("ChangeHair", 1);
			newHeroObj.SendMessage("ChangeFace", 1);
			CommonHelper.RefreshMyPartsInUI(customName);

			m_MyHeros[i] = newHeroObj.GetComponent<_BaseHero>();
			m_MyHeros[i].SetCollisionMove(false);

			CutSceneCharacter cutChar = m_CutsceneChars[i].GetComponent<CutSceneCharacter>();
			cutChar.m_FBX = m_MyHeros[i].m_FBX;

			if (i == 0)
				SetDefaultParts_WR(m_MyHeros[i]);
			else if (i == 1)
				SetDefaultParts_AC(m_MyHeros[i]);
			else if (i == 2)
				SetDefaultParts_WZ(m_MyHeros[i]);

			// Set after the parts refresh, so it applies to whatever SkinnedMeshRenderer
			// GetComponentInChildren finds at that point; only that first renderer is changed.
			SkinnedMeshRenderer skinnedMeshRenderer = m_MyHeros[i].GetComponentInChildren<SkinnedMeshRenderer>();
			skinnedMeshRenderer.updateWhenOffscreen = true; //여기에 해야 한다.
		}

		ResetHeroTransforms();
	}

	/// <summary>
	/// Called at the end of a hero intro: shows the back and bottom buttons and that job's UI root.
	/// It selects the job and snaps its hero back to the cutscene transform. The 0.5 s cooldown
	/// blocks drag rotation and PushCharRotRect until Update counts it down to zero.
	/// </summary>
	public void OnEndHeroIntroAction(EnumDefine.JobT jobT)
	{
		m_BackBtn.SetActive(true);
		m_BottmBtns.SetActive(true);

		m_CurSelectedJobT = jobT;
		RefreshHeroRotRect(m_CurSelectedJobT);

		m_HeroUIRoots[(int)jobT].SetActive(true);

		ResetHeroTransforms();

		m_CharRotCoolTime = 0.5f;

		// Angle the selected hero is held at once drag rotation resumes; UpdateCharDragRot writes
		// m_RotYInDragStart minus the lerped offset into the hero's Y each frame.
		if (jobT == EnumDefine.JobT.Min)
				m_RotYInDragStart = 45.1f; //원하는 각도
		else if (jobT == EnumDefine.JobT.AC)
		  m_RotYInDragStart = -92.12f;
		else if (jobT == EnumDefine.JobT.WZ)
			m_RotYInDragStart = -152.7f;

	}

	public _BaseHero GetMyHero(EnumDefine.JobT jobT)
	{
		return m_MyHeros[(int)jobT];
	}

	/// <summary>
	/// Equips four default parts with uids 1 to 4 into the Min, UP, LW and BK slots, giving only
	/// the first LEGEND quality. ChangeFace(1) runs after the first part is equipped. The AC and WZ
	/// versions differ only in their info strings.
	/// </summary>
	private void SetDefaultParts_WR(_BaseHero heroScript)
	{
		int uid = 0;

		_BaseItem part = new _BaseItem();
		part.SetItemInfo(++uid, 1006, "job:0,pt:0,ug:5,ref:110731");
		part.SetQuality(EnumDefine.QualityT.LEGEND);
		part.SetLevel(1);
		part.SetAttAndDef();
		heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.Min, part);

		heroScript.ChangeFace(1);

		part = new _BaseItem();
		part.SetItemInfo(++uid, 1006, "job:0,pt:3,ug:5,ref:110753");
		part.SetLevel(1);
		part.SetAttAndDef();
		heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.UP, part);

		part = new _BaseItem();
		part.SetItemInfo(++uid, 1006, "job:0,pt:4,ug:5,ref:110754");
		part.SetLevel(1);
		part.SetAttAndDef();
		heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.LW, part);

		part = new _BaseItem();
		part.SetItemInfo(++uid, 1006, "job:0,pt:5,ug:0,ref:110755");
		part.SetLevel(1);
		part.SetAttAndDef();
		heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.BK, part);

		// Visuals are refreshed once, after all four parts are equipped.
		PartsManager.RefreshPartsVisual(heroScript.gameObject);
	}

	private void SetDefaultParts_AC(_BaseHero heroScript)
	{
		int uid = 0;

		_BaseItem part = new _BaseItem();
		part.SetItemInfo(++uid, 1006, "job:0,pt:0,ug:5,ref:114341");
		part.SetQuality(EnumDefine.QualityT.LEGEND);
		part.SetLevel(1);
		part.SetAttAndDef();
		heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.Min, part);

		heroScript.ChangeFace(1);

		part = new _BaseItem();
		part.SetItemInfo(++uid, 1006, "job:0,pt:3,ug:5,ref:114343");
		part.SetLevel(1);
		part.SetAttAndDef();
		heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.UP, part);

		part = new _BaseItem();
		part.SetItemInfo(++uid, 1006, "job:0,pt:4,ug:5,ref:114344");
		part.SetLevel(1);
		part.SetAttAndDef();
		heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.LW, part);

		part = new _BaseItem();
		part.SetItemInfo(++uid, 1006, "job:0,pt:5,ug:0,ref:113745");
		part.SetLevel(1);
		part.SetAttAndDef();
		heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.BK, part);

		PartsManager.RefreshPartsVisual(heroScript.gameObject);
	}

	private void SetDefaultParts_WZ(_BaseHero heroScript)
	{
		int uid = 0;

		_BaseItem part = new _BaseItem();
		part.SetItemInfo(++uid, 1006, "job:0,pt:0,ug:5,ref:117031");
		part.SetQuality(EnumDefine.QualityT.LEGEND);
		part.SetLevel(1);
		part.SetAttAndDef();
		heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.Min, part);

		heroScript.ChangeFace(1);

		part = new _BaseItem();
		part.SetItemInfo(++uid, 1006, "job:0,pt:3,ug:5,ref:117003");
		part.SetLevel(1);
		part.SetAttAndDef();
		heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.UP, part);

		part = new _BaseItem();
		part.SetItemInfo(++uid, 1006, "job:0,pt:4,ug:5,ref:117004");
		part.SetLevel(1);
		part.SetAttAndDef();
		heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.LW, part);

		part = new _BaseItem();
		part.SetItemInfo(++uid, 1006, "job:0,pt:5,ug:0,ref:116564");
		part.SetLevel(1);
		part.SetAttAndDef();
		heroScript.EquipParts(EnumDefine.ItemT.Min, EnumDefine.ChEquipT.BK, part);

		PartsManager.RefreshPartsVisual(heroScript.gameObject);
	}

	/// <summary>
	/// UI arrays are indexed by the job the hero reports, not by the loop index. Owned heroes (info
	/// present and m_bEnable true) hide their create and customise UI and take the stored hair and
	/// face. Other heroes show them, with the new-create object on first login and the buy-by-gold
	/// object otherwise.
	/// </summary>
	private void RefreshMyHeros()
	{
		PlayerDataManager.HeroInfo info;

		for (int i = 0; i < m_MyHeros.Length; i++)
		{
			EnumDefine.JobT jobT = m_MyHeros[i].GetJobT();

			info = PlayerDataManager.GetHeroInfo(jobT);

			if (info != null && info.m_bEnable == true)
			{
				m_CreateJobObj[(int)jobT].SetActive(false);
				m_HeroCustmizeUI[(int)jobT].SetActive(false);
				m_MyHeros[i].SendMessage("ChangeHair", info.m_HairIndex);
				m_MyHeros[i].SendMessage("ChangeFace", info.m_FaceIndex);
				CommonHelper.RefreshMyPartsInUI(m_MyHeros[i].GetName());
			}
			else
			{
				m_CreateJobObj[(int)jobT].SetActive(true);
				m_HeroCustmizeUI[(int)jobT].SetActive(true);

				if (PlayerDataManager.GetFirstLogin() == true)
				{
            m_CreatebyGoldJobObj[(int)(jobT)].SetActive(false);
            m_CreateNewJobObj[(int)(jobT)].SetActive(true);					
				}
				else
				{
            m_CreatebyGoldJobObj[(int)(jobT)].SetActive(true);
            m_CreateNewJobObj[(int)(jobT)].SetActive(false);					
				}
			}

			SkinnedMeshRenderer skinnedMeshRenderer = m_MyHeros[i].GetComponentInChildren<SkinnedMeshRenderer>();
			skinnedMeshRenderer.updateWhenOffscreen = true; //여기에 해야 한다.
		}
	}

	public void UpdateLabel_ChatServerConnecting()
	{
		m_StatusBoxUI.SetActive(true);
		UIHelper.SetContent(m_LabelStatus, 5203);		
	}

	/// <summary>
	/// Shows status text 367 and fades the background out, naming GoLobbyScene on this object so
	/// the lobby loads at the end of the fade.
	/// </summary>
	public void RecvLoginInfoEnd()
	{
		m_StatusBoxUI.SetActive(true);
		UIHelper.SetContent(m_LabelStatus, 367);		

		TweenHelper.PlayAlpha(m_ScreenBG, false, 1.5f, 1.0f, 0.0f
			, gameObject, "GoLobbyScene", 2.0f);
	}

	/// <summary>
	/// CHARSEL shows the bottom buttons and shows the lobby button only when this is not the first
	/// login; CHARSELEND changes nothing but the stored process.
	/// </summary>
	public void SetProcess(eProcess process)
	{
		m_CurProcess = process;

		if (m_CurProcess == eProcess.CHARSEL)
		{
			m_BottmBtns.SetActive(true);

			if (PlayerDataManager.GetFirstLogin() == true)
				m_GoLobbyObj.SetActive(false);
			else
				m_GoLobbyObj.SetActive(true);
		}
		else if (m_CurProcess == eProcess.CHARSELEND)
		{
		}
	}



	// Update is called once per frame
	void Update()
	{
		// Clamped to 0 so the StartAni message fires only once. Unity's bool test on element 3
		// skips it when it is null or destroyed, but the array must still have at least four
		// entries.
		if (m_AniDelayTimer > 0.0f)
		{
			m_AniDelayTimer -= Time.deltaTime;

			if (m_AniDelayTimer <= 0.0f)
			{
				m_AniDelayTimer = 0.0f;

				if (m_CutsceneChars[3])
					m_CutsceneChars[3].SendMessage("StartAni");
			}
		}

		if (m_CurProcess != m_ReserveProcess)
			SetProcess(m_ReserveProcess);

		// Cooldown is clamped at 0, and drag rotation runs only once it is gone.
		m_CharRotCoolTime -= Time.deltaTime;
		if (m_CharRotCoolTime < 0.0f)
			m_CharRotCoolTime = 0.0f;

		if (m_CharRotCoolTime <= 0)
			UpdateCharDragRot();

		// The remaining calls tick the shared managers and flush the game and chat network queues
		// every frame, so they keep running while this scene is active.
		SndManager.Update(Time.deltaTime);

		NetworkCheckManager.CheckUpdate();
		TimeManager.Update();

		TouchManager.Update();

		TcpNetworks.Instance.FlushQueue();
		TcpNetworks.Instance.Flush();

		TcpChatNetworks.Instance.FlushQueue();
	}

	/// <summary>
	/// Rotates the selected hero from m_RotYInDragStart by a spring-lerped offset of the
	/// accumulated horizontal touch delta, with m_DrgTime as the lerp time. m_DrgTime grows only
	/// after movement starts and is capped at 1. At 1 the current angle becomes the new start, and
	/// the accumulator and time are reset, so a long drag is applied in chunks of about one second.
	/// </summary>
	private void UpdateCharDragRot()
	{
		if (m_CurSelectedJobT == EnumDefine.JobT.None)
			return;

		if (m_bOnCharRotDrag == true)
		{
			float curPosX = Input.mousePosition.x;
			m_DrgDeltaAcumX += TouchManager.GetDeltaPosX(0);
			m_DrgOffsetX = m_DrgDeltaAcumX;

			if (m_DrgOffsetX != 0.0f)
				m_DrgMoveStart = true;
		}

		_BaseHero selectedHero = m_MyHeros[(int)m_CurSelectedJobT];

		if (selectedHero != null)
		{
			// Rollback picks the shorter way back to 0°: at y = 90 the offset is 90, and 90 − 90 =
			// 0. At y = 300 the offset is −(360 − 300) = −60, and 300 + 60 = 360, which is 0°.
			if (m_bRollBackCharRot == true)
			{
				m_bRollBackCharRot = false;
				m_DrgMoveStart = true;

				Vector3 eulerAngle = selectedHero.transform.localEulerAngles;
				m_RotYInDragStart = eulerAngle.y;

				if (m_RotYInDragStart < 180.0f)
					m_DrgOffsetX = selectedHero.transform.localEulerAngles.y;
				else
					m_DrgOffsetX = (360 - selectedHero.transform.localEulerAngles.y) * -1;

				m_DrgTime = 0;
			}
		}

		if (m_DrgMoveStart == true)
		{
			m_DrgTime += Time.deltaTime;

			if (m_DrgTime > 1.0f)
				m_DrgTime = 1.0f;
		}


		if (selectedHero != null)
		{
			// Once the lerp reaches the full offset, the hero sits at start minus offset; the
			// rebase below then makes that angle the new start.
			float rotOffset = NGUIMath.SpringLerp(0.0f, m_DrgOffsetX, 4, m_DrgTime);
			Vector3 eulerAngle = selectedHero.transform.localEulerAngles;
			eulerAngle.y = m_RotYInDragStart;
			eulerAngle.y -= rotOffset;
			selectedHero.transform.localEulerAngles = eulerAngle;

			if (m_DrgTime >= 1.0f)
			{
				m_MousePosXInPush = Input.mousePosition.x;
				m_DrgDeltaAcumX = 0.0f;

				m_DrgTime = 0.0f;
				m_RotYInDragStart = eulerAngle.y;
				m_DrgMoveStart = false;
			}
		}
	}

	public void GoLobbyScene()
	{
		ResetScene.LoadLevel("03_LobbyScene", true);
	}

	/// <summary>
	/// The three create handlers differ only in job and array index. Each stores the active job,
	/// turns on the no-input blocker and sends the hair and face chosen for that job with the
	/// account id.
	/// </summary>
	public void PushWRCreateBtn()
	{
		SndManager.PlaySnd(35);
		SndManager.StopBGM();

		PlayerDataManager.SetActiveJobT(EnumDefine.JobT.Min);

		m_NoInputObj.SetActive(true);
		int hairIdx = m_MyHeros_HairID[0];
		int faceIdx = m_MyHeros_FaceID[0];

		HttpSendHelper.Instance.SendMsg_ChoiceCharacter(PlayerDataManager.GetAccountID(), (int)EnumDefine.JobT.Min, hairIdx, faceIdx);
	}

	public void PushACCreateBtn()
	{
		SndManager.PlaySnd(35);
		SndManager.StopBGM();

		PlayerDataManager.SetActiveJobT(EnumDefine.JobT.AC);

		m_NoInputObj.SetActive(true);

		int hairIdx = m_MyHeros_HairID[1];
		int faceIdx = m_MyHeros_FaceID[1];

		HttpSendHelper.Instance.SendMsg_ChoiceCharacter(PlayerDataManager.GetAccountID(), (int)EnumDefine.JobT.AC, hairIdx, faceIdx);
	}

	public void PushWZCreateBtn()
	{
		SndManager.PlaySnd(35);
		SndManager.StopBGM();

		PlayerDataManager.SetActiveJobT(EnumDefine.JobT.WZ);

		m_NoInputObj.SetActive(true);

		int hairIdx = m_MyHeros_HairID[2];
		int faceIdx = m_MyHeros_FaceID[2];

		HttpSendHelper.Instance.SendMsg_ChoiceCharacter(PlayerDataManager.GetAccountID(), (int)EnumDefine.JobT.WZ, hairIdx, faceIdx);
	}

	/// <summary>
	/// After a buy succeeds, hides that job's create and customise UI and shows popup 349 with the
	/// job's name from text data.
	/// </summary>
	private void RecvBuyChar(EnumDefine.JobT jobT)
	{
		m_CreateJobObj[(int)jobT].SetActive(false);
		m_HeroCustmizeUI[(int)jobT].SetActive(false);

		TextData curTxtData = FileManager.findTextDataFromId(EnumDefine.m_JobTTexIDs[(int)jobT]);

		UIHelper.PopupUI_SmallOk(349, null, curTxtData.name);
	}

	public void GoBuyWR()
	{
		GoBuyCharacter(EnumDefine.JobT.Min);
	}

	public void GoBuyAC()
	{
		GoBuyCharacter(EnumDefine.JobT.AC);
	}

	public void GoBuyWZ()
	{
		GoBuyCharacter(EnumDefine.JobT.WZ);
	}

	/// <summary>
	/// With too little gold, popup 348 shows the current gold and nothing is sent. In local test
	/// mode the hair and face go straight into the stored hero info and RecvBuyChar runs at once.
	/// Otherwise a buy request goes out with the nickname, hair and face.
	/// </summary>
	public void GoBuyCharacter(EnumDefine.JobT jobT)
	{   
        if (PlayerDataManager.GetGold() < m_PriceBuyHero)
        {
            UIHelper.PopupUI_SmallOk(348, null, PlayerDataManager.GetGold());
            return;
        }

        SndManager.PlaySnd(35);

		if (DebugForTestUI.IsLocalTest() == true)
		{
			PlayerDataManager.HeroInfo hInfo = PlayerDataManager.GetHeroInfo(jobT);
			hInfo.m_HairIndex = m_MyHeros_HairID[(int)jobT];
			hInfo.m_FaceIndex = m_MyHeros_FaceID[(int)jobT];
			RecvBuyChar(jobT);
		}
		else
		{
			int hairIdx = m_MyHeros_HairID[(int)jobT];
			int faceIdx = m_MyHeros_FaceID[(int)jobT];

			HttpSendHelper.Instance.SendMsg_BuyCharacter((int)jobT, PlayerDataManager.GetNickName(), hairIdx, faceIdx);
		}
	}

	/// <summary>
	/// Each buy button opens a confirm popup with the job's name, and its GoBuyXX method is passed
	/// as the FuncLR callback.
	/// </summary>
	public void PushBuyWRBtn()
	{
		TextData curTxtData = FileManager.findTextDataFromId(EnumDefine.m_JobTTexIDs[(int)EnumDefine.JobT.Min]);

		PopUpSmallSelEXUI.FuncLR funcLR = new PopUpSmallSelEXUI.FuncLR(GoBuyWR);
		UIHelper.PopupUI_SmallSellEX(null, funcLR, 351, false, 351, true, 350, false, curTxtData.name);
	}

	public void PushBuyACBtn()
	{
		TextData curTxtData = FileManager.findTextDataFromId(EnumDefine.m_JobTTexIDs[(int)EnumDefine.JobT.AC]);

		PopUpSmallSelEXUI.FuncLR funcLR = new PopUpSmallSelEXUI.FuncLR(GoBuyAC);
		UIHelper.PopupUI_SmallSellEX(null, funcLR, 351, false, 351, true, 350, false, curTxtData.name);
	}

	public void PushBuyWZBtn()
	{
		TextData curTxtData = FileManager.findTextDataFromId(EnumDefine.m_JobTTexIDs[(int)EnumDefine.JobT.WZ]);

		PopUpSmallSelEXUI.FuncLR funcLR = new PopUpSmallSelEXUI.FuncLR(GoBuyWZ);
		UIHelper.PopupUI_SmallSellEX(null, funcLR, 351, false, 351, true, 350, false, curTxtData.name);
	}

	/// <summary>
	/// Stores the choice used by later create or buy requests. Parts visuals are then refreshed and
	/// updateWhenOffscreen is set again, which ChangeFace does not do.
	/// </summary>
	public void ChangeHair(EnumDefine.JobT jobT, int index)
	{
		m_MyHeros_HairID[(int)jobT] = index;
		m_MyHeros[(int)jobT].ChangeHair(index);

		PartsManager.RefreshPartsVisual(m_MyHeros[(int)jobT].gameObject);

		SkinnedMeshRenderer skinnedMeshRenderer = m_MyHeros[(int)jobT].GetComponentInChildren<SkinnedMeshRenderer>();
		skinnedMeshRenderer.updateWhenOffscreen = true; //여기에 해야 한다.
	}

	public void ChangeFace(EnumDefine.JobT jobT, int index)
	{
		m_MyHeros_FaceID[(int)jobT] = index;
		m_MyHeros[(int)jobT].ChangeFace(index);
	}

	/// <summary>
	/// Returns to the unselected view: job descriptions are hidden, the lobby button is shown
	/// unless this is the first login, and the back button is hidden. Clearing the selection hides
	/// every rotation rect and stops drag rotation, and heroes snap back to their cutscene
	/// transforms.
	/// </summary>
	public void PushBackBtn()
	{
		for (int i = 0; i < 3; i++)
			m_JobDescObj[i].SetActive(false);

		if (PlayerDataManager.GetFirstLogin() == true)
				m_GoLobbyObj.SetActive(false);
			else
				m_GoLobbyObj.SetActive(true);

		m_BackBtn.SetActive(false);

		m_CurSelectedJobT = EnumDefine.JobT.None;
		RefreshHeroRotRect(m_CurSelectedJobT);

		ResetHeroTransforms();
	}

	/// <summary>
	/// Shows the wait window and fades out with no delay, naming GoLobbyScene on this object as in
	/// RecvLoginInfoEnd.
	/// </summary>
	public void PushGoLobbyBtn()
	{
		UIHelper.ShowWaitWnd(true);
		SndManager.PlaySnd(35);
		SndManager.StopBGM();

		TweenHelper.PlayAlpha(m_ScreenBG, false, 1.5f, 1.0f, 0.0f, gameObject, "GoLobbyScene", 0.0f);
	}

	/// <summary>
	/// Selected job; None turns off drag rotation and the rotation rects.
	/// </summary>
	EnumDefine.JobT m_CurSelectedJobT;
	/// <summary>
	/// True between PushCharRotRect and PopCharRotRect; only then are touch deltas added.
	/// </summary>
	bool m_bOnCharRotDrag;
	/// <summary>
	/// Hero Y angle that the lerped offset is subtracted from; set on press, on rollback, on each
	/// rebase and by OnEndHeroIntroAction.
	/// </summary>
	float m_RotYInDragStart;
	/// <summary>
	/// Target rotation offset in degrees; equals the accumulated drag while dragging, or the
	/// rollback distance.
	/// </summary>
	float m_DrgOffsetX;
	float m_DrgDeltaAcumX;
	/// <summary>
	/// Lerp time from 0 to 1; reaching 1 triggers the rebase.
	/// </summary>
	float m_DrgTime;
	float m_MousePosXInPush;
	/// <summary>
	/// Set once the offset is nonzero or a rollback begins; only then does m_DrgTime advance.
	/// </summary>
	bool m_DrgMoveStart;
	bool m_bRollBackCharRot;
	/// <summary>
	/// Seconds left before drag rotation is allowed; Update counts it down.
	/// </summary>
	float m_CharRotCoolTime;

	/// <summary>
	/// Ignored during the cooldown or with no job selected. Otherwise starts a drag from the hero's
	/// current Y angle, with accumulator, lerp time and move flag reset.
	/// </summary>
	public void PushCharRotRect()
	{
		if (m_CharRotCoolTime > 0.0f)
			return;

		if (m_CurSelectedJobT == EnumDefine.JobT.None)
			return;

		m_bOnCharRotDrag = true;
		m_MousePosXInPush = Input.mousePosition.x;
		m_DrgTime = 0.0f;
		m_DrgMoveStart = false;
		m_DrgDeltaAcumX = 0.0f;

		_BaseHero selectedHero = m_MyHeros[(int)m_CurSelectedJobT];

		if (selectedHero != null)
		{
			Vector3 eulerAngle = selectedHero.transform.localEulerAngles;
			m_RotYInDragStart = eulerAngle.y;
		}
	}

	/// <summary>
	/// Stops adding touch deltas; a lerp already under way keeps running until m_DrgTime reaches 1.
	/// </summary>
	public void PopCharRotRect()
	{
		m_bOnCharRotDrag = false;
	}
}
