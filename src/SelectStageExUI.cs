/*
 * Drives the stage-select screen: it fills the difficulty list and chapter labels, caches every
 * stage node's world position, and moves the lobby camera between the world map and one chapter's
 * stage map. Start and the reserved-list flag call SetChapterList, which picks the chapter and
 * difficulty from player progress and calls ChangeChapterList. After the camera arrives,
 * OnFinishedChapterCam shows the chapter controls, node names and ranks. Each frame, Update turns
 * a short drag into a chapter change, or a tap on a stage node into the stage info popup. The play
 * buttons then open the single or party wait room for m_SelectedStageID.
 */
using System.Collections.Generic;
using UnityEngine;

public class SelectStageExUI : MonoBehaviour
{
	public UILabel[]			m_ChapterLabels;
	public UILabel				m_LabelDungeonBtn;
	public UIPopupList			m_UiPopUpDifMode;
	public UILabel				m_LabelNeedToch;

	// front exist object
	public GameObject			m_WorldTabObj;
	public GameObject			m_BackObj;

	// chapter exist object
	public GameObject			m_BackToWorldObj;
	public GameObject			m_DiffObj;
	public GameObject			m_LeftBtnObj;
	public GameObject			m_RightBtnObj;
	public GameObject			m_StageInfoPopup;
	public GameObject			m_ChapterNameObj;
	public GameObject			m_NodeNameRoot;
	public GameObject			m_NodeRankRoot;

	public GameObject[]			m_NodeNameObjs;

	public GameObject[]			m_NodeRankObjs;

	public UISprite[]			m_NodeAllDestroyRanks;
	public UISprite[]			m_NodeTimeAttackRanks;
	public GameObject[]			m_NodeAllDestoryNewMarks;
	public GameObject[]			m_NodeTimeAttackNewMarks;

	private GameObject[]		m_ChapterNodeRoots = null;

	private GameObject			m_PrologueNodeObj = null;
	public GameObject			m_PrologueNodeNameObj = null;

	public BossInfoUI			m_BossInfosc;

	private int					m_CurChapter = -1;
	private int					m_CurStage = -1;

	/// <summary>
	/// Static, so a request made while this screen is inactive or not yet built survives until the
	/// next Update, which calls SetChapterList and clears it.
	/// </summary>
	private static bool			m_bReserveSetChapterList = false;

	/// <summary>
	/// Static reserve slots with their own getters and setters; nothing else in this class reads
	/// them, and ResetStaticData puts them back to -1 and None.
	/// </summary>
	private static int			m_ReserveSelectStageId = -1;
	private static EnumDefine.StageClearT		m_ReserveStageClearT = EnumDefine.StageClearT.None;

	private int					m_SelectedStageID;
	private EnumDefine.StageClearT	m_SelectedStageClearType;

	/// <summary>
	/// Counts down in Update and is clamped at zero; node taps are ignored until it reaches zero.
	/// Popup close handlers set it to 0.3 s so the click that closes a popup does not also pick a
	/// node.
	/// </summary>
	private float				m_NodePickCoolTimer = 0.0f;
	private EnumDefine.StageDifT	m_StageDifT;

	/// <summary>
	/// One entry per chapter in chapter order (index 0 is chapter 1), each holding the world
	/// positions of Stage_1..Stage_N. ResearchChapterNodes fills it.
	/// </summary>
	private List<Vector3[]>		m_NodePosList = new List<Vector3[]>();

	protected bool				m_bSwipeCheck = false;
	protected Vector3			m_SwipeTouchStartPos;
	protected float				m_SwipeCheckTimer = 0.0f;
	/// <summary>
	/// Set whenever a popup opened from this screen is showing. It stops swipe detection in Update
	/// until a close handler or OnUnlockSwipe clears it.
	/// </summary>
	protected bool				m_bLockSwipe = false;

	/// <summary>
	/// Set while the party select popup is open. It blocks node taps and is cleared by
	/// PushCloseStageInfo or OnDisable.
	/// </summary>
	private bool				m_bLockStageSelect = false;

	/// <summary>
	/// True after PushBackToWorld and until OnFinishedChapterCam; OnBackFromShop does nothing while
	/// it is set.
	/// </summary>
	private bool				m_bWorldView  = false;

	/// <summary>
	/// Layer captured in Awake; OnEnable and MovePosIn restore it after MovePosOut has moved the
	/// object to the hide layer.
	/// </summary>
	private int					m_BackupShopLayer = 0;

	public static void ReserveSetChapterList() { m_bReserveSetChapterList = true; }

	public static int GetReserveSelectSageId() { return m_ReserveSelectStageId; }
	public static void SetReserveSelectStageId( int id ) { m_ReserveSelectStageId = id; }

	public static EnumDefine.StageClearT GetReserveStageClearT() { return m_ReserveStageClearT; }
	public static void SetReserveStageClearT( EnumDefine.StageClearT clearT ) { m_ReserveStageClearT = clearT; }

	public static void ResetStaticData()
	{
		m_bReserveSetChapterList = false;
		m_ReserveSelectStageId = -1;
		m_ReserveStageClearT = EnumDefine.StageClearT.None;
	}

	// Use this for initialization
	void Awake()
	{
		// Empties every label before Start writes the text-table values into them.
		UIHelper.ResetUIPopupListContent( m_UiPopUpDifMode );
		UIHelper.ResetUILabelContentArray( m_ChapterLabels );
		UIHelper.ResetUILabelContent( m_LabelDungeonBtn );
		UIHelper.ResetUILabelContent( m_LabelNeedToch );
		UIHelper.ResetUILabelContentGameObj( m_PrologueNodeNameObj );
		UIHelper.ResetUILabelContentGameObjArray( m_NodeNameObjs );
		UIHelper.SetLabelContent( m_ChapterNameObj, "Label", string.Empty );

		m_BackupShopLayer = gameObject.layer;
	}

	public void SetSelectedStageId( int id ) {
		m_SelectedStageID = id;
	}

	public void SetSelectedStageClearT( EnumDefine.StageClearT clearT ) {
		m_SelectedStageClearType = clearT;
		// Also stored in PlayerDataManager, because PushMakeRoomBtn reads the clear type from
		// there rather than from this field.
		PlayerDataManager.SetStageClearT( m_SelectedStageClearType );
	}

	public void SetNodePickCoolTime( float time ) {
		m_NodePickCoolTimer = time;
	}

	void OnDestroy() {
		m_LabelNeedToch = null;
		m_LabelDungeonBtn = null;
		m_UiPopUpDifMode = null;

		m_WorldTabObj = null;

		m_BackObj = null;
		m_BackToWorldObj = null;
		
		m_DiffObj = null;
		m_LeftBtnObj = null;
		m_RightBtnObj = null;
		m_StageInfoPopup = null;
		// m_ChapterNodeRoots stays null until InitChapterNodeRoot runs, so it is checked here; the
		// public arrays below are dereferenced without a null check.
		if (null != m_ChapterNodeRoots) {
			for( int i = 0; i < m_ChapterNodeRoots.Length; ++i )
				m_ChapterNodeRoots[ i ] = null;
		}
		m_ChapterNameObj = null;
		m_ChapterNodeRoots = null;
		m_ChapterNameObj = null;
		m_NodeNameRoot = null;
		m_NodeRankRoot = null;
		
		for( int i = 0; i < m_NodeNameObjs.Length; ++i )
			m_NodeNameObjs[ i ] = null;
		for( int i = 0; i < m_NodeRankObjs.Length; ++i )
			m_NodeRankObjs[ i ] = null;
		for( int i = 0; i < m_NodeAllDestroyRanks.Length; ++i )
			m_NodeAllDestroyRanks[ i ] = null;
		for( int i = 0; i < m_NodeTimeAttackRanks.Length; ++i )
			m_NodeTimeAttackRanks[ i ] = null;
		for( int i = 0; i < m_NodeAllDestoryNewMarks.Length; ++i )
			m_NodeAllDestoryNewMarks[ i ] = null;
		for( int i = 0; i < m_NodeTimeAttackNewMarks.Length; ++i )
			m_NodeTimeAttackNewMarks[ i ] = null;

		m_NodeNameObjs = null;
		m_NodeRankObjs = null;
		m_NodeAllDestroyRanks = null;
		m_NodeTimeAttackRanks = null;
		m_NodeAllDestoryNewMarks = null;
		m_NodeTimeAttackNewMarks = null;
		
		m_PrologueNodeObj = null;
		m_PrologueNodeNameObj = null;

		for( int i = 0; i < m_NodePosList.Count; ++i ) m_NodePosList[ i ] = null;
		m_NodePosList.Clear();
	}

	void OnEnable()
	{
		// Undoes any MovePosOut done while the screen was hidden.
		UIHelper.SetLayer( gameObject, m_BackupShopLayer );

		// Registers PushBackBtn on this object as the back-button handler for as long as the
		// screen is open.
		UIHelper.SetObjForBackBtn( null, null, gameObject, "PushBackBtn" );

		// Every time the screen opens it starts in the world-map state: back and world tab shown,
		// chapter navigation hidden and the chapter stage-map root off. SetChapterList or a
		// chapter button then moves into a chapter.
		m_BackObj.SetActive( true );

		m_BackToWorldObj.SetActive( false );
		m_WorldTabObj.SetActive( true );

		m_DiffObj.SetActive( true );

		m_LeftBtnObj.SetActive( false );
		m_RightBtnObj.SetActive( false );

		GameObject lobbyObj = GameObject.Find( "_LobbyScene" );
		if( null != lobbyObj )
		{
			LobbyScene lobbySc = lobbyObj.GetComponent< LobbyScene >();
			
			GameObject rootStageMap_Chapter = lobbySc.GetStageMap_ChapterRoot();
			if( null != rootStageMap_Chapter )
			{
				rootStageMap_Chapter.SetActive( false );
			}
		}
		
		if( null != m_StageInfoPopup ) {
			m_StageInfoPopup.SetActive( false );
		}

		m_NodeNameRoot.SetActive( false );
		m_NodeRankRoot.SetActive( false );

		m_NodePickCoolTimer = 0.0f;

		// (The existing comment says that coming back from another UI leaves LockSwipe set.)
		m_bLockSwipe = false; // 다른 UI에서 뒤로 오면 LockSwipe가 잠겨있다.
	}

	void OnDisable()
	{
		m_bLockStageSelect = false;
	}

	public int	GetCurChapter() { return m_CurChapter; }
	public void SetCurChapter( int chapter ) { m_CurChapter = chapter; }

	public EnumDefine.StageDifT GetSelectStageDifT() { return m_StageDifT; }

	// Use this for initialization
	void Start () {
		UIHelper.SetLabelContent( m_LabelDungeonBtn, 708, true );

		// The popup holds difficulty names, not indices. OnSelectionChangeDifficulty maps the
		// chosen name back to an index by comparing it with the same text entries, so both loops
		// must read the same three ids.
		m_UiPopUpDifMode.onSelectionChange = OnSelectionChangeDifficulty;
		m_UiPopUpDifMode.items.Clear();
		// A missing text entry is skipped, so the popup can end up with fewer than three items.
		for (int itemIdx = 0; itemIdx < 3; ++itemIdx) {
			TextData textData = FileManager.findTextDataFromId( EnumDefine.m_StoryStageDifTID[itemIdx] );
			if( null == textData ) continue;
			m_UiPopUpDifMode.items.Add( textData.name );
		}

		m_bLockSwipe = false;

		// chapter 이름 정보는 이쪽에서 유지해 보도록 한다.
		int textID = 1000;
		// Chapter labels use text ids 1000..1004 and read like "1.Name". m_ChapterLabels needs at
		// least five entries. OnFinishedChapterCam gets the same ids from 999 + chapter.
		for( int i = 0; i < 5; ++i )
		{
			TextData textData = FileManager.findTextDataFromId( textID );
			if( null != textData )
			{
				GeneralDefine.m_SB.Length = 0;
				GeneralDefine.m_SB.AppendFormat( "{0}{1}{2}", (i+1).ToString(), ".", textData.name );
				m_ChapterLabels[ i ].text = GeneralDefine.m_SB.ToString();
			}
			++ textID;
		}

		// Node positions must be cached before SetChapterList, because RefreshNodeNames reads
		// m_NodePosList once the chapter camera finishes.
		ResearchChapterNodes();

		SetChapterList();
	}

	private void InitChapterNodeRoot()
	{
		// Runs once; after that, the cached roots are reused.
		if( null == m_ChapterNodeRoots ) {
			// m_ChapterNodeRoots는 인덱스를 Chapter로 세팅해야하므로 길이는 Length-1로 세팅해야한다.
			m_ChapterNodeRoots = new GameObject[ GeneralDefine.m_StageMaxInChapter.Length - 1 ];
			
			// _lobbyscene 에 있는 LobbyScene 컴포넌트와의 연동이 필수임...
			GameObject lobbyObj = GameObject.Find( "_LobbyScene" );
			if( null != lobbyObj )
			{
				LobbyScene lobbySc = lobbyObj.GetComponent< LobbyScene >();
				
				GameObject rootStageMap = lobbySc.GetStageMap();
				// Both map roots are switched on first because GameObject.Find only returns active
				// objects. With them off, each Ch_n lookup below would come back null.
				rootStageMap.SetActive( true );
				
				GameObject rootStageMap_Chapter = lobbySc.GetStageMap_ChapterRoot();
				rootStageMap_Chapter.SetActive( true );
				
				// Slot i holds the root named "ChapterRoot/Ch_{i+1}". If m_StageMaxInChapter has 6
				// entries (index 0 unused, 1..5 per chapter), this finds Ch_1..Ch_5 into slots
				// 0..4.
				for( int i = 0; i < m_ChapterNodeRoots.Length; ++i )
				{
					GeneralDefine.m_SB.Length = 0;
					GeneralDefine.m_SB.AppendFormat( "ChapterRoot/Ch_{0}", (i+1) ); // Length-1
					
					m_ChapterNodeRoots[ i ] = GameObject.Find( GeneralDefine.m_SB.ToString() ); // Length-1
				}
			}
		}
	}

	private void ResearchChapterNodes()
	{
		// Cleared first, so a repeat call rebuilds the list rather than adding to it.
		m_NodePosList.Clear();

		string stageNodeHeader = "Stage";
		
		if( null == m_ChapterNodeRoots ) {
			InitChapterNodeRoot();
		}
		
		// For each chapter, the stage count comes from m_StageMaxInChapter[chIdx + 1]. The stage
		// nodes are direct children named Stage_1..Stage_N under that chapter's root.
		for( int chIdx = 0; chIdx < m_ChapterNodeRoots.Length; ++chIdx ) // Length-1
		{
			int maxStageCount = GeneralDefine.m_StageMaxInChapter[ chIdx + 1 ]; // 챕터+1
			Vector3[] nodes = new Vector3[ maxStageCount ];
			
			for( int sIdx = 0; sIdx < nodes.Length; ++sIdx )
			{
				GeneralDefine.m_SB.Length = 0;
				GeneralDefine.m_SB.AppendFormat( "{0}{1}{2}", stageNodeHeader, "_", (sIdx + 1).ToString() ); // StageIndex가 0부터 시작이라서 +1 해준다.

				Transform stageNode = m_ChapterNodeRoots[ chIdx ].transform.FindChild( GeneralDefine.m_SB.ToString() ); // Length-1
				if( null == stageNode ) {
					Debug.LogError( "Not Found Stage Node: " + GeneralDefine.m_SB.ToString() );
					// Stops the whole scan at the first missing node. The list then holds only the
					// chapters finished before it, and GetNodePos returns Vector3.zero for every
					// later chapter.
					return;
				}
				nodes[ sIdx ] = stageNode.position;
			}
			
			m_NodePosList.Add( nodes );
		}
	}

	/// <summary>
	/// Looks up the stage's 1-based chapter and stage and turns them into indexes. Chapter 2, stage
	/// 3 reads m_NodePosList[1][2]. Only the chapter index is bounded here; the stage must lie
	/// within that chapter's node count.
	/// </summary>
	public Vector3 GetNodePos( int stageId ) {
		StageData stageData = FileManager.findStageDataFromId( stageId, true );
		if( null == stageData ) {
			return Vector3.zero;
		}
		// Returns Vector3.zero when the stage id is unknown or its chapter was never cached.
		int chIdx = stageData.Chapter - 1;
		int stageIdx = stageData.Stage - 1;
		if( chIdx > m_NodePosList.Count - 1 ) {
			return Vector3.zero;
		}
		return m_NodePosList[ chIdx ][ stageIdx ];
	}

	/// <summary>
	/// Same lookup as above, but it takes the chapter and stage numbers directly.
	/// </summary>
	public Vector3 GetNodePos( int chapter, int stage ) {
		int chIdx = chapter - 1;
		int stageIdx = stage - 1;
		if( chIdx > m_NodePosList.Count - 1 ) {
			return Vector3.zero;
		}
		return m_NodePosList[ chIdx ][ stageIdx ];
	}

	// Update is called once per frame
	void Update()
	{
		// Handles a chapter-list request made through the static ReserveSetChapterList;
		// SetChapterList clears the flag again.
		if( m_bReserveSetChapterList ) SetChapterList();
		m_NodePickCoolTimer -= Time.deltaTime;
		if( m_NodePickCoolTimer < 0.0f ) m_NodePickCoolTimer = 0.0f;

		bool bIsSwipeMoved = false;
		// The left button is active only in chapter view (from OnFinishedChapterCam until a move
		// or the return to the world map), so swipes only change chapters while a chapter is
		// shown.
		if (m_LeftBtnObj.activeSelf == true && m_StageInfoPopup.activeSelf == false && m_bLockSwipe == false) {
			bIsSwipeMoved = CheckSwipeChangeChapter( Time.deltaTime );
		}
		// When a release counts as a swipe, the node check is skipped, so one mouse-up cannot both
		// turn the chapter and open a stage.
		if( m_UiPopUpDifMode.isOpen == false &&
		    m_StageInfoPopup.activeSelf == false &&
		    bIsSwipeMoved == false &&
		    m_bLockStageSelect == false &&
		    m_NodePickCoolTimer <= 0.0f ) {
			CheckStageNodeTouch( Time.deltaTime );
		}
	}

	public void PushBackBtn()
	{
		// add animation
		TimeManager.DeactiveBackBtn( 0.5f );

		// Undoes the back-button registration made in OnEnable before control goes back to the
		// lobby main UI.
		UIHelper.BackRemove();

		GameObject lobbyObj = GameObject.Find( "_LobbyScene" );
		lobbyObj.SendMessage( "ShowMainUI" );

		ObjectManager.m_MainCamObj.SendMessage( "StopAllAni" );
	}
	
	public void PushBackToWorld()
	{
		// add animation
		TimeManager.DeactiveBackBtn( 0.5f );

		// Hides the chapter navigation and the chapter stage map. OnFinishedWorldCam restores the
		// world-map controls once the camera has moved.
		m_BackToWorldObj.SetActive( false );

		m_LeftBtnObj.SetActive( false );
		m_RightBtnObj.SetActive( false );

		GameObject lobbyObj = GameObject.Find( "_LobbyScene" );
		if( null != lobbyObj )
		{
			lobbyObj.SendMessage( "SetWorldMapCamRef", true );

			LobbyScene lobbySc = lobbyObj.GetComponent< LobbyScene >();
			
			GameObject rootStageMap_Chapter = lobbySc.GetStageMap_ChapterRoot();
			if( null != rootStageMap_Chapter )
			{
				rootStageMap_Chapter.SetActive( false );
			}
		}

		m_DiffObj.SetActive( false );
		
		m_NodeNameRoot.SetActive( false );
		m_NodeRankRoot.SetActive( false );

		m_bWorldView = true;
	}

	public void PushLeftBtn()
	{
		// add animation
		// left then cam move right
		TimeManager.DeactiveBackBtn( 0.5f );

		// Wraps around: going left from chapter 1 gives 5.
		--m_CurChapter;
		if( m_CurChapter <= 0 ) m_CurChapter = 5;

		GameObject lobbyObj = GameObject.Find( "_LobbyScene" );
		LobbyScene lobbySc = lobbyObj.GetComponent< LobbyScene >();
		
		// The chapter controls are hidden while the camera moves. OnFinishedChapterCam shows them
		// again and redraws names and ranks for the new m_CurChapter.
		lobbySc.SetChapterCamRef( m_CurChapter, true, false ); // MOVE_LEFT
		
		m_DiffObj.SetActive( false );

		m_BackToWorldObj.SetActive( false );

		m_LeftBtnObj.SetActive( false );
		m_RightBtnObj.SetActive( false );
		
		m_NodeNameRoot.SetActive( false );
		m_NodeRankRoot.SetActive( false );
	}
	
	public void PushRightBtn()
	{
		// add animation
		// right then cam move left
		TimeManager.DeactiveBackBtn( 0.5f );

		// Wraps around: going right from chapter 5 gives 1.
		++m_CurChapter;
		if( m_CurChapter > 5 ) m_CurChapter = 1;

		GameObject lobbyObj = GameObject.Find( "_LobbyScene" );
		LobbyScene lobbySc = lobbyObj.GetComponent< LobbyScene >();

		lobbySc.SetChapterCamRef( m_CurChapter, true, false ); // MOVE_RIGHT

		m_DiffObj.SetActive( false );
		
		m_BackToWorldObj.SetActive( false );
		
		m_LeftBtnObj.SetActive( false );
		m_RightBtnObj.SetActive( false );
		
		m_NodeNameRoot.SetActive( false );
		m_NodeRankRoot.SetActive( false );
	}

	/// <summary>
	/// Clears the swipe state so a half-done drag from before the popup opened cannot fire once it
	/// closes.
	/// </summary>
	public void PushCloseStageInfo()
	{
		m_SwipeCheckTimer = 0.0f;
		m_bSwipeCheck = false;

		m_bLockSwipe = false;

		m_bLockStageSelect = false;
	}

	/// <summary>
	/// Records the chosen clear type both here and in PlayerDataManager, and passes it on to the
	/// info popup. The play buttons later read it when setting up the wait room.
	/// </summary>
	public void PushAllDestroyBtn()
	{
		m_SelectedStageClearType =  EnumDefine.StageClearT.Min;
		PlayerDataManager.SetStageClearT( m_SelectedStageClearType );
		if (null != m_StageInfoPopup) {
			m_StageInfoPopup.SendMessage ("SetStageClearType", EnumDefine.StageClearT.Min);
		}
	}

	public void PushTimeAttackBtn()
	{
		m_SelectedStageClearType =  EnumDefine.StageClearT.TIMEATTACK;
		PlayerDataManager.SetStageClearT( m_SelectedStageClearType );
		if (null != m_StageInfoPopup) {
			m_StageInfoPopup.SendMessage ("SetStageClearType", EnumDefine.StageClearT.TIMEATTACK );
		}
	}

	/// <summary>
	/// End handler set in PushStroyBtn. It plays the cinemas reserved there after the start story
	/// finishes.
	/// </summary>
	public void OnFinishStartStory() {
		EtcStageManager.PlayReservedCinema();
	}

	/// <summary>
	/// Replays the selected stage's stories. With both start and end ids, the end story is queued
	/// as the next story. With only a start id, any cinemas are reserved and played through
	/// OnFinishStartStory. With only an end id, that story is loaded.
	/// </summary>
	public void PushStroyBtn()
	{
		StageData stageData = FileManager.findStageDataFromId( m_SelectedStageID, true );
		if( null == stageData ) {
			Debug.LogError( "Not Found StageData: " + m_SelectedStageID );
			return;
		}

		// Clears earlier reservations so cinemas from a previously viewed stage are not played.
		EtcStageManager.ClearReservedCinema ();

		if ( stageData.StartStoryID > 0 ) {
			if ( stageData.EndStoryID > 0 ) {
				StoryModeManager.Load( stageData.StartStoryID, StoryModeUI.ePostActionType.NextStory, stageData.EndStoryID );
			} else {
				StoryModeManager.Load( stageData.StartStoryID );
				if( stageData.CinemaID1 > 0 || stageData.CinemaID2 > 0 ) {
					if( stageData.CinemaID1 > 0 ) EtcStageManager.ReserveCinema( stageData.CinemaID1 );
					if( stageData.CinemaID2 > 0 ) EtcStageManager.ReserveCinema( stageData.CinemaID2 );
					StoryModeManager.SetEndHandler( gameObject, "OnFinishStartStory" );
				}
			}
		} else
		if( stageData.EndStoryID > 0 ) {
			StoryModeManager.Load( stageData.EndStoryID );
		}
	}
	
	public void PushSinglePlayBtn()
	{
		StageData stageData = FileManager.findStageDataFromId( m_SelectedStageID, true );
		if( null != stageData )
		{
			// Not enough torches: shows the torch-shop choice popup and stops. If the auto-retry
			// macro is running, it is switched off and a notice is shown. When the stage data is
			// missing, the check is skipped and the room still opens.
			if( PlayerDataManager.GetPlayKey() < stageData.NeedTorch ) {
				UIHelper.PopupUI_SmallSellEX( null, new PopUpSmallSelEXUI.FuncLR( UIHelper.GoShopTorchFuncInLobby ),
				                             268, false,
				                             247, false,
				                             370, false );
				if( AutoRetryMacro.Instance.IsRunning() ) {
					AutoRetryMacro.Instance.MacroOFF(null, null);
					UIHelper.PopupUI_SmallOk( 5427 );
				}
				return;
			}
		}

		GameObject lobbyObj = GameObject.Find( "_LobbyScene" );
		lobbyObj.SendMessage( "SetBaseCamRef" );

		// Opens the single wait room and hands it the stage id. Time attack is forwarded as a
		// button press so the room sets up its own mode.
		GameObject waitRoomObj = UIHelper.GetWaitRoom_SingleUI();
		waitRoomObj.SetActive( true );
		waitRoomObj.SendMessage( "EnterRoom", m_SelectedStageID );
		waitRoomObj.SendMessage( "SetStageID", m_SelectedStageID );

		if( m_SelectedStageClearType == EnumDefine.StageClearT.TIMEATTACK ) {
			waitRoomObj.SendMessage( "PushTimeAttackBtn" );
		}

		// The screen hides itself before any story loads. OnBackFromWaitRoom brings the chapter
		// camera back later.
		gameObject.SetActive( false );

		// story
		if( false == CommonHelper.IsClearStage( m_SelectedStageID ) )
		{
			StageData stageData2 = FileManager.findStageDataFromId( m_SelectedStageID, true );
			if( null == stageData2 ) {
				Debug.LogError( "Not Found StageData: " + m_SelectedStageID );
				return;
			}
			
			if( stageData2.StartStoryID > 0 ) {
				StoryModeManager.Load( stageData2.StartStoryID );
			}
		}

		ExTutorialManager.OnEnterSingleRoom( m_SelectedStageID );
	}
	
	public void PushPartyPlayBtn()
	{
		StageData stageData = FileManager.findStageDataFromId( m_SelectedStageID, true );
		if( null != stageData ) {
			// Same torch check as single play, without the macro handling.
			if( PlayerDataManager.GetPlayKey() < stageData.NeedTorch ) {
				UIHelper.PopupUI_SmallSellEX( null, new PopUpSmallSelEXUI.FuncLR( UIHelper.GoShopTorchFuncInLobby ),
				                             268, false,
				                             247, false,
				                             370, false );
				return;
			}
		}

		if( null != m_StageInfoPopup ) {
			m_StageInfoPopup.SetActive( false );
		}

		// Blocks node taps while the party select popup is open, because the info popup is closed
		// and would not block them by itself.
		m_bLockStageSelect = true;

		m_SwipeTouchStartPos = Input.mousePosition;

		GameObject lobbyObj = GameObject.Find( "_LobbyScene" );
		LobbyScene lobbySc = lobbyObj.GetComponent< LobbyScene >();
		
		GameObject partySelectObj = lobbySc.GetPartySelect();
		PopUpPartySelectUI selectUI = partySelectObj.GetComponent< PopUpPartySelectUI >();

		selectUI.gameObject.SetActive( true );
		selectUI.SetInfo( m_SelectedStageID, EnumDefine.GameModeT.Min );
		// The popup calls back into PushMakeRoomBtn. The info popup is handed over as its previous
		// popup, so backing out can reopen it.
		selectUI.SetActionMakeRoom( PushMakeRoomBtn );

		selectUI.SetPreviousPopup( m_StageInfoPopup );
	}

	//For Tutorial
	public void GoPartyPlay()
	{
		PushMakeRoomBtn();
	}

	/// <summary>
	/// Builds the party wait room for the created room. PushMakeRoomBtn calls it directly when
	/// offline. Only stageID is used from the parameters.
	/// </summary>
	public void RecvMakeRoom( int stageID, EnumDefine.GameModeT gametype, string roomname, int roomid )
	{
		PlayerDataManager.SetGameModeT( EnumDefine.GameModeT.Min );
		PlayerDataManager.SetGameRoomT( EnumDefine.GameRoomT.PARTY );

		GameObject waitRoomPartyObj = UIHelper.GetWaitRoom_PartyUI();
		waitRoomPartyObj.SetActive( true );
		
		WaitRoom_PartyUI waitRoomP = waitRoomPartyObj.GetComponent< WaitRoom_PartyUI >();
		waitRoomP.MakeRoom ();
		waitRoomP.SetStageID( stageID, true );

		// Carries a time-attack choice into the party room in the same way single play does.
		if( m_SelectedStageClearType == EnumDefine.StageClearT.TIMEATTACK ) {
			waitRoomP.PushTimeAttackBtn();
		}

		GameObject lobbyObj = GameObject.Find( "_LobbyScene" );
		lobbyObj.SendMessage( "SetBaseCamRef" );
		
		gameObject.SetActive( false );
	}

	private void PushMakeRoomBtn()
	{
		// Online, a party room-creation connect is started with the stage, the room name, the
		// password and the clear type read from PlayerDataManager. Offline, RecvMakeRoom runs at
		// once with local values.
		if( NetworkHelper.bNetworkOnOff == true ) {
			TcpNetworks.Instance.InitConnect( TcpNetworks.ConnectT.PARTY_CREATEROOM, NetworkHelper.tcpport_, NetworkHelper.tcpip_, 0, m_SelectedStageID, PlayerDataManager.GetRoomName(), PlayerDataManager.GetPassword(), (int)PlayerDataManager.GetStageClearT() );
		} else {
			RecvMakeRoom( m_SelectedStageID, EnumDefine.GameModeT.Min, PlayerDataManager.GetRoomName(), PlayerDataManager.GetRoomID() );
		}
	}

	public void OnFinishedWorldCam()
	{
		m_BackObj.SetActive( true );

		m_WorldTabObj.SetActive( true );
	}

	/// <summary>
	/// Runs when the chapter camera has arrived. It shows the chapter controls and stage map,
	/// enables only the root of m_CurChapter, sets the chapter title, then refreshes names and
	/// ranks.
	/// </summary>
	public void OnFinishedChapterCam()
	{
		m_bWorldView = false;
		
		m_BackToWorldObj.SetActive( true );

		m_DiffObj.SetActive( true );

		m_LeftBtnObj.SetActive( true );
		m_RightBtnObj.SetActive( true );

		
		GameObject lobbyObj = GameObject.Find( "_LobbyScene" );
		if( null != lobbyObj )
		{
			LobbyScene lobbySc = lobbyObj.GetComponent< LobbyScene >();
			
			GameObject rootStageMap_Chapter = lobbySc.GetStageMap_ChapterRoot();
			if( null == rootStageMap_Chapter )
			{
				GameObject rootStageMap = lobbySc.GetStageMap();
				rootStageMap_Chapter = lobbySc.GetStageMap_ChapterRoot();
			}
			rootStageMap_Chapter.SetActive( true );
		}

		if( null != m_ChapterNodeRoots )
		{
			for( int i = 0; i < m_ChapterNodeRoots.Length; ++i )
			{
				m_ChapterNodeRoots[ i ].SetActive( false );
			}

			// Roots are indexed from zero, so chapter n uses slot n-1. m_CurChapter must be
			// 1..roots length.
			m_ChapterNodeRoots[ m_CurChapter - 1 ].SetActive( true );
		}

		m_ChapterNameObj.SetActive( true );
		// Chapter 1 gives 1000, the same text id Start used for the first chapter label.
		int chapterTID = 999 + m_CurChapter;
		TextData chapterNameTD = FileManager.findTextDataFromId( chapterTID );
		if( null != chapterNameTD ) {
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat( "{0}{1}{2}", m_CurChapter.ToString(), ".", chapterNameTD.name );
			UIHelper.SetLabelContent( m_ChapterNameObj, "Label", GeneralDefine.m_SB.ToString() );
		}

		// nodeName
		RefreshNodeNames( m_CurChapter );

		// node rank
		RefreshNodeRanks( m_CurChapter );
	}
	
	/// <summary>
	/// Returns the camera to the current chapter without a move animation and hides the world-map
	/// controls. If no chapter has been set yet (m_CurChapter -1 or 0), nothing changes.
	/// </summary>
	public void OnBackFromWaitRoom()
	{
		// this is for single, party wait room popup
		// WaitRoomUI에서 실행
		if (m_CurChapter > 0) {
			GameObject lobbyObj = GameObject.Find( "_LobbyScene" );
			LobbyScene lobbySc = lobbyObj.GetComponent< LobbyScene >();
			
			lobbySc.SetChapterCamRef( m_CurChapter, false, false ); // NONE_MOVE
			
			ObjectManagerInUI.m_MainCamObj.SendMessage( "PlayCamAni", "Ani_CAM_WorldMapIdle" );

			m_BackObj.SetActive( false );
			m_WorldTabObj.SetActive( false );
		}
	}
	
	/// <summary>
	/// Skipped while the world map is showing, so coming back from the shop keeps the world view.
	/// </summary>
	public void OnBackFromShop()
	{
		if( m_bWorldView == true ) return;

		GameObject lobbyObj = GameObject.Find( "_LobbyScene" );
		LobbyScene lobbySc = lobbyObj.GetComponent< LobbyScene >();
		
		lobbySc.SetChapterCamRef( m_CurChapter, false, false ); // NONE_MOVE
		
		ObjectManagerInUI.m_MainCamObj.SendMessage( "PlayCamAni", "Ani_CAM_WorldMapIdle" );

		m_BackObj.SetActive( false );
		m_WorldTabObj.SetActive( false );
	}

	//==================================================================================================
	//UI
	//
	private bool CheckSwipeChangeChapter( float delta )
	{
		// Overlays and tutorials suppress swipes entirely; the start of the drag is not even
		// recorded.
		if( IsPopUp_SubWindow() == true ) return false;
		if( ExTutorialManager.IsShowTutorial() == true ) { return false; }

		// begin touch
		if( Input.GetMouseButtonDown(0) == true )
		{
			m_bSwipeCheck = true;
			m_SwipeTouchStartPos = Input.mousePosition;
			m_SwipeCheckTimer = 0.0f;
		}

		// The timer runs only between press and release. OnUnlockSwipe sets it to 2.0, which makes
		// a pending release fail the one-second limit.
		if( true == m_bSwipeCheck ) m_SwipeCheckTimer += delta;

		bool bMouseUp = false;
		if( Input.GetMouseButtonUp(0) == true )
		{
			bMouseUp = true;
		}
		
		// end touch
		if( true == m_bSwipeCheck && bMouseUp == true )
		{
			m_bSwipeCheck = false;

			// check time
			if( m_SwipeCheckTimer > 1.0f ) return false;

			// check distance
			float distance = Vector3.Distance( m_SwipeTouchStartPos, Input.mousePosition );
			if( distance >= 100.0f )
			{
				// check direction
				Vector3 touchDirection = Input.mousePosition - m_SwipeTouchStartPos;
				
				// convert XZ
				Vector3 checkDir = touchDirection;
				// Screen y is moved into z and y is zeroed before normalising, so only the
				// horizontal sign decides the direction.
				checkDir.y = 0.0f;
				checkDir.z = touchDirection.y;
				checkDir.Normalize();

				SndManager.PlaySnd( 148 );
				// A rightward drag goes to the previous chapter; any other qualifying drag goes to
				// the next.
				if( checkDir.x > 0.0f ) { 
					PushLeftBtn();
				}
				else {
					PushRightBtn();
				}

				return true;
			}
		}

		return false;
	}

	private bool IsPopUp_SubWindow()
	{
		if( UIHelper.IsPopup_CommonUI( UIManager.CommonUI.PopUpSmallOk ) == true ) return true;
		if( UIHelper.IsPopup_CommonUI( UIManager.CommonUI.PopUpSmallSelEX ) == true ) return true;

		GameObject baseMaxUI = UIManager.GetCommonUI( UIManager.CommonUI.Base_Max );
		if( null != baseMaxUI && baseMaxUI.activeSelf == true ) return true;
		GameObject miniMaxUI = UIManager.GetCommonUI( UIManager.CommonUI.ChatUI_Mini );
		if( null != miniMaxUI && miniMaxUI.activeSelf == true ) return true;

		GameObject lobbyObj = GameObject.Find( "_LobbyScene" );
		if( null != lobbyObj ) {
			LobbyScene lobbySc = lobbyObj.GetComponent< LobbyScene >();
			if( null != lobbySc.GetMailboxUI() && lobbySc.GetMailboxUI().activeSelf == true ) return true;
			if( null != lobbySc.GetOptionUI() && lobbySc.GetOptionUI().activeSelf == true ) return true;
		}

		return false;
	}

	/// <summary>
	/// Opens the info popup for a stage without the lock and open-stage checks that a tap applies.
	/// The argument is used as the stage number inside m_CurChapter under the current difficulty,
	/// not as a table id.
	/// </summary>
	public void NodeTouchForce( int stageId ) {
		m_CurStage = stageId;
		
		StageData stageData = FileManager.findStageData( m_StageDifT, m_CurChapter, m_CurStage );
		m_SelectedStageID = stageData.ID;
		m_StageInfoPopup.SetActive( true );
		m_bLockSwipe = true;
		
		m_LabelNeedToch.text = FileManager.findStageDataFromId( m_SelectedStageID, true ).NeedTorch.ToString();
		
		SndManager.PlaySnd( 33 );

		m_SelectedStageClearType =  EnumDefine.StageClearT.Min;
		PlayerDataManager.SetStageClearT( m_SelectedStageClearType );

		m_StageInfoPopup.SendMessage( "SetInfo", m_SelectedStageID );
		// (The existing comment explains why the clear type is reset to Min here.)
		m_StageInfoPopup.SendMessage( "SetStageClearType", EnumDefine.StageClearT.Min ); // 이거 세팅 안해주면, 다른 값에서 넘어온, 이전 클리어타입에 영향을 받는다.

		m_BossInfosc.Init (m_SelectedStageID, EnumDefine.GameModeT.Min);
	}

	private void CheckStageNodeTouch( float delta )
	{
		// Acts on release, not on press, and only for hits within 1000 units on the StageNode
		// layer.
		if( Input.GetMouseButtonUp(0) == true )
		{
			// check popup blocking
			if( IsPopUp_SubWindow() == true ) return;
			if( ExTutorialManager.IsShowTutorial() == true ) return;

			// check stage explore
			Ray ray = Camera.main.ScreenPointToRay( Input.mousePosition );
			RaycastHit hitInfo;
			if( Physics.Raycast( ray, out hitInfo, 1000.0f, ( 1 << LayerMask.NameToLayer( "StageNode" ) ) ) )
			{
				string[] splitStr = hitInfo.collider.gameObject.name.Split( new char[]{'_'} );

				// The stage number is the text after the last underscore in the hit object's name,
				// so "Stage_3" gives 3. The names must end in digits or int.Parse throws.
				m_CurStage = int.Parse( splitStr[ splitStr.Length - 1 ] );

				// Stage 0 is the prologue node: it opens the intro choice popup, whose buttons
				// CloseIntro and GoIntroStartFunc unlock the swipe again.
				if( m_CurStage == 0 ) {
					UIHelper.PopupUI_SmallSellEX( CloseIntro, GoIntroStartFunc, 329, false, 329, true, 328, false );
					SndManager.PlaySnd( 33 );
					m_bLockSwipe = true;
					return;
				}
				
				StageData stageData = FileManager.findStageData( m_StageDifT, m_CurChapter, m_CurStage );
				if( null != stageData )
				{
					EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();

					// A chapter that CommonHelper.IsLimitOpenChatper reports shows notice 5274 in
					// place of the popup.
					if( CommonHelper.IsLimitOpenChatper( stageData.Chapter ) ) {
						SndManager.PlaySnd( 33 );
						UIHelper.PopupUI_SmallOk( 5274 ); // 셧다운제
						m_bLockSwipe = true;
						return;
					}
					
					// A stage opens only once its OpenStageID is cleared for the active job.
					// Otherwise message 410 names the difficulty, chapter, stage and name of that
					// required stage. SmallOkEnd unlocks the swipe after it closes.
					if( false == CommonHelper.IsClearStage( jobT, stageData.OpenStageID ) )
					{
						StageData openStageData = FileManager.findStageDataFromId( stageData.OpenStageID, true );
						TextData textData0 = FileManager.findTextDataFromId( EnumDefine.m_StoryStageDifTID[ (int)openStageData.StageDifT ] );
						TextData textData1 = FileManager.findTextDataFromId( openStageData.NameID );

						SndManager.PlaySnd( 33 );
						UIHelper.PopupUI_SmallOk( 410, SmallOkEnd, textData0.name, openStageData.Chapter, openStageData.Stage, textData1.name );
						m_bLockSwipe = true;
						return;
					}

					// All checks passed: the stage becomes the selection and the info popup opens,
					// with the clear type reset to Min and the boss panel filled.
					m_SelectedStageID = stageData.ID;
					m_StageInfoPopup.SetActive( true );
					m_bLockSwipe = true;
					
					m_LabelNeedToch.text = FileManager.findStageDataFromId( m_SelectedStageID, true ).NeedTorch.ToString();
					
					SndManager.PlaySnd( 33 );

					m_SelectedStageClearType =  EnumDefine.StageClearT.Min;
					PlayerDataManager.SetStageClearT( m_SelectedStageClearType );

					m_StageInfoPopup.SendMessage( "SetInfo", m_SelectedStageID );
					m_StageInfoPopup.SendMessage( "SetStageClearType", EnumDefine.StageClearT.Min ); // 이거 세팅 안해주면, 다른 값에서 넘어온, 이전 클리어타입에 영향을 받는다.
					
					// boss information
					m_BossInfosc.Init( m_SelectedStageID, EnumDefine.GameModeT.Min );
				}
			}
		}
	}
	
	public void OnLockSwipe()
	{
		m_bLockSwipe = true;
	}
	/// <summary>
	/// Along with unlocking, it makes a pending swipe fail the time check and blocks node taps for
	/// 0.3 s, so the release that closed a window does not act on the map.
	/// </summary>
	public void OnUnlockSwipe()
	{
		m_bLockSwipe = false;

		// fix : 창 닫고 바로 반응하는 문제
		m_SwipeCheckTimer = 2.0f;
		m_NodePickCoolTimer = 0.3f;
	}

	/// <summary>
	/// Close handlers for popups opened from a node tap: each unlocks swipes and adds the 0.3 s tap
	/// cooldown.
	/// </summary>
	public void CloseIntro() {
		m_bLockSwipe = false;
		m_NodePickCoolTimer = 0.3f;
	}

	public void GoIntroStartFunc() {
		m_bLockSwipe = false;
		m_NodePickCoolTimer = 0.3f;
		CommonHelper.PlayTutorialMisison();
	}

	public void SmallOkEnd() {
		m_bLockSwipe = false;
		m_NodePickCoolTimer = 0.3f;
	}

	/// <summary>
	/// Picks the difficulty and chapter of the stage after the last one the active job cleared. If
	/// there is no next stage, the last cleared stage is used. A clearStageID of 0 or less leaves
	/// curClearStageData null, so only the next-stage branch can work then.
	/// </summary>
	public void SetChapterList()
	{
		m_bReserveSetChapterList = false;

		EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();
		int clearStageID = PlayerDataManager.GetClearStageID( jobT );
		StageData curClearStageData = null;
		if (clearStageID > 0) {
			curClearStageData = FileManager.findStageDataFromId( clearStageID, true );
		}
		StageData nextStageData = FileManager.findStageDataFromId( CommonHelper.GetNextStageID( clearStageID ), false );

		if( null != nextStageData ) {
			m_StageDifT = nextStageData.StageDifT;
			m_CurChapter = nextStageData.Chapter;
		} else {
			m_StageDifT = curClearStageData.StageDifT;
			m_CurChapter = curClearStageData.Chapter;
		}

		ChangeChapterList( m_CurChapter );
	}

	/// <summary>
	/// Moves the camera to the chapter and hides the world-map and difficulty controls. They
	/// reappear in OnFinishedChapterCam when the camera arrives. The popup label is set to the
	/// current difficulty's name.
	/// </summary>
	public void ChangeChapterList( int chapter )
	{
		m_CurChapter = chapter;

		GameObject lobbyObj = GameObject.Find( "_LobbyScene" );
		LobbyScene lobbySc = lobbyObj.GetComponent< LobbyScene >();
		lobbySc.SetChapterCamRef( m_CurChapter, true, false ); // MOVE_RIGHT

		m_BackObj.SetActive( false );
		m_WorldTabObj.SetActive( false );
		
		m_DiffObj.SetActive( false );

		TextData diffTName = FileManager.findTextDataFromId( EnumDefine.m_StoryStageDifTID[ (int)m_StageDifT ] );
		m_UiPopUpDifMode.value = diffTName.name; // 이거 읽어오기.
	}

	/// <summary>
	/// Takes its counts and lookups from m_CurChapter. RefreshNodeNames must run first, because
	/// each rank badge is placed 40 units above the matching name label's local position.
	/// </summary>
	private void RefreshNodeRanks( int chapter )
	{
		m_NodeRankRoot.SetActive( true );
		
		// check cleared stage
		EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();
		// nodes
		Vector3 pos = Vector3.zero;

		// All badges are hidden first, so slots past this chapter's stage count stay off.
		for( int i = 0; i < m_NodeRankObjs.Length; ++i )
		{
			m_NodeRankObjs[ i ].SetActive( false );
		}

		for( int j = 0; j < GeneralDefine.m_StageMaxInChapter[ m_CurChapter ]; ++j )
		{
			StageData stageData = FileManager.findStageData( m_StageDifT, m_CurChapter, j + 1 );
			// Hidden when the stage is missing, its required stage is not cleared, or its chapter
			// is limited. This matches when RefreshNodeNames hides the name label.
			if( null == stageData || false == CommonHelper.IsClearStage( jobT, stageData.OpenStageID ) || CommonHelper.IsLimitOpenChatper( stageData.Chapter ) )
			{
				m_NodeRankObjs[ j ].SetActive( false );
			}
			else
			{
				pos = m_NodeNameObjs[ j ].transform.localPosition;
				pos.y += 40.0f;

				m_NodeRankObjs[ j ].SetActive( true );
				m_NodeRankObjs[ j ].transform.localPosition = pos;
			
				PlayerDataManager.StageClearInfo clearInfo = PlayerDataManager.GetStageClearInfo( jobT, stageData.ID );

				// Both rank sprites are set every time. The cleared flag for each mode then picks
				// between showing the rank and showing the new mark.
				m_NodeAllDestroyRanks[ j ].spriteName = EnumDefine.m_StageRankTSprNames[ (int)clearInfo.m_NRankT ];
				m_NodeTimeAttackRanks[ j ].spriteName = EnumDefine.m_StageRankTSprNames[ (int)clearInfo.m_TRankT ];

				if( clearInfo.m_bNClear ) 
				{	
					m_NodeAllDestroyRanks[ j ].gameObject.SetActive( true );	
					m_NodeAllDestoryNewMarks[ j ].SetActive( false );
				}
				else
				{
					m_NodeAllDestroyRanks[ j ].gameObject.SetActive( false );	
					m_NodeAllDestoryNewMarks[ j ].SetActive( true );
				}
				
				if( clearInfo.m_bTClear ) { 
					m_NodeTimeAttackRanks[ j ].gameObject.SetActive( true );
					m_NodeTimeAttackNewMarks[ j ].SetActive( false );
				} else {
					m_NodeTimeAttackRanks[ j ].gameObject.SetActive( false );
					m_NodeTimeAttackNewMarks[ j ].SetActive( true );
				}
			}
		}
	}

	/// <summary>
	/// Places a "chapter-stage" label, such as "2-3", over each cached node by projecting its world
	/// position to the screen. Labels past the chapter's stage count stay hidden.
	/// </summary>
	private void RefreshNodeNames( int chapter )
	{
		m_NodeNameRoot.SetActive( true );

		Vector3 lerpPos = Vector3.zero;
		Vector3 blockPos = Vector3.zero;

		// check cleared stage
		EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();

		for( int i = 0; i < m_NodeNameObjs.Length; ++i )
		{
			m_NodeNameObjs[ i ].SetActive( false );
		}
		
		for( int j = 0; j < GeneralDefine.m_StageMaxInChapter[chapter]; ++j )
		{
			// Screen point is dropped 10 pixels. A point behind the camera (z <= 0) has x and y
			// mirrored.
			blockPos = Camera.main.WorldToScreenPoint( m_NodePosList[ chapter - 1 ][ j ] );
			blockPos.y -= 10.0f;
			if( blockPos.z <= 0.0f )
			{
				// behind the camera
				blockPos.x *= -1.0f;
				blockPos.y *= -1.0f;
			}
			
			lerpPos = Vector3.zero;
			// Converts screen pixels into UI units. With screen adjustment, each axis uses its own
			// ratio; otherwise both use the height ratio. If m_UIDefaultH were 720 on a
			// 1440-pixel-high screen, (800, 610) would map to (400, 305).
			if( true == GeneralDefine.m_bNeedScreenAdjust )
			{
				float wRatio = GeneralDefine.m_UIDefaultW / (float)Screen.width;
				float hRatio = GeneralDefine.m_UIDefaultH / (float)Screen.height;
				lerpPos.x = blockPos.x * wRatio;
				lerpPos.y = blockPos.y * hRatio;
			}
			else
			{
				// height base
				float hRatio = GeneralDefine.m_UIDefaultH / (float)Screen.height;
				lerpPos.x = blockPos.x * hRatio;
				lerpPos.y = blockPos.y * hRatio;
			}


			m_NodeNameObjs[ j ].SetActive( true );
			m_NodeNameObjs[ j ].transform.localPosition = lerpPos;
		
			
			UILabel nodeLabel = m_NodeNameObjs[ j ].GetComponentInChildren< UILabel >();
			if( true == nodeLabel ) {
				GeneralDefine.m_SB.Length = 0;
				GeneralDefine.m_SB.AppendFormat( "{0}{1}{2}", chapter.ToString(), "-", (j + 1).ToString() );
				nodeLabel.text = GeneralDefine.m_SB.ToString();
			}
			
			StageData stageData = FileManager.findStageData( m_StageDifT, chapter, j + 1 );
			if( null != stageData ) {
				// The label is placed and filled before this check, then turned off when the stage
				// is not yet reachable or its chapter is limited.
				if( false == CommonHelper.IsClearStage( jobT, stageData.OpenStageID ) || CommonHelper.IsLimitOpenChatper( stageData.Chapter ) ) {
					m_NodeNameObjs[ j ].SetActive( false );
				}
			}
		}

		// prologue
		if( chapter == 1 ) {
			m_PrologueNodeNameObj.SetActive( true ); // chapter1 only
			UILabel prologueLabel = m_PrologueNodeNameObj.GetComponentInChildren< UILabel >();
			if( true == prologueLabel ) {
				UIHelper.SetContent( prologueLabel , 421 );
			}
			GameObject stage0Obj = GameObject.Find( "PF_StageMap/ChapterRoot/Ch_1/Stage_0" );
			blockPos = Camera.main.WorldToScreenPoint( stage0Obj.transform.position );
			blockPos.y -= 10.0f;
			if( blockPos.z <= 0.0f )
			{
				// behind the camera
				blockPos.x *= -1.0f;
				blockPos.y *= -1.0f;
			}
			
			lerpPos = Vector3.zero;
			if( true == GeneralDefine.m_bNeedScreenAdjust )
			{
				float wRatio = GeneralDefine.m_UIDefaultW / (float)Screen.width;
				float hRatio = GeneralDefine.m_UIDefaultH / (float)Screen.height;
				lerpPos.x = blockPos.x * wRatio;
				lerpPos.y = blockPos.y * hRatio;
			}
			else
			{
				// height base
				float hRatio = GeneralDefine.m_UIDefaultH / (float)Screen.height;
				lerpPos.x = blockPos.x * hRatio;
				lerpPos.y = blockPos.y * hRatio;
			}

			m_PrologueNodeNameObj.transform.localPosition = lerpPos;
		} else {
			m_PrologueNodeNameObj.SetActive( false );
		}
	}

	// UI Events =======================================================
	void OnSelectionChangeDifficulty(string item)
	{
		// Ignored while the screen is inactive.
		if (false == gameObject.activeSelf) {
			return;
		}

		// Maps the chosen name back to a difficulty index 0..2. A name that matches none leaves
		// -1, which fails the range check below after the cooldown and sound.
		int itemIdx = -1;
		for (int i = 0; i < 3; ++i) {
			TextData textData = FileManager.findTextDataFromId (EnumDefine.m_StoryStageDifTID[i]);
			if( null == textData ) continue;
			if( textData.name == item ) {
				itemIdx = i;
				break;
			}
		}

		m_NodePickCoolTimer = 0.3f;

		SndManager.PlaySnd( 33 );

		EnumDefine.StageDifT sDifT = (EnumDefine.StageDifT)itemIdx;
		if( (int)sDifT < 0 || (int)sDifT >= 3 ) return;

		EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();

		bool bOpenDifT = false;

		// Index 0 is always open. NORMAL needs stage 15 cleared for the active job, and HARD needs
		// any one of the listed stages.
		if( (int)sDifT == 0 ) {
			bOpenDifT = true;
		} else if( sDifT == EnumDefine.StageDifT.NORMAL ) {
			bOpenDifT = CommonHelper.IsClearStage( jobT, 15 );
		} else if( sDifT == EnumDefine.StageDifT.HARD ) {
			// chapter 1 - 5 first dungeon 10 stage
			if( CommonHelper.IsClearStage( jobT, 75 ) ||
			   CommonHelper.IsClearStage( jobT, 90 ) ||
			   CommonHelper.IsClearStage( jobT, 105 ) ||
			   CommonHelper.IsClearStage( jobT, 120 ) ||
			   CommonHelper.IsClearStage( jobT, 220 ) )
				bOpenDifT = true;
			else
				bOpenDifT = false;
		}

		// A locked difficulty puts the popup back to the current difficulty's name and shows
		// message 116. Swipes stay locked until SmallOkEnd.
		if( false == bOpenDifT ) {
			TextData diffTName0 = FileManager.findTextDataFromId( EnumDefine.m_StoryStageDifTID[ (int)m_StageDifT ] );
			m_UiPopUpDifMode.value = diffTName0.name;

			UIHelper.PopupUI_SmallOk( 116, SmallOkEnd );
			m_bLockSwipe = true;
			return;
		}

		// A real change moves the camera again without a move animation, but only when the world
		// tab is hidden, i.e. in chapter view. It then shows that difficulty's description notice.
		if( m_StageDifT != sDifT ) {
			m_StageDifT = sDifT;

			if( false == m_WorldTabObj.activeSelf ) {
				GameObject lobbyObj = GameObject.Find( "_LobbyScene" );
				LobbyScene lobbySc = lobbyObj.GetComponent< LobbyScene >();
				lobbySc.SetChapterCamRef( m_CurChapter, false, false );
			}
			UIHelper.GameStateNotice( GameStateNoticeUI.NoticeT.Min, EnumDefine.m_StoryStageDescDifTID[ (int)m_StageDifT ] );
		}
	}

	public void PushCh01Btn() {
		// Chapter buttons are ignored while the difficulty list is open, so a tap aimed at the
		// list does not also change the chapter.
		if( m_UiPopUpDifMode.isOpen ) return;

		TimeManager.DeactiveBackBtn( 0.5f );
		ChangeChapterList( 1 );
	}
	public void PushCh02Btn() {
		if( m_UiPopUpDifMode.isOpen ) return;

		TimeManager.DeactiveBackBtn( 0.5f );
		ChangeChapterList( 2 );
	}
	public void PushCh03Btn() {
		if( m_UiPopUpDifMode.isOpen ) return;

		TimeManager.DeactiveBackBtn( 0.5f );
		ChangeChapterList( 3 );
	}
	public void PushCh04Btn() {
		if( m_UiPopUpDifMode.isOpen ) return;

		TimeManager.DeactiveBackBtn( 0.5f );
		ChangeChapterList( 4 );
	}
	public void PushCh05Btn() {
		if( m_UiPopUpDifMode.isOpen ) return;

		TimeManager.DeactiveBackBtn( 0.5f );
		ChangeChapterList( 5 );
	}

	/// <summary>
	/// Hides the screen by moving it to the hide layer, not by deactivating it, so its state and
	/// OnDisable are untouched; MovePosIn restores the saved layer.
	/// </summary>
	public void MovePosOut() {
		UIHelper.SetLayer( gameObject, GeneralDefine.m_UIHideLayer );
	}

	public void MovePosIn() {
		UIHelper.SetLayer( gameObject, m_BackupShopLayer );
	}

}
