/*
 * Drives the lobby scene as a Unity MonoBehaviour. Start prepares managers, cameras, lighting, the
 * three job heroes and their pets, then routes any reservation left by an earlier scene into a
 * party wait room, a game-mode menu or a stage room. Dozens of screens are loaded on first request
 * through UIHelper.LoadPrefabUIEx into paired source and instance fields, and many Push handlers
 * open one after AllHideSubUI closes the rest. Camera reference markers switch the view between
 * lobby, world map, chapter, preview and special-dungeon modes, and each switch also swaps maps
 * and hides or shows heroes and bosses. m_LobbyState selects whether drag, tap and swap code acts
 * on own, friend or preview heroes, and m_WaitJobTypes and m_CharRotCoolTime track the waiting
 * jobs and the swap cooldown, while Update drives managers, network flushing and drag rotation
 * each frame.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class LobbyScene : MonoBehaviour
{
    /// <summary>
    /// Set true in OnApplicationFocus when focus returns and cleared in LateUpdate right after it
    /// fires UICamera.onScreenResize, so NGUI anchors get one re-layout per regain of focus rather
    /// than one per frame.
    /// </summary>
    private bool m_refAnchor;

		/// <summary>
		/// Parent transform for the stage map instance that GetStageMap loads; the other lazily
		/// loaded screens hang under m_UICam, an inventory anchor or a scene button instead.
		/// </summary>
		public GameObject	m_SceenRootObj;
	/// <summary>
	/// Both cameras go to CommonHelper.SetScreenAdjust in Awake; m_UICam's transform is also the
	/// default parent handed to UIHelper.LoadPrefabUIEx for popups.
	/// </summary>
	public Camera m_UICam;
	public Camera m_WorldCam;
		/// <summary>
		/// Full-screen overlay used for the scene's transitions: each caller activates it right
		/// before running TweenHelper.PlayAlpha on it.
		/// </summary>
		public GameObject	m_ScreenBG;
		public GameObject	m_ForNoInputObj;
		
		/// <summary>
		/// Located by child name under "UI Root/Camera" in Start. The bottom menu is switched off
		/// whenever a full-screen sub-menu opens, and it is also a candidate back object in the
		/// shop and gacha openers.
		/// </summary>
		GameObject m_BaseTopMenuUI;
		GameObject m_BaseBottomMenuUI;
		
		/// <summary>
		/// Inventory panel; its "05_Anchor(Center)" child is the parent for every Inven_* sub-panel
		/// getter, so those getters need Start to have set this field.
		/// </summary>
		GameObject	m_InventoryUI;
		public GameObject	m_RightChatUI;
		/// <summary>
		/// Handed to UIHelper.SetLineChatUI in Start and replaced with null in OnDestroy, so
		/// UIHelper keeps no reference to it after this scene.
		/// </summary>
		public LineChatUI m_LineChatUIScript = null;
		/// <summary>
		/// Common chat panel fetched from UIManager's Base_Max slot in Start; AllHideSubUI switches
		/// it off.
		/// </summary>
		GameObject 	m_CommonChatUI;
		ChatUI		m_CommonChatUIScript;

		/// <summary>
		/// Indexed by chapter minus one in RefreshMon; an unassigned slot leaves the current skybox
		/// unchanged.
		/// </summary>
		public Material[]	m_RaidBossSkyMaterials;
		public GameObject[] m_HeroAuraNodes;

		/// <summary>
		/// Camera reference markers: their local position and rotation are copied onto the main
		/// camera, and their localScale.x is read as the field of view, so a marker scaled to (40,
		/// 1, 1) yields a 40 degree view.
		/// </summary>
		public GameObject m_RefBaseCamObj;
		public GameObject m_RefBaseCamZoomObj;
		public GameObject m_RefWorldMapCamObj;
		/// <summary>
		/// Indexed by chapter minus one in SetChapterCamRef, so element 0 frames chapter 1.
		/// </summary>
		public GameObject[] m_RefChapterCamObjs;
		public GameObject m_RefPreviewCamObj;

		public GameObject m_objAdventNoti;
				
		/// <summary>
		/// The lobby map and raid map are toggled as a pair: special-dungeon views switch on the
		/// raid map and the return paths bring the lobby map back.
		/// </summary>
		public GameObject	m_LobbyMap;
		/// <summary>
		/// Anchors for pet models. A dummy counts as free when no _BasePet sits anywhere under it,
		/// which is how GetEmptyPetDummy, ClearPetDummys and ShowHeros find pets.
		/// </summary>
		public GameObject[]		m_PetDummys;
		public GameObject	m_RaidMap;

		public GameObject m_BaseBottom_TopLeft;

		/// <summary>
		/// Disabled in Start and shown only while SetActivePetLight(true) has hidden both maps.
		/// </summary>
		public GameObject m_PetLightObj;
		
		//------------------------------------------------
		// ScreenUI
		//------------------------------------------------		
		GameObject	m_SubJobJoinUISrc;		
		/// <summary>
		/// Each screen below is a pair: the Src field and the instance field are both passed by ref
		/// to UIHelper.LoadPrefabUIEx in the screen's getter or Push handler. Most instances stay
		/// null until that first request, which is why AllHideSubUI and the shop openers null-test
		/// an instance before touching it.
		/// </summary>
		GameObject	m_SubJobJoinUI;

		GameObject m_ComeBackRewardUISrc;
		GameObject m_ComeBackRewardUI;
		
		GameObject	m_WaitRoom_SingleUISrc;		
		GameObject	m_WaitRoom_SingleUI;
		
		GameObject	m_WaitRoom_PartyUISrc;		
		GameObject	m_WaitRoom_PartyUI;
		//------------------------------------------------
		GameObject	m_SelectStageUISrc;		
		/// <summary>
		/// Public, and GetSelectStageUI skips loading when GeneralDefine.m_UsePreLoadUIInLobby is
		/// set, so in that mode this field must already hold the screen.
		/// </summary>
		public GameObject 	m_SelectStageUI;
		//------------------------------------------------
		GameObject	m_StageMapSrc;		
		public GameObject 	m_StageMap;
		/// <summary>
		/// Found with GameObject.Find inside GetStageMap while the map is briefly active, and
		/// handed out by GetStageMap_ChapterRoot.
		/// </summary>
		public GameObject	m_StageMap_ChapterRootObj;
		//------------------------------------------------
		GameObject	m_DailyEventUISrc;
		GameObject  m_DailyEventUI;
		//------------------------------------------------
		GameObject  m_PvpPrivateUISrc;
		GameObject  m_PvpPrivateUI;
		//------------------------------------------------
		GameObject  m_PvpTeamUISrc;
		GameObject  m_PvpTeamUI;
		//------------------------------------------------
		GameObject	m_MiniFriendInfoUISrc;
		GameObject	m_MiniFriendInfoUI;
		//------------------------------------------------
		GameObject	m_RouletteUISrc;
		GameObject	m_RouletteUI;
		//------------------------------------------------
		GameObject  m_InfinityTowerUISrc;
		GameObject  m_InfinityTowerUI;
		//------------------------------------------------
		GameObject	m_MailBoxUISrc;
		GameObject 	m_MailBoxUI;
		//------------------------------------------------
		GameObject 	m_MissionUISrc;
		GameObject 	m_MissionUI;
		//------------------------------------------------
		GameObject 	m_TimeBuffEventUISrc;
		GameObject 	m_TimeBuffEventUI;
		//------------------------------------------------
		GameObject	m_PopupChangeRandomPartsUISrc;
		GameObject	m_PopupChangeRandomPartsUI;
		//------------------------------------------------
		GameObject	m_DetailStatusUISrc;		
		GameObject	m_DetailStatusUI;
		//------------------------------------------------
		GameObject	m_OptionUISrc;		
		GameObject	m_OptionUI;
		//------------------------------------------------
		GameObject	m_CouponUISrc;		
		GameObject	m_CouponUI;
		//------------------------------------------------
		GameObject  m_ShopUISrc;
		GameObject	m_ShopUI;
		//------------------------------------------------
		GameObject  m_ShopEventUISrc;
		GameObject	m_ShopEventUI;
		//------------------------------------------------
		GameObject  m_GachaUISrc;
		GameObject  m_GachaUI;
		//------------------------------------------------
		GameObject	m_SkillUpgradeUISrc;		
		GameObject	m_SkillUpgradeUI;
		//------------------------------------------------
		GameObject  m_FriendUISrc;
		GameObject  m_FriendUI;
		//------------------------------------------------
		GameObject  m_ArenaUISrc;
		GameObject  m_ArenaUI;
		//------------------------------------------------
		GameObject  m_EventBattleUISrc;
		GameObject  m_EventBattleUI;
		//------------------------------------------------
		GameObject  m_RaidUISrc;
		GameObject	m_RaidUI;
		//------------------------------------------------
		GameObject  m_FriendInfoUISrc;
		GameObject	m_FriendInfoUI;
		//------------------------------------------------
		GameObject	m_PartyInviteSelectUISrc;
		GameObject	m_PartyInviteSelectUI;
		//------------------------------------------------
		GameObject	m_GetButtonInfoUISrc;
		GameObject	m_GetButtonInfoUI;
		//------------------------------------------------
		GameObject	m_GetSkillInfoUISrc;
		GameObject	m_GetSkillInfoUI;
		//------------------------------------------------
		GameObject	m_AdventQuestListUISrc;
		GameObject	m_AdventQuestListUI;
		//------------------------------------------------
		GameObject  m_PartySelectUISrc;
		GameObject  m_PartySelectUI;
		//------------------------------------------------
		GameObject  m_PartyRecruitUISrc;
		GameObject  m_PartyRecruitUI;
		//------------------------------------------------
		GameObject  m_PartyJoinUISrc;
		GameObject  m_PartyJoinUI;
		//------------------------------------------------
		GameObject	m_BlessingBuffUISrc;
		GameObject	m_BlessingBuffUI;
		//------------------------------------------------
		GameObject  m_PopupPresentRubyUISrc;
		GameObject	m_PopupPresentRubyUI;

		GameObject  m_PopUpItemUISrc;
		GameObject	m_PopUpItemUI;
		
		GameObject	m_PopUpPartsResultUISrc;
		GameObject	m_PopUpPartsResultUI;
		
		GameObject  m_PreviewHeroUISrc;
		GameObject	m_PreviewHeroUI;

		GameObject	m_GuildUISrc;
		GameObject m_GuildUI;

		GameObject m_Event100thDaySrc;
		GameObject m_Event100thDayUI;

		GameObject m_ChallengeModeSrc;
		GameObject m_ChallengeModeUI;

		GameObject m_ChallengeModeResultSrc;
		GameObject m_ChallengeModeResultUI;

		GameObject m_StoryModeSrc;
		GameObject m_StoryModeUI;

		GameObject m_Inven_CharInfoSrc;
		/// <summary>
		/// Public; GetInven_CharInfoUI loads it only when m_UsePreLoadUIInLobby is off, and
		/// otherwise returns whatever this field already holds.
		/// </summary>
		public GameObject m_Inven_CharInfoUI;

		GameObject m_Inven_LvGrowthSrc;
		GameObject m_Inven_LvGrowthUI;
		
		GameObject m_Inven_MixSrc;
		GameObject m_Inven_MixUI;

		GameObject m_Inven_RankUpSrc;
		GameObject m_Inven_RankUpUI;

		GameObject m_Inven_GeneralInvenSrc;
		/// <summary>
		/// Same rule as the char-info panel: with pre-loading on, GetInven_GeneralInvenUI returns
		/// this field without loading.
		/// </summary>
		public GameObject m_Inven_GeneralInvenUI;

		GameObject m_Inven_RuneInfoSrc;
		GameObject m_Inven_RuneInfoUI;

		GameObject m_InvenUI_WeaponSkillLevelUpSrc;
		GameObject m_InvenUI_WeaponSkillLevelUpUI;

		GameObject m_InvenUI_PetLvGrowthSrc;
		GameObject m_InvenUI_PetLvGrowthUI;
		
		GameObject	m_GreateSuccessSrc;
		GameObject	m_GreateSuccessUI;

		GameObject m_WeaponSkillLevelUpSrc;
		GameObject m_WeaponSkillLevelUpUI;

		GameObject m_PopUpRankUpSrc;
		GameObject m_PopUpRankUpUI;

		GameObject m_PopUpEvolutionSrc;
		GameObject m_PopUpEvolutionUI;

		GameObject m_PopUpCroupInviteSrc;
		GameObject m_PopUpCroupInviteUI;

		GameObject m_PopUpBasicWebViewSrc;
		GameObject m_PopUpBasicWebViewUI;

		GameObject	m_PopUpGachaStraightResultSrc;
		GameObject	m_PopUpGachaStraightResultUI;

		GameObject	m_PopUpItemRuneUISrc;
		GameObject  m_PopUpItemRuneUI;
		
		GameObject	m_PopUpPartsDecompUISrc;
		GameObject	m_PopUpPartsDecompUI;

		GameObject m_PopUpPvPGuildRivalUISrc;
		GameObject m_PopUpPvPGuildRivalUI;

		GameObject m_FriendSpawnListUISrc;
		GameObject m_FriendSpawnListUI;

		GameObject m_PopUpPackageUISrc;
		GameObject m_PopUpPackageUI;

		GameObject m_Inven_SynthesisRuneUISrc;
		GameObject m_Inven_SynthesisRuneUI;

		GameObject m_Inven_PetUISrc;
		GameObject m_Inven_PetUI;

		GameObject m_PopUpPetInfoUISrc;
		GameObject m_PopUpPetInfoUI;

		GameObject m_PopUpPetSummonUISrc;
		GameObject m_PopUpPetSummonUI;

		/// <summary>
		/// Assigned in the inspector rather than lazily loaded; the social, notice and shop buttons
		/// activate these boxes directly and send them SetInfo or PushCloseBtn.
		/// </summary>
		public GameObject m_PopUpSocialBoxUI;
		public GameObject m_PopUpNoticeBoxUI;
		public GameObject m_PopUpShopBoxUI;

		GameObject m_PopUpPetSummonResultUISrc;
		GameObject m_PopUpPetSummonResultUI;

		GameObject m_PopupTimeEventNoticeUISrc;
		GameObject m_PopupTimeEventNoticeUI;

		GameObject m_PopupDailyGiftPackUISrc;
		GameObject m_PopupDailyGiftPackUI;

		GameObject m_PopupAchieveStepEventUISrc;
		GameObject m_PopupAchieveStepEventUI;

		GameObject m_PopupHelpUISrc;
		GameObject m_PopupHelpUI;

		GameObject m_PosAdventUISrc;
		GameObject m_PosAdventUI;

		GameObject m_PosAdventReadyUISrc;
		GameObject m_PosAdventReadyUI;

		GameObject m_PopUpItemSkillInfoUISrc;
		GameObject m_PopUpItemSkillInfoUI;

		GameObject m_Inven_ItemSkillUpPreviewUISrc;
		GameObject m_Inven_ItemSkillUpPreviewUI;

		GameObject m_Inven_PartsLimitBreakUISrc;
		GameObject m_Inven_PartsLimitBreakUI;

		GameObject m_PartsChangeUISrc;
		GameObject m_PartsChangeUI;

		GameObject m_GvGSiegeMenuUISrc;
		GameObject m_GvGSiegeMenuUI;
		
		/// <summary>
		/// Set through SetReservePetSummonStageListUI and consumed once by ShowMainUI, which clears
		/// it and opens the pet summon stage list a frame later.
		/// </summary>
		private bool m_bReservePetSummonStageListUI;

		private int		m_ProcIdx;
		private float	m_ProcTimer;

		/// <summary>
		/// Chooses which hero set the drag and tap handlers act on: m_MyHeros in Normal,
		/// m_FriendHeros during a friend visit, m_PreviewHeros while a costume preview is shown.
		/// </summary>
		public enum eLobbyState
		{
			Normal = 0,
			FriendVisit,
			PreviewHero
		}

		/// <summary>
		/// Inventory and single-room positions are fixed here; the lobby position and all three
		/// rotations are captured from the UI main camera in Start, with inventory and single-room
		/// rotation copied from the lobby rotation. Being static, they are read through the getters
		/// without a LobbyScene reference.
		/// </summary>
		private static Vector3	m_CamPosInInven = new Vector3 (-0.89f, 1.07f, 3.1f);
		private static Vector3	m_CamPosInSingleRoom = new Vector3 (1.32f, 1.05f, 3.29f);
		private static Vector3	m_CamPosInLobby;
		private static Vector3	m_CamRotInLobby;
		private static Vector3	m_CamRotInInven;
		private static Vector3	m_CamRotInSingleRoom;
		/// <summary>
		/// Indexed by (int)JobT. InitMyHeros fills one slot per job up to JobT.MAX, so JobT.MAX
		/// above 3 would overrun this array; the friend and preview arrays share the same bound.
		/// </summary>
		private	_BaseHero[]	m_MyHeros = new _BaseHero[ 3 ];
		// 내가 미리 로드 해놓는 친구 정보
		private _BaseHero[] m_FriendHeros = new _BaseHero[3];
		// 미리보기 주인공 세팅용 로드 캐릭 정보
		private _BaseHero[] m_PreviewHeros = new _BaseHero[3];
		
		/// <summary>
		/// The two jobs that are not active: slot 0 is the left waiting hero, slot 1 the right.
		/// None marks an empty slot and makes the swap handlers return early; a swap writes the
		/// previously active job back into the slot it took from.
		/// </summary>
		private EnumDefine.JobT[] m_WaitJobTypes = new EnumDefine.JobT[2];
		
		
		/// <summary>
		/// Same left/right layout for the visited friend's jobs that are not shown, filled by
		/// OnEnterVisitMode and swapped by the InFriendVisit handlers.
		/// </summary>
		private EnumDefine.JobT[] m_WaitFriendJobTypes = new EnumDefine.JobT[2];
		
		
		/// <summary>
		/// Facing directions for waiting heroes, set in InitMyHeros: (-1, 0, 1) for the left slot
		/// and (1, 0, 1) for the right. Friend heroes reuse them, so InitMyHeros must run before
		/// any friend hero is posed.
		/// </summary>
		private Vector3[] m_WaitHeroDirs = new Vector3[2];

		/// <summary>
		/// Drag-rotation state: m_RotYInDragStart is the yaw a move starts from, m_DrgDeltaAcumX
		/// the horizontal touch movement summed since then, m_DrgOffsetX the yaw offset the spring
		/// heads toward, and m_DrgTime the 0 to 1 progress of the move.
		/// </summary>
		private bool m_bOnCharRotDrag; 
		private float m_RotYInDragStart;
		private float m_DrgOffsetX;
		private float m_DrgDeltaAcumX;
		private float m_DrgTime;

		private float m_MousePosXInPush;
		private bool m_DrgMoveStart;
		/// <summary>
		/// Set by SetRollbackCharRot; the next UpdateCharDragRot consumes it and springs the shown
		/// hero back to yaw 0.
		/// </summary>
		private bool m_bRollBackCharRot;

		private LobbyScene.eLobbyState m_LobbyState;
		private EnumDefine.JobT m_CurrentJobT;
		private EnumDefine.JobT m_PreviewHeroJobT;
		/// <summary>
		/// Seconds left before another hero swap or drag may start. Each swap sets 1.5, and Update
		/// subtracts frame time and clamps the value at 0.
		/// </summary>
		private float m_CharRotCoolTime;

		/// <summary>
		/// Remember whether each map was active when SetActivePetLight(true) hid it, so the
		/// matching off call reactivates only those maps.
		/// </summary>
		private bool m_bActiveLobbyMapForPetLight;
		private bool m_bActiveRaidMapForPetLight;

		/// <summary>
		/// These static getters return the poses defined or captured above; lobby values read
		/// before any Start has run are Vector3.zero, the default of a static Vector3 field.
		/// </summary>
		public static Vector3 GetCamPosInLobby()
		{
			return m_CamPosInLobby;
		}
		
		public static Vector3 GetCamRotInLobby()
		{
			return m_CamRotInLobby;
		}
		
		public static Vector3 GetCamPosInInven()
		{
			return m_CamPosInInven;
		}
		
		public static Vector3 GetCamRotInInven()
		{
			return m_CamRotInInven;
		}
		
		public static Vector3 GetCamPosInSingleRoom()
		{
			return m_CamPosInSingleRoom;
		}
		
		public static Vector3 GetCamRotInSingleRoom()
		{
			return m_CamRotInSingleRoom;
		}
		
		public void SetReservePetSummonStageListUI( bool flag )
		{
			m_bReservePetSummonStageListUI = flag;
		}

		/// <summary>
		/// Awake runs before Start, so system initialisation for the loaded level and the camera
		/// screen adjustment are done before Start touches managers or cameras.
		/// </summary>
		void Awake() 
		{
			// 타이틀에서 데이터 로딩등 처리를 해줌
			InitScene.CheckSystemInit( Application.loadedLevelName );
			
			CommonHelper.SetScreenAdjust(m_UICam, m_WorldCam);
		}
		
		/// <summary>
		/// Prepares the object pools and the extra-stage manager; EtcStageManager receives this
		/// component and the fade overlay. Start calls this before it reads
		/// ObjectManagerInUI.m_MainCam.
		/// </summary>
		void InitManagers( ) 
		{	
			ObjectManager.InitInLobbyScene();
			ObjectManagerInUI.Init();
			EtcStageManager.Init( gameObject.GetComponent<LobbyScene>(), m_ScreenBG);
		}

		void Start()
		{
			// Restores the global time scale to normal speed, whatever value the previous scene
			// left.
			Time.timeScale = 1.0f;
			
			// Reports the home-screen event to the two analytics helpers.
			Kochava.FireEvent("Home Screen", "");
			TapjoyHelper.TrackEvent_Qualavio("Home Screen");
			
			// Clears any friend spawn selection left from an earlier visit.
			PlayerDataManager.SetFriendSpawnInfo( null );
			
			InitManagers();
			PlayerDataManager.ClearEnemyGamePlayerInfo();

			m_ForNoInputObj.SetActive(false);
			m_PetLightObj.SetActive( false );

			// Captures the lobby camera pose into the static fields; inventory and single-room
			// rotations start equal to the lobby rotation.
			GameObject cam = ObjectManagerInUI.m_MainCam;
			m_CamPosInLobby = cam.transform.localPosition;
			m_CamRotInLobby = cam.transform.localRotation.eulerAngles;
			m_CamRotInInven = m_CamRotInLobby;
			m_CamRotInSingleRoom = m_CamRotInLobby;

			// Common UI is attached under the UI camera first, and the chat panel is then fetched
			// from those common UIs.
			GameObject cameraUI = GameObject.Find ("UI Root/Camera");
			UIManager.AttachCommonUIAll( cameraUI );
			m_CommonChatUI = UIManager.GetCommonUI(UIManager.CommonUI.Base_Max);
			m_CommonChatUIScript = m_CommonChatUI.GetComponent<ChatUI>();

			UIManager.InitLobbyScene();						
			UIHelper.SetChatUI( m_CommonChatUIScript );		
			UIHelper.SetLineChatUI ( m_LineChatUIScript );
			
			FxManager.Reset();
			SndManager.Reset();

			// FindChild returns null for a missing child, so a renamed panel in the scene
			// hierarchy makes .gameObject throw here.
			m_BaseTopMenuUI = GameObject.Find ("UI Root/Camera").transform.FindChild ("Panel_UI_01_BaseTopMenu").gameObject;
			m_BaseBottomMenuUI = GameObject.Find ("UI Root/Camera").transform.FindChild ("Panel_UI_02_BaseBottomMenu").gameObject;
			
			// The inventory is activated and sent SetInfo now, and AllHideSubUI below hides it
			// again, so its data is prepared before the player first opens it.
			m_InventoryUI = GameObject.Find ("UI Root/Camera").transform.FindChild ("Panel_UI_07_Inventory").gameObject;
			m_InventoryUI.SetActive( true );
			m_InventoryUI.SendMessage("SetInfo");

			// 맵 로딩 시간 개선작업
			GetStageMap();
			GetSelectStageUI();
			
			// When a focus chapter of 1 or more is found, its boss is issued and at once paid back
			// to ObjectManagerInUI, so the model is created during Start. Chapter 3 gives idx 2,
			// boss id MonsterDefine.m_ChapterBossMonIds[2] and object name BossMon_2.
			int chapter = PlayHelper.FindSmartFocusChapter();
			if ( chapter >= 1 )
			{
				int idx = chapter - 1;					
				// GeneralDefine.m_SB is a shared StringBuilder; setting Length to 0 empties it
				// before the name is built.
				GeneralDefine.m_SB.Length = 0;
				GeneralDefine.m_SB.AppendFormat("{0}{1}", "BossMon_", idx.ToString());
				GameObject a = ObjectManagerInUI.IssueMon(MonsterDefine.m_ChapterBossMonIds[idx], GeneralDefine.m_SB.ToString());
				ObjectManagerInUI.PayBackMon( MonsterDefine.m_ChapterBossMonIds[idx], a);
			}
			
			// Every sub-screen is hidden first, then the top menu, bottom menu and chat are shown;
			// ShowBaseUI also requests a rotation rollback.
			AllHideSubUI();
			ShowBaseUI();

			m_ProcIdx = 0;
			m_ProcTimer = 0.0f;

			// Order matters: InitMyPets reads m_MyHeros filled by InitMyHeros, and SetBaseCamRef
			// below iterates m_BossMons, which stays null until InitBossMons allocates it.
			InitMyHeros();
			InitRaidMons();
			InitBossMons();			
			InitMyPets();
			
			// 로비로 왔을때 라이팅 맞춰주기
			RenderSettingAgent rsa = m_LobbyMap.GetComponentInChildren<RenderSettingAgent>();
			if (rsa != null) 
			{
				RenderSettings.fog				= rsa.fog;
				RenderSettings.fogColor			= rsa.fogColor;
				RenderSettings.fogMode			= rsa.fogMode;
				RenderSettings.fogDensity		= rsa.fogDensity;
				
				RenderSettings.fogStartDistance	= rsa.fogStartDistance;
				RenderSettings.fogEndDistance	= rsa.fogEndDistance;
				
				RenderSettings.ambientLight     = rsa.ambientLight;				
			}
			
			// SetBaseCamRef resets heroes, maps and the camera to the base marker;
			// SetBaseCamZoom(true) then overrides the camera with the zoomed marker.
			SetBaseCamRef();
			SetBaseCamZoom( true );
			
			PlayerDataManager.MissionCheck( EnumDefine.MissionCategoryT.LOGIN, 1 );
			
			m_ScreenBG.SetActive(true);
			TweenHelper.PlayAlpha( m_ScreenBG, true, 1, 1, 0, null, string.Empty, 0 );
			
			UIHelper.BackInfoClear();			
			UIHelper.CheckInviteParty();
			
			// First login of the day: the flag is cleared at once so re-entering the lobby does
			// not repeat this block. The daily event list opens, the gift pack popup follows when
			// its day count is above 0, then the comeback reward is checked.
			if ( PlayerDataManager.GetDailyFirstLogin()==1 ) {
				Kochava.FireEvent("Recv Daily Reward", "");	
				//Tapjoy
				TapjoyHelper.TrackEvent_Qualavio("Recv Daily Reward");
				PlayerDataManager.SetDailyFirstLogin(0);	// 일일 첫 로그인 장소가 필요하여 로비에서 클리어 하던 것을 로그인 세팅으로 뺀다.

				UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_DailyEventUISrc, ref m_DailyEventUI, "UIs/__Basic/__LobbySceneUI/", "PF_DailyEvent_UI", "BasicUI.unity3d" );					
				
				if ( m_DailyEventUI != null ) {
					m_DailyEventUI.SetActive (true);
					m_DailyEventUI.SendMessage ("SetListInfo");
				}	

				if ( PlayerDataManager.GetDailyGiftPackDayCount() > 0 ) 
				{
					UIHelper.PopUp_DailyGiftPackUI();
				}

				CheckComebackReward();
			}
			
			m_RightChatUI.SetActive( true );
			
			// 카카오 앱내 친구 초대 결과 메시지 팝업 추가
			CheckKakoMsgInvite();

			// The promotion check runs unless both PopUp_SKTUI cancel flags are already set.
			if ( ( PopUp_SKTUI.m_CancelSKPromotion1 == false ) || ( PopUp_SKTUI.m_CancelSKPromotion2 == false ) )
			{
				CheckSKPromotion();
			}

			NetworkCheckManager.Instance.CheckCheat();

			// While the challenge-mode season event is on, a challenge that ChallengeModeManager
			// reports as successful is sent to the server with its current id.
			if ( PlayerDataManager.IsOnSeasonEvent( EnumDefine.SeasonEventT.EVENT_CHALLENGEMODE_01) == true )
			{
				if ( ChallengeModeManager.IsSuccess())
				{
					HttpSendHelper.Instance.SendMsg_ChallengeComplete( ChallengeModeManager.GetCurChallengeID() );
				}				
			}			

			// In local test mode the time-buff icon and quest counts are checked from local data;
			// otherwise the clear list is reset and the event, advent, raid and daily lists are
			// requested from the server.
			if ( DebugForTestUI.IsLocalTest() )
			{
				CheckTimeEventBuff();
				
				CheckAdventQuest();
				CheckDailyQuest();
			}else
			{
				CheckDailyQuest();

				PlayerDataManager.ResetClearInfoList();
				HttpSendHelper.Instance.SendMsg_EventDay(true);
				HttpSendHelper.Instance.SendMsg_AdventList();
				HttpSendHelper.Instance.SendMsg_RaidList();
				HttpSendHelper.Instance.SendMsg_DailyList();
			}
		
			StoryModeManager.Init();

			TapjoyHelper.CreatePlacement("home");
			
			//일단 BGM(36) 고정  
			SndManager.InitBGM();
			SndManager.PlayBGM(36);			
			
			// The launch-argument check runs only outside review mode, with m_bUseMISP on and a
			// service type other than LOCAL.
			if(!GeneralDefine.m_bReviewOn && GeneralDefine.m_bUseMISP && (int)GeneralDefine.m_ServiceT != (int)EnumDefine.eSERVICE_TYPE.LOCAL) 
			{		
				ReceiverForNative.Instance.CheckExecArgsMISP_InLobby_OptionIDTrans();				
			}

			// Start runs the reserved party or stage routing only in local test mode; the method
			// is public and has no other caller in this class.
			if ( DebugForTestUI.IsLocalTest() )
			{
				CheckReservedData();
			}

			// Opens the shop tab stored as the auto-shop category, if there is one, and clears it.
			CheckAutoShop();
			
			UIHelper.SetBackBtnDisableCoolTime();
		}
		
		/// <summary>
		/// A nonzero GetComeBackReward value is passed to the popup's SetTodayReward; zero shows
		/// nothing. The getter loads the popup once, so the second call returns the same instance.
		/// </summary>
		private void CheckComebackReward()
		{
			if(PlayerDataManager.GetComeBackReward() != 0)
			{
				GetComeBackRewardUI().SetActive(true);
				GetComeBackRewardUI().SendMessage("SetTodayReward", PlayerDataManager.GetComeBackReward());
			}
		}

		public void CheckAutoShop() {
			GoAutoShop( PlayerDataManager.GetShopAuto() );
		}

		/// <summary>
		/// Routes a reservation left by an earlier scene. An auto party join comes first and is
		/// cleared before use so it fires once; otherwise the method tries to restore a party wait
		/// room, then falls back to the current game mode's menu, then to a reserved stage, and
		/// finally to the tutorial hook.
		/// </summary>
		public void CheckReservedData()
		{
			if ( PlayerDataManager.GetPartyJoinAuto() )
			{
				PlayerDataManager.SetPartyJoinAuto(false);

				// When the TCP link is already connected, the address and join parameters are
				// stored and the link is dropped with connect type PARTY_JOINROOM; when it is not,
				// InitConnect starts a new connection with room id, game mode and stage id.
				if ( TcpNetworks.Instance.GetConnectState() == TcpNetworks.ConnectionState.Connected )
				{				
					// 재설정
					TcpNetworks.Instance.setIpPort(NetworkHelper.tcpport_, NetworkHelper.tcpip_);

					TcpNetworks.Instance.setParam(	TcpNetworks.ConnectT.PARTY_JOINROOM,
					                               	(UInt32)PlayerDataManager.GetRoomID(),
					               					(UInt32)PlayerDataManager.GetGameModeT(),
					               					(UInt32)PlayerDataManager.GetStageID(),
					               					false);													
					
					TcpNetworks.Instance.Disconnect( TcpNetworks.ConnectT.PARTY_JOINROOM );
				}
				else
				{
					TcpNetworks.Instance.InitConnect(	TcpNetworks.ConnectT.PARTY_JOINROOM, 
														NetworkHelper.tcpport_, NetworkHelper.tcpip_, 
														(UInt32)PlayerDataManager.GetRoomID(),
						               					(UInt32)PlayerDataManager.GetGameModeT(),
						               					(UInt32)PlayerDataManager.GetStageID(),
						               					false);					
				}			
			}
			else
			{
				// CheckPartyState returns true only when it reopened the party wait room, and in
				// that case none of the menu routing below runs.
				bool success = CheckPartyState();
					
				//---------------------------------------------
				// 현재가 웨이팅 룸이 아닐때만 코드 처리
				#region case
				
				if ( !success )
				{
					if ( PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.INFINITY_TOWER )
					{
						PushInfinityTowerBtn();		
					}
					else if( PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.PVP_PRIVATE )
					{
						PushPvpPrivateBtn();
					}
					else if( PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.PVP_TEAM )
					{
						PushPvpTeamBtn();
					}
					else if (PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.POSADVENT)
					{
						PushPosAdventBtn ();
					}
					else if (PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.GVG_SIEGE)
					{
						PushGvGSiegeBtn();
					}
					else
					{
						// SelectStageExUI holds the reservation statically; a stage id of -1 means
						// nothing is reserved, and AutoMoveToRoom resets both values after using
						// them.
						int ReserveSelectStageId = SelectStageExUI.GetReserveSelectSageId();
						EnumDefine.StageClearT ReserveStageClearT = SelectStageExUI.GetReserveStageClearT();

						if ( ReserveSelectStageId >= 0 )
						{
							AutoMoveToRoom( ReserveStageClearT, ReserveSelectStageId );
						}
						else
						{
							ExTutorialManager.OnEnterLobby(this);
						}						
					}
				}			
				#endregion
			}			
		}

		/// <summary>
		/// Opens a room for a reserved stage; a negative stageId does nothing. Each branch clears
		/// the SelectStageExUI reservation before acting, so a later CheckReservedData does not
		/// reopen the same room.
		/// </summary>
		public void AutoMoveToRoom(EnumDefine.StageClearT clearT, int stageId )
		{
			if ( stageId >= 0 )
			{
				AllHideSubUI();

				m_BaseBottomMenuUI.SetActive(false);
				
				// Normal and time-attack stages go through the stage select UI and press its
				// single-play button. Daily, raid and advent stages drop the TCP link and enter a
				// single special-dungeon room.
				// ResultUI reserves PlayerDataManager.GetStageClearT(), which is NORMAL (= Min = 0)
				// for a normal stage; None alone matched nothing, so Retry/Next of a normal stage
				// left the lobby with no room open.
				if( clearT == EnumDefine.StageClearT.None || clearT == EnumDefine.StageClearT.NORMAL )
				{				
					// The select screen is activated before the messages, which run in order:
					// chapter, stage, clear type, then the single-play button press that acts on
					// the selection just set. FileManager.findStageDataFromId must return data,
					// since a null result throws at stageData.Chapter.
					GameObject SelectStageUI = GetSelectStageUI();
					SelectStageUI.SetActive(true);
					SetRollbackCharRot();
				
					SelectStageExUI.SetReserveSelectStageId(-1);
					SelectStageExUI.SetReserveStageClearT( EnumDefine.StageClearT.None );
					
					StageData stageData = FileManager.findStageDataFromId( stageId );
					
					SelectStageUI.SendMessage("SetCurChapter", stageData.Chapter);					
					SelectStageUI.SendMessage("SetSelectedStageId", stageId);
					SelectStageUI.SendMessage("SetSelectedStageClearT", clearT);
					SelectStageUI.SendMessage("PushSinglePlayBtn");
				}
				else if( clearT == EnumDefine.StageClearT.TIMEATTACK )
				{
					GameObject SelectStageUI = GetSelectStageUI();
					SelectStageUI.SetActive(true);
					SetRollbackCharRot();
				
					SelectStageExUI.SetReserveSelectStageId(-1);
					SelectStageExUI.SetReserveStageClearT( EnumDefine.StageClearT.None );
					
					StageData stageData = FileManager.findStageDataFromId( stageId );
					
					SelectStageUI.SendMessage("SetCurChapter", stageData.Chapter);					
					SelectStageUI.SendMessage("SetSelectedStageId", stageId);
					SelectStageUI.SendMessage("SetSelectedStageClearT", clearT);
					SelectStageUI.SendMessage("PushSinglePlayBtn");	
				}
				else if( clearT == EnumDefine.StageClearT.DAILY )
				{	
					// Special dungeons drop the TCP link first, open the party wait room, and
					// enter with IsSingle true so RaidModeUI builds a single-player room through
					// SingleMakeRoom.
					TcpNetworks.Instance.Disconnect(TcpNetworks.ConnectT.Min);
					
					SelectStageExUI.SetReserveSelectStageId(-1);
					SelectStageExUI.SetReserveStageClearT( EnumDefine.StageClearT.None );
					StageData stageData = FileManager.findStageDataFromId( stageId );
										
					GameObject WaitRoom_PartyUI = GetWaitRoom_PartyUI();
					WaitRoom_PartyUI.SetActive(true);
					global::WaitRoom_PartyUI practiceSelectUI = WaitRoom_PartyUI.GetComponent<global::WaitRoom_PartyUI>();			
					
					EnterSpecialDungeon( stageId, EnumDefine.GameModeT.DAILY, true );
				}
				else if( clearT == EnumDefine.StageClearT.MISSION_Max )
				{					
					// The MISSION_Max clear type enters the dungeon with game mode RAID.
					TcpNetworks.Instance.Disconnect(TcpNetworks.ConnectT.Min);
					
					SelectStageExUI.SetReserveSelectStageId(-1);
					SelectStageExUI.SetReserveStageClearT( EnumDefine.StageClearT.None );
					StageData stageData = FileManager.findStageDataFromId( stageId );
										
					GameObject WaitRoom_PartyUI = GetWaitRoom_PartyUI();
					WaitRoom_PartyUI.SetActive(true);
					global::WaitRoom_PartyUI practiceSelectUI = WaitRoom_PartyUI.GetComponent<global::WaitRoom_PartyUI>();			
					
					EnterSpecialDungeon( stageId, EnumDefine.GameModeT.RAID, true );
				}
				else if( clearT == EnumDefine.StageClearT.ADVENT )
				{					
					TcpNetworks.Instance.Disconnect(TcpNetworks.ConnectT.Min);
					
					SelectStageExUI.SetReserveSelectStageId(-1);
					SelectStageExUI.SetReserveStageClearT( EnumDefine.StageClearT.None );
					StageData stageData = FileManager.findStageDataFromId( stageId );
										
					GameObject WaitRoom_PartyUI = GetWaitRoom_PartyUI();
					WaitRoom_PartyUI.SetActive(true);
					global::WaitRoom_PartyUI practiceSelectUI = WaitRoom_PartyUI.GetComponent<global::WaitRoom_PartyUI>();			
					
					EnterSpecialDungeon( stageId, EnumDefine.GameModeT.ADVENT, true );
				}

				else if (clearT == EnumDefine.StageClearT.ADVENT)
				{					
					TcpNetworks.Instance.Disconnect(TcpNetworks.ConnectT.Min);
					
					SelectStageExUI.SetReserveSelectStageId(-1);
					SelectStageExUI.SetReserveStageClearT( EnumDefine.StageClearT.None );
					PushPosAdventBtn ();				
				}
			}
		}
		#region OnButtonEvent


		
		public GameObject GetShopUI()
		{
			return m_ShopUI;
		}
		
		public GameObject GetGachaUI()
		{
			return m_GachaUI;
		}
		
		public GameObject GetBaseTopMenu()
		{
			return m_BaseTopMenuUI;
		}
		
		/// <summary>
		/// True while a lobby-owned popup is visible: the common PopUpSmallSelEX carrying key Min,
		/// which CheckWriteReview gives to its prompt, or the daily event or comeback reward
		/// popups.
		/// </summary>
		public bool IsOpenLobbyPopupUI()
		{
			GameObject obj = UIManager.GetCommonUI( UIManager.CommonUI.PopUpSmallSelEX );
			if ( obj.activeSelf )
			{
				PopUpSmallSelEXUI tmpSelEXUI = obj.GetComponent<PopUpSmallSelEXUI>();
				if ( tmpSelEXUI.GetKey() == PopUpSmallSelEXUI.KeyT.Min) return true;
			}
			
			if( m_DailyEventUI != null && m_DailyEventUI.activeSelf ) return true;			
			if( m_ComeBackRewardUI != null && m_ComeBackRewardUI.activeSelf ) return true;
			
			return false;
		}
		
		public bool IsOpenPartsResultUI()
		{
			if ( m_PopUpPartsResultUI == null ) return false;
			return m_PopUpPartsResultUI.activeSelf;
		}
		
		public bool IsOpenStoryModeUI()
		{	
			if ( m_StoryModeUI == null ) return false;
			
			if ( m_StoryModeUI.activeSelf ) return true;
			
			return false;
		}
		
		/// <summary>
		/// Copies pose and field of view from one of two markers: the zoom marker when bZoomIn is
		/// true, the base marker otherwise. Inventory, pet and special-dungeon screens pass false.
		/// </summary>
		public void SetBaseCamZoom( bool bZoomIn )
		{
			if ( !bZoomIn ) 
			{
				ObjectManager.m_MainCamObj.transform.localPosition = m_RefBaseCamObj.transform.localPosition;
				ObjectManager.m_MainCamObj.transform.localRotation = m_RefBaseCamObj.transform.localRotation;
				ObjectManager.m_MainCamObj.transform.localScale = Vector3.one;
				
				Camera.main.fieldOfView = m_RefBaseCamObj.transform.localScale.x;
			}
			else
			{
				ObjectManager.m_MainCamObj.transform.localPosition = m_RefBaseCamZoomObj.transform.localPosition;
				ObjectManager.m_MainCamObj.transform.localRotation = m_RefBaseCamZoomObj.transform.localRotation;
				ObjectManager.m_MainCamObj.transform.localScale = Vector3.one;
				
				Camera.main.fieldOfView = m_RefBaseCamZoomObj.transform.localScale.x;
			}
		}
		

		/// <summary>
		/// Returns the scene to the plain lobby view. All three heroes go to the origin, which also
		/// undoes ShowHeros(false) since that hid them by x; only the active hero is turned
		/// forward, rescaled and set to BasicIdle. m_BossMons must already be allocated by
		/// InitBossMons.
		/// </summary>
		public void SetBaseCamRef() 
		{
			ObjectManager.m_MainCamObj.transform.localPosition = m_RefBaseCamObj.transform.localPosition;
			ObjectManager.m_MainCamObj.transform.localRotation = m_RefBaseCamObj.transform.localRotation;
			ObjectManager.m_MainCamObj.transform.localScale = Vector3.one;
			
			Camera.main.fieldOfView = m_RefBaseCamObj.transform.localScale.x;
			
			EnumDefine.JobT jobType = PlayerDataManager.GetActiveJobT();
			
			for ( int i = 0; i < m_MyHeros.Length; ++i )
			{
				m_MyHeros[i].transform.position = Vector3.zero;
			}
			
			Quaternion rotation = Quaternion.LookRotation(Vector3.forward, Vector3.up);
			
			m_MyHeros[(int)jobType].transform.localRotation = rotation;
			m_MyHeros[(int)jobType].transform.localScale = Vector3.one;
			
			m_MyHeros[(int)jobType].ChangeState((int)EnumDefine.GameObjStateT.BasicIdle);
			
			if ( m_StageMap != null ) m_StageMap.SetActive( false );
			m_LobbyMap.SetActive( true );
			
			for ( int i = 0; i < m_BossMons.Length; ++i )
			{
				if ( m_BossMons[i] != null )
				{
					m_BossMons[i].SetActive( false );				
				}
			}

			// Preview heroes are only hidden here, not destroyed, so GetPreviewHeros can reuse
			// them later.
			for (int i = 0; i < 3; ++i)
			{
				if (m_PreviewHeros[i] != null)
				{
					m_PreviewHeros[i].gameObject.SetActive(false);
				}
			}			

			// Clears any raid skybox that RefreshMon assigned.
			RenderSettings.skybox = null;
		}
		
		/// <summary>
		/// Moves the camera to the preview marker and plays the preview animation. When a raid
		/// monster is on screen, the current raid mode is stored in m_PrevRaidGameModeType and the
		/// lobby map replaces the raid map, so ClearPreviewHero can bring the raid view back.
		/// </summary>
		private void SetPreviewCamRef() 
		{		
			ObjectManager.m_MainCamObj.transform.localPosition = m_RefPreviewCamObj.transform.localPosition;
			ObjectManager.m_MainCamObj.transform.localRotation = m_RefPreviewCamObj.transform.localRotation;					
			ObjectManager.m_MainCamObj.transform.localScale = Vector3.one;
			
			Camera.main.fieldOfView = m_RefPreviewCamObj.transform.localScale.x;
			
			ObjectManagerInUI.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_PreviewHero");
			
			RenderSettings.skybox = null;		

			if( m_CurRaidMon != null )
			{
				RaidModeUI raidModeUI = GetRaidUI().GetComponent<RaidModeUI>();          

				m_PrevRaidGameModeType = raidModeUI.GetCurGameModeType();
				DisableCurRaidMon();
				m_RaidMap.SetActive(false);
				m_LobbyMap.SetActive(true);
			}
		}
		
		/// <summary>
		/// Rotation and field of view switch at once, while the position either tweens over 0.3
		/// seconds to the world-map marker, calling OnFinishedWorldCam on the stage-select screen
		/// when done, or is set directly with no callback.
		/// </summary>
		private void SetWorldMapCamRef( bool bMoveAni ) 
		{
			ObjectManager.m_MainCamObj.transform.localRotation = m_RefWorldMapCamObj.transform.localRotation;
			
			Camera.main.fieldOfView = m_RefWorldMapCamObj.transform.localScale.x;
			
			m_ScreenBG.SetActive(true);
			TweenHelper.PlayAlpha( m_ScreenBG, true, 0.3f, 1, 0, null, string.Empty, 0 );
			
			if ( bMoveAni )
			{
				TweenPosition tweenPos = TweenPosition.Begin(ObjectManager.m_MainCamObj, 0.3f,  m_RefWorldMapCamObj.transform.position);
				tweenPos.method = UITweener.Method.EaseIn;
				tweenPos.eventReceiver = GetSelectStageUI();
				tweenPos.callWhenFinished = "OnFinishedWorldCam";
			}
			else
			{
				ObjectManager.m_MainCamObj.transform.localPosition = m_RefWorldMapCamObj.transform.localPosition;
			}
			
			EnumDefine.JobT jobType = PlayerDataManager.GetActiveJobT();			
			m_MyHeros[(int)jobType].transform.position = Vector3.zero;
			
			Quaternion rotation = Quaternion.LookRotation(Vector3.forward, Vector3.up);
			
			m_MyHeros[(int)jobType].transform.localRotation = rotation;
			m_MyHeros[(int)jobType].transform.localScale = Vector3.one;
			
			m_MyHeros[(int)jobType].PlayAni("Idle", 0.0f, false, 1.0f);
			
			// The stage map is created on demand before it is shown.
			if ( m_StageMap == null ) GetStageMap();
			
			m_StageMap.SetActive( true );			
			m_LobbyMap.SetActive( false );
			
			for ( int i = 0; i < m_BossMons.Length; ++i )
			{
				if ( m_BossMons[i] != null )
				{
					m_BossMons[i].SetActive( false );
				}
			}
		}

		/// <summary>
		/// chapter is 1-based: idx = chapter - 1 indexes the camera markers, m_BossMons and the
		/// MonsterDefine tables, while m_StageMaxInChapter is indexed by chapter itself. Both
		/// camera branches tween and register OnFinishedChapterCam, so the stage-select callback
		/// fires whether or not the move is animated; the non-animated branch only shortens the
		/// tween to 0.05 seconds.
		/// </summary>
		public void SetChapterCamRef( int chapter, bool bMoveAni = true , bool bFadeIn = false)
		{
			int idx = chapter - 1;
			
			ObjectManager.m_MainCamObj.transform.localRotation = m_RefChapterCamObjs[idx].transform.localRotation;
			
			Camera cam = Camera.main;
			cam.fieldOfView = m_RefChapterCamObjs[idx].transform.localScale.x;

			if ( bFadeIn )
			{
				m_ScreenBG.SetActive(true);
				TweenHelper.PlayAlpha( m_ScreenBG, true, 0.3f, 1, 0, null, string.Empty, 0 );
			}
			
			if ( bMoveAni )
			{
				TweenPosition tweenPos = TweenPosition.Begin( ObjectManager.m_MainCamObj, 0.3f,  m_RefChapterCamObjs[idx].transform.position );
				tweenPos.method = UITweener.Method.EaseIn;
				tweenPos.eventReceiver = GetSelectStageUI();
				tweenPos.callWhenFinished = "OnFinishedChapterCam";
			}
			else 
			{
				TweenPosition tweenPos = TweenPosition.Begin( ObjectManager.m_MainCamObj, 0.05f,  m_RefChapterCamObjs[idx].transform.position );
				tweenPos.method = UITweener.Method.EaseIn;
				tweenPos.eventReceiver = GetSelectStageUI();
				tweenPos.callWhenFinished = "OnFinishedChapterCam";				
			}
			
			if ( m_StageMap == null ) GetStageMap();
			
			m_StageMap.SetActive( true );			
			m_LobbyMap.SetActive( false );
			
			EnumDefine.JobT jobType = PlayerDataManager.GetActiveJobT();			
			

			SelectStageExUI selectStageUI = GetSelectStageUI().GetComponent<SelectStageExUI>();
			
			#region Find last clear stage
			
			bool bLastStageClear = false;
			
			StageData nowStageData = null;
			
			// Walks the chapter's stages from last to first at the selected difficulty and stops
			// at the first whose OpenStageID is cleared for the active job. For a 10-stage chapter
			// where stages 10 to 7 fail the check and stage 6 passes, the hero stands on stage 6's
			// node. With no match, nowStageData keeps the last lookup tried.
			for ( int i = GeneralDefine.m_StageMaxInChapter[chapter]; i > 0; --i ) 
			{
				nowStageData = FileManager.findStageData(selectStageUI.GetSelectStageDifT(), chapter, i);
				if ( nowStageData == null )
				{
					continue;
				}
				
				if ( CommonHelper.IsClearStage( jobType, nowStageData.OpenStageID) )
				{				
					bLastStageClear = true;
					break;
				}		
			}
			#endregion
			
			#region OnePlayerPosition
			
			// No match leaves the hero at the origin. A match places it 0.3 above the node on z,
			// scaled 1.8 and playing Move, facing right when the node of the next id lies at a
			// larger x and left otherwise.
			if ( !bLastStageClear )
			{
				m_MyHeros[(int)jobType].transform.position = Vector3.zero;		
			}
			else
			{
				Vector3 position = selectStageUI.GetNodePos( nowStageData.ID );
				Vector3 nextPos	 = selectStageUI.GetNodePos( nowStageData.ID + 1);

				float offset	 = nextPos.x - position.x;

				position.z	+= 0.3f;
				m_MyHeros[(int)jobType].transform.position = position;
				
				Vector3 scale = new Vector3();
				scale.x = scale.y = scale.z = 1.8f;

				Vector3 look;
				if ( offset > 0.0f )
				{
					look	= Vector3.right;
					look.y += 0.5f;
				}
				else
				{
					look	= Vector3.left;
					look.y += 0.5f;
				}

				// Uses Vector3.forward as the up vector, the same convention the chapter boss
				// rotation uses below.
				Quaternion rotation = Quaternion.LookRotation(look, Vector3.forward); 
				m_MyHeros[(int)jobType].transform.localRotation = rotation;
				m_MyHeros[(int)jobType].transform.localScale = scale;
				
				m_MyHeros[(int)jobType].PlayAni( "Move", 0.0f, false, 1.0f );
			}
			
			#endregion
			
			
			// All bosses are hidden first so only the current chapter's boss can show.
			for ( int i = 0; i < m_BossMons.Length; ++i )
			{
				if ( m_BossMons[i] != null )
				{
					m_BossMons[i].SetActive( false );
				}
			}
			
			int index = chapter - 1;
			_BaseMonster monBase = null;
			
			// The chapter boss is created once and cached in m_BossMons; the setup messages mute
			// it, hide its HP bar and advent effect, and switch off collision movement and its
			// capsule collider.
			if ( m_BossMons[index] == null )
			{
				GeneralDefine.m_SB.Length = 0;
				GeneralDefine.m_SB.AppendFormat("{0}{1}", "BossMon_", index.ToString());
				
				m_BossMons[index] = ObjectManagerInUI.IssueMon(MonsterDefine.m_ChapterBossMonIds[index], GeneralDefine.m_SB.ToString());
				
				#region chapterboss_setting
				m_BossMons[index].SendMessage("SetShowAdventEff", false); 
				m_BossMons[index].SendMessage("DisableMonHpBar");
				m_BossMons[index].SendMessage("SetMute", true);
				
				if ( m_StageMap == null ) 
				{
					GetStageMap();
					m_StageMap.SetActive( true );
				}
				m_BossMons[index].SendMessage("Enable", m_StageMap.transform.position);
				
				m_BossMons[index].SendMessage("Look", Vector3.forward);
				m_BossMons[index].SendMessage("SetLevel", 1);
				m_BossMons[index].SendMessage("SetCollisionMove", false);
				m_BossMons[index].SendMessage("EnableCapsuleCol", false);
				monBase = m_BossMons[index].GetComponent<_BaseMonster>();
				monBase.m_Shadow.SetActive( false );
				#endregion
			}
			
			
			#region chpterboss_messeage
			m_BossMons[index].SetActive(true);
			
			Vector3 targetDir = Vector3.up;
			targetDir.x = MonsterDefine.m_ChapterBossDirX[index];
			
			// The boss stands on the node of the chapter's last stage, pushed along z by its table
			// offset and scaled by its table scale.
			Vector3 pos = selectStageUI.GetNodePos(chapter, GeneralDefine.m_StageMaxInChapter[chapter]);
			Vector3 localScale = new Vector3();
			localScale.x = localScale.y = localScale.z = MonsterDefine.m_ChapterBossScale[index];
			
			Quaternion _rotation = Quaternion.LookRotation(targetDir, Vector3.forward);
			
			pos.z	+= MonsterDefine.m_ChapterBossOffsetZ[index];
			
			m_BossMons[index].transform.position = pos;
			m_BossMons[index].transform.localRotation = _rotation;
			
			m_BossMons[index].transform.localScale = localScale;
			
			monBase = m_BossMons[index].GetComponent<_BaseMonster>();
			monBase.PlayAni( "Idle", 0.0f, false, 1.0f );
			#region Boss
			// The boss is hidden again when the stage found above is the chapter's last stage at
			// the selected difficulty.
			if (nowStageData != null && nowStageData.StageDifT == selectStageUI.GetSelectStageDifT()
			    && nowStageData.Chapter == chapter && nowStageData.Stage == GeneralDefine.m_StageMaxInChapter[chapter])
			{
				m_BossMons[chapter - 1].SetActive(false);
			}
			#endregion

			#endregion
		}
		
		/// <summary>
		/// Returns the cached preview hero for a job, creating it on first use at the origin with
		/// level 1 and the player's hair and face for that job; collision movement, sound and
		/// shadow are turned off.
		/// </summary>
		private _BaseHero GetPreviewHeros(EnumDefine.JobT jobT)
		{
			if (m_PreviewHeros[(int)jobT] != null)
			{
				return m_PreviewHeros[(int)jobT];
			}
			
			string _objName = "_PreviewHero";
			Vector3 pos = Vector3.zero;

			GameObject hero = ObjectManagerInUI.IssueHero( jobT, _objName + "_" + ((int)jobT).ToString() );
			
			PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo( jobT );
			
			hero.SendMessage("Enable", pos);			
			hero.SendMessage("SetLevel", 1);
			hero.SendMessage("ChangeHair", heroInfo.m_HairIndex);
			hero.SendMessage("ChangeFace", heroInfo.m_FaceIndex);
			
			m_PreviewHeros[(int)jobT] = hero.GetComponent<_BaseHero>();
			
			m_PreviewHeros[(int)jobT].SetCollisionMove(false);
			m_PreviewHeros[(int)jobT].SetMute(true);
			
			m_PreviewHeros[(int)jobT].m_Shadow.SetActive(false);
			
			return m_PreviewHeros[(int)jobT];
		}

		/// <summary>
		/// Shows a costume on a preview hero. All preview and own heroes are hidden, then one
		/// _BaseItem with uid -1 is refilled and equipped as a costume for each parts type from
		/// PartsEtc up to PartsMax, skipping the weapon slot. PartsManager stays in preview mode
		/// until ClearPreviewHero turns it off.
		/// </summary>
		public void SetPreviewHero( ItemData itemData, EnumDefine.JobT jobT )
		{
			m_PreviewHeroJobT = jobT;

			for ( int i = 0; i < m_PreviewHeros.Length; ++i )
			{
				if ( m_PreviewHeros[i] != null )
				{
					m_PreviewHeros[i].gameObject.SetActive( false );
				}
			}

			ShowHeros( false );
			
			_BaseHero previewHero = GetPreviewHeros(jobT);
			previewHero.gameObject.SetActive(true);
			
			_BaseItem item = new _BaseItem();
			
			for ( int i = (int)EnumDefine.PartsT.PartsEtc; i < (int)EnumDefine.PartsT.PartsMax; ++i )
			{
				if ( i == (int)EnumDefine.PartsT.PartsWeapon ) continue;
				
				item.SetUid(-1);
				item.SetJobType(jobT);
				item.SetId(itemData.ID);
				item.SetPartsType((EnumDefine.PartsT)(i));
				item.SetShowVisual(true);
				item.SetLastInfo(false);								
				
				EnumDefine.ChEquipT ChEquip = EnumDefine.ConvertEquipT( (EnumDefine.PartsT)(i) );			
				previewHero.EquipParts(EnumDefine.ItemT.Costume, ChEquip, item);
			}
			PartsManager.SetPreviewMode( true );
			PartsManager.RefreshPartsVisual( previewHero.gameObject );
			previewHero.EnableBlinkEyes();			

			item = null;

			SetPreviewCamRef();		
			
			previewHero.ChangeState( (int)EnumDefine.GameObjStateT.CharSelectInBase);			

			m_BaseTopMenuUI.SetActive(false);
			
			m_ScreenBG.SetActive(true);
			TweenHelper.PlayAlpha( m_ScreenBG, true, 0.5f, 1, 0, null, string.Empty, 0 );
			
			// From here on, drag and tap handlers act on the preview hero.
			m_LobbyState = LobbyScene.eLobbyState.PreviewHero;

			SetRollbackCharRot();
		}

		/// <summary>
		/// Leaves the preview: own heroes and the base view return, and if SetPreviewCamRef stored
		/// a raid mode, heroes are hidden again and that raid monster and map are restored before
		/// the stored mode resets to None.
		/// </summary>
		public void ClearPreviewHero()
		{
			PartsManager.SetPreviewMode( false );
			ShowHeros( true );
			SetBaseCamRef();

			m_BaseTopMenuUI.SetActive(true);

			m_LobbyState = LobbyScene.eLobbyState.Normal;

			SetRollbackCharRot();

			if( m_PrevRaidGameModeType != EnumDefine.GameModeT.None )
			{
				ShowHeros( false );
				RefreshMon( m_PrevRaidGameModeType );
				m_RaidMap.SetActive( true );
				m_LobbyMap.SetActive( false );

				m_PrevRaidGameModeType = EnumDefine.GameModeT.None;
			}
		}

		/// <summary>
		/// Scans the dummies in a circle from index 0 and returns the first without a _BasePet
		/// child. When every dummy holds one, the index wraps back to 0, the loop breaks and null
		/// is returned. With three dummies and the first two occupied, index 2 is returned; a null
		/// or empty array also gives null.
		/// </summary>
		private GameObject GetEmptyPetDummy()
		{
			if( m_PetDummys == null || m_PetDummys.Length <= 0 ) return null;

			int startIdx = 0;
			int currIdx = startIdx;

			while( true )
			{				
				_BasePet petCom = m_PetDummys[currIdx].GetComponentInChildren<_BasePet>();

				if( petCom == null ) 
				{
					return m_PetDummys[currIdx];
				}

				currIdx++;

				if( currIdx >= m_PetDummys.Length ) 
				{
					currIdx = 0;
				}

				if( currIdx == startIdx ) break;
			}

			return null;
		}

		/// <summary>
		/// Returns every pet found under a dummy to ObjectManager by its id and grade; dummies
		/// without a pet are skipped.
		/// </summary>
		public void ClearPetDummys()
		{			
			for( int i = 0; i < m_PetDummys.Length; ++i )
			{				
				_BasePet petCom = m_PetDummys[i].GetComponentInChildren<_BasePet>();

				if( petCom == null ) continue;

				ObjectManager.PayBackPet( petCom.GetId(), petCom.GetGrade(), petCom.gameObject );
			}
		}

		/// <summary>
		/// Rebuilds own pets: dummies are emptied, then for each of the three heroes and each equip
		/// slot up to m_PetEquipCountMax the equipped pet is placed in a free dummy. A missing item
		/// or pet data skips that slot; when no dummy is free the whole method returns, so later
		/// heroes' pets are left out.
		/// </summary>
		public void InitMyPets()
		{
			ClearPetDummys();

			for( int j = 0; j < 3; ++j )
			{
				_BaseHero hero = m_MyHeros[j];

				for( int i = 0; i < GeneralDefine.m_PetEquipCountMax; ++i )
				{
					_BaseItem itemPet = ItemHelper.GetEquipedPet( (EnumDefine.JobT)j, i );

					if( itemPet == null ) continue;

					PetData petData = FileManager.findPetData( (int)itemPet.GetItemSubType(), itemPet.GetGrade() );

					if( petData == null ) continue;

					GameObject emptyPetDummy = GetEmptyPetDummy();

					if( emptyPetDummy == null ) return;

					AddPetToMap( hero, petData.ID, petData.Grade, emptyPetDummy );
				}
			}
		}

		/// <summary>
		/// Places a friend's pets. A null target still gets pets placed in dummies but nothing
		/// equipped on a hero; the list itself must not be null. As in InitMyPets, running out of
		/// dummies ends the method.
		/// </summary>
		public void AddFriendPets( _BaseHero targetHero, List<_BaseItem> petItemLists )
		{
			if( targetHero != null )
			{
				targetHero.ClearEquipedPet();
			}

			for( int i = 0; i < petItemLists.Count; ++i )
			{
				_BaseItem itemPet = petItemLists[i];	

				if( itemPet == null ) continue;

				PetData petData = FileManager.findPetData( (int)itemPet.GetItemSubType(), itemPet.GetGrade() );

				if( petData == null ) continue;

				GameObject emptyPetDummy = GetEmptyPetDummy();

				if( emptyPetDummy == null ) return;

				AddPetToMap( targetHero, petData.ID, petData.Grade, emptyPetDummy );
			}
		}

		// 펫 캐릭터 생성 - 유져 캐릭터에, 펫 더미 오브젝트에 생성
		private void AddPetToMap( _BaseHero targetHero, int petId, int grade, GameObject rootObj )
		{
			if( rootObj == null ) return;
			// Pet model and controller sources are loaded on demand before IssuePet; the object
			// name uses ObjectManager.GetMonUid so each pet gets a distinct name.
			if( !ObjectManager.IsLoadedPetSource( petId, grade ) ) 
			{
				ObjectManager.LoadPetSource( petId, grade, 1 );
			}

			if( !CtrlManager.IsLoadedPetCtrlSource( petId, grade ) )
			{
				CtrlManager.LoadPetCtrlSource( petId, grade, 1 );
			}

			string gameObjUid = "Pet_" + ObjectManager.GetMonUid().ToString();

			GameObject petObj = ObjectManager.IssuePet( petId, grade, gameObjUid );

			_BasePet petCom = petObj.GetComponent<_BasePet>();

			petCom.SetTeamId( 1 );

			petCom.SetInfo( 1, grade );
		
			if( petCom.m_Shadow != null )
			{
				petCom.m_Shadow.transform.localPosition = Vector3.zero;
			}

			petObj.SendMessage("Enable", Vector3.zero);

			// The pet is parented to the dummy with an identity local transform, so the dummy
			// alone fixes its place; ShowHeros later moves it by its local x.
			petObj.transform.parent = rootObj.transform;
			petObj.transform.localPosition = Vector3.zero;
			petObj.transform.localRotation = Quaternion.identity;
			petObj.transform.localScale = Vector3.one;

			// The pet prefab must carry a SpringJoint: GetComponent returns null otherwise and the
			// next line throws.
			SpringJoint springJoint = petObj.GetComponent<SpringJoint>();
			springJoint.spring			= 0f;
			springJoint.damper			= 0f;
			springJoint.maxDistance		= 0f;
			
			petCom.ChangeState( (int)EnumDefine.GameObjStateT.PetIdle );

			if( targetHero != null )
			{
				targetHero.EquipPetbyScript( petCom );
			}
		}
		
		/// <summary>
		/// Builds one hero per job up to JobT.MAX, named nickname_index. Jobs other than the active
		/// one fill m_WaitJobTypes in job order, the first on the left with the left slot effect
		/// and the second on the right. With active job 1, job 0 goes left and job 2 right, each
		/// facing its slot direction in BaseJobIdle.
		/// </summary>
		private void InitMyHeros()
		{
			string _objName = PlayerDataManager.GetNickName();
			EnumDefine.JobT jType = PlayerDataManager.GetActiveJobT();
			int idx = 0;
			
			m_WaitHeroDirs[0].x = -1f;
			m_WaitHeroDirs[0].y = 0f;
			m_WaitHeroDirs[0].z = 1f;
			m_WaitJobTypes[0]	= EnumDefine.JobT.None;
			
			m_WaitHeroDirs[1].x = 1f;
			m_WaitHeroDirs[1].y = 0f;
			m_WaitHeroDirs[1].z = 1f;
			m_WaitJobTypes[1]	= EnumDefine.JobT.None;
			
			for ( int i = 0; i < (int)EnumDefine.JobT.MAX; ++i )
			{
				string _CharName = _objName + "_" + i.ToString();
				GameObject hero = ObjectManagerInUI.IssueHero( (EnumDefine.JobT)i, _CharName );
				
				PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo( (EnumDefine.JobT)i );
				hero.SendMessage("Enable", Vector3.zero);					
				hero.SendMessage("SetLevel", heroInfo.m_Lv);
				hero.SendMessage("ChangeHair", heroInfo.m_HairIndex);
				hero.SendMessage("ChangeFace", heroInfo.m_FaceIndex);
				
				CommonHelper.RefreshMyPartsInUI( _CharName );
				
				m_MyHeros[i] = hero.GetComponent<_BaseHero>();
				
				m_MyHeros[i].SetCollisionMove(false);
				m_MyHeros[i].SetMute(true);
				m_MyHeros[i].m_Shadow.SetActive(false);
				
				if ( i != (int)jType )
				{
					m_WaitJobTypes[idx] = (EnumDefine.JobT)i;
					if ( idx == 0 )
					{
						FxManager.PlayLeftCharSlotEff(m_WaitJobTypes[idx]);
					}
					else if ( idx == 1 )
					{
						FxManager.PlayRightCharSlotEff(m_WaitJobTypes[idx]);
					}

					m_MyHeros[i].Look(m_WaitHeroDirs[idx]);

					m_MyHeros[i].ChangeState((int)EnumDefine.GameObjStateT.BaseJobIdle);
					
					++idx;
				}
			}
			
			InventoryUI.ReserveRefreshCharInfo();			
			
			m_CharRotCoolTime = 0;
		}
		
		/// <summary>
		/// Builds the three friend heroes named Friend_index with level 1 and hair and face 1,
		/// refreshing parts by name. Waiting poses are laid out around the player's active job, not
		/// the friend's; OnEnterVisitMode re-poses them around the friend's job.
		/// </summary>
		private void InitFriendHero()
		{
			string _objName = PlayerDataManager.GetNickName();
			EnumDefine.JobT jType = PlayerDataManager.GetActiveJobT();					
				
			int idx = 0;
			for ( int i = 0; i < (int)EnumDefine.JobT.MAX; ++i )
			{
				string _CharName = "Friend" + "_" + i.ToString();
				GameObject hero = ObjectManagerInUI.IssueHero((EnumDefine.JobT)i, _CharName);
				m_FriendHeros[i] = hero.GetComponent<_BaseHero>();

				hero.SendMessage("Enable", Vector3.zero);
				hero.SendMessage("SetLevel", 1);
				hero.SendMessage("ChangeHair", 1);
				hero.SendMessage("ChangeFace", 1);

				CommonHelper.RefreshMyPartsInUI(_CharName);
				m_FriendHeros[i].m_Shadow.SetActive(false);
								
				if ( i != (int)jType)
				{
					m_FriendHeros[i].Look(m_WaitHeroDirs[idx]);
					m_FriendHeros[i].ChangeState((int)EnumDefine.GameObjStateT.BaseJobIdle);
				
					++idx;				
				}
			}
		}

		/// <summary>
		/// A null slot makes InitFriendHero build all three friend heroes at once.
		/// </summary>
		public _BaseHero GetFriendHero(EnumDefine.JobT jobT)
		{
			if (m_FriendHeros[(int)jobT] == null)
			{
				InitFriendHero();
			}

			return m_FriendHeros[(int)jobT];
		}

		private void InitRaidMons()
		{
			m_CurRaidMon = null;
			m_PrevRaidGameModeType = EnumDefine.GameModeT.None;
		}
		
		/// <summary>
		/// Five slots, one per chapter, indexed chapter minus one; SetChapterCamRef fills them on
		/// demand.
		/// </summary>
		private void InitBossMons()
		{
			m_BossMons = new GameObject[5];
			
			for ( int i = 0; i < m_BossMons.Length; ++i )
			{
				m_BossMons[i] = null;
			}
		}

		public bool IsCreateRaidUI()
		{
			if ( m_RaidUI == null ) return false;

			return true;
		}
		
		/// <summary>
		/// Loads the raid screen on the first call and returns the same instance afterwards; most
		/// getters below follow this pattern with their own prefab path, name and parent.
		/// </summary>
		public GameObject GetRaidUI()
		{
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_RaidUISrc, ref m_RaidUI, "UIs/__Basic/__LobbySceneUI/", "PF_RaidUI", "BasicUI.unity3d" );

			return m_RaidUI;
		}

		public bool IsActiveFriendInfoUI()
		{
			if ( m_FriendInfoUI != null && m_FriendInfoUI.activeSelf ) return true;
			
			return false;
		}

		public bool IsCreateStageMap()
		{
			if ( m_StageMap == null ) return false;
			
			return true;
		}


		// 맵 로딩 시간 개선작업
		public GameObject GetStageMap()
		{
			// With pre-loading on, the field is returned as is. Otherwise the map loads under
			// m_SceenRootObj and, only on its first creation, is briefly activated so
			// GameObject.Find, which only sees active objects, can locate ChapterRoot before it is
			// deactivated again.
			if( !GeneralDefine.m_UsePreLoadUIInLobby ) 
			{
				bool bCreatePF = false;
				
				if ( m_StageMap == null ) bCreatePF = true;
				
				UIHelper.LoadPrefab(m_SceenRootObj.transform, ref m_StageMapSrc, ref m_StageMap, "StageMap/", "PF_StageMap", "StageMap.unity3d");
				
				if ( bCreatePF )
				{
					m_StageMap.SetActive( true );
					m_StageMap_ChapterRootObj = GameObject.Find("PF_StageMap/ChapterRoot");				
					m_StageMap.SetActive( false );
				}
			}
			
			return m_StageMap;		
		}

		public GameObject GetStageMap_ChapterRoot()
		{
			return m_StageMap_ChapterRootObj;
		}
		
		public bool IsCreateWaitRoom_SingleUI()
		{
			if ( m_WaitRoom_SingleUI != null ) return true;		
			return false;
		}

		public GameObject GetComeBackRewardUI()
		{			
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_ComeBackRewardUISrc, ref m_ComeBackRewardUI, "UIs/__Basic/__LobbySceneUI/", "PF_Popup_ComebackGift", "BasicUI.unity3d" );
			return m_ComeBackRewardUI;
		}	

		public GameObject GetSubJobJoinUI()
		{			
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_SubJobJoinUISrc, ref m_SubJobJoinUI, "UIs/__Basic/__LobbySceneUI/", "PF_Popup_GhostList", "BasicUI.unity3d" );
			return m_SubJobJoinUI;
		}	
		
		public GameObject GetWaitRoom_SingleUI()
		{			
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_WaitRoom_SingleUISrc, ref m_WaitRoom_SingleUI, "UIs/__Basic/__LobbySceneUI/", "PF_WaitRoom_SingleUI", "BasicUI.unity3d" );
			return m_WaitRoom_SingleUI;
		}
		
		public bool IsCreateWaitRoom_PartyUI()
		{
			if ( m_WaitRoom_PartyUI != null ) return true;		
			return false;
		}
		
		public GameObject GetWaitRoom_PartyUI()
		{	
			#region case
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_WaitRoom_PartyUISrc, ref m_WaitRoom_PartyUI, "UIs/__Basic/__LobbySceneUI/", "PF_WaitRoom_PartyUI", "BasicUI.unity3d" );
			#endregion
			
			return m_WaitRoom_PartyUI;
		}
		
		public bool IsCreateSelectStageUI()
		{
			if ( m_SelectStageUI == null ) return false;
			
			return true;
		}

		// 파일 로딩 시간 개선작업
		public GameObject GetSelectStageUI()
		{
			// With pre-loading on nothing is loaded here, so m_SelectStageUI must already be set
			// or callers receive null.
			if( !GeneralDefine.m_UsePreLoadUIInLobby )
			{
				UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_SelectStageUISrc, ref m_SelectStageUI, "UIs/__Basic/__LobbySceneUI/", "PF_SelectStageExUI", "BasicUI.unity3d" );
			}
			
			return m_SelectStageUI;
		}	
		
		public GameObject GetPartySelect()
		{			
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_PartySelectUISrc, ref m_PartySelectUI, "UIs/__Basic/__LobbySceneUI/", "PF_Popup_PartySelect", "BasicUI.unity3d" );
			return m_PartySelectUI;
		}	
		
		public GameObject GetPartyRecruit()
		{			
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_PartyRecruitUISrc, ref m_PartyRecruitUI, "UIs/__Basic/__LobbySceneUI/", "PF_Popup_PartyRoomName", "BasicUI.unity3d" );
			return m_PartyRecruitUI;
		}	
		
		public GameObject GetPartyJoin()
		{			
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_PartyJoinUISrc, ref m_PartyJoinUI, "UIs/__Basic/__LobbySceneUI/", "PF_Popup_PartyList", "BasicUI.unity3d" );
			return m_PartyJoinUI;
		}	

		public GameObject GetBlessingBuff()
		{
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_BlessingBuffUISrc, ref m_BlessingBuffUI, "UIs/__Basic/__LobbySceneUI/", "PF_PopUp_SellBuff", "BasicUI.unity3d" );			
			return m_BlessingBuffUI;
		}	
		
		public GameObject GetButtonInfo()
		{			
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_GetButtonInfoUISrc, ref m_GetButtonInfoUI, "UIs/__Basic/", "PF_PopUp_Desc", "BasicUI.unity3d" );
			return m_GetButtonInfoUI;
		}	
		
		public GameObject GetSkillInfo()
		{			
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_GetSkillInfoUISrc, ref m_GetSkillInfoUI, "UIs/__Basic/", "PF_PopUp_DescSkill", "BasicUI.unity3d" );
			return m_GetSkillInfoUI;
		}	

		public GameObject GetPartyInviteSelect()
		{			
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_PartyInviteSelectUISrc, ref m_PartyInviteSelectUI, "UIs/__Basic/__LobbySceneUI/", "PF_Popup_PartyInvite", "BasicUI.unity3d" );
			return m_PartyInviteSelectUI;
		}	

		public GameObject GetAdventQuestListUI()
		{			
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_AdventQuestListUISrc, ref m_AdventQuestListUI, "UIs/__Basic/__LobbySceneUI/", "PF_AdventQuestList", "BasicUI.unity3d" );
			return m_AdventQuestListUI;
		}	
		
		public GameObject GetFriendInfoUI()
		{			
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_FriendInfoUISrc, ref m_FriendInfoUI, "UIs/__Basic/__LobbySceneUI/", "PF_FriendInfoUI", "BasicUI.unity3d" );
			return m_FriendInfoUI;
		}	

		public GameObject GetPopupPresentRubyUI()
		{			
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_PopupPresentRubyUISrc, ref m_PopupPresentRubyUI, "UIs/__Basic/__LobbySceneUI/", "PF_FriendList_Ruby", "BasicUI.unity3d" );
			return m_PopupPresentRubyUI;
		}
		
		public GameObject GetPopUpItemUI()
		{			
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_PopUpItemUISrc, ref m_PopUpItemUI, "UIs/__Basic/__LobbySceneUI/", "PF_PopUp_ItemUI", "BasicUI.unity3d" );
			return m_PopUpItemUI;
		}
		
		public GameObject GetPopUpPartsResultUI()
		{			
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_PopUpPartsResultUISrc, ref m_PopUpPartsResultUI, "UIs/__Basic/__LobbySceneUI/", "PF_Popup_PartsResultUI", "BasicUI.unity3d" );
			return m_PopUpPartsResultUI;
		}
		
		public GameObject GetPreviewHeroUI()
		{			
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_PreviewHeroUISrc, ref m_PreviewHeroUI, "UIs/__Basic/__LobbySceneUI/", "PF_PreviewHeroUI", "BasicUI.unity3d" );
			return m_PreviewHeroUI;
		}

		public GameObject GetPvpTeamUI()
		{			
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_PvpTeamUISrc, ref m_PvpTeamUI, "UIs/__Basic/__LobbySceneUI/", "PF_PVP_Team", "BasicUI.unity3d" );
			return m_PvpTeamUI;
		}

		public GameObject GetMiniFriendInfoUI()
		{			
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_MiniFriendInfoUISrc, ref m_MiniFriendInfoUI, "UIs/__Basic/__LobbySceneUI/", "PF_Popup_MiniFriendInfoUI", "BasicUI.unity3d" );
			return m_MiniFriendInfoUI;
		}

		
		public GameObject GetGuildUI()
		{			
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_GuildUISrc, ref m_GuildUI, "UIs/__Basic/__LobbySceneUI/__GuildUI/", "PF_GuildUI", "BasicUI.unity3d" );
			return m_GuildUI;
		}

		public GameObject GetEvent100thDayUI()
		{			
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_Event100thDaySrc, ref m_Event100thDayUI, "UIs/__Basic/__LobbySceneUI/", "PF_PopUp_Event_100Days", "BasicUI.unity3d" );
			return m_Event100thDayUI;
		}

		public GameObject GetChallengeModeUI()
		{			
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_ChallengeModeSrc, ref m_ChallengeModeUI, "UIs/__Basic/__LobbySceneUI/", "PF_ChallengeModeUI", "BasicUI.unity3d" );
			return m_ChallengeModeUI;
		}

		public GameObject GetChallengeModeResultUI()
		{			
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_ChallengeModeResultSrc, ref m_ChallengeModeResultUI, "UIs/__Basic/__LobbySceneUI/", "PF_ChallengeModeResultUI", "BasicUI.unity3d" );
			return m_ChallengeModeResultUI;
		}

		public GameObject GetStoryModeUI()
		{			
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_StoryModeSrc, ref m_StoryModeUI, "UIs/StoryModeUI/", "PF_StoryModeUI", "StoryModeUI.unity3d" );
			return m_StoryModeUI;
		}

		/// <summary>
		/// Inventory sub-panels load under the inventory's center anchor rather than the UI camera,
		/// so m_InventoryUI from Start must exist; this panel and the general inventory skip
		/// loading when pre-loading is on.
		/// </summary>
		public GameObject GetInven_CharInfoUI()
		{			
			if( !GeneralDefine.m_UsePreLoadUIInLobby )
			{
				GameObject inventoryUiParent = m_InventoryUI.transform.FindChild("05_Anchor(Center)").gameObject;				
				UIHelper.LoadPrefabUIEx( inventoryUiParent.transform, ref m_Inven_CharInfoSrc, ref m_Inven_CharInfoUI, "UIs/__Basic/__LobbySceneUI/InventoryUI/", "PF_Inven_CharInfoUI", "BasicUI.unity3d" );
			}
			
			return m_Inven_CharInfoUI;
		}

		public GameObject GetInven_LvGrowthUI()
		{			
			GameObject inventoryUiParent = m_InventoryUI.transform.FindChild("05_Anchor(Center)").gameObject;	
			UIHelper.LoadPrefabUIEx( inventoryUiParent.transform, ref m_Inven_LvGrowthSrc, ref m_Inven_LvGrowthUI, "UIs/__Basic/__LobbySceneUI/InventoryUI/", "PF_Inven_LvGrowthUI", "BasicUI.unity3d" );
			return m_Inven_LvGrowthUI;
		}

		public GameObject GetInven_MixUI()
		{			
			GameObject inventoryUiParent = m_InventoryUI.transform.FindChild("05_Anchor(Center)").gameObject;	
			UIHelper.LoadPrefabUIEx( inventoryUiParent.transform, ref m_Inven_MixSrc, ref m_Inven_MixUI, "UIs/__Basic/__LobbySceneUI/InventoryUI/", "PF_Inven_MixUI", "BasicUI.unity3d" );
			return m_Inven_MixUI;
		}

		public GameObject GetInven_RankUpUI()
		{			
			GameObject inventoryUiParent = m_InventoryUI.transform.FindChild("05_Anchor(Center)").gameObject;	
			UIHelper.LoadPrefabUIEx( inventoryUiParent.transform, ref m_Inven_RankUpSrc, ref m_Inven_RankUpUI, "UIs/__Basic/__LobbySceneUI/InventoryUI/", "PF_Inven_RankUp", "BasicUI.unity3d" );
			return m_Inven_RankUpUI;
		}

		public GameObject GetInven_GeneralInvenUI()
		{
			if( !GeneralDefine.m_UsePreLoadUIInLobby )
			{
				GameObject inventoryUiParent = m_InventoryUI.transform.FindChild("05_Anchor(Center)").gameObject;	
				UIHelper.LoadPrefabUIEx( inventoryUiParent.transform, ref m_Inven_GeneralInvenSrc, ref m_Inven_GeneralInvenUI, "UIs/__Basic/__LobbySceneUI/InventoryUI/", "PF_Inven_GeneralIvenUI", "BasicUI.unity3d" );
			}
				
			return m_Inven_GeneralInvenUI;
		}

		public GameObject GetInven_RuneInfoUI()
		{			
			GameObject inventoryUiParent = m_InventoryUI.transform.FindChild("05_Anchor(Center)").gameObject;	
			UIHelper.LoadPrefabUIEx( inventoryUiParent.transform, ref m_Inven_RuneInfoSrc, ref m_Inven_RuneInfoUI, "UIs/__Basic/__LobbySceneUI/InventoryUI/", "PF_Inven_RuneInfoUI", "BasicUI.unity3d" );
			return m_Inven_RuneInfoUI;
		}

		public GameObject GetInven_WeaponSkillLevelUpInvenUI()
		{			
			GameObject inventoryUiParent = m_InventoryUI.transform.FindChild("05_Anchor(Center)").gameObject;	
			UIHelper.LoadPrefabUIEx( inventoryUiParent.transform, ref m_InvenUI_WeaponSkillLevelUpSrc, ref m_InvenUI_WeaponSkillLevelUpUI, "UIs/__Basic/__LobbySceneUI/InventoryUI/", "PF_Inven_WeaponSkill_LevelUp", "BasicUI.unity3d" );
			return m_InvenUI_WeaponSkillLevelUpUI;
		}
		
		public GameObject GetInven_PetLvGrowthUI()
		{
			GameObject inventoryUiParent = m_InventoryUI.transform.FindChild("05_Anchor(Center)").gameObject;	
			UIHelper.LoadPrefabUIEx( inventoryUiParent.transform, ref m_InvenUI_PetLvGrowthSrc, ref m_InvenUI_PetLvGrowthUI, "UIs/__Basic/__LobbySceneUI/PetUI/", "PF_Pet_LvGrowthUI", "BasicUI.unity3d" );
			return m_InvenUI_PetLvGrowthUI;
		}

		public GameObject GetGreateSuccessUI()
		{			
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_GreateSuccessSrc, ref m_GreateSuccessUI, "UIs/__Basic/__LobbySceneUI/", "PF_Popup_GreatSuccess", "BasicUI.unity3d" );
			return m_GreateSuccessUI;
		}

		public GameObject GetWeaponSkillLevelUp()
		{			
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_WeaponSkillLevelUpSrc, ref m_WeaponSkillLevelUpUI, "UIs/__Basic/__LobbySceneUI/InventoryUI/", "PF_Popup_WeaponSkill_LevelUp", "BasicUI.unity3d" );
			return m_WeaponSkillLevelUpUI;
		}

		public GameObject GetPopUpRankUpUI()
		{			
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_PopUpRankUpSrc, ref m_PopUpRankUpUI, "UIs/__Basic/__LobbySceneUI/InventoryUI/", "PF_Popup_RankUp", "BasicUI.unity3d" );
			return m_PopUpRankUpUI;
		}

		public GameObject GetPopUpEvolutionUI()
		{			
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_PopUpEvolutionSrc, ref m_PopUpEvolutionUI, "UIs/__Basic/__LobbySceneUI/InventoryUI/", "PF_Popup_Evolution", "BasicUI.unity3d" );
			return m_PopUpEvolutionUI;
		}

		public GameObject GetPopUpInviteCroupUI()
		{			
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_PopUpCroupInviteSrc, ref m_PopUpCroupInviteUI, "UIs/__Basic/__LobbySceneUI/GroupCaht/", "PF_Popup_GroupInviteList", "BasicUI.unity3d" );
			return m_PopUpCroupInviteUI;
		}

		public GameObject GetPopUpBasicWebViewUI()
		{			
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_PopUpBasicWebViewSrc, ref m_PopUpBasicWebViewUI, "UIs/__Basic/", "PF_Popup_BasicWebView_Global", "BasicUI.unity3d" );
			return m_PopUpBasicWebViewUI;
		}

		public GameObject GetPopUpGachaStraightResultUI()
		{			
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_PopUpGachaStraightResultSrc, ref m_PopUpGachaStraightResultUI, "UIs/__Basic/__LobbySceneUI/", "PF_Popup_GachaStraightResult", "BasicUI.unity3d" );
			return m_PopUpGachaStraightResultUI;
		}

		public GameObject GetPopUpItemRuneUI()
		{			
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_PopUpItemRuneUISrc, ref m_PopUpItemRuneUI, "UIs/__Basic/__LobbySceneUI/", "PF_PopUp_ItemRuneUI", "BasicUI.unity3d" );
			return m_PopUpItemRuneUI;
		}
		

		
		public GameObject GetPopUpPartsDecompUI()
		{			
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_PopUpPartsDecompUISrc, ref m_PopUpPartsDecompUI, "UIs/__Basic/__LobbySceneUI/InventoryUI/", "PF_PopUp_PartsDecompUI", "BasicUI.unity3d" );
			return m_PopUpPartsDecompUI;
		}

		public GameObject GetPopUpPvPGuildRivalUI()
		{
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_PopUpPvPGuildRivalUISrc, ref m_PopUpPvPGuildRivalUI, "UIs/__Basic/__LobbySceneUI/__GuildUI/", "PF_GvGRival_PopupUI", "BasicUI.unity3d" );
			return m_PopUpPvPGuildRivalUI;
		}
		
		/// <summary>
		/// Loads under the single wait room, so GetWaitRoom_SingleUI must have created it first or
		/// m_WaitRoom_SingleUI.transform throws.
		/// </summary>
		public GameObject GetFriendSpawnListUI()
		{
			UIHelper.LoadPrefabUIEx( m_WaitRoom_SingleUI.transform, ref m_FriendSpawnListUISrc, ref m_FriendSpawnListUI, "UIs/__Basic/__LobbySceneUI/", "PF_FriendSpawnList", "BasicUI.unity3d" );
			return m_FriendSpawnListUI;
		}
		
		public GameObject GetPopUpPackageUI()
		{			
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_PopUpPackageUISrc, ref m_PopUpPackageUI, "UIs/__Basic/__LobbySceneUI/", "PF_Popup_Package", "BasicUI.unity3d" );
			return m_PopUpPackageUI;
		}
		
		public GameObject GetInven_SynthesisRuneUI()
		{			
			GameObject inventoryUiParent = m_InventoryUI.transform.FindChild("05_Anchor(Center)").gameObject;	
			UIHelper.LoadPrefabUIEx( inventoryUiParent.transform, ref m_Inven_SynthesisRuneUISrc, ref m_Inven_SynthesisRuneUI, "UIs/__Basic/__LobbySceneUI/InventoryUI/", "PF_Inven_SynthesisRuneUI", "BasicUI.unity3d" );
			return m_Inven_SynthesisRuneUI;
		}
		
		public GameObject GetInven_PetUI()
		{						
			GameObject inventoryUiParent = m_InventoryUI.transform.FindChild("05_Anchor(Center)").gameObject;	
			UIHelper.LoadPrefabUIEx( inventoryUiParent.transform, ref m_Inven_PetUISrc, ref m_Inven_PetUI, "UIs/__Basic/__LobbySceneUI/PetUI/", "PF_Pet_MainUI", "BasicUI.unity3d" );
			return m_Inven_PetUI;
		}

		public GameObject GetPopUpPetInfoUI()
		{			
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_PopUpPetInfoUISrc, ref m_PopUpPetInfoUI, "UIs/__Basic/__LobbySceneUI/PetUI/", "PF_Popup_PetInfoUI", "BasicUI.unity3d" );
			return m_PopUpPetInfoUI;
		}
		
		public GameObject GetPopUpPetSummonUI()
		{			
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_PopUpPetSummonUISrc, ref m_PopUpPetSummonUI, "UIs/__Basic/__LobbySceneUI/PetUI/", "PF_Popup_PetSummonUI", "BasicUI.unity3d" );
			return m_PopUpPetSummonUI;
		}

		public GameObject GetPopUpPetSummonResultUI()
		{			
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_PopUpPetSummonResultUISrc, ref m_PopUpPetSummonResultUI, "UIs/__Basic/__LobbySceneUI/PetUI/", "PF_Popup_PetSummonResultUI", "BasicUI.unity3d" );
			return m_PopUpPetSummonResultUI;
		}

		public GameObject GetPopUpTimeEventNoticeUI()
		{			
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_PopupTimeEventNoticeUISrc, ref m_PopupTimeEventNoticeUI, "UIs/__Basic/__LobbySceneUI/", "PF_Popup_TimeEventNotice", "BasicUI.unity3d" );
			return m_PopupTimeEventNoticeUI;
		}	

		public GameObject GetPopupDailyGiftPackUI()
		{
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_PopupDailyGiftPackUISrc, ref m_PopupDailyGiftPackUI, "UIs/__Basic/__LobbySceneUI/", "PF_DailyGiftPackUI", "BasicUI.unity3d" );
			return m_PopupDailyGiftPackUI;
		}
		
		public GameObject GetPopupAchieveStepEventUI()
		{
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_PopupAchieveStepEventUISrc, ref m_PopupAchieveStepEventUI, "UIs/__Basic/__LobbySceneUI/", "PF_AchieveStepEventUI", "BasicUI.unity3d" );
			return m_PopupAchieveStepEventUI;
		}

		public GameObject GetPopupHelpUI()
		{
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_PopupHelpUISrc, ref m_PopupHelpUI, "UIs/__Basic/__LobbySceneUI/", "PF_Popup_HelpPageUI", "BasicUI.unity3d" );
			return m_PopupHelpUI;
		}

		/// <summary>
		/// Shows the boss for the chosen special dungeon. Difficulty and chapter come from
		/// RaidModeUI; RAID, DAILY and ADVENT each read the boss id and camera animation name from
		/// their own table, while any other mode leaves boss id 0 and an empty animation name. The
		/// previous monster is returned before the new one named RaidMon is issued.
		/// </summary>
		public void RefreshMon( EnumDefine.GameModeT mode )
		{				
			GameObject tmpObj = GetRaidUI();
			RaidModeUI raidModeUI = tmpObj.GetComponent<RaidModeUI>();			
			
			int nStageDifT = raidModeUI.GetStageDifT();
			int curChapter = raidModeUI.GetCurChapter ();
			int bossID = 0;
			string camName = string.Empty;
			
			if ( mode == EnumDefine.GameModeT.RAID )
			{
				RaidData raidData = FileManager.findRaidData( nStageDifT, curChapter );				
				bossID = raidData.BossID;
				camName = raidData.CamName;
			}
			else if ( mode == EnumDefine.GameModeT.DAILY )
			{
				DailyDungeonData dailyDungeonData = FileManager.findDailyDungeonData( nStageDifT, curChapter );				
				bossID = dailyDungeonData.BossID;
				camName = dailyDungeonData.CamName;
			}
			else if ( mode == EnumDefine.GameModeT.ADVENT )
			{
				AdventData adventData = FileManager.findAdventData( nStageDifT, curChapter );				
				bossID = adventData.BossID;
				camName = adventData.CamName;
			}
			
			DisableCurRaidMon();		
			m_CurRaidMon = ObjectManagerInUI.IssueMon(bossID, "RaidMon");
			
			m_CurRaidMon.SendMessage("SetShowAdventEff", false); 
			m_CurRaidMon.SendMessage("DisableMonHpBar");
			m_CurRaidMon.SendMessage("Enable", Vector3.zero);
			m_CurRaidMon.SendMessage("Look", Vector3.forward);
			m_CurRaidMon.SendMessage("SetLevel", 1);
			m_CurRaidMon.SendMessage("SetCollisionMove", false);
			
			ObjectManagerInUI.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");						
			
			ObjectManagerInUI.m_MainCamObj.SendMessage("PlayCamAni", camName );

			int selChapterIndex = curChapter - 1;

			// Indexed by chapter minus one; Unity's implicit bool on a Material is false for an
			// unassigned slot, which keeps the current skybox.
			if( m_RaidBossSkyMaterials[selChapterIndex] )
			{
				RenderSettings.skybox = m_RaidBossSkyMaterials[ curChapter - 1 ];
			}

			m_ScreenBG.SetActive(true);
			TweenHelper.PlayAlpha( m_ScreenBG, true, 0.5f, 1, 0, null, string.Empty, 0 );
		}
		
		/// <summary>
		/// Returns the current raid monster to ObjectManagerInUI by its id and clears the field;
		/// does nothing when none is shown.
		/// </summary>
		private void DisableCurRaidMon()
		{
			if ( m_CurRaidMon != null ) 
			{
				_BaseMonster monBase = m_CurRaidMon.GetComponent<_BaseMonster>();
				ObjectManagerInUI.PayBackMon(monBase.GetId(), m_CurRaidMon);
				m_CurRaidMon = null;
			}
		}
		
		private void ShowBaseUI() 
		{
			m_BaseTopMenuUI.SetActive(true);
			m_BaseBottomMenuUI.SetActive(true);
			m_RightChatUI.SetActive( true );
			
			SetRollbackCharRot();
		}
		
		/// <summary>
		/// Closes every sub-screen that exists. Wait rooms get BuffDataInit before being hidden.
		/// Open inventory sub-panels are closed through their own PushBackBtn with the inventory
		/// switched on first, and the inventory is hidden once all of them have run. The challenge
		/// screen is closed through PushCloseBtn instead of SetActive.
		/// </summary>
		public void AllHideSubUI() 
		{
			#region Hide Lobby
			
			if ( m_SelectStageUI != null) m_SelectStageUI.SetActive(false);
			
			if ( m_WaitRoom_PartyUI != null && m_WaitRoom_PartyUI.activeSelf ) 
			{
				m_WaitRoom_PartyUI.SendMessage("BuffDataInit");
				m_WaitRoom_PartyUI.SetActive(false);
			}
			
			if ( m_WaitRoom_SingleUI != null && m_WaitRoom_SingleUI.activeSelf ) 
			{
				m_WaitRoom_SingleUI.SendMessage("BuffDataInit");
				m_WaitRoom_SingleUI.SetActive(false);
			}
			
			if ( m_Inven_LvGrowthUI != null && m_Inven_LvGrowthUI.activeSelf )
			{
				m_InventoryUI.SetActive( true );
				m_Inven_LvGrowthUI.SendMessage("PushBackBtn");
			}
			
			if ( m_Inven_RankUpUI != null && m_Inven_RankUpUI.activeSelf )
			{
				m_InventoryUI.SetActive( true );
				m_Inven_RankUpUI.SendMessage("PushBackBtn");
			}
			
			if ( m_Inven_MixUI != null && m_Inven_MixUI.activeSelf )
			{
				m_InventoryUI.SetActive( true );
				m_Inven_MixUI.SendMessage("PushBackBtn");
			}
			
			if ( m_Inven_RuneInfoUI != null && m_Inven_RuneInfoUI.activeSelf )
			{
				m_InventoryUI.SetActive( true );
				m_Inven_RuneInfoUI.SendMessage("PushBackBtn");
			}

			if ( m_InvenUI_WeaponSkillLevelUpUI != null && m_InvenUI_WeaponSkillLevelUpUI.activeSelf )
			{
				m_InventoryUI.SetActive( true );
				m_InvenUI_WeaponSkillLevelUpUI.SendMessage("PushBackBtn");			
			}
			
			if ( m_Inven_SynthesisRuneUI != null && m_Inven_SynthesisRuneUI.activeSelf )
			{
				m_InventoryUI.SetActive( true );
				m_Inven_SynthesisRuneUI.SendMessage("PushBackBtn");
			}
			
			m_InventoryUI.SetActive(false);		
			m_CommonChatUI.SetActive(false);		
			
			#endregion
			
			#region UI Controls
			
			if ( m_PvpPrivateUI != null ) m_PvpPrivateUI.SetActive(false);
			if ( m_PvpTeamUI != null ) m_PvpTeamUI.SetActive(false);
			if ( m_InfinityTowerUI != null ) m_InfinityTowerUI.SetActive(false);
			if ( m_PosAdventUI != null ) m_PosAdventUI.SetActive(false);
			if ( m_PosAdventReadyUI != null ) m_PosAdventReadyUI.SetActive(false);
			if ( m_MailBoxUI != null ) m_MailBoxUI.SetActive(false);
			if ( m_MissionUI != null ) m_MissionUI.SetActive(false);
			if ( m_PopupChangeRandomPartsUI != null ) m_PopupChangeRandomPartsUI.SetActive(false);
			if ( m_DetailStatusUI != null ) m_DetailStatusUI.SetActive(false);
			if ( m_OptionUI != null ) m_OptionUI.SetActive(false);
			if ( m_CouponUI != null ) m_CouponUI.SetActive(false);
			if ( m_ShopUI != null) m_ShopUI.SetActive(false);
			if ( m_ShopEventUI != null) m_ShopEventUI.SetActive(false);
			if ( m_GachaUI != null ) m_GachaUI.SetActive(false);
			if ( m_SkillUpgradeUI != null ) m_SkillUpgradeUI.SetActive(false);
			if ( m_FriendUI != null ) m_FriendUI.SetActive(false);			
			if ( m_RaidUI != null ) m_RaidUI.SetActive(false);
			if( m_PopUpItemUI != null ) m_PopUpItemUI.SetActive(false);
			if( m_PopUpPartsResultUI != null ) m_PopUpPartsResultUI.SetActive(false);
			if ( m_PreviewHeroUI != null) m_PreviewHeroUI.SetActive(false);
			if ( m_GuildUI != null ) m_GuildUI.SetActive(false);
			if ( m_Event100thDayUI != null ) m_Event100thDayUI.SetActive( false );

			if ( m_RouletteUI != null && m_RouletteUI.activeSelf ) 
			{
				m_RouletteUI.SetActive(false);
			}			
			
			if ( m_AdventQuestListUI != null && m_AdventQuestListUI.activeSelf ) 
			{
				m_AdventQuestListUI.SetActive(false);
			}
			
			if ( m_PartySelectUI != null && m_PartySelectUI.activeSelf ) 
			{
				m_PartySelectUI.SetActive(false);
			}
			
			if ( m_PopUpCroupInviteUI != null && m_PopUpCroupInviteUI.activeSelf )
			{
				m_PopUpCroupInviteUI.SetActive(false);
			}
			
			if ( m_PartyRecruitUI != null && m_PartyRecruitUI.activeSelf )
			{
				m_PartyRecruitUI.SetActive(false);
			}
			
			if ( m_PartyJoinUI != null && m_PartyJoinUI.activeSelf )
			{
				m_PartyJoinUI.SetActive(false);
			}

			if( m_ChallengeModeUI != null && m_ChallengeModeUI.activeSelf )
			{
				m_ChallengeModeUI.SendMessage("PushCloseBtn");
			}

			// 길드 스킬 UI.
			GameObject GuildSkillUpgradeUI = GameObject.Find("PF_GuildSkillUpgradeUI");
			// These guild screens are found by name; GameObject.Find returns only active objects,
			// so a hidden one is simply not found and needs no action.
			if( GuildSkillUpgradeUI != null )
			{
				GuildSkillUpgradeUI.SetActive(false);
			}
			// 길드 마크 생성 UI.
			GameObject GuildCreateMarkUI = GameObject.Find("PF_GuildCreateMarkUI");
			if( GuildCreateMarkUI != null )
			{
				GuildCreateMarkUI.SetActive(false);
			}

			#endregion		
		}
		
		public GameObject GetBaseBottomMenuUI()
		{
			return m_BaseBottomMenuUI;
		}
		
		/// <summary>
		/// Hides heroes by moving them to x = -10000 and shows them at x = 0, leaving y and z
		/// unchanged, so a hero at (0, 0, 0) becomes (-10000, 0, 0). Pets inside the dummies are
		/// shifted the same way in local space.
		/// </summary>
		private void ShowHeros( bool flag )
		{			
			for ( int i = 0; i < m_MyHeros.Length; ++i )
			{					
				// 입장가능 캐릭 처리	
				Vector3 _pos = m_MyHeros[i].gameObject.transform.position;	

				if ( flag ) _pos.x = 0;
				else _pos.x = -10000;				
				
				m_MyHeros[i].transform.position = _pos;
			}

			if( m_PetDummys == null || m_PetDummys.Length <= 0 ) return;

			for( int i = 0; i < m_PetDummys.Length; ++i )
			{				
				_BasePet petCom = m_PetDummys[i].GetComponentInChildren<_BasePet>();

				if( petCom == null ) continue;

				Vector3 _pos = petCom.transform.localPosition;

				if( flag ) _pos.x = 0;
				else _pos.x = -10000;	

				petCom.transform.localPosition = _pos;
			}
		}
		
		/// <summary>
		/// Same x shift for friend heroes; slots not built yet are skipped.
		/// </summary>
		private void ShowFriendHeros(bool flag)
		{
			for (int i = 0; i < m_FriendHeros.Length; ++i)
			{
				if (m_FriendHeros[i] == null)
				{
					continue;
				}

				Vector3 _pos = m_FriendHeros[i].gameObject.transform.position;	
				
				if ( flag ) _pos.x = 0;
				else _pos.x = -10000;				
				
				m_FriendHeros[i].transform.position = _pos;
			}
		}
		
		public void OnAcceptRaidInvite()
		{
			SetBaseCamRef();			
			SDebug.Log("OnAcceptRaidInvite");
		}
		
		public void OnAcceptPvpTeamInvite()
		{
			SetBaseCamRef();			
			SDebug.Log("OnAcceptPvpTeamInvite");
		}
		
		/// <summary>
		/// Leaves any special-dungeon view for the lobby: base camera, lobby map, visible heroes,
		/// raid monster returned, and the idle camera animation.
		/// </summary>
		public void OnAcceptPartyInvite()
		{
			SetBaseCamRef();
			m_RaidMap.SetActive(false);
			m_LobbyMap.SetActive(true);
			
			ShowHeros( true );
			
			DisableCurRaidMon();
			
			ObjectManagerInUI.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_LobbyIdle" );			
			SDebug.Log("OnAcceptPartyInvite");
		}
		
		/// <summary>
		/// Returns to the main lobby view; a pending pet summon request is cleared here and started
		/// as a coroutine.
		/// </summary>
		public void ShowMainUI()
		{
			AllHideSubUI();
			ShowBaseUI();
			UIHelper.BackInfoClear();
			
			SetBaseCamRef();
			SetBaseCamZoom( true );

			if( m_bReservePetSummonStageListUI )
			{
				m_bReservePetSummonStageListUI = false;
				StartCoroutine( ShowPetSummonStageListUI() );
			}
		}

		/// <summary>
		/// Waits one frame after ShowMainUI, then opens the pet screen and reopens the summon stage
		/// list through UIHelper's getter.
		/// </summary>
		private IEnumerator ShowPetSummonStageListUI()
		{
			yield return null;

			PushPetBtn();

			GameObject popupPetSummonUI = UIHelper.GetPopUpPetSummonUI();

			if( popupPetSummonUI != null )
			{
				popupPetSummonUI.SetActive( true );
				popupPetSummonUI.SendMessage( "SetInfoInit" );
				popupPetSummonUI.SendMessage( "ReOpenStageListUI" );
			}
		}
		
		/// <summary>
		/// Reverse of PushSpecialDungeonProcess: the stored raid mode is cleared, the maps swap
		/// back, the monster is returned, and the two slot effects that PushSpecialDungeonProcess
		/// stopped are restarted for the waiting jobs.
		/// </summary>
		public void PushBackFromRaid()
		{	
			m_ScreenBG.SetActive(true);
			TweenHelper.PlayAlpha( m_ScreenBG, true, 0.5f, 1, 0, null, string.Empty, 0 );

			m_PrevRaidGameModeType = EnumDefine.GameModeT.None;

			m_RaidMap.SetActive(false);
			m_LobbyMap.SetActive(true);
			
			ShowHeros( true );
			
			DisableCurRaidMon();			
			
			ObjectManagerInUI.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_LobbyIdle" );	
			ShowMainUI();

			FxManager.PlayLeftCharSlotEff(m_WaitJobTypes[0]);
			FxManager.PlayRightCharSlotEff(m_WaitJobTypes[1]);
		}
		
		/// <summary>
		/// The back button is blocked for half a second, the camera jumps to the world-map marker
		/// without animation, and the chapter list is reserved for the select screen.
		/// </summary>
		public void PushGoDungeonBtn()
		{	
			TimeManager.DeactiveBackBtn(0.5f);
			AllHideSubUI();
			m_BaseBottomMenuUI.SetActive(false);
			
			GetSelectStageUI().SetActive(true);
			SetRollbackCharRot();
			
			//카메라 세팅
			SetWorldMapCamRef(false);
			
			SelectStageExUI.ReserveSetChapterList();
		}
		
		/// <summary>
		/// Closes the arena popup if it is open, then toggles the special-dungeon popup. The null
		/// test comes first so a popup that was never created is loaded only by the else branch,
		/// which opens it.
		/// </summary>
		public void PushEventBattleBtn()
		{
			GameObject arenaUI = GameObject.Find( "PF_Popup_Arena" );

			if( arenaUI != null && arenaUI.activeSelf ) 
			{
				arenaUI.SendMessage( "PushBackBtn" );
			}


			if ( m_EventBattleUI != null && GetEventBattleUI().activeSelf ) 
			{
				GetEventBattleUI().SendMessage("PushBackBtn");
				
			}
			else 
			{
				GetEventBattleUI().SetActive(true);
			}
		}
		
		// 로비상에서 우측 파티정보 슬롯 버튼 클릭.
		public void PushMiniFriendInfoBtn(FriendUnitInfo info)
		{
			// The friend hero for the clicked job is created if needed and stored in info.basehero
			// before the popup receives the info; friend heroes are moved off screen.
			GetMiniFriendInfoUI().SetActive(true);
			info.basehero = GetFriendHero(info.JobT);
			ShowFriendHeros(false);
			GetMiniFriendInfoUI().GetComponent<MiniFriendInfoUI>().SetEquipInventoy(info);
		}
		
		/// <summary>
		/// With the team PvP menu enabled this mirrors PushEventBattleBtn for the arena popup;
		/// otherwise it goes straight to the personal PvP screen.
		/// </summary>
		public void PushArenaBtn()
		{	
			if( GeneralDefine.m_bShowTeamPvpMenu )
			{
				GameObject eventBattleUI = GameObject.Find( "PF_Popup_SpecialDungeon" );

				if( eventBattleUI != null && eventBattleUI.activeSelf )
				{
					eventBattleUI.SendMessage( "PushBackBtn" );
				}


				if ( m_ArenaUI != null && GetArenaBattleUI().activeSelf ) 
				{
					GetArenaBattleUI().SendMessage("PushBackBtn");
					
				}
				else 
				{
					GetArenaBattleUI().SetActive(true);
				}
			}
			else
			{
				PushPvpPrivateBtn();
			}
		}
		
		public GameObject GetSkillUpgradeUI()
		{			
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_SkillUpgradeUISrc, ref m_SkillUpgradeUI, "UIs/__Basic/__LobbySceneUI/", "PF_SkillUpgradeUI", "BasicUI.unity3d" );
			return m_SkillUpgradeUI;
		}
		
		public void PushSkillUpgradeBtn()
		{
			AllHideSubUI();
			
			m_BaseBottomMenuUI.SetActive(false);
			
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_SkillUpgradeUISrc, ref m_SkillUpgradeUI, "UIs/__Basic/__LobbySceneUI/", "PF_SkillUpgradeUI", "BasicUI.unity3d" );

			if ( m_SkillUpgradeUI != null )
			{
				m_SkillUpgradeUI.SetActive (true);

				// 데이터 팝업 최적화(강제 오픈하지 않음)
				m_SkillUpgradeUI.SendMessage ("SetPopupUIInClose","MainLobby");
			}
			
			
			SetRollbackCharRot();
		}
		
		/// <summary>
		/// Both inventory entry points hide the bottom menu, switch the inventory to a tab
		/// (CharInfoAction here, PetNormalAction in PushPetBtn) and zoom the camera out to the base
		/// marker.
		/// </summary>
		public void PushInventoryBtn()
		{			
			AllHideSubUI();			
			
			m_BaseBottomMenuUI.SetActive(false);
			
			m_InventoryUI.SetActive(true);
			m_InventoryUI.SendMessage("CharInfoAction");
			m_InventoryUI.SendMessage("SetPopupUIInClose","MainLobby");
			m_InventoryUI.SendMessage("SetCamera");
			
			SetRollbackCharRot();
			SetBaseCamZoom( false );
		}
		
		public void PushPetBtn()
		{
			AllHideSubUI();			
			
			m_BaseBottomMenuUI.SetActive(false);
			
			m_InventoryUI.SetActive(true);
			m_InventoryUI.SendMessage("SetPopupUIInClose","MainLobby");
			m_InventoryUI.SendMessage("PetNormalAction");
			m_InventoryUI.SendMessage("SetCamera");
			
			SetRollbackCharRot();
			SetBaseCamZoom( false );
		}
		
		public void PushDetailStatusBtn()
		{
			
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_DetailStatusUISrc, ref m_DetailStatusUI, "UIs/__Basic/__LobbySceneUI/", "PF_DetailStatusUI", "BasicUI.unity3d" );

			if ( m_DetailStatusUI != null )
			{
				m_DetailStatusUI.SetActive (true);			
				m_DetailStatusUI.SendMessage ("RefreshInfo");	
				SndManager.PlaySnd(33);
			}
		}
		
		public void PushMissionBtn()
		{
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_MissionUISrc, ref m_MissionUI, "UIs/__Basic/__LobbySceneUI/", "PF_MissionUI", "BasicUI.unity3d" );

			if ( m_MissionUI != null )
			{
				m_MissionUI.SetActive(true);
			}
		}
		
		public void PushRouletteBtn()
		{	
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_RouletteUISrc, ref m_RouletteUI, "UIs/__Basic/", "PF_PopUp_Roulette", "BasicUI.unity3d" );
			if ( m_RouletteUI != null )
			{
				m_RouletteUI.SetActive(true);
			}			
		}

		public GameObject GetPopupChangeRandomPartsUI()
		{
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_PopupChangeRandomPartsUISrc, ref m_PopupChangeRandomPartsUI, "UIs/__Basic/__LobbySceneUI/", "PF_Popup_ChangeRandomParts_UI", "BasicUI.unity3d" );
			return m_PopupChangeRandomPartsUI;
		}
		
		public GameObject GetFriendUI()
		{			
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_FriendUISrc, ref m_FriendUI, "UIs/__Basic/__LobbySceneUI/", GeneralDefine.m_FriendUI_PrefabName, "BasicUI.unity3d" );

			return m_FriendUI;
		}
		
		public GameObject GetEventBattleUI()
		{			
			GameObject SubMenu_Button_SpecialDungeon = GameObject.Find( "SubMenu_Button_SpecialDungeon" );
			
			UIHelper.LoadPrefabUIEx( SubMenu_Button_SpecialDungeon.transform, ref m_EventBattleUISrc, ref m_EventBattleUI, "UIs/__Basic/__LobbySceneUI/", "PF_Popup_SpecialDungeon", "BasicUI.unity3d" );
			return m_EventBattleUI;
		}
		
		public GameObject GetArenaBattleUI()
		{			
			GameObject SubMenu_Button_Arena = GameObject.Find ("SubMenu_Button_Arena");
			
			UIHelper.LoadPrefabUIEx( SubMenu_Button_Arena.transform, ref m_ArenaUISrc, ref m_ArenaUI, "UIs/__Basic/__LobbySceneUI/", "PF_Popup_Arena", "BasicUI.unity3d" );
			return m_ArenaUI;
		}
		
		public GameObject GetPosAdventUI()
		{				
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_PosAdventUISrc, ref m_PosAdventUI, "UIs/__Basic/__LobbySceneUI/", "PF_PosAdventUI", "BasicUI.unity3d" );
			
			return m_PosAdventUI;
		}
		
		public GameObject GetPosAdventReadyUI()
		{			
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_PosAdventReadyUISrc, ref m_PosAdventReadyUI, "UIs/__Basic/__LobbySceneUI/", "PF_PosAdventReadyUI", "BasicUI.unity3d" );
			
			return m_PosAdventReadyUI;
		}

		public GameObject GetPopUp_ItemSkillInfoUI()
		{			
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_PopUpItemSkillInfoUISrc, ref m_PopUpItemSkillInfoUI, "UIs/__Basic/__LobbySceneUI/", "PF_PopUp_ItemSkillInfoUI", "BasicUI.unity3d" );
			return m_PopUpItemSkillInfoUI;
		}

		public GameObject GetInven_ItemSkillUpPreviewUI()
		{
			GameObject inventoryUiParent = m_InventoryUI.transform.FindChild("05_Anchor(Center)").gameObject;	
			UIHelper.LoadPrefabUIEx( inventoryUiParent.transform, ref m_Inven_ItemSkillUpPreviewUISrc, ref m_Inven_ItemSkillUpPreviewUI, "UIs/__Basic/__LobbySceneUI/InventoryUI/", "PF_Inven_WeaponSkill_LvUpPreviewUI", "BasicUI.unity3d" );
			return m_Inven_ItemSkillUpPreviewUI;
		}
		
		public GameObject GetInven_ItemLimitBreakUI()
		{
			GameObject inventoryUiParent = m_InventoryUI.transform.FindChild("05_Anchor(Center)").gameObject;	
			UIHelper.LoadPrefabUIEx( inventoryUiParent.transform, ref m_Inven_PartsLimitBreakUISrc, ref m_Inven_PartsLimitBreakUI, "UIs/__Basic/__LobbySceneUI/InventoryUI/", "PF_Inven_LimitBreakUI", "BasicUI.unity3d" );
			return m_Inven_PartsLimitBreakUI;
		}

		public GameObject GetPartsChangeUI()
		{
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_PartsChangeUISrc, ref m_PartsChangeUI, "UIs/__Basic/__LobbySceneUI/InventoryUI/", "PF_Inven_SimplePartsChangeUI", "BasicUI.unity3d" );
			return m_PartsChangeUI;
		}
		
		public GameObject GetGvGSiegeMenuUI()
		{
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_GvGSiegeMenuUISrc, ref m_GvGSiegeMenuUI,  "UIs/__Basic/__LobbySceneUI/__GuildUI/GvG_Siege/" , "PF_GvG_Siege_MenuUI", "BasicUI.unity3d" );
			return m_GvGSiegeMenuUI;
		}

		/// <summary>
		/// The social box is closed before the friend screen opens.
		/// </summary>
		public void PushFriendBtn()
		{
			m_BaseBottomMenuUI.SetActive(false);
			m_PopUpSocialBoxUI.SendMessage("PushCloseBtn");
			
			GameObject popupUI = GetFriendUI();
			popupUI.SetActive(true);
			SetRollbackCharRot();
		}
		
		/// <summary>
		/// Picks the default raid chapter: m_OpenRaid is scanned from last to first, and the first
		/// entry whose Open_StageID minus one is cleared gives chapter i + 1. With four entries
		/// where only entries 0 and 1 pass, the scan stops at i = 1 and picks chapter 2; with none
		/// passing, the i == 0 check sets 1, so the chapter is never below 1. Raid data at
		/// difficulty 0 for that chapter is then opened.
		/// </summary>
		public void PushRaidBtn()
		{	
			int sTargetRaidOpenIndex = 0;			

			for ( int i = EnumDefine.m_OpenRaid.Length - 1; i >= 0; --i )
			{
				OpenModeData raidOpenModeData = FileManager.findOpenModeFromId( (int)EnumDefine.m_OpenRaid[i] );
				
				if ( CommonHelper.IsClearStage (PlayerDataManager.GetActiveJobT(), ( raidOpenModeData.Open_StageID - 1 ) ) )
				{
					sTargetRaidOpenIndex = i + 1;
					break;
				}

				if ( i == 0 )
					sTargetRaidOpenIndex = 1;
			}

			// Raid Chapter 디폴트 값 클리어 하지 않은 챕터중 최대 챕터 반환
			RaidData tmpRaidData = FileManager.findRaidData( 0, sTargetRaidOpenIndex );
			PushSpecialDungeonProcess( tmpRaidData.ID, EnumDefine.GameModeT.RAID, true );
		}
		
		public void PushCounponBtn()
		{
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_CouponUISrc, ref m_CouponUI, "UIs/__Basic/__LobbySceneUI/", "PF_CouponUI", "BasicUI.unity3d" );

			if ( m_CouponUI != null )
			{
				m_CouponUI.SetActive (true);			
			}			
		}
		
		public void PushInfinityTowerBtn()
		{	
			AllHideSubUI();
			
			m_BaseBottomMenuUI.SetActive(false);
			
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_InfinityTowerUISrc, ref m_InfinityTowerUI, "UIs/__Basic/__LobbySceneUI/", "PF_InfinityTower", "BasicUI.unity3d" );
			
			if ( m_InfinityTowerUI != null )
			{
				m_InfinityTowerUI.SetActive(true);
			}
				
			SetRollbackCharRot();
		}

		public void PushPosAdventBtn()
		{	
			AllHideSubUI();
			
			m_BaseBottomMenuUI.SetActive(false);

			GameObject tmpObj = GetPosAdventUI();
			if ( tmpObj != null )
			{
				tmpObj.SetActive(true);			
				PosAdventUI posAdventUI = tmpObj.GetComponent<PosAdventUI>();				
				posAdventUI.RequestPosAdventInfo();
			}
				
			SetRollbackCharRot();
		}
		
		/// <summary>
		/// Mail is refused with a popup while the player is ready in a party wait room; otherwise
		/// the list is requested from the server, and only local test opens the mailbox directly.
		/// </summary>
		public void PushMailBoxBtn()
		{		
			if(IsReadyInPartyUI())
			{
				UIHelper.PopupUI_SmallOk(5222, null);		
			}
			else
			{
				if ( !DebugForTestUI.IsLocalTest() ) {
					HttpSendHelper.Instance.SendMsg_PostBoxList();
				}else {
					OpenMailBox();
				}
			}
		}

		public void OpenMailBox()
		{
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_MailBoxUISrc, ref m_MailBoxUI, "UIs/__Basic/__LobbySceneUI/", "PF_MailBox", "BasicUI.unity3d" );
			if ( m_MailBoxUI != null ) m_MailBoxUI.SetActive(true);
			SetRollbackCharRot();
		}
		
		public GameObject GetMailboxUI()
		{
			return m_MailBoxUI;
		}
		
		public GameObject GetOptionUI()
		{
			return m_OptionUI;
		}
		
		public void PushOptionBtn()
		{
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_OptionUISrc, ref m_OptionUI, "UIs/__Basic/__LobbySceneUI/", "PF_OptionUI", "BasicUI.unity3d" );

			if ( m_OptionUI != null )
			{
				m_OptionUI.SetActive(true);			
			}

			SetRollbackCharRot();
		}
		
		public void PushCharacterBtn()
		{
			CharacterSelectScene.ReserveProcess( CharacterSelectScene.eProcess.Min );
			ResetScene.LoadLevel( "09_CharacterSelectScene", true );
		}

		/// <summary>
		/// Game mode and room type are reset to None before the town scene loads.
		/// </summary>
		public void PushTownBtn()
		{
			PlayerDataManager.SetGameModeT( EnumDefine.GameModeT.None );
			PlayerDataManager.SetGameRoomT( EnumDefine.GameRoomT.None );
			ResetScene.LoadLevel( "08_TownScene", true );
		}
		
		public void RecvJoinPartyUI()
		{
			AllHideSubUI();
			
			m_BaseTopMenuUI.SetActive(true);
			m_BaseBottomMenuUI.SetActive(false);
			
			SetRollbackCharRot();
		}
		
		public void PushGroupInvite()
		{
			if(m_PopUpSocialBoxUI != null)
			{
				m_PopUpSocialBoxUI.SendMessage("PushCloseBtn");
			}

			GetPopUpInviteCroupUI().SetActive(true);
		}
		
		public void PushShopBtn()
		{
			m_PopUpShopBoxUI.SetActive(true);
			m_PopUpShopBoxUI.SendMessage("SetInfo");
		}
		
		public void PushGeneralShopBtn()
		{
			m_PopUpShopBoxUI.SendMessage("PushCloseBtn");

			PushShopBtnKind( "PushRubyBtn" ); // 일반 상점 - 루비 상점을 리스트로 보여주기 때문에 결국 이 버튼을 누르는 것과 같은 효과
		}
		
		public void PushEventShopBtn()
		{
			m_PopUpShopBoxUI.SendMessage("PushCloseBtn");

			PushShopEventBtnKind( "PushDragonScaleBtn" );
		}
		
		public void PushGachaBtn()
		{	
			TapjoyHelper.CreatePlacement("gacha");
			PushGachaBtnKind( "PushRarePartsBtn" );
		}
		
		/// <summary>
		/// RUBY and TORCHHORN open their shop tab; any non-None category, handled or not, is reset
		/// to None so it acts only once.
		/// </summary>
		private void GoAutoShop( EnumDefine.ShopCategoryT categoryT ) {
			if ( categoryT != EnumDefine.ShopCategoryT.None ) {
				if( categoryT == EnumDefine.ShopCategoryT.RUBY ) {	
					PushShopBtnKind( "PushRubyBtn" );					
				}
				
				if ( categoryT == EnumDefine.ShopCategoryT.TORCHHORN ) {					
					PushShopBtnKind( "PushTorchHornBtn" );
				}	

				PlayerDataManager.SetShopAuto( EnumDefine.ShopCategoryT.None );
			}
		}
		
		/// <summary>
		/// Opens the shop over whatever screen is on top. The first visible screen in this fixed
		/// order becomes the back object, with the two guild popups found by name last. If the shop
		/// itself is on top only the tab message is sent; otherwise the back object is hidden and
		/// the shop loads and receives OpenUI, SetBackupObj and then the tab. An empty kind or
		/// "prev" sends no tab message. With the inventory open, the inventory is hidden and handed
		/// to the shop as its back object.
		/// </summary>
		public void PushShopBtnKind(string kind = "PushPackageBtn")
		{
			GameObject tmpBackObj = null;
			
			if ( m_WaitRoom_PartyUI != null && m_WaitRoom_PartyUI.activeSelf)
			{
				tmpBackObj = m_WaitRoom_PartyUI;
			}
			else if ( m_WaitRoom_SingleUI != null && m_WaitRoom_SingleUI.activeSelf)
			{                  
				tmpBackObj = m_WaitRoom_SingleUI;                      
			}
			else if ( m_RouletteUI != null && m_RouletteUI.activeSelf)
			{
				tmpBackObj = m_RouletteUI;
			}
			else if ( m_SkillUpgradeUI != null && m_SkillUpgradeUI.activeSelf)
			{
				tmpBackObj = m_SkillUpgradeUI;
			}
			else if ( m_SelectStageUI != null && m_SelectStageUI.activeSelf)
			{
				tmpBackObj = m_SelectStageUI;
			}
			else if ( m_InventoryUI.activeSelf )
			{
				tmpBackObj = m_InventoryUI;
			}
			else if ( m_FriendUI != null && m_FriendUI.activeSelf)
			{
				tmpBackObj = m_FriendUI;
			}
			else if ( m_RaidUI != null && m_RaidUI.activeSelf)
			{
				tmpBackObj = m_RaidUI;
			}
			else if ( m_InfinityTowerUI != null && m_InfinityTowerUI.activeSelf)
			{
				tmpBackObj = m_InfinityTowerUI;
			}
			else if ( m_BaseBottomMenuUI.activeSelf )
			{
				tmpBackObj = m_BaseBottomMenuUI;
			}
			else if ( m_PvpPrivateUI != null && m_PvpPrivateUI.activeSelf )
			{
				tmpBackObj = m_PvpPrivateUI;
			}
			else if ( m_PvpTeamUI != null && m_PvpTeamUI.activeSelf )
			{
				tmpBackObj = m_PvpTeamUI;
			}
			else if ( m_GuildUI != null && m_GuildUI.activeSelf )
			{
				tmpBackObj = m_GuildUI;
			}
			else if ( m_Event100thDayUI != null && m_Event100thDayUI.activeSelf )
			{
				tmpBackObj = m_Event100thDayUI;
			}
			else if ( m_PopUpGachaStraightResultUI != null && m_PopUpGachaStraightResultUI.activeSelf)
			{
				tmpBackObj = m_PopUpGachaStraightResultUI;
			}
			else if( m_PopUpPartsResultUI != null && m_PopUpPartsResultUI.activeSelf )
			{
				tmpBackObj = m_PopUpPartsResultUI;
			}
			else if ( m_ShopUI != null && m_ShopUI.activeSelf)
			{				
				tmpBackObj = m_ShopUI;						
			}
			else if ( m_ShopEventUI != null && m_ShopEventUI.activeSelf) 
			{
				tmpBackObj = m_ShopEventUI;
			}
			else if ( m_PreviewHeroUI != null && m_PreviewHeroUI.activeSelf )
			{
				tmpBackObj = m_PreviewHeroUI;
			}
			else if ( m_GachaUI != null && m_GachaUI.activeSelf )
			{
				tmpBackObj = m_GachaUI;
			}
			else if ( m_PosAdventUI != null && m_PosAdventUI.activeSelf )
			{
				tmpBackObj = m_PosAdventUI;
			}
			else if ( m_PosAdventReadyUI != null && m_PosAdventReadyUI.activeSelf )
			{
				tmpBackObj = m_PosAdventReadyUI;
			}

			else 
			{
				GameObject GuildSkillUpgradeUI = GameObject.Find("PF_GuildSkillUpgradeUI");
				GameObject GuildCreateMarkUI = GameObject.Find("PF_GuildCreateMarkUI");
				if( GuildSkillUpgradeUI != null && GuildSkillUpgradeUI.activeSelf )
				{
					tmpBackObj = GuildSkillUpgradeUI;
				}
				else if( GuildCreateMarkUI != null && GuildCreateMarkUI.activeSelf )
				{
					tmpBackObj = GuildCreateMarkUI;
				}
				else
				{
					tmpBackObj = null;
				}
			}
			
			
			// This early return also skips SetRollbackCharRot at the end.
			if ( tmpBackObj == m_ShopUI )
			{
				if ( kind != string.Empty && kind != "prev") 
					m_ShopUI.SendMessage(kind);
				return;
			}else
			{
				if ( tmpBackObj != null )
				{
					tmpBackObj.SetActive(false);
				}	
				
				UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_ShopUISrc, ref m_ShopUI, "UIs/__Basic/__LobbySceneUI/", "PF_ShopUI_InLobby", "BasicUI.unity3d" );
				if ( m_ShopUI != null)
				{
					m_ShopUI.SetActive(true);						
					
					m_ShopUI.SendMessage("OpenUI");	
					
					if ( tmpBackObj != null ) 
						m_ShopUI.SendMessage("SetBackupObj", tmpBackObj);
					
					if ( kind != string.Empty && kind != "prev") 
						m_ShopUI.SendMessage(kind);
					
				}
			}
			
			SetRollbackCharRot();		
		}
		
		/// <summary>
		/// Same selection as PushShopBtnKind, but the early return is taken when the event shop is
		/// on top; a visible regular shop becomes the back object and is hidden.
		/// </summary>
		public void PushShopEventBtnKind(string kind = "PushDragonScaleBtn")
		{
			GameObject tmpBackObj = null;
			
			if ( m_WaitRoom_PartyUI != null && m_WaitRoom_PartyUI.activeSelf)
			{
				tmpBackObj = m_WaitRoom_PartyUI;
			}
			else if ( m_WaitRoom_SingleUI != null && m_WaitRoom_SingleUI.activeSelf)
			{                  
				tmpBackObj = m_WaitRoom_SingleUI;                      
			}
			else if ( m_RouletteUI != null && m_RouletteUI.activeSelf)
			{
				tmpBackObj = m_RouletteUI;
			}
			else if ( m_SkillUpgradeUI != null && m_SkillUpgradeUI.activeSelf)
			{
				tmpBackObj = m_SkillUpgradeUI;
			}
			else if ( m_SelectStageUI != null && m_SelectStageUI.activeSelf)
			{
				tmpBackObj = m_SelectStageUI;
			}
			else if ( m_InventoryUI.activeSelf )
			{
				tmpBackObj = m_InventoryUI;
			}
			else if ( m_FriendUI != null && m_FriendUI.activeSelf)
			{
				tmpBackObj = m_FriendUI;
			}
			else if ( m_RaidUI != null && m_RaidUI.activeSelf)
			{
				tmpBackObj = m_RaidUI;
			}
			else if ( m_InfinityTowerUI != null && m_InfinityTowerUI.activeSelf)
			{
				tmpBackObj = m_InfinityTowerUI;
			}
			else if ( m_BaseBottomMenuUI.activeSelf )
			{
				tmpBackObj = m_BaseBottomMenuUI;
			}
			else if ( m_PvpPrivateUI != null && m_PvpPrivateUI.activeSelf )
			{
				tmpBackObj = m_PvpPrivateUI;
			}
			else if ( m_PvpTeamUI != null && m_PvpTeamUI.activeSelf )
			{
				tmpBackObj = m_PvpTeamUI;
			}
			else if ( m_GuildUI != null && m_GuildUI.activeSelf )
			{
				tmpBackObj = m_GuildUI;
			}
			else if ( m_Event100thDayUI != null && m_Event100thDayUI.activeSelf )
			{
				tmpBackObj = m_Event100thDayUI;
			}
			else if ( m_PopUpGachaStraightResultUI != null && m_PopUpGachaStraightResultUI.activeSelf)
			{
				tmpBackObj = m_PopUpGachaStraightResultUI;
			}
			else if( m_PopUpPartsResultUI != null && m_PopUpPartsResultUI.activeSelf )
			{
				tmpBackObj = m_PopUpPartsResultUI;
			}
			else if ( m_ShopUI != null && m_ShopUI.activeSelf)
			{				
				tmpBackObj = m_ShopUI;						
			}
			else if ( m_ShopEventUI != null && m_ShopEventUI.activeSelf) 
			{
				tmpBackObj = m_ShopEventUI;
			}
			else if ( m_PreviewHeroUI != null && m_PreviewHeroUI.activeSelf )
			{
				tmpBackObj = m_PreviewHeroUI;
			}
			else if ( m_GachaUI != null && m_GachaUI.activeSelf )
			{
				tmpBackObj = m_GachaUI;
			}
			else if ( m_PosAdventUI != null && m_PosAdventUI.activeSelf )
			{
				tmpBackObj = m_PosAdventUI;
			}
			else if ( m_PosAdventReadyUI != null && m_PosAdventReadyUI.activeSelf )
			{
				tmpBackObj = m_PosAdventReadyUI;
			}
			else 
			{
				GameObject GuildSkillUpgradeUI = GameObject.Find("PF_GuildSkillUpgradeUI");
				GameObject GuildCreateMarkUI = GameObject.Find("PF_GuildCreateMarkUI");
				if( GuildSkillUpgradeUI != null && GuildSkillUpgradeUI.activeSelf )
				{
					tmpBackObj = GuildSkillUpgradeUI;
				}
				else if( GuildCreateMarkUI != null && GuildCreateMarkUI.activeSelf )
				{
					tmpBackObj = GuildCreateMarkUI;
				}
				else
				{
					tmpBackObj = null;
				}
			}
			
			
			if ( tmpBackObj == m_ShopEventUI )
			{
				if ( kind != string.Empty && kind != "prev") 
					m_ShopEventUI.SendMessage(kind);
				return;
			}else
			{
				if ( tmpBackObj != null )
				{
					tmpBackObj.SetActive(false);
				}	
				
				UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_ShopEventUISrc, ref m_ShopEventUI, "UIs/__Basic/__LobbySceneUI/", "PF_ShopEventUI_InLobby", "BasicUI.unity3d" );
				if ( m_ShopEventUI != null)
				{
					m_ShopEventUI.SetActive(true);						
					
					m_ShopEventUI.SendMessage("OpenUI");	
					
					if ( tmpBackObj != null ) 
						m_ShopEventUI.SendMessage("SetBackupObj", tmpBackObj);
					
					if ( kind != string.Empty && kind != "prev") 
						m_ShopEventUI.SendMessage(kind);
					
				}
			}
			
			SetRollbackCharRot();		
		}
		
		/// <summary>
		/// Like the shop openers, but the candidate list leaves out roulette, both shops, the
		/// result popups, the preview and gacha itself, and there is no early return, so OpenUI is
		/// sent again even when the gacha screen is already visible.
		/// </summary>
		public void PushGachaBtnKind(string kind = "PushPackageBtn")
		{
			GameObject tmpBackObj = null;
			
			if ( m_WaitRoom_PartyUI != null && m_WaitRoom_PartyUI.activeSelf)
			{
				tmpBackObj = m_WaitRoom_PartyUI;
			}
			else if ( m_WaitRoom_SingleUI != null && m_WaitRoom_SingleUI.activeSelf)
			{                  
				tmpBackObj = m_WaitRoom_SingleUI;                      
			}
			else if ( m_SkillUpgradeUI != null && m_SkillUpgradeUI.activeSelf)
			{
				tmpBackObj = m_SkillUpgradeUI;
			}
			else if ( m_SelectStageUI != null && m_SelectStageUI.activeSelf)
			{
				tmpBackObj = m_SelectStageUI;
			}
			else if ( m_InventoryUI.activeSelf )
			{
				tmpBackObj = m_InventoryUI;
			}
			else if ( m_FriendUI != null && m_FriendUI.activeSelf)
			{
				tmpBackObj = m_FriendUI;
			}
			else if ( m_RaidUI != null && m_RaidUI.activeSelf)
			{
				tmpBackObj = m_RaidUI;
			}
			else if ( m_InfinityTowerUI != null && m_InfinityTowerUI.activeSelf)
			{
				tmpBackObj = m_InfinityTowerUI;
			}
			else if ( m_BaseBottomMenuUI.activeSelf )
			{
				tmpBackObj = m_BaseBottomMenuUI;
			}
			else if ( m_PvpPrivateUI != null && m_PvpPrivateUI.activeSelf )
			{
				tmpBackObj = m_PvpPrivateUI;
			}
			else if ( m_PvpTeamUI != null && m_PvpTeamUI.activeSelf )
			{
				tmpBackObj = m_PvpTeamUI;
			}
			else if ( m_GuildUI != null && m_GuildUI.activeSelf )
			{
				tmpBackObj = m_GuildUI;
			}
			else if ( m_Event100thDayUI != null && m_Event100thDayUI.activeSelf )
			{
				tmpBackObj = m_Event100thDayUI;
			}
			else if ( m_PosAdventUI != null && m_PosAdventUI.activeSelf )
			{
				tmpBackObj = m_PosAdventUI;
			}
			else if ( m_PosAdventReadyUI != null && m_PosAdventReadyUI.activeSelf )
			{
				tmpBackObj = m_PosAdventReadyUI;
			}
			else 
			{
				GameObject GuildSkillUpgradeUI = GameObject.Find("PF_GuildSkillUpgradeUI");
				GameObject GuildCreateMarkUI = GameObject.Find("PF_GuildCreateMarkUI");
				if( GuildSkillUpgradeUI != null && GuildSkillUpgradeUI.activeSelf )
				{
					tmpBackObj = GuildSkillUpgradeUI;
				}
				else if( GuildCreateMarkUI != null && GuildCreateMarkUI.activeSelf )
				{
					tmpBackObj = GuildCreateMarkUI;
				}
				else
				{
					tmpBackObj = null;
				}
			}
			if ( tmpBackObj != null )
			{
				tmpBackObj.SetActive(false);
			}	
			
			UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_GachaUISrc, ref m_GachaUI, "UIs/__Basic/__LobbySceneUI/", "PF_GachaUI", "BasicUI.unity3d" );
			if ( m_GachaUI != null)
			{
				m_GachaUI.SetActive(true);						
				
				m_GachaUI.SendMessage("OpenUI");	
				
				if ( tmpBackObj != null ) 
					m_GachaUI.SendMessage("SetBackupObj", tmpBackObj);
				
				if ( kind != string.Empty && kind != "prev") 
					m_GachaUI.SendMessage(kind);
				
			}
			SetRollbackCharRot();
		}
		
		/// <summary>
		/// When GetPvP11RemainTimeForPVPOpen is 0 or less, local test seeds the PvP values with
		/// fixed numbers and opens the screen, while a live client asks the server instead; a
		/// positive value opens the screen directly.
		/// </summary>
		public void PushPvpPrivateBtn()
		{	
			if ( PlayerDataManager.GetPvP11RemainTimeForPVPOpen () <= 0 )
			{
				if ( DebugForTestUI.IsLocalTest() )
				{  
					PlayerDataManager.SetPvP11CurScore(3000);
					PlayerDataManager.SetPvP11AcumWinCount(11);
					PlayerDataManager.SetPvP11AcumPlayCount(20);
					PlayerDataManager.SetPvP11MyRank(31);
					PlayerDataManager.SetPvP11CurBattlePoint(20);
					PlayerDataManager.SetPvP11WinStreak(5);
					PlayerDataManager.SetPvP11LoseStreak(0);
					PlayerDataManager.SetPvP11Tier(FileManager.findPvp11RankRewardData(31, 3000).ID);

					PlayerDataManager.SetReaminTimeTypePvp11( false );
					PlayerDataManager.SetPvP11RemainTimeForPVPOpen( 60 * 60 * 24 * 3 + 60);
					
					AllHideSubUI();
					m_BaseBottomMenuUI.SetActive(false);
					UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_PvpPrivateUISrc, ref m_PvpPrivateUI, "UIs/__Basic/__LobbySceneUI/", "PF_PVP_Private", "BasicUI.unity3d" );
					if ( m_PvpPrivateUI != null ) {
						m_PvpPrivateUI.SetActive(true);
					}				
					SetRollbackCharRot();
				}else
				{
					HttpSendHelper.Instance.SendMsg_PvPPrivateInfo();
				}
			}else
			{
				AllHideSubUI();
				m_BaseBottomMenuUI.SetActive(false);
				UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_PvpPrivateUISrc, ref m_PvpPrivateUI, "UIs/__Basic/__LobbySceneUI/", "PF_PVP_Private", "BasicUI.unity3d" );
				if ( m_PvpPrivateUI != null ) {
					m_PvpPrivateUI.SetActive(true);
				}				
				SetRollbackCharRot();
			}
		}
		
		public void PushPvpTeamBtn()
		{	
			AllHideSubUI();			
			m_BaseBottomMenuUI.SetActive(false);
			
			GetPvpTeamUI();
			if ( m_PvpTeamUI != null ) m_PvpTeamUI.SetActive(true);
			
			SetRollbackCharRot();
		}
		
		/// <summary>
		/// In local test the quest list always opens; otherwise it opens only when the advent event
		/// list is not empty, and message 802 is shown instead.
		/// </summary>
		public void PushAdventQuestList()
		{ 
			if ( DebugForTestUI.IsLocalTest() )
			{
				GetAdventQuestListUI().SetActive(true);
				m_BaseBottomMenuUI.SetActive(false);
				
				SetRollbackCharRot();
			}else
			{
				if( PlayerDataManager.GetAdventEventList().Count != 0) 
				{
					GetAdventQuestListUI().SetActive(true);
					m_BaseBottomMenuUI.SetActive(false);
					SetRollbackCharRot();
				}else
				{
					UIHelper.PopupUI_SmallOk( 802, null ); 
					SDebug.Log("There is not active Advent events");
				}
			}
		}
		
		/// <summary>
		/// The first daily event's chapter selects the dungeon at the last difficulty recorded for
		/// that chapter and the active job; local test opens stage 16 directly, and an empty list
		/// shows message 802.
		/// </summary>
		public void PushDailyDungeonBtn()
		{			
			if ( !DebugForTestUI.IsLocalTest() ) {
				if ( PlayerDataManager.GetDailyEventList().Count != 0 ) 
				{
					int nChapter = PlayerDataManager.GetDailyEventList()[0].m_Chapter;
					
					DailyDungeonData dailyDungeonData = FileManager.findDailyDungeonDataFromId( PlayerDataManager.GetLastDifficultyInfo( nChapter, EnumDefine.GameModeT.DAILY, PlayerDataManager.GetActiveJobT() ) );
					
					PushSpecialDungeonProcess( dailyDungeonData.ID, EnumDefine.GameModeT.DAILY, true );				
				}else 
				{
					UIHelper.PopupUI_SmallOk( 802, null ); 
					SDebug.Log("There is not active Daily events");
				}
			}else
			{
				PushSpecialDungeonProcess( 16, EnumDefine.GameModeT.DAILY, true );
			}
		}
		
		/// <summary>
		/// Switches to the special-dungeon view: raid map on, heroes hidden, sub-screens closed,
		/// raid screen opened and configured by SetDungeon, camera zoomed out, and both slot
		/// effects stopped until PushBackFromRaid restarts them.
		/// </summary>
		public void PushSpecialDungeonProcess( int StageID, EnumDefine.GameModeT modeT, bool bNextChallengeDiff )
		{
			m_ScreenBG.SetActive(true);
			TweenHelper.PlayAlpha( m_ScreenBG, true, 0.5f, 1, 0, null, string.Empty, 0 );	
			
			m_LobbyMap.SetActive( false ); 
			m_RaidMap.SetActive( true );
			
			ShowHeros( false );
			
			AllHideSubUI();			
			
			m_BaseBottomMenuUI.SetActive(false);                  
			
			GameObject raidUI = GetRaidUI();
			raidUI.SetActive(true);					
			
			RaidModeUI raidModeUI = raidUI.GetComponent<RaidModeUI>();
			raidModeUI.SetDungeon ( modeT, StageID, bNextChallengeDiff );
			
			SetRollbackCharRot();		
			SetBaseCamZoom( false );
			
			FxManager.StopLeftCharSlotEff();
			FxManager.StopRightCharSlotEff();
		}
		
		public void PushSocialBtn()
		{
			m_PopUpSocialBoxUI.SetActive(true);
			m_PopUpSocialBoxUI.SendMessage("SetInfo");
		}
		
		public void PushNoticeBtn()
		{
			m_PopUpNoticeBoxUI.SetActive(true);
			m_PopUpNoticeBoxUI.SendMessage("SetInfo");
		}
		
		public void PushHelpBtn(EnumDefine.HelpUIContentsT contentsT)
		{
			GetPopupHelpUI();
			if(m_PopupHelpUI != null)
			{
				m_PopupHelpUI.SetActive(true);
				m_PopupHelpUI.SendMessage("SetInfo", contentsT);
			}
		}
		
		#endregion

		/// <summary>
		/// LateUpdate runs after every Update of the frame, so the resize callback fires once after
		/// all of that frame's work when focus has returned.
		/// </summary>
		private void LateUpdate()
		{	
			if (m_refAnchor && UICamera.onScreenResize != null)
			{
				UICamera.onScreenResize();
				m_refAnchor = false;
			}			
		}
		
		/// <summary>
		/// Per-frame driver. Drag rotation runs only once the swap cooldown has reached 0 and while
		/// the stage-select screen is not visible; a 1.5 second cooldown at 60 frames a second
		/// lasts about 90 frames. TCP and chat queues are flushed last, after the handlers above
		/// have run.
		/// </summary>
		void Update() 
		{		
			CheckPartyInviteBtn();

			NetworkCheckManager.CheckUpdate();
			NetworkCheckManager.CheckTcpPartyDisconnect();

			TimeManager.Update();
			TouchManager.Update();
			UIHelper.CheckBackBtn();
			
			SndManager.Update( Time.deltaTime );
			
			StoryModeManager.Update( Time.deltaTime );
			EtcStageManager.Update(Time.deltaTime);
				
			m_CharRotCoolTime -= Time.deltaTime;
			if ( m_CharRotCoolTime < 0 ) m_CharRotCoolTime = 0;			
			
			if ( m_CharRotCoolTime <= 0 )
			{
				if ( ( m_SelectStageUI == null || !m_SelectStageUI.activeSelf ) )
				{
					UpdateCharDragRot();
				}
			}
			
			TcpNetworks.Instance.FlushQueue();
			TcpNetworks.Instance.Flush();
			TcpChatNetworks.Instance.FlushQueue();
		}
		
		private void CleanManagers()
		{
			EtcStageManager.Clean ();
			ExTutorialManager.Clean();
			ObjectManager.Clean();
			ObjectManagerInUI.Clean(); 
			PartsManager.Clean();
		}

		
		#region GARBAGE COLLECTOR
		
		/// <summary>
		/// Unhooks both chat panels from UIHelper and drops every scene reference. When InitScene
		/// reports initialisation, managers are cleaned, unused assets unloaded, and the garbage
		/// collector runs twice around WaitForPendingFinalizers so objects released by finalizers
		/// are collected as well.
		/// </summary>
		void OnDestroy() 
		{
			UIHelper.SetChatUI( null ); 		
			UIHelper.SetLineChatUI ( null );
			//----
			m_SceenRootObj = null;
			m_UICam = null;
			m_WorldCam = null;
			m_ForNoInputObj = null;
			
			//-----
			m_BaseTopMenuUI = null;
			m_BaseBottomMenuUI = null;
			//-----
			m_InventoryUI = null;
			m_RightChatUI = null;
			//-----
			m_CommonChatUI = null;
			//---
			m_PFSKPromotionUIObj = null;
			m_SKPromotionUIObj = null;
			m_objAdventNoti = null;
			//----
			m_WaitRoom_PartyUISrc = null;
			m_WaitRoom_PartyUI = null;
			//---------------------------
			m_WaitRoom_SingleUI = null;
			//---------------------------
			m_SelectStageUISrc = null;
			m_SelectStageUI = null;
			//---
			m_StageMapSrc = null;
			m_StageMap = null;
			m_StageMap_ChapterRootObj = null;
			//----
			m_DailyEventUI = null;
			m_DailyEventUISrc = null;
			//--
			m_PvpPrivateUISrc = null;
			m_PvpPrivateUI = null;
			//--
			m_PvpTeamUISrc = null;
			m_PvpTeamUI = null;
			//--
			m_RouletteUISrc = null;
			m_RouletteUI = null;
			//-- 
			m_InfinityTowerUI = null;
			m_InfinityTowerUISrc = null;
			//--
			m_MailBoxUISrc = null;
			m_MailBoxUI = null;
			//--
			m_MissionUISrc = null;
			m_MissionUI = null;
			m_TimeBuffEventUISrc = null;
			m_TimeBuffEventUI = null;
			//--
			m_PopupChangeRandomPartsUISrc = null;
			m_PopupChangeRandomPartsUI = null;
			//--
			m_DetailStatusUISrc = null;	
			m_DetailStatusUI = null;
			//--
			m_OptionUISrc = null;	
			m_OptionUI = null;
			//--
			m_CouponUISrc = null;	
			m_CouponUI = null;
			//--
			m_ShopUISrc = null;
			m_ShopUI = null;
			//--
			m_ShopEventUISrc = null;
			m_ShopEventUI = null;
			m_GachaUISrc = null;
			m_GachaUI = null;
			//--
			m_SkillUpgradeUISrc = null;	
			m_SkillUpgradeUI = null;
			//--
			m_FriendUISrc = null;
			m_FriendUI = null;
			//--
			m_RaidUISrc = null;
			m_RaidUI = null;
			//--
			m_FriendInfoUISrc = null;
			m_FriendInfoUI = null;
			//--
			m_PopupPresentRubyUISrc = null;
			m_PopupPresentRubyUI = null;
			//--
			m_PopUpItemUISrc = null;
			m_PopUpItemUI = null;
			//--
			m_PopUpPartsResultUISrc = null;
			m_PopUpPartsResultUI = null;
			//--
			m_PreviewHeroUISrc = null;
			m_PreviewHeroUI = null;

			//PF_GuildUI
			m_GuildUISrc = null;
			m_GuildUI = null;

			//100일 이벤트
			m_Event100thDaySrc = null;
			m_Event100thDayUI = null;

			//챌린지 모드
			m_ChallengeModeSrc = null;
			m_ChallengeModeUI = null;

			//챌린지 모드 결과 팝업
			m_ChallengeModeResultSrc = null;
			m_ChallengeModeResultUI = null;

			//스토리모드 메뉴 버튼
			m_StoryModeSrc = null;
			m_StoryModeUI = null;
			
			//인벤토리 내 캐릭별 정보
			m_Inven_CharInfoSrc = null;
			m_Inven_CharInfoUI = null;
			//인벤토리 내 성장(레벨)
			m_Inven_LvGrowthSrc = null;
			m_Inven_LvGrowthUI = null;
			//인벤토리 내 부품 합성
			m_Inven_MixSrc = null;
			m_Inven_MixUI = null;
			//인벤토리 내 진화(승급)
			m_Inven_RankUpSrc = null;
			m_Inven_RankUpUI = null;
			//인벤토리 내 부품 일반인벤토리
			m_Inven_GeneralInvenSrc = null;
			m_Inven_GeneralInvenUI = null;
			//인벤토리 룬정보
			m_Inven_RuneInfoSrc = null;
			m_Inven_RuneInfoUI = null;
			//인벤토리의  무기스킬 레벨업
			m_InvenUI_WeaponSkillLevelUpSrc = null;
			m_InvenUI_WeaponSkillLevelUpUI = null;
			//인벤토리의  펫 레벨업
			m_InvenUI_PetLvGrowthSrc = null;
			m_InvenUI_PetLvGrowthUI = null;
			//인벤토리 대성공 팝업
			m_GreateSuccessSrc = null;
			m_GreateSuccessUI = null;
			//진화(승급) 팝업
			m_PopUpRankUpSrc = null;
			m_PopUpRankUpUI = null;
			//인벤토리 진화 결과 팝업
			m_PopUpEvolutionSrc = null;
			m_PopUpEvolutionUI = null;
			//그룹채팅초대 팝업
			m_PopUpCroupInviteSrc = null;
			m_PopUpCroupInviteUI = null;
			//기본 WebView팝업
			m_PopUpBasicWebViewSrc = null;
			m_PopUpBasicWebViewUI = null;
			//가챠 결과 팝업
			m_PopUpGachaStraightResultSrc = null;
			m_PopUpGachaStraightResultUI = null;
			//인벤토리 룬정보가 포함된 장비 팝업
			m_PopUpItemRuneUISrc = null;
			m_PopUpItemRuneUI = null;			
			//인벤토리 분해 팝업
			m_PopUpPartsDecompUISrc = null;
			m_PopUpPartsDecompUI = null;

			//길드 결투 입장 팝업
			m_PopUpPvPGuildRivalUISrc = null;
			m_PopUpPvPGuildRivalUI = null;

			m_FriendSpawnListUISrc = null;
			m_FriendSpawnListUI = null;
			
			m_PopUpPackageUISrc = null;
			m_PopUpPackageUI = null;
			
			m_Inven_SynthesisRuneUISrc = null;
			m_Inven_SynthesisRuneUI = null;
			
			//2014.6.23 인벤 팻 UI
			m_Inven_PetUISrc = null;
			m_Inven_PetUI = null;
			
			//2014.6.23 팻 정보보기 팝업UI
			m_PopUpPetInfoUISrc = null;
			m_PopUpPetInfoUI = null;
			
			//2014.6.24 팻 소환요청
			m_PopUpPetSummonUISrc = null;
			m_PopUpPetSummonUI = null;

			m_PopUpSocialBoxUI = null;
			m_PopUpNoticeBoxUI = null;
			m_PopUpShopBoxUI = null;

			//2014.7.2 팻 소환결과
			m_PopUpPetSummonResultUISrc = null;
			m_PopUpPetSummonResultUI = null;

			m_LobbyMap = null;
			m_RaidMap = null;
			m_BaseBottom_TopLeft = null;
			
			m_PetLightObj = null;

			//2014.9.6 PopUpTimeEventNoticeUI
			m_PopupTimeEventNoticeUISrc = null;
			m_PopupTimeEventNoticeUI = null;

			m_PopupDailyGiftPackUISrc = null;
			m_PopupDailyGiftPackUI = null;

			m_PopupAchieveStepEventUISrc = null;
			m_PopupAchieveStepEventUI = null;

			m_PopupHelpUISrc = null;
			m_PopupHelpUI = null;

			m_PosAdventUISrc = null;
			m_PosAdventUI = null;
			//
			m_PosAdventReadyUISrc = null;
			m_PosAdventReadyUI = null;

			m_PopUpItemSkillInfoUISrc = null;
			m_PopUpItemSkillInfoUI = null;

			m_Inven_ItemSkillUpPreviewUISrc = null;
			m_Inven_ItemSkillUpPreviewUI = null;

			m_Inven_PartsLimitBreakUISrc = null;
			m_Inven_PartsLimitBreakUI = null;

			m_PartsChangeUISrc = null;
			m_PartsChangeUI = null;

			m_GvGSiegeMenuUISrc = null;
			m_GvGSiegeMenuUI = null;

			if ( InitScene.IsInit() )
			{
				CleanManagers();
				
				Resources.UnloadUnusedAssets();
				
				System.GC.Collect();
				System. GC.WaitForPendingFinalizers ();
				System.GC.Collect();
			}
		}
		#endregion
		
		/// <summary>
		/// On quit the login-packet flag is cleared and both the game and chat sockets are
		/// disconnected.
		/// </summary>
		void OnApplicationQuit()
		{	
			SDebug.Log("socket closed");
			PlayerDataManager.SetRecvLoginPacket(false);
			TcpNetworks.Instance.Disconnect(TcpNetworks.ConnectT.Min);
			TcpChatNetworks.Instance.Disconnect();
		}
		
		void OnApplicationFocus( bool focus )
		{			
			if (focus)
			{
				m_refAnchor = true;
			}
			
		}

		/// <summary>
		/// On resume the event-day request is resent when logged in outside local test, and a
		/// disconnected chat socket is reconnected; the chat state is compared with TcpNetworks'
		/// enum through int. On pause a visible party wait room is marked TCP-disconnected and the
		/// game link is dropped.
		/// </summary>
		void OnApplicationPause( bool pause )
		{	
			SDebug.Log( "app pause:" + pause );
			
			if ( !pause )
			{
				if ( !DebugForTestUI.IsLocalTest() && PlayerDataManager.GetRecvLoginPacket() )
					HttpSendHelper.Instance.SendMsg_EventDay(false);

				if ( (int)TcpChatNetworks.Instance.GetConnectState() == (int)TcpNetworks.ConnectionState.Disconnected && PlayerDataManager.GetRecvLoginPacket() == true ) 					
				{
					SDebug.Log( "tcp chat disconnect~~" );
					TcpChatNetworks.Instance.InitConnect(1);		
				}
			}
			else
			{
				if ( CommonHelper.IsPartyState() )
				{
					if ( m_WaitRoom_PartyUI != null && m_WaitRoom_PartyUI.activeSelf)
					{
						GameObject tmpObj = GetWaitRoom_PartyUI();					
						if ( tmpObj != null )
						{
							WaitRoom_PartyUI waitRoom_PartyUI = tmpObj.GetComponent<WaitRoom_PartyUI>();
							waitRoom_PartyUI.SetTcpDisconnect();
							
							TcpNetworks.Instance.Disconnect( TcpNetworks.ConnectT.Min );	
						}	
					}
				}
			}
		}
		
		/// <summary>
		/// Starts a drag on the shown hero unless the swap cooldown is running. The drag sums reset
		/// and the hero's current yaw becomes the base; the hero comes from the preview array
		/// indexed by the active job in PreviewHero state, or from the friend array by
		/// FriendUserInfo.GetJob during a visit.
		/// </summary>
		public void PushCharRotRect()
		{
			if ( m_CharRotCoolTime > 0 ) return;
			
			m_bOnCharRotDrag	   = true;
			
			m_MousePosXInPush	   = Input.mousePosition.x;
			
			m_DrgTime			   = 0;
			m_DrgMoveStart		   = false;
			m_DrgDeltaAcumX		   = 0;
			
			EnumDefine.JobT jobT	= PlayerDataManager.GetActiveJobT();
			
			_BaseHero hero = m_MyHeros[(int)jobT];
			if ( m_LobbyState == LobbyScene.eLobbyState.PreviewHero )
			{				
				hero = m_PreviewHeros[(int)jobT];                 
			}
			if ( m_LobbyState == LobbyScene.eLobbyState.FriendVisit )
			{				
				hero = m_FriendHeros[(int)FriendUserInfo.GetJob()];
			}
			
			if ( hero != null ) 
			{
				Vector3 euler = hero.transform.localEulerAngles;
				m_RotYInDragStart  = euler.y;
			}
		}
		
		/// <summary>
		/// Same as PushCharRotRect, except that jobT chooses the own hero in Normal state.
		/// </summary>
		public void PushCharJobRotRect( EnumDefine.JobT jobT )
		{
			if ( m_CharRotCoolTime > 0 ) return;
			
			m_bOnCharRotDrag	   = true;
			
			m_MousePosXInPush	   = Input.mousePosition.x;
			
			m_DrgTime			   = 0;
			m_DrgMoveStart		   = false;
			m_DrgDeltaAcumX		   = 0;
			
			_BaseHero hero = m_MyHeros[(int)jobT];
			if ( m_LobbyState == LobbyScene.eLobbyState.PreviewHero )
			{				
				hero = m_PreviewHeros[(int)jobT];                 
			}
			if ( m_LobbyState == LobbyScene.eLobbyState.FriendVisit )
			{				
				hero = m_FriendHeros[(int)FriendUserInfo.GetJob()];
			}
			
			if ( hero != null ) 
			{
				Vector3 euler = hero.transform.localEulerAngles;
				m_RotYInDragStart  = euler.y;
			}
		}
		
		
		/// <summary>
		/// Ends a drag. If the shown hero is in BasicIdle it switches to CharSelectInBase, and any
		/// other state is left alone. The job comes from the friend in FriendVisit, from
		/// m_PreviewHeroJobT in PreviewHero, and from the active job otherwise.
		/// </summary>
		public void PopCharRotRect()
		{
			m_bOnCharRotDrag	  = false;
			EnumDefine.JobT jobT;
			
			if ( m_LobbyState == LobbyScene.eLobbyState.FriendVisit )
			{
				jobT = FriendUserInfo.GetJob();
			}
			else if ( m_LobbyState == LobbyScene.eLobbyState.PreviewHero )
			{
				jobT = m_PreviewHeroJobT;
			}
			else
			{
				jobT = PlayerDataManager.GetActiveJobT();
			}
			
			if ( m_LobbyState == LobbyScene.eLobbyState.PreviewHero )
			{
				if ( m_PreviewHeros[(int)jobT] != null && m_PreviewHeros[(int)jobT].GetCurState() == (int)EnumDefine.GameObjStateT.BasicIdle)
				{       
					m_PreviewHeros[(int)jobT].ChangeState( (int)EnumDefine.GameObjStateT.CharSelectInBase );
				}					
			}
			else if ( m_LobbyState == LobbyScene.eLobbyState.FriendVisit )
			{
				if ( m_FriendHeros[(int)jobT] != null && m_FriendHeros[(int)jobT].GetCurState() == (int)EnumDefine.GameObjStateT.BasicIdle)
				{       
					m_FriendHeros[(int)jobT].ChangeState( (int)EnumDefine.GameObjStateT.CharSelectInBase );
				}					
			}
			else
			{				
				if ( m_MyHeros[(int)jobT].GetCurState() == (int)EnumDefine.GameObjStateT.BasicIdle) 
				{       
					m_MyHeros[(int)jobT].ChangeState( (int)EnumDefine.GameObjStateT.CharSelectInBase );
				}			
			}	
		}
		
		/// <summary>
		/// jobT is replaced in FriendVisit and PreviewHero states; only Normal state uses the
		/// argument.
		/// </summary>
		public void PopCharJobRotRect( EnumDefine.JobT jobT )
		{
			m_bOnCharRotDrag	  = false;
			
			if ( m_LobbyState == LobbyScene.eLobbyState.FriendVisit )
			{
				jobT = FriendUserInfo.GetJob();
			}
			else if ( m_LobbyState == LobbyScene.eLobbyState.PreviewHero )
			{
				jobT = m_PreviewHeroJobT;
			}			
			
			if ( m_LobbyState == LobbyScene.eLobbyState.PreviewHero )
			{
				if ( m_PreviewHeros[(int)jobT] != null && m_PreviewHeros[(int)jobT].GetCurState() == (int)EnumDefine.GameObjStateT.BasicIdle)
				{       
					m_PreviewHeros[(int)jobT].ChangeState( (int)EnumDefine.GameObjStateT.CharSelectInBase );
				}					
			}
			else if ( m_LobbyState == LobbyScene.eLobbyState.FriendVisit )
			{
				if ( m_FriendHeros[(int)jobT] != null && m_FriendHeros[(int)jobT].GetCurState() == (int)EnumDefine.GameObjStateT.BasicIdle)
				{       
					m_FriendHeros[(int)jobT].ChangeState( (int)EnumDefine.GameObjStateT.CharSelectInBase );
				}					
			}
			else
			{				
				if ( m_MyHeros[(int)jobT].GetCurState() == (int)EnumDefine.GameObjStateT.BasicIdle) 
				{       
					m_MyHeros[(int)jobT].ChangeState( (int)EnumDefine.GameObjStateT.CharSelectInBase );
				}			
			}	
		}
		
		/// <summary>
		/// Entering a visit saves the active job in m_CurrentJobT and leaving writes it back to
		/// PlayerDataManager; CommonHelper's visit flag and m_LobbyState follow IsFriend, and own
		/// and friend heroes swap visibility.
		/// </summary>
		public void FriendChange(bool IsFriend)
		{			
			if (IsFriend) 
			{
				EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();
				m_CurrentJobT = jobT;				
			}
			else
			{
				PlayerDataManager.SetActiveJobT( m_CurrentJobT );
			}
			CommonHelper.GetSetFriendVisitState = IsFriend;
			
			if ( IsFriend )
			{
				m_LobbyState = LobbyScene.eLobbyState.FriendVisit;
			}
			else
			{
				m_LobbyState = LobbyScene.eLobbyState.Normal;
			}
			
			ShowHeros(!IsFriend);		
			ShowFriendHeros(IsFriend);
		}
		
		/// <summary>
		/// Swaps the friend's shown job with the left waiting one. Returns false during the
		/// cooldown, for an empty slot, or when the friend does not keep that job, the last with
		/// notice 5189. On success the waiting hero plays BaseJobIdleIn, the previous one turns to
		/// the left direction and plays BaseJobIdleOut, and the slot takes the previous job.
		/// </summary>
		public bool PushSelectLeftInFriendVisit()
		{			
			if ( m_CharRotCoolTime > 0 ) return false;
			if ( m_WaitFriendJobTypes[0] == EnumDefine.JobT.None) return false;
			
			if ( !FriendUserInfo.GetKeepJob( m_WaitFriendJobTypes[0] ) ) 
			{
				UIHelper.GameStateNotice( GameStateNoticeUI.NoticeT.TOP2, 5189, 3f );				
				return false;
			}	
			
			EnumDefine.JobT temp = FriendUserInfo.GetJob();
			
			m_FriendHeros[(int)m_WaitFriendJobTypes[0]].ChangeState((int)EnumDefine.GameObjStateT.BaseJobIdleIn);
			m_FriendHeros[(int)temp].Look(m_WaitHeroDirs[0]);
			m_FriendHeros[(int)temp].ChangeState((int)EnumDefine.GameObjStateT.BaseJobIdleOut);
			
			FriendUserInfo.SetJob( m_WaitFriendJobTypes[0] );			
			
			m_WaitFriendJobTypes[0] = temp;
			
			m_CharRotCoolTime = 1.5f;	
			FxManager.StopLeftCharSlotEff();
			return true;
		}
		
		/// <summary>
		/// Mirror of the left version, using slot 1, the right direction and the right slot effect.
		/// </summary>
		public bool PushSelectRightInFriendVisit()
		{
			if ( m_CharRotCoolTime > 0 ) return false;
			if ( m_WaitFriendJobTypes[1] == EnumDefine.JobT.None ) return false;
			
			if ( !FriendUserInfo.GetKeepJob( m_WaitFriendJobTypes[1] ) ) 
			{	
				UIHelper.GameStateNotice( GameStateNoticeUI.NoticeT.TOP2, 5189, 3f );				
				return false;
			}	
			
			EnumDefine.JobT temp = FriendUserInfo.GetJob();
			
			m_FriendHeros[(int)m_WaitFriendJobTypes[1]].ChangeState((int)EnumDefine.GameObjStateT.BaseJobIdleIn);
			m_FriendHeros[(int)temp].Look(m_WaitHeroDirs[1]);
			m_FriendHeros[(int)temp].ChangeState((int)EnumDefine.GameObjStateT.BaseJobIdleOut);
			
			FriendUserInfo.SetJob( m_WaitFriendJobTypes[1] );			
			
			m_WaitFriendJobTypes[1] = temp;
			
			m_CharRotCoolTime = 1.5f;	
			FxManager.StopRightCharSlotEff();
			return true;
		}						
		
		/// <summary>
		/// Plays a sound and an effect parented to the bottom menu's town button, so the effect
		/// follows the button; called when a disabled hero is chosen.
		/// </summary>
		private void PlayEffTownBtnFocus()
		{
			GameObject objBaseBottomMenuUI = GetBaseBottomMenuUI();
			if(objBaseBottomMenuUI != null )
			{
				BaseBottomMenuUI cBaseBottomMenuUI = objBaseBottomMenuUI.GetComponent<BaseBottomMenuUI>();
				if(cBaseBottomMenuUI != null)	
				{
					SndManager.PlaySnd( 129 );
					GameObject _eff = FxManager.PlayEff(23, Vector3.zero, 2f );			
					_eff.transform.parent = cBaseBottomMenuUI.m_TownBtnObj.transform;
					_eff.transform.localPosition = Vector3.zero;
					_eff.transform.localRotation = Quaternion.identity;
					_eff.transform.localScale	 = Vector3.one;
				}
			}
		}

		/// <summary>
		/// Swaps in jobT when it sits in one of the two waiting slots and its hero is enabled. The
		/// first None slot ends the search with false. Unlike PushSelectLeftChar it sends no
		/// OnChangeActiveHero message and does not write the active job itself.
		/// </summary>
		public bool ChangeHero(EnumDefine.JobT jobT )
		{
			if ( m_CharRotCoolTime > 0 ) 
			{
				return false;
			}

			for ( int i = 0; i < 2; ++i )
			{
				if ( m_WaitJobTypes[i] == EnumDefine.JobT.None ) 
				{
					return false;
				}

				if( m_WaitJobTypes[i] == jobT ) 
				{
					PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(  m_WaitJobTypes[i] );
                    if (!heroInfo.m_bEnable) // 활성화 체크
                    {
                        return false;
                    }
					
					EnumDefine.JobT temp = PlayerDataManager.GetActiveJobT();
					
					m_MyHeros[(int)m_WaitJobTypes[i]].ChangeState((int)EnumDefine.GameObjStateT.BaseJobIdleIn);
					m_MyHeros[(int)temp].Look(m_WaitHeroDirs[i]);
					m_MyHeros[(int)temp].ChangeState((int)EnumDefine.GameObjStateT.BaseJobIdleOut);
					
					m_WaitJobTypes[i] = temp;
					
					m_CharRotCoolTime =1.5f;	
					FxManager.StopLeftCharSlotEff();
					return true;
				}			
			}

			return false;
		}

		/// <summary>
		/// Swaps the left waiting hero in. A disabled hero gives notice 340 and the town button
		/// effect instead. With active job 1 and job 0 waiting left, the bottom menu receives job 0
		/// through OnChangeActiveHero and the left slot then holds job 1.
		/// </summary>
		public void PushSelectLeftChar()
		{
			if ( m_CharRotCoolTime > 0 ) return;
			if ( m_WaitJobTypes[0] == EnumDefine.JobT.None ) return;
			
			PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(  m_WaitJobTypes[0] );
			if ( !heroInfo.m_bEnable ) 
			{
				UIHelper.GameStateNotice( GameStateNoticeUI.NoticeT.TOP2, 340, 3f );				
				PlayEffTownBtnFocus();
				return;
			}
			
			EnumDefine.JobT temp = PlayerDataManager.GetActiveJobT();
			
			m_MyHeros[(int)m_WaitJobTypes[0]].ChangeState((int)EnumDefine.GameObjStateT.BaseJobIdleIn);
			m_MyHeros[(int)temp].Look(m_WaitHeroDirs[0]);
			m_MyHeros[(int)temp].ChangeState((int)EnumDefine.GameObjStateT.BaseJobIdleOut);
			
			
			m_BaseBottomMenuUI.SendMessage("OnChangeActiveHero", m_WaitJobTypes[0]);
			
			m_WaitJobTypes[0] = temp;
			
			
			m_CharRotCoolTime = 1.5f;	
			FxManager.StopLeftCharSlotEff();
		}
		
		public void PushSelectRightChar()
		{
			if ( m_CharRotCoolTime > 0 ) return;
			if ( m_WaitJobTypes[1] == EnumDefine.JobT.None ) return;
			
			PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(  m_WaitJobTypes[1] );
			if ( !heroInfo.m_bEnable )
			{
				UIHelper.GameStateNotice( GameStateNoticeUI.NoticeT.TOP2, 340, 3f );				
				PlayEffTownBtnFocus();
				return;
			}
			
			EnumDefine.JobT temp = PlayerDataManager.GetActiveJobT();
			
			m_MyHeros[(int)m_WaitJobTypes[1]].ChangeState((int)EnumDefine.GameObjStateT.BaseJobIdleIn);
			m_MyHeros[(int)temp].Look(m_WaitHeroDirs[1]);
			m_MyHeros[(int)temp].ChangeState((int)EnumDefine.GameObjStateT.BaseJobIdleOut);
			
			
			m_BaseBottomMenuUI.SendMessage("OnChangeActiveHero", m_WaitJobTypes[1]);
			
			m_WaitJobTypes[1] = temp;
			
			
			m_CharRotCoolTime = 1.5f;	
			FxManager.StopRightCharSlotEff();
		}
		
		/// <summary>
		/// Only requests a rollback; UpdateCharDragRot performs it on its next run, and only when a
		/// hero is resolved.
		/// </summary>
		public void SetRollbackCharRot()
		{
			m_bRollBackCharRot = true;
		}
		
		/// <summary>
		/// Turns the shown hero each frame. While dragging, the horizontal touch delta is summed
		/// into the target offset. The yaw is the start yaw minus NGUIMath.SpringLerp(0, offset, 4,
		/// m_DrgTime), with m_DrgTime growing by frame time up to 1; at 1 the reached yaw becomes
		/// the new start and the sums reset, so a long drag continues from there. Nothing moves
		/// while no active job is set.
		/// </summary>
		private void UpdateCharDragRot()
		{            
			if ( m_bOnCharRotDrag )
			{
				float	mouseX = Input.mousePosition.x;
				m_DrgDeltaAcumX += TouchManager.GetDeltaPosX(0);
				m_DrgOffsetX    = m_DrgDeltaAcumX;
				
				if ( m_DrgOffsetX != 0 )
				{
					m_DrgMoveStart = true;
				}
			}
			
			if ( PlayerDataManager.GetActiveJobT() == EnumDefine.JobT.None ) return;
			
			_BaseHero hero = null;			
			if ( m_LobbyState == LobbyScene.eLobbyState.FriendVisit )
			{
                hero = m_FriendHeros[(int)FriendUserInfo.GetJob()];
			}
			else if ( m_LobbyState == LobbyScene.eLobbyState.PreviewHero )
			{
				hero = m_PreviewHeros[(int)m_PreviewHeroJobT];
			}
			else if ( m_LobbyState == LobbyScene.eLobbyState.Normal )
			{
				hero = m_MyHeros[(int)PlayerDataManager.GetActiveJobT()];
			}
			else 
			{
				SDebug.Log("hero is null");
			}

			if ( hero != null )
			{
				if ( m_bRollBackCharRot )
				{				
					// Rollback sets the offset to the current yaw folded into the -180 to 180
					// range, so the spring ends at yaw 0 the short way: at 300 degrees the offset
					// is -60 and the hero turns 60 degrees up to 360 instead of 300 degrees back.
					m_bRollBackCharRot = false;
					
					m_DrgMoveStart	   = true;
					
                    Vector3 euler = hero.transform.localEulerAngles;
					m_RotYInDragStart  = euler.y;
					
					//자연스럽게 회전하게 하기 위해 정규 범위로 다시 세팅
					if ( m_RotYInDragStart < 180 ) 
					{
						m_DrgOffsetX = hero.transform.localEulerAngles.y;
					}
					else
					{
						m_DrgOffsetX = ( 360 - hero.transform.localEulerAngles.y ) * -1;
					}				
					
					m_DrgTime = 0;
				}				
			}
			
			if ( m_DrgMoveStart ) 
			{
				m_DrgTime += Time.deltaTime;
				if ( m_DrgTime > 1 ) m_DrgTime = 1;
			}			
			
			if ( hero != null )
			{
				float rotOffset = NGUIMath.SpringLerp( 0, m_DrgOffsetX, 4, m_DrgTime );			
				
				Vector3 euler = hero.transform.localEulerAngles;
				euler.y = m_RotYInDragStart;
				euler.y -= rotOffset;
				hero.transform.localEulerAngles = euler;
				
				if ( m_DrgTime >= 1 ) 
				{
					m_MousePosXInPush = Input.mousePosition.x;
					m_DrgDeltaAcumX = 0;
					
					m_DrgTime = 0;
					
					m_RotYInDragStart  = euler.y;
					
					m_DrgMoveStart = false;
				}
				
			}
		}
		
		/// <summary>
		/// Reopens the party wait room when the player is still in a party on entering the lobby,
		/// and reports whether it did. Network off or TCP not connected clears the room type; a
		/// non-party room, personal PvP or GVG returns false without clearing it. A reserved exit,
		/// a pending deport, or a day change in daily mode clears the room type and disconnects.
		/// </summary>
		private bool CheckPartyState()
		{	
			if ( !NetworkHelper.bNetworkOnOff )
			{
				PlayerDataManager.SetGameRoomT( EnumDefine.GameRoomT.None );
				return false;
			}
			
			if ( TcpNetworks.Instance.GetConnectState() != TcpNetworks.ConnectionState.Connected )
			{
				PlayerDataManager.SetGameRoomT( EnumDefine.GameRoomT.None );
				return false;
			}
			
			if ( PlayerDataManager.GetGameRoomT() != EnumDefine.GameRoomT.PARTY ) return false;

			if ( PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.PVP_PRIVATE
				|| PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.GVG )
				return false;
			
			
			PlayerDataManager.GamePlayerInfo me = PlayerDataManager.GetGamePlayerInfoByAccountID( PlayerDataManager.GetAccountID() );
			if ( me != null && me.m_ReserveExitT == EnumDefine.PartyReserveExitT.RESERVE_EXIT ) {
				PlayerDataManager.SetGameRoomT( EnumDefine.GameRoomT.None );
				
				TcpNetworks.Instance.Disconnect( TcpNetworks.ConnectT.Min );
				return false;
			}
			
			if ( PlayerDataManager.GetReserveDeport()) {
				PlayerDataManager.SetGameRoomT( EnumDefine.GameRoomT.None );
				PlayerDataManager.SetReserveDeport(false);
				
				TcpNetworks.Instance.Disconnect( TcpNetworks.ConnectT.Min );
				return false;
			}			
			
			if ( PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.DAILY )
			{
				if ( PlayerDataManager.IsChangeDay() )
				{
					PlayerDataManager.SetGameRoomT( EnumDefine.GameRoomT.None );
					PlayerDataManager.SetChangeDay(false);

					UIHelper.PopupUI_SmallOk( 5206, null ); 
					TcpNetworks.Instance.Disconnect( TcpNetworks.ConnectT.Min );
					return false;
				}
			}
			
			m_BaseBottomMenuUI.SetActive(false);
			
			GameObject objUI = GetWaitRoom_PartyUI();
			objUI.SetActive(true);                    
			
			WaitRoom_PartyUI waitRoom_PartyUI= objUI.GetComponent<WaitRoom_PartyUI>();
			
			// Game mode None is a normal stage party, and the time-attack button is pressed when
			// the stored clear type is TIMEATTACK. Raid, advent and daily go through
			// EnterSpecialDungeon without IsSingle, so RaidModeUI receives RecvMakeRoom.
			if ( (int)PlayerDataManager.GetGameModeT() == (int)EnumDefine.GameModeT.None )
			{
				waitRoom_PartyUI.SetStageID( PlayerDataManager.GetStageID(), true ); 
				waitRoom_PartyUI.SetInitUserSlot();
				if ( PlayerDataManager.GetStageClearT() == EnumDefine.StageClearT.TIMEATTACK )
				{
					waitRoom_PartyUI.PushTimeAttackBtn();
				}
			}
			else if ( PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.RAID )
			{
				EnterSpecialDungeon( PlayerDataManager.GetStageID(), EnumDefine.GameModeT.RAID );
				waitRoom_PartyUI.SetInitUserSlot_Raid();
			}
			else if ( PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.PVP_TEAM )
			{
				waitRoom_PartyUI.SetStageID( PlayerDataManager.GetStageID(), true );
				waitRoom_PartyUI.SetInitUserSlot_PvpTeam();
				
			}
			else if ( PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.ADVENT )
			{
				EnterSpecialDungeon( PlayerDataManager.GetStageID(), EnumDefine.GameModeT.ADVENT );
				waitRoom_PartyUI.SetInitUserSlot_Advent();
			}
			else if ( PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.DAILY )
			{
				EnterSpecialDungeon( PlayerDataManager.GetStageID(), EnumDefine.GameModeT.DAILY );
				waitRoom_PartyUI.SetInitUserSlot_Daily();
			}
			
			int nCurPlayerNum	= PlayerDataManager.GetGamePlayerNum();
			
			WaitRoom_PartyUI.PartyUserInfo userInfo	= new WaitRoom_PartyUI.PartyUserInfo();
			
			int 						hostUid	= 0;
			// Sub heroes are not added as attendees, but any member flagged as host sets hostUid;
			// with several flagged the last one wins, and hostUid stays 0 when none is.
			for ( int i = 0; i < nCurPlayerNum; ++i )
			{
				PlayerDataManager.GamePlayerInfo member = PlayerDataManager.GetGamePlayerInfo(i);
				
				userInfo.accountID		= member.m_AccountId;
				userInfo.jobT			= member.m_JobT;
				userInfo.bShowProfile	= member.m_bShowProfile;
				userInfo.profile		= member.m_ProfilePath;
				userInfo.level			= member.m_Lv;
				userInfo.pvpLevel		= member.m_PvpLevel;
				userInfo.nickName		= member.m_NickName;
				userInfo.isHost			= member.m_bHost;
				userInfo.isReady		= member.m_bReady;
				userInfo.randomBuffId	= member.m_RandomBuffId;
				userInfo.strguildname	= member.m_GuildName;
				userInfo.imark1			= member.m_GuildEmblemLayer1;
				userInfo.imark2			= member.m_GuildEmblemLayer2;
				userInfo.subHero		= (member.m_bSubHero == true) ? 1 : 0 ;

				if ( !member.m_bSubHero ) 
					waitRoom_PartyUI.AttendUser( userInfo );
				
				if ( userInfo.isHost )
				{
					hostUid = userInfo.accountID;
				}							 
			}
			waitRoom_PartyUI.RecvChangeHost(hostUid); 
			
			// Normal and team PvP parties keep own heroes shown; special dungeons hide them
			// together with the lobby map.
			if ( (int)PlayerDataManager.GetGameModeT() == (int)EnumDefine.GameModeT.None )
			{			
				ShowHeros( true );
			}
			else if ( PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.RAID )
			{				
				ShowHeros(false);
				m_LobbyMap.SetActive(false);
			}
			else if ( PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.ADVENT )
			{				
				ShowHeros(false);
				m_LobbyMap.SetActive(false);
			}
			else if ( PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.DAILY )
			{				
				ShowHeros(false);
				m_LobbyMap.SetActive(false);
			}
			else if ( PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.PVP_TEAM )
			{				
				ShowHeros(true);
			}
			
			return true;
		}
		
		// 이전 특수 던전 진입 버튼이 눌렸을때 처리
		public void EnterSpecialDungeon( int stageID, EnumDefine.GameModeT mode, bool IsSingle = false )
		{
			PushSpecialDungeonProcess( stageID, mode, false );			
			
			GameObject raidUI = GetRaidUI();
			RaidModeUI raidModeUI = raidUI.GetComponent<RaidModeUI>();
			raidUI.SetActive(true);
			if ( mode == EnumDefine.GameModeT.RAID )
			{
				RaidData raidData = FileManager.findRaidDataFromId( stageID );
				raidModeUI.ChangeChapter( raidData.Chapter , raidData.Diff );
			}		
			
			if ( IsSingle )
			{
				raidModeUI.SingleMakeRoom( stageID, mode, PlayerDataManager.GetRoomName(), PlayerDataManager.GetRoomID() );
			}
			else
			{
				raidModeUI.RecvMakeRoom( stageID, mode, PlayerDataManager.GetRoomName(), PlayerDataManager.GetRoomID() );
			}
		}
		
		// 카카오 초대 확인
		private void CheckKakoMsgInvite()
		{			
			if ( PlayerDataManager.GetExecArgsType() != "0" ) return;
			
			PlayerDataManager.SetExecArgsType( string.Empty );
			
			EnumDefine.GameModeT newType = ( EnumDefine.GameModeT )( int.Parse( PlayerDataManager.GetExecArgsItem01() ) );									
			int roomId	 = int.Parse( PlayerDataManager.GetExecArgsItem02() );
			int stageID	 = int.Parse( PlayerDataManager.GetExecArgsItem03() );
			string passWd = PlayerDataManager.GetExecArgsItem04();                    
			
			UIHelper.PopupUI_InviteParty(newType, roomId, stageID, passWd );
			
			GameObject objUI = UIManager.GetCommonUI( UIManager.CommonUI.ButtonInviteUI );
			
			if ( objUI != null )
			{
				Button_InviteUI button_InviteUI = objUI.GetComponent<Button_InviteUI>();
				button_InviteUI.SetInfo(newType, roomId, stageID, passWd );				
				
				if ( (int)newType == (int)EnumDefine.GameModeT.None )
				{
					button_InviteUI.PushInviteMissionBtn();
				}
				else if ( newType == EnumDefine.GameModeT.RAID )
				{                       
					button_InviteUI.PushInviteRaidBtn();
				}
				else if ( newType == EnumDefine.GameModeT.PVP_TEAM )
				{				
					button_InviteUI.PushInvitePvpTeamBtn();
				}
				else
				{
					SDebug.Log("Error");				
				}
			}	
		}
		
		// 루비 상점 프리젠트 버튼 보내기
		public void OnEnterPresentRubyMode(ShopData _shopdata)
		{
			// The getter loads the popup on first use; the shop entry is passed on with
			// SetShopDataT.
			m_PopupPresentRubyUI = GetPopupPresentRubyUI();
			m_PopupPresentRubyUI.SetActive(true);
			m_PopupPresentRubyUI.SendMessage("SetShopDataT", _shopdata);	
		}
		
		public void OnExitPresentRubyMode()
		{
		}
		
		/// <summary>
		/// Enters a friend visit. Friend heroes are built if slot 0 is empty, the friend info
		/// screen is initialised with the popup that started the visit, and the friend's job plays
		/// BaseJobIdleIn while the other two fill m_WaitFriendJobTypes in job order. With friend
		/// job 2, jobs 0 and 1 become left and right.
		/// </summary>
		public void OnEnterVisitMode(GameObject objPopup)
		{
			m_BaseBottomMenuUI.SetActive(false);
			m_BaseTopMenuUI.SetActive(false);
			
			if (m_FriendHeros[0] == null)
			{				
				InitFriendHero();				
			}
			
			FriendChange(true);
			
			GameObject objFreindInfoUI = GetFriendInfoUI();
			objFreindInfoUI.SendMessage( "Init", objPopup );
			
			FriendUserInfo.SetJob(FriendUserInfo.GetJob());
			
			int idx = 0;
			for ( int i = 0; i < (int)EnumDefine.JobT.MAX; ++i )
			{
				if ( i == (int)FriendUserInfo.GetJob() )
				{
					m_FriendHeros[(int)FriendUserInfo.GetJob()].ChangeState((int)EnumDefine.GameObjStateT.BaseJobIdleIn);
				}
				else
				{
					m_WaitFriendJobTypes[idx] = (EnumDefine.JobT)(i);
					m_FriendHeros[(int)m_WaitFriendJobTypes[idx]].Look(m_WaitHeroDirs[idx]);
					m_FriendHeros[(int)m_WaitFriendJobTypes[idx]].ChangeState((int)EnumDefine.GameObjStateT.BaseJobIdleOut);
					++idx;
				}
			}
		}

		/// <summary>
		/// Leaves a friend visit: own heroes return, friend heroes are re-posed, own pets are
		/// rebuilt in the dummies (InitMyPets empties them first), set-item effects are switched
		/// off, and the GvG entry states go back to the main UI.
		/// </summary>
		public void OnExitVisitMode()
		{
			if( m_VisitState == eVisitState.FriendSpawn )
			{
				ObjectManagerInUI.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_GameRoomIn");
			}
			SetRollbackCharRot();
			m_BaseTopMenuUI.SetActive(true);			
			FriendChange(false);		
			ResetFriendPos();
			InitMyPets();

			for( int i = 0; i < m_MyHeros.Length; ++i )
			{
				m_MyHeros[i].SetSetItemEff( false );
			}

			if ( m_VisitState == eVisitState.GvGEntryRegist || m_VisitState == eVisitState.GvGEntryReady ) {
				ShowMainUI();
			}
		}
		
		/// <summary>
		/// Poses friend heroes around the player's active job: the others face their slot direction
		/// in BaseJobIdle, and the matching one goes to BasicIdle.
		/// </summary>
		private void ResetFriendPos()
		{
			EnumDefine.JobT currJob = PlayerDataManager.GetActiveJobT();
			int idx = 0;
			for(int i = 0; i < (int)EnumDefine.JobT.MAX; ++i)
			{
				if(i != (int)currJob)
				{
					m_FriendHeros[i].Look(m_WaitHeroDirs[idx]);
					m_FriendHeros[i].ChangeState((int)EnumDefine.GameObjStateT.BaseJobIdle);
					idx+= 1;
				}
				else
				{
					m_FriendHeros[i].ChangeState((int)EnumDefine.GameObjStateT.BasicIdle);
				}
			}
		}
		
		/// <summary>
		/// Which screen started the visit; RequestVisitMode and OnExitVisitMode branch on it.
		/// </summary>
		private eVisitState m_VisitState;
		
		private void SetVisitState(eVisitState state)
		{
			m_VisitState = state;
		}
		
		/// <summary>
		/// Maps the visit state to the name of the screen object that opened the visit, finds it by
		/// name, enters visit mode with it and then hides it. The search only finds active objects,
		/// and visit mode is entered only when the _LobbyScene object exists.
		/// </summary>
		private void RequestVisitMode()
		{
			string path = string.Empty;
			switch(m_VisitState)
			{
			case eVisitState.Friend:
				path = GeneralDefine.m_FriendUI_PrefabName;
				break;
			case eVisitState.Infinity:
				path = "PF_InfinityTower";
				break;
			case eVisitState.PVP:
				path = "PF_PVP_Private";
				break;
			case eVisitState.Team:
				path = "PF_PVP_Team";
				break;
			case eVisitState.Guild:
				path = "PF_GuildUI";
				break;
			case eVisitState.GvGEntryRegist:
				path = "PF_GvGEntry_PopupUI";
				break;				
			case eVisitState.GvGEntryReady:
				path = "PF_GvGRival_PopupUI";
				break;
			case eVisitState.PosAdvent:
				path = "PF_PosAdventUI";
				break;

			case eVisitState.GvGSiegeReady:
				path = "PF_GvG_Siege_ReadyUI";
				break;

			case eVisitState.GvGSiegeProgress:
				path = "PF_GvG_Siege_ProgressUI";
				break;
			
			case eVisitState.FriendSpawn:
			{
					path = "PF_WaitRoom_SingleUI";
					ObjectManagerInUI.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_InventoryOut");
			}
				break;
			}
			
			GameObject obj = GameObject.Find(path);
			GameObject work = GameObject.Find("_LobbyScene");
			if(work != null)
			{
				OnEnterVisitMode(obj);
			}

			
			if(obj != null)
			{
				obj.SetActive(false);
			}
		}
		
		/// <summary>
		/// Leaves visit mode without re-posing: the back entry is removed, the friend info screen
		/// is hidden by name, the top menu returns, and own and friend heroes swap back.
		/// </summary>
		private void FastExitVisitMode()
		{
			UIHelper.BackRemove();
			
			GameObject FriendInfoUI = GameObject.Find("PF_FriendInfoUI");
			if ( FriendInfoUI != null )
			{
				FriendInfoUI.SetActive(false);
			}
			
			m_BaseTopMenuUI.SetActive(true);
			
			
			FriendChange(false);
		}
		
		public void PushFriendDetailStatusBtn()
		{
			SDebug.Log("PushFriendDetailStatusBtn");
		}
		
		public void PushFriendSelectLeftChar()
		{
			SDebug.Log("PushFriendSelectLeftChar");
		}
		
		public void PushFriendSelectRightChar()
		{
			SDebug.Log("PushFriendSelectRightChar");
		}
		
		public void PushFirendCharRotRect()
		{
			
		}
		
		public void PopFirendCharRotRect()
		{		
			
		}
		
		/// <summary>
		/// Boss shown on the raid map, or null when none is; RefreshMon sets it and
		/// DisableCurRaidMon returns it.
		/// </summary>
		private GameObject m_CurRaidMon;
		
		/// <summary>
		/// Raid mode to restore after a preview; None means there is nothing to restore.
		/// </summary>
		private EnumDefine.GameModeT m_PrevRaidGameModeType;
		
		private GameObject[] m_BossMons;
		
		public void CheckAdventQuest()
		{
			SDebug.Log("Active AdventQuest Count : " + PlayerDataManager.CurAdventEventNum() );
		}
		
		public void CheckDailyQuest()
		{
			SDebug.Log("Active DailyQuest Count : " + PlayerDataManager.CurDailyEventNum() );
		}
		
		/// <summary>
		/// Needs m_BaseBottom_TopLeft as the parent and logs an error without it; the buff icon is
		/// shown only while at least one time event is active.
		/// </summary>
		public void CheckTimeEventBuff()
		{
			if ( m_BaseBottom_TopLeft == null )
			{
				Debug.LogError("Error : NotFound BaseBottom's TopLeft For TimeBuffEvent");
				return;
			}
			
			if ( PlayerDataManager.CurTimeEventNum() <= 0 ) return;
			
			UIHelper.LoadPrefabUIEx( m_BaseBottom_TopLeft.transform, ref m_TimeBuffEventUISrc, ref m_TimeBuffEventUI, "UIs/__Basic/__LobbySceneUI/", "PF_Event_Buff", "BasicUI.unity3d" );
			if ( m_TimeBuffEventUI != null ) m_TimeBuffEventUI.SetActive(true);
		}
		
		/// <summary>
		/// Offers the review prompt once. It is skipped in review mode, for the LOCAL service, with
		/// the Android review option off, in local test, or once the write-review value is nonzero.
		/// The level threshold is the Min of the global table entry "RRGR"; the popup key is then
		/// set to Min so IsOpenLobbyPopupUI treats the prompt as a lobby popup.
		/// </summary>
		public void CheckWriteReview()
		{
			if ( GeneralDefine.m_bReviewOn || (int)GeneralDefine.m_ServiceT == (int)EnumDefine.eSERVICE_TYPE.LOCAL) return;
			
			if ( GeneralDefine.m_bUseReviewInAndroid == false ) return;
			
			if ( !DebugForTestUI.IsLocalTest() && PlayerDataManager.GetWriteReview() == 0 )
			{
				GlobalRefData globalRefData = FileManager.findGlobalRefFromId( "RRGR" );
				
				if ( globalRefData != null )
				{					
					EnumDefine.JobT nClass = PlayerDataManager.GetActiveJobT();
					PlayerDataManager.HeroInfo charInfo = PlayerDataManager.GetHeroInfo( nClass );
					
					if ( charInfo.m_Lv >= (int)globalRefData.Min )
					{
						UIHelper.PopupUI_SmallSellEX( ReviewCancel, ReviewOK, 301, true, 473, true, 473, false, (int)globalRefData.Min, (int)globalRefData.Max );
						
						GameObject objSmallSelEX = UIManager.GetCommonUI( UIManager.CommonUI.PopUpSmallSelEX );
						if ( objSmallSelEX.activeSelf )
						{                
							objSmallSelEX.SendMessage("SetKey", PopUpSmallSelEXUI.KeyT.Min);
						}
					}
				}				
			}
		}
		
		/// <summary>
		/// Both answers set the value to 1 so the prompt never returns; OK also opens the store
		/// page for the current market type and reports it to the server.
		/// </summary>
		private void ReviewCancel()
		{	
				PlayerDataManager.SetWriteReview(1);
		}
		
		private void ReviewOK()
		{
			PlayerDataManager.SetWriteReview(1);
			Application.OpenURL( EnumDefine.m_MarketTUpdatePath[(int)GeneralDefine.m_MarketT]);
			HttpSendHelper.Instance.SendMsg_Review(1);
		}
		
		/// <summary>
		/// Shows one of two promotion popups. It requires a live client, a network operator name
		/// equal to a fixed string, a promotion value other than -1 or 3, an active hero level of
		/// at least 10 and at least 30 platform invites. Paying users with value 0 or 1 get event
		/// type 2 unless cancel flag 2 is set; others with value 0 get type 1 unless cancel flag 1
		/// is set.
		/// </summary>
		public void CheckSKPromotion()
		{
			if ( DebugForTestUI.IsLocalTest() ) return;
			
			if ( InitScene.m_RecvNetworkOperationName != "SKTelecom" )
				return;

			if ( PlayerDataManager.GetSKPromotion() == -1 || PlayerDataManager.GetSKPromotion() == 3 ) return;
			
			EnumDefine.JobT nClass = PlayerDataManager.GetActiveJobT();
			PlayerDataManager.HeroInfo charInfo = PlayerDataManager.GetHeroInfo( nClass );
			int nLv = charInfo.m_Lv;
			
			int nFriendCount = PlayerDataManager.GetPlatformInviteNum();
			
			if ( nLv < 10 ) return;
			if ( nFriendCount < 30 ) return;
			
			if ( PlayerDataManager.IsExistPay() )
			{
				if ( PlayerDataManager.GetSKPromotion() == 0 || PlayerDataManager.GetSKPromotion() == 1 ) //캐쉬 구매 이력 여부 0: 없음, 1: 있음
				{
					if ( PopUp_SKTUI.m_CancelSKPromotion2 ) return;
					
					UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_PFSKPromotionUIObj, ref m_SKPromotionUIObj, "UIs/__Basic/", "PF_PopUp_SKT", "BasicUI.unity3d" );
					
					if ( m_SKPromotionUIObj != null )
					{
						m_SKPromotionUIObj.SetActive(true);
						
						// After loading, the popup is reparented under the UI camera and copies
						// local position, scale and layer from the loaded source.
						m_SKPromotionUIObj.transform.parent = m_UICam.transform;
						m_SKPromotionUIObj.transform.localPosition = m_PFSKPromotionUIObj.transform.localPosition;
						m_SKPromotionUIObj.transform.localScale = m_PFSKPromotionUIObj.transform.localScale;
						m_SKPromotionUIObj.layer = m_PFSKPromotionUIObj.layer;
						
						m_SKPromotionUIObj.SetActive(true);
						
						m_SKPromotionUIObj.SendMessage("SetEventType", 2);
					}
					
				}
			}
			else
			{
				if ( PlayerDataManager.GetSKPromotion() == 0 ) //캐쉬 구매 이력 여부 0: 없음, 1: 있음
				{
					if ( PopUp_SKTUI.m_CancelSKPromotion1 ) return;
					
					UIHelper.LoadPrefabUIEx( m_UICam.transform, ref m_PFSKPromotionUIObj, ref m_SKPromotionUIObj, "UIs/__Basic/", "PF_PopUp_SKT", "BasicUI.unity3d" );
					
					if ( m_SKPromotionUIObj != null )
					{
						m_SKPromotionUIObj.SetActive(true);
						
						m_SKPromotionUIObj.transform.parent = m_UICam.transform;
						m_SKPromotionUIObj.transform.localPosition = m_PFSKPromotionUIObj.transform.localPosition;
						m_SKPromotionUIObj.transform.localScale = m_PFSKPromotionUIObj.transform.localScale;
						m_SKPromotionUIObj.layer = m_PFSKPromotionUIObj.layer;
						
						m_SKPromotionUIObj.SetActive(true);
						
						m_SKPromotionUIObj.SendMessage("SetEventType", 1);
					}
				}
			}
		}
		
		/// <summary>
		/// Source and instance of the promotion popup, loaded only by CheckSKPromotion.
		/// </summary>
		private GameObject m_PFSKPromotionUIObj;
		private GameObject m_SKPromotionUIObj;
		
		/// <summary>
		/// Runs every frame from Update and enables the party invite button unless something is
		/// mid-animation: a roulette result, an active gacha, growth, rank-up or mix animations, a
		/// visible evolution popup, an active cinema trigger, or the friend info screen. SetEnable
		/// is sent every frame either way.
		/// </summary>
		private void CheckPartyInviteBtn()
		{
			GameObject obj = UIManager.GetCommonUI(UIManager.CommonUI.ButtonInviteUI);
			if ( obj == null ) return;
			if ( !obj.activeSelf ) return;
			
			
			bool block = false;
			
			if ( !block )
			{
				if ( m_RouletteUI != null && m_RouletteUI.activeSelf )
				{
					RouletteUI rouletteUI = m_RouletteUI.GetComponent<RouletteUI>();
					if ( rouletteUI.IsPlayingAndShowResult() ) 
					{				
						block = true;
					}
				}
			}
			
			if ( !block )
			{
				if ( EtcStageManager.IsGachaActive() ) 
				{
					block = true;			
				}
			}
			
			if ( !block )
			{
				if ( m_Inven_LvGrowthUI != null && m_Inven_LvGrowthUI.activeSelf )
				{
					Inven_LvGrowthUI lvGrowthUI = m_Inven_LvGrowthUI.GetComponent<Inven_LvGrowthUI>();
					if ( lvGrowthUI.IsPlayingAni() ) 
					{				
						block = true;
					}
				}
			}
			
			if ( !block )
			{
				if ( m_Inven_RankUpUI != null && m_Inven_RankUpUI.activeSelf )
				{
					Inven_RankUpUI rankUpUI = m_Inven_RankUpUI.GetComponent<Inven_RankUpUI>();
					if ( rankUpUI.IsPlayingAni() ) 
					{				
						block = true;
					}
				}
			}
			
			if ( !block )
			{
				if ( m_Inven_MixUI != null && m_Inven_MixUI.activeSelf )
				{
					Inven_MixUI mixUI = m_Inven_MixUI.GetComponent<Inven_MixUI>();
					if ( mixUI.IsPlayingAni() ) 
					{				
						block = true;
					}
				}
			}			
			
			if ( !block )
			{
				if ( m_PopUpEvolutionUI != null && m_PopUpEvolutionUI.activeSelf )
				{
					block = true;
				}
			}				

			if ( PlayHelper.IsActiveCinemaTrig() )
			{
				block = true;
			}
			
			// 친구프로필에서도 안보임
			if ( m_FriendInfoUI != null && m_FriendInfoUI.activeSelf )
			{
				block = true;
			}		
			
			
			if ( !block ) 
			{
				obj.SendMessage("SetEnable", true);
			}
			else 
			{
				obj.SendMessage("SetEnable", false);
			}
		}	
		
		/// <summary>
		/// True only in party state with the party wait room visible and the player marked ready.
		/// </summary>
		public bool IsReadyInPartyUI()
		{
			if ( CommonHelper.IsPartyState() )
			{
				if ( m_WaitRoom_PartyUI != null && m_WaitRoom_PartyUI.activeSelf )
				{
					WaitRoom_PartyUI waitRoom_PartyUI= m_WaitRoom_PartyUI.GetComponent<WaitRoom_PartyUI>();
					if(waitRoom_PartyUI.IsReady())
					{
						//결투중 내가 준비 상태면 우편함 못들어가게함(원인불명의 svr 에러때문에 서버와 합의함)
						return true;
					}				
				}
			}
			return false;
		}

		/// <summary>
		/// The rival popup is loaded on first use, then shown and sent Open.
		/// </summary>
		public void PushGuildEntryAttend()
		{
			if( m_PopUpPvPGuildRivalUI == null ) GetPopUpPvPGuildRivalUI();

			m_PopUpPvPGuildRivalUI.SetActive( true );
			m_PopUpPvPGuildRivalUI.SendMessage( "Open" );
		}

		/// <summary>
		/// Hides both maps and shows the pet light, remembering which maps were active; a flag
		/// already true is not overwritten, so a second on call keeps the original state. Off
		/// reactivates only the remembered maps and clears both flags: with the lobby map active
		/// and the raid map hidden, off turns on the lobby map and leaves the raid map alone.
		/// </summary>
		public void SetActivePetLight( bool bActive )
		{			
			if( bActive )
			{
				if( m_LobbyMap != null )
				{		
					if( m_bActiveLobbyMapForPetLight == false )
					{
						m_bActiveLobbyMapForPetLight = m_LobbyMap.activeSelf;
					}			
					
					m_LobbyMap.SetActive( false );
				}

				if( m_RaidMap != null )
				{
					if( m_bActiveRaidMapForPetLight == false )
					{
						m_bActiveRaidMapForPetLight = m_RaidMap.activeSelf;
					}

					m_RaidMap.SetActive( false );
				}
				
				m_PetLightObj.SetActive( true );
			}
			else
			{			
				if( m_LobbyMap != null )
				{		
					if( m_bActiveLobbyMapForPetLight == true )
					{						
						m_LobbyMap.SetActive( m_bActiveLobbyMapForPetLight );
					}

					m_bActiveLobbyMapForPetLight = false;
				}

				if( m_RaidMap != null )
				{		
					if( m_bActiveRaidMapForPetLight == true )
					{
						m_RaidMap.SetActive( m_bActiveRaidMapForPetLight );
					}

					m_bActiveRaidMapForPetLight = false;
				}
				
				m_PetLightObj.SetActive( false );
			}
		}
		
		/// <summary>
		/// Players outside a guild get a confirm popup whose accept action sends PushGuildBtn to
		/// the bottom menu. Guild members close sub-screens; local test sets the siege state to
		/// Progress and opens the menu directly, while a live client requests the siege state for
		/// its guild.
		/// </summary>
		public void PushGvGSiegeBtn()
		{
			if( GuildManager.GetGuildState() != GuildManager.GuildState.JOIN )
			{
				UIHelper.PopupUI_SmallSellEX(delegate() {
					// 길드 시스템으로
					m_BaseBottomMenuUI.SendMessage("PushGuildBtn");
				}, null, 5577, false, 5577, true, 5576, true );
				
				return;
			}
			
			AllHideSubUI();			
			m_BaseBottomMenuUI.SetActive(false);

			if( DebugForTestUI.IsLocalTest() == true )
			{
				GvGSiegeManager.SetState( EnumDefine.GVGSiegeState.Progress );
				GvGSiegeManager.SetStateRemainTime( 6000 );
				ShowGvGSiegeMenuUI();
			}
			else
			{
				HttpSendHelper.Instance.SendMsg_GvGSiegeStateInfo( 1, GuildManager.GetGuildID() );
			}
		}

		/// <summary>
		/// Loads the siege menu if needed, shows it and fills it through SetInfo.
		/// </summary>
		private void ShowGvGSiegeMenuUI()
		{
			GetGvGSiegeMenuUI();
			m_GvGSiegeMenuUI.SetActive( true );

			GvGSiegeMenuUI gvgSiegemenuUI = m_GvGSiegeMenuUI.GetComponent<GvGSiegeMenuUI>();
			gvgSiegemenuUI.SetInfo();
		}
	}
