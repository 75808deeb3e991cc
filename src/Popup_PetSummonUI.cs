/*
 * Shows a pet summon screen with three parts. A scrollable grid lists every summon recipe. A left
 * panel shows the selected pet's job, name and grade stars, plus the required materials as
 * owned/needed counts. A rotatable 3D preview shows the pet. Awake allocates reusable _BaseItem
 * objects that SetSummonPetList and SetLeftInfo refill in place. PushSummon leads to RecvSummon,
 * which updates the inventory, redraws both panels and hands over to a result popup. Child popups
 * receive this object through SetBackupPetSummonUI, and Update drives the preview's drag rotation.
 */
using UnityEngine;

using NetMessages;

public class Popup_PetSummonUI : MonoBehaviour {

	public	UILabel							m_LabelTitle			= null;
	public	UILabel							m_LabelTitleS			= null;

	public	UISprite						m_SprInfoJobT			= null;
	public	UILabel							m_LabelName				= null;
	/// <summary>
	/// Holds one star object per grade slot. SetLeftInfo indexes it from 0 up to
	/// GeneralDefine.m_MaxGrade - 1, so it needs at least that many entries.
	/// </summary>
	public	GameObject[]					m_GradeObj				= null;
	public	GameObject						m_PetGuidePosObj		= null;
	public	UIButton						m_BtnSummon				= null;
	public	UILabel							m_LabelDetailInfo		= null;
	public	UILabel							m_LabelPetSummon		= null;


	/// <summary>
	/// Passed by ref to each LoadPrefabUIEx call in Awake, so all material slots share one source
	/// variable.
	/// </summary>
	private	GameObject						m_InvenItemSrc			= null;
	
	/// <summary>
	/// Its length sizes the three material arrays built in Awake. One inventory item slot is loaded
	/// under each position.
	/// </summary>
	public	GameObject[]					m_MaterialInfoGuidePos	= null;
	public	UILabel[]						m_LabelMaterialInfo		= null;
	
	private	GameObject[]					m_MaterialInfoObj		= null;
	private	InvenItem_UnitUI[]				m_MaterialInfoScript	= null;
	private	_BaseItem[]						m_MaterialBaseItem		= null;




	public	UILabel							m_LabelPetList			= null;


	private	GameObject						m_Item					= null;
	public	GameObject						m_GridObj				= null;
	public	UIScrollView					m_ScrollView			= null;

	/// <summary>
	/// The recipe shown in the left panel. PushSummon, PushShowDetailInfo and RecvSummon all read
	/// it.
	/// </summary>
	private	int								m_SelectPetSummonID		= -1;
	/// <summary>
	/// Holds one reusable item per recipe, indexed like FileManager.GetPetSummonDataList(). It is
	/// sized once in Awake, so SetSummonPetList needs the list to be no longer later.
	/// </summary>
	private	_BaseItem[]						m_SummonPetItems		= null;

	private	_BaseItem						m_SummonPetDetailItem	= null;
	
	private	GameObject						m_PopupPetItemStageListUISrc = null;
	private	GameObject						m_PopupPetItemStageListUI = null;
	
	
	// 펫 회전컨트롤.
	private	GameObject						m_PetObj				= null;
	/// <summary>
	/// The ID and grade used to issue m_PetObj. Both are needed to hand the pet back through
	/// ObjectManager.PayBackPet.
	/// </summary>
	private	int								m_PetObjID				= -1;
	private	int								m_PetObjGrade			= -1;

	/// <summary>
	/// While this is above zero, Update skips the rotation update and PushPetRotRect ignores
	/// presses.
	/// </summary>
	private	float							m_CharRotCoolTime		= 0f;
	private	bool							m_bOnCharRotDrag		= false;
	/// <summary>
	/// The base yaw from which the spring offset is subtracted each frame.
	/// </summary>
	private	float							m_RotYInDragStart		= 0f;
	/// <summary>
	/// The yaw in degrees still to be animated. The spring moves from 0 toward this value as
	/// m_DrgTime rises from 0 to 1.
	/// </summary>
	private	float							m_DrgOffsetX			= 0f;
	private	float							m_DrgDeltaAcumX			= 0f;
	private	float							m_DrgTime				= 0f;
	private	float							m_MousePosXInPush		= 0f;
	private	bool							m_DrgMoveStart			= false;
	/// <summary>
	/// Set when a new preview is issued, so the next UpdateCharDragRot springs the pet back to yaw
	/// 0.
	/// </summary>
	private	bool							m_bRollBackCharRot		= false;


	/// <summary>
	/// The last item passed to PopupPetItemStageListUI, kept so that ReOpenStageListUI can show it
	/// again.
	/// </summary>
	private	_BaseItem						m_BackupItemForStageListUI = null;



	void OnEnable() {
	}

	void OnDisable() {
	}

	
	/// <summary>
	/// Each loop reads Length, so m_GradeObj, the material arrays and m_SummonPetItems must be
	/// non-null by the time this runs.
	/// </summary>
	void OnDestroy() {
		m_LabelTitle				= null;
		m_LabelTitleS				= null;

		m_SprInfoJobT				= null;
		m_LabelName					= null;

		for ( int i = 0; i < m_GradeObj.Length; ++i ) {
			m_GradeObj[i]			= null;
		}
		m_GradeObj					= null;

		m_PetGuidePosObj			= null;

		m_BtnSummon					= null;
		m_LabelDetailInfo			= null;
		m_LabelPetSummon			= null;

		m_InvenItemSrc				= null;

		for ( int i = 0; i < m_MaterialInfoGuidePos.Length; ++i ) {
			m_MaterialInfoGuidePos[i]	= null;
		}
		m_MaterialInfoGuidePos		= null;

		for ( int i = 0; i < m_LabelMaterialInfo.Length; ++i ) {
			m_LabelMaterialInfo[i]	= null;
		}
		m_LabelMaterialInfo			= null;

		for ( int i = 0; i < m_MaterialInfoObj.Length; ++i ) {
			m_MaterialInfoObj[i]	= null;
		}
		m_MaterialInfoObj			= null;

		for ( int i = 0; i < m_MaterialInfoScript.Length; ++i ) {
			m_MaterialInfoScript[i]	= null;
		}
		m_MaterialInfoScript		= null;

		for ( int i = 0; i < m_MaterialBaseItem.Length; ++i ) {
			m_MaterialBaseItem[i]	= null;
		}
		m_MaterialBaseItem			= null;




		m_LabelPetList				= null;


		m_Item						= null;
		m_GridObj					= null;
		m_ScrollView				= null;

		for ( int i = 0; i < m_SummonPetItems.Length; ++i ) {
			m_SummonPetItems[i]		= null;
		}
		m_SummonPetItems			= null;

		m_SummonPetDetailItem		= null;

		m_PopupPetItemStageListUISrc = null;
		m_PopupPetItemStageListUI	= null;

		m_PetObj					= null;
	}
	

	void Awake() {
		UIHelper.ResetUILabelContent( m_LabelTitle );
		UIHelper.ResetUILabelContent( m_LabelTitleS );

		UIHelper.ResetUILabelContent( m_LabelName );
		UIHelper.ResetUILabelContent( m_LabelDetailInfo );
		UIHelper.ResetUILabelContent( m_LabelPetSummon );
		
		UIHelper.ResetUILabelContentArray( m_LabelMaterialInfo );
		
		UIHelper.ResetUILabelContent( m_LabelPetList );




		// Slot i of each material array matches guide position i. m_LabelMaterialInfo may have a
		// different length, and SetLeftInfo checks its bounds separately.
		int				max					= m_MaterialInfoGuidePos.Length;
		m_MaterialInfoObj					= new GameObject[ max ];
		m_MaterialInfoScript				= new InvenItem_UnitUI[ max ];
		m_MaterialBaseItem					= new _BaseItem[ max ];

		for ( int i = 0; i < max; ++i ) {
			m_MaterialBaseItem[ i ]			= new _BaseItem();
		}

		for ( int i = 0; i < max; ++i ) {
			UIHelper.LoadPrefabUIEx( m_MaterialInfoGuidePos[ i ].transform, ref m_InvenItemSrc, ref m_MaterialInfoObj[ i ], "UIs/__Basic/", "PF_Inven_Item", "BasicUI.unity3d" );
			m_MaterialInfoObj[ i ].SetActive( true );
			m_MaterialInfoScript[ i ]		= m_MaterialInfoObj[ i ].GetComponent<InvenItem_UnitUI>();
		}



		// The cell prefab for the recipe grid. It goes to MakeGridNum, and SetSummonPetList
		// instantiates extra cells from it.
		m_Item								= UIManager.LoadOriginalPrefab( UIManager.ResPFT.Min );

		
		m_SummonPetItems					= new _BaseItem[ FileManager.GetPetSummonDataList().Count ];
		
		for ( int i = 0; i < FileManager.GetPetSummonDataList().Count; ++i ) {
			m_SummonPetItems[ i ]			= new _BaseItem();
		}

		m_SummonPetDetailItem				= new _BaseItem();
	}

	/// <summary>
	/// Loads or reuses the stage list popup under the "UI Root/Camera" object. The source and
	/// instance fields are passed by ref, so they persist across calls.
	/// </summary>
	public GameObject PetItemStageListUI() {
		GameObject		cameraObj			= GameObject.Find("UI Root/Camera");
		UIHelper.LoadPrefabUIEx( cameraObj.transform, ref m_PopupPetItemStageListUISrc, ref m_PopupPetItemStageListUI, "UIs/__Basic/__LobbySceneUI/PetUI/", "PF_Popup_PetItemStageListUI", "BasicUI.unity3d" );

		return m_PopupPetItemStageListUI;
	}


	
	/// <summary>
	/// Turns the lobby pet light on. HideUIForStageMove undoes both this and the back-button
	/// registration.
	/// </summary>
	public void SetInfoInit() {
		// 포인터 연결.
		UIHelper.SetObjForBackBtn( null, null, gameObject, "PushBackBtn" );

		GameObject		lobbySceneObj		= GameObject.Find( "_LobbyScene" );
		if (lobbySceneObj != null) {
			lobbySceneObj.SendMessage( "SetActivePetLight", true ); 
		}

	}
	

	/// <summary>
	/// Stores the ID first, then returns without touching the UI if the recipe, its pet item or its
	/// pet data is missing.
	/// </summary>
	public void SetLeftInfo( int petID ) {
		m_SelectPetSummonID					= petID;

		PetSummonData	psdata				= FileManager.findPetSummonDataByID( m_SelectPetSummonID );
		if ( psdata == null ) {
			return;
		}

		ItemData		itemData			= FileManager.findItemFromId( psdata.PetItemID );
		if ( itemData == null ) {
			return;
		}

		PetData			petData				= FileManager.findPetData( (int)itemData.SubType, itemData.Grade );
		if ( petData == null ) {
			return;
		}
		

		

		// The pet's JobT indexes both the atlas name table and the sprite name table.
		UIAtlas			atlas				= UIHelper.LoadAtlas( "UIs/__Basic/", EnumDefine.m_PetJob_AtlasName[ (int)petData.JobT ], "BasicUI.unity3d" );
		m_SprInfoJobT.atlas					= atlas;
		m_SprInfoJobT.spriteName			= EnumDefine.m_PetJob_SpriteName[ (int)petData.JobT ];

		UIHelper.SetContent( m_LabelName, petData.Name );


		for ( int i = 0; i < GeneralDefine.m_MaxGrade; ++i ) {
			m_GradeObj[ i ].SetActive( false );
		}

		// Grades up to 6 light stars 0 through grade-1, so grade 4 shows stars 0 to 3. Above 6,
		// only star grade-1 is lit, so grade 8 shows star 7 alone, if m_MaxGrade allows it.
		for ( int i = 0; i < GeneralDefine.m_MaxGrade; ++i ) {
			// 7성 이하는 pretty ei 가 있을수 없다.
			if ( itemData.Grade > 6 && itemData.Grade - 1 == i ) {
				m_GradeObj[ i ].SetActive( true );
			}
			else if ( itemData.Grade <= 6 && itemData.Grade - 1 >= i ) {
				m_GradeObj[ i ].SetActive( true );
			}
		}



		// 소환재료 표시.
		for ( int i = 0; i < m_MaterialInfoScript.Length; ++i ) {
			m_MaterialInfoScript[ i ].SetEmpty();
		}
		for ( int i = 0; i < m_LabelMaterialInfo.Length; ++i ) {
			m_LabelMaterialInfo[ i ].gameObject.SetActive( false );
		}

		// Becomes false only when a labelled material row shows fewer owned than needed. Materials
		// with unknown item IDs, or beyond the label count, never block the button. ItemNum and
		// ItemInfo are read at the same indices as ItemID.
		bool			bPossibleSummon			= true;
		for ( int i = 0; i < psdata.ItemID.Length; ++i ) {
			// If a recipe lists more materials than there are slots, only the first slots are
			// shown and checked.
			if ( i >= m_MaterialInfoScript.Length ) {
				break;
			}

			int			itemID					= psdata.ItemID[ i ];
			int			needItemNum				= psdata.ItemNum[ i ];
			int			needItemInfo			= psdata.ItemInfo[ i ];

			ItemData	chkItemData				= FileManager.findItemFromId( itemID );
			if ( chkItemData != null ) {
				CommonHelper.SetBaseItembyItemID( itemID, needItemNum, ref m_MaterialBaseItem[ i ] );
				// ExData_1에 item별 추가 정보를 넣어두었으므로....
				m_MaterialBaseItem[ i ].SetExData_1( needItemInfo );
				m_MaterialBaseItem[ i ].SetStackCount( -1 );
				m_MaterialInfoScript[ i ].SetInfo( m_MaterialBaseItem[ i ] );
				m_MaterialInfoScript[ i ].SetInvenDspT( Inven_InventoryUI.DisplayT.MATERIAL_FOR_PETSUMMON );
			}

			if ( i < m_LabelMaterialInfo.Length ) {
				ItemData	findItemData		= FileManager.findItemFromId( itemID );
				if ( findItemData == null ) {
					continue;
				}
				m_LabelMaterialInfo[ i ].gameObject.SetActive( true );

				// For example, owning 3 of 5 needed shows "3/5" in red and disables the summon
				// button.
				int			ownItemNum			= ItemHelper.GetNumInvenItemByItemID( (EnumDefine.ItemT)findItemData.Type, itemID );
				// The shared StringBuilder is cleared by setting its length to zero before each
				// use.
				GeneralDefine.m_SB.Length		= 0;
				GeneralDefine.m_SB.AppendFormat( "{0}/{1}", ownItemNum, needItemNum );
				m_LabelMaterialInfo[ i ].text	= GeneralDefine.m_SB.ToString();

				// 소유 숫자가 필요 숫자보다 적으면 표시를 빨갛게 칠해준다.
				if ( ownItemNum >= needItemNum ) {
					m_LabelMaterialInfo[ i ].color = Color.white;
				}
				else {
					bPossibleSummon				= false;
					m_LabelMaterialInfo[ i ].color = Color.red;
				}
			}
		}

		// The label color copies the button's enabled or disabled color, so the label matches the
		// button state.
		if ( bPossibleSummon ) {
			m_BtnSummon.isEnabled				= true;
			m_LabelPetSummon.color				= m_BtnSummon.defaultColor;
		}
		else {
			m_BtnSummon.isEnabled				= false;
			m_LabelPetSummon.color				= m_BtnSummon.disabledColor;
		}




		// 캐릭터 생성.
		if ( m_PetObj != null ) {
			// Returns the previous preview pet before issuing a new one, so repeated selections
			// leave only one pet issued by this screen.
			ObjectManager.PayBackPet( m_PetObjID, m_PetObjGrade, m_PetObj );
			m_PetObj							= null;
		}

		if ( !ObjectManager.IsLoadedPetSource( petData.ID, petData.Grade ) ) {
			ObjectManager.LoadPetSource( petData.ID, petData.Grade, 1 );
		}

		// UI용인 ObjIndex는 별도로 관리.
		string				petIndex			=  "UI_Pet_" + ObjectManager.GetMonUid().ToString();
		m_PetObj								= ObjectManager.IssuePet( petData.ID, petData.Grade, petIndex ); 
		if ( m_PetObj != null ) {

			// 항상 처음 정면을 바라보도록 한다.
			m_CharRotCoolTime					= 0f;
			m_bRollBackCharRot					= true;


			m_PetObjID							= petData.ID;
			m_PetObjGrade						= petData.Grade;

			// Parenting under m_PetGuidePosObj places the pet at the preview spot, raised by that
			// pet's OffsetY_InUI.
			m_PetObj.transform.parent			= m_PetGuidePosObj.transform;
			m_PetObj.transform.localPosition	= new Vector3( 0.0f, petData.OffsetY_InUI, 0.0f );
			m_PetObj.transform.localRotation	= Quaternion.identity;
			m_PetObj.transform.localScale		= UIHelper.GetPetScaleInUI();

			// 불필요한 요소 제거.
			SpringJoint		joint				= m_PetObj.GetComponent<SpringJoint>();
			joint.spring						= 0f;
			joint.damper						= 0f;
			joint.maxDistance					= 0f;

			_BasePet		basePet				= m_PetObj.GetComponent<_BasePet>();
			// Puts the pet into the in-UI idle state. ReturnInShowDetailInfo sets the same state
			// again later.
			basePet.ChangeState( (int)_BasePet.eFSM_STATE.eFSM_EVENT_S_IDLE_INUI );
		}
	}

	
	/// <summary>
	/// Rebuilds the grid from the full recipe list and flags each cell with whether every known
	/// material is owned in full. It then selects the first shown recipe into the left panel.
	/// </summary>
	public void SetSummonPetList() {
		if ( m_GridObj == null ) {
			return;
		}

		
		// 원리.
		// grid는 숫자 조정을 해주고, item의 수량만큼만 데이터를 일반 대입해주면 된다.

		// 1. 바닥 그리드 속 child 숫자 조정.
		// 모든 펫에 대한 정보를 만들어 놓는다.
		System.Collections.Generic.List<PetSummonData>	list	= FileManager.GetPetSummonDataList();
		int										itemNum			= list.Count;
		UIHelper.MakeGridNum( m_GridObj, itemNum, m_Item );
		
		// 2. 실제 데이터 갯수만큼 빼내서 정보 뿌려주기.
		int										unitNum			= 0;
		for ( int i = 0; i < itemNum; ++ i ) {
			PetSummonData		df 					= list[i];
			
			bool	bPossibleSummon				= true;
			// Unknown material item IDs are ignored. The first material that falls short ends the
			// check for that recipe.
			for ( int j = 0; j < df.ItemID.Length; ++j ) {
				int			itemID					= df.ItemID[ j ];
				int			needItemNum				= df.ItemNum[ j ];

				ItemData	findItemData			= FileManager.findItemFromId( itemID );
				if ( findItemData != null ) {
					int			ownItemNum			= ItemHelper.GetNumInvenItemByItemID( (EnumDefine.ItemT)findItemData.Type, itemID );
					if ( ownItemNum < needItemNum ) {
						bPossibleSummon			= false;
						break;
					}
				}
			}
			


			ItemData			itemData			= FileManager.findItemFromId( df.PetItemID );
			// A recipe whose pet item is missing is skipped without using a grid cell. So unitNum
			// can lag behind i, while m_SummonPetItems[i] stays aligned with the recipe list.
			if ( itemData == null ) {
				continue;
			}
			
			// The recipe ID goes into ExData_1, so each cell's item carries which recipe it stands
			// for.
			CommonHelper.SetBaseItembyItemID( df.PetItemID, 1, ref m_SummonPetItems[ i ] );
			// ExData_1에 소환id를 넣어두었으므로....
			m_SummonPetItems[ i ].SetExData_1( df.ID );
			
			GameObject			unit			= null;
			
			// If MakeGridNum left too few children, a new cell is instantiated from m_Item and
			// parented to the grid.
			if ( unitNum >= m_GridObj.transform.childCount ) {
				SDebug.Log( "ItemNum Error unitNum : " + unitNum + ", childNum : " + m_GridObj.transform.childCount );

				unit					= Instantiate(m_Item, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
				unit.transform.parent	= m_GridObj.transform;
			}
			else {
				unit					= m_GridObj.transform.GetChild( unitNum ).gameObject;
			}
			
			unit.SetActive( true );

			unit.transform.localScale	= new Vector3(1,1,1);

			unit.SendMessage( "SetInvenDspT", Inven_InventoryUI.DisplayT.PETSUMMON_LIST );
			unit.SendMessage( "SetHideLvInfo", true );
			unit.SendMessage( "SetInfo", m_SummonPetItems[ i ] );
			unit.SendMessage( "SetHideSelectedUI", true );
			unit.SendMessage( "SetPossibleSummon", bPossibleSummon );


			// Only the first shown cell updates the left panel. This also sets m_SelectPetSummonID
			// to that recipe's ID.
			if ( unitNum == 0 ) {
				SetLeftInfo( df.ID );
			}
			
			unitNum++;
		}
		
		// Reposition lays out the active cells, then ResetPosition moves the scroll view back to
		// its start.
		m_GridObj.GetComponent<UIGridEx>().Reposition();
		m_ScrollView.ResetPosition();
	}

	void Start() {
		UIHelper.SetLabelContent( m_LabelTitle, 5391 );
		UIHelper.SetLabelContent( m_LabelTitleS, 5391 );
		UIHelper.SetLabelContent( m_LabelDetailInfo, 5392 );
		UIHelper.SetLabelContent( m_LabelPetSummon, 5392, true );
		UIHelper.SetLabelContent( m_LabelPetList, 5393 );

	}
	

	/// <summary>
	/// Returns the preview pet before hiding. HideUIForStageMove alone leaves m_PetObj in place.
	/// </summary>
	public void PushBackBtn() {
		// 캐릭터 제거.
		if ( m_PetObj != null ) {
			ObjectManager.PayBackPet( m_PetObjID, m_PetObjGrade, m_PetObj );
			m_PetObj							= null;
		}


		HideUIForStageMove();
	}


	public void HideUIForStageMove() {
		// 스페셜 팝업에서의 펫 라이트 제거.
		// 원래는 항상 켜져 있는 것이지만 펫에 문제를 발생시키지 않기 위해서 해당 UI에서만 끄도록 함.
		GameObject		lobbySceneObj		= GameObject.Find( "_LobbyScene" );
		if (lobbySceneObj != null) {
			lobbySceneObj.SendMessage( "SetActivePetLight", false ); 
		}


		UIHelper.BackRemove();
		gameObject.SetActive( false );
	}

	
	/// <summary>
	/// Opens the pet info popup for the selected recipe's pet item and deactivates this screen. It
	/// does nothing if the recipe or item is missing or no popup is returned.
	/// </summary>
	public void PushShowDetailInfo() {
		// 상세 정보 보기.
		PetSummonData	findSummonData		=  FileManager.findPetSummonDataByID( m_SelectPetSummonID );
		if ( findSummonData == null ) {
			return;
		}
		ItemData		itemData			= FileManager.findItemFromId( findSummonData.PetItemID );
		if ( itemData == null ) {
			return;
		}

		CommonHelper.SetBaseItembyItemID( findSummonData.PetItemID, 1, ref m_SummonPetDetailItem );

		GameObject		obj					= UIHelper.GetPopUpPetInfoUI();
		if ( obj != null ) {
			obj.SetActive( true );
			
			obj.SendMessage( "SetInfo", m_SummonPetDetailItem );
			obj.SendMessage( "SetRightViewT", Popup_PetInfoUI.RightViewT.Min );
			obj.SendMessage( "SetHideActionBtn" );

			// 한번 off시켰다가 되살아나므로, 본연의 값을 넣어줘야한다.
			obj.SendMessage( "SetBackupPetSummonUI", (object)gameObject );

			gameObject.SetActive( false );
		}
	}


	/// <summary>
	/// Runs when the screen comes back from the detail popup, and puts the preview back into its
	/// in-UI idle state.
	/// </summary>
	public void ReturnInShowDetailInfo() {
		if ( m_PetObj != null ) {
			_BasePet		basePet				= m_PetObj.GetComponent<_BasePet>();
			basePet.ChangeState( (int)_BasePet.eFSM_STATE.eFSM_EVENT_S_IDLE_INUI );
		}
	}
	

	/// <summary>
	/// When pet is null, outItem stays null and the result popup still receives it through SetInfo.
	/// Redrawing the left panel before the list means the list's SetLeftInfo call, on its first
	/// shown recipe, is the one that remains.
	/// </summary>
	public void RecvSummon( int petSummonID, tPetData pet, System.Collections.Generic.List<tUpdateItem>	diitems ) {
		_BaseItem		outItem					= null;
		
		if ( pet != null ) {
			outItem				= new _BaseItem();
			CommonHelper.SetPetItemInfo( pet, ref outItem );
		
			// 서버로부터 갯수 업데이트를 받았지만 현재 세션 내에 전체 아이템 리스트에 일괄 업데이트 해줌.
			PlayerDataManager.AddItem( outItem );
		}
		
		
		if ( diitems != null ) {
			ItemHelper.UpdateItemStackCountbyUidEx( EnumDefine.ItemGroupT.Min, diitems );
		}
		

		// 좌 하단.
		SetLeftInfo( m_SelectPetSummonID );


		// 우측 상단 리스트 갱신.
		SetSummonPetList();

		
		// 인벤 리스트 갱신.
		GameObject		invenIvenUIObj		= GameObject.Find( "PF_Inven_GeneralIvenUI" );
		if ( invenIvenUIObj != null && invenIvenUIObj.activeSelf ) {
			invenIvenUIObj.SendMessage( "SetListInfoRefresh" );
		}



		// 소환 결과 팝업.
		GameObject		obj					= UIHelper.GetPopUpPetSummonResultUI();
		if ( obj != null ) {
			obj.SetActive( true );
			
			obj.SendMessage( "SetResultT", Popup_PetSummonResultUI.ResultT.BYSUMMON );
			obj.SendMessage( "ShowDCPrice", false );

			// 한번 off시켰다가 되살아나므로, 본연의 값을 넣어줘야한다.
			obj.SendMessage( "SetBackupPetSummonUI", (object)gameObject );

			obj.SendMessage( "SetInfo", outItem );

			obj.SendMessage( "ShowInPetSummon" );
			
			gameObject.SetActive( false );
		}
	}

	/// <summary>
	/// In local test mode, Random.Range(0, 2) returns 0 or 1 and picks one of two fixed one-star
	/// pets. That pet goes straight into RecvSummon with no item updates. Otherwise this method
	/// only sends the request.
	/// </summary>
	public void PushSummon() {
		EnumDefine.JobT			activeJobT			= PlayerDataManager.GetActiveJobT();


		if ( DebugForTestUI.IsLocalTest() ) {
			// 로컬 테스트용 1성 펫을 임의로 골라 표시해준다.
			tPetData			newPet		= new tPetData();
			int					randomT		= Random.Range( 0, 2 );
			if ( randomT == 0 ) {
				newPet.pid						= 1;
				newPet.cjcd						= 0;
				newPet.icd						= 200001;
				newPet.g						= 1;
				newPet.slot						= -1;	// 사용 안함.
				newPet.qcd						= 0;	// 사용 안함.
				newPet.exp						= 0;
				newPet.lvl						= 1;
				newPet.lf						= 0;
			}
			else if ( randomT == 1 ) {
				newPet.pid						= 1;
				newPet.cjcd						= 0;
				newPet.icd						= 200009;
				newPet.g						= 1;
				newPet.slot						= -1;	// 사용 안함.
				newPet.qcd						= 0;	// 사용 안함.
				newPet.exp						= 0;
				newPet.lvl						= 1;
				newPet.lf						= 0;
			}

			RecvSummon( m_SelectPetSummonID, newPet, null );
		}
		else {
			// 메시지 통신 요청.
			HttpSendHelper.Instance.SendMsg_SummonPet( activeJobT, m_SelectPetSummonID );
		}
	}

	public void ReOpenStageListUI() {
		PopupPetItemStageListUI( m_BackupItemForStageListUI );
	}

	/// <summary>
	/// Stores baseItem for ReOpenStageListUI and shows the stage list with it. It hands this object
	/// over through SetBackupPetSummonUI, then deactivates.
	/// </summary>
	public void PopupPetItemStageListUI( _BaseItem baseItem ) {
		m_BackupItemForStageListUI				= baseItem;

		GameObject		obj						= PetItemStageListUI();
		obj.SetActive( true );

		obj.SendMessage( "SetInfo", m_BackupItemForStageListUI );
		
		// 한번 off시켰다가 되살아나므로, 본연의 값을 넣어줘야한다.
		obj.SendMessage( "SetBackupPetSummonUI", (object)gameObject );

		gameObject.SetActive( false );
	}


	
	/// <summary>
	/// A drag starts only when a preview exists and there is no cooldown. The yaw at the press
	/// becomes the base, and the drag timers and accumulators reset.
	/// </summary>
	public void PushPetRotRect() {
		if ( m_PetObj != null ) {
			if ( m_CharRotCoolTime > 0f ) {
				return;
			}

			m_bOnCharRotDrag					= true;

			m_MousePosXInPush					= Input.mousePosition.x;
			m_DrgTime							= 0f;
			m_DrgMoveStart						= false;
			m_DrgDeltaAcumX						= 0f;

			Vector3		localAngles				= m_PetObj.transform.localEulerAngles;
			m_RotYInDragStart					= localAngles.y;
		}
	}

	/// <summary>
	/// Ends the drag. A pet in the S in-UI idle state is switched to the E in-UI idle state.
	/// </summary>
	public void PopPetRotRect() {
		if ( m_PetObj != null ) {
			m_bOnCharRotDrag					= false;

			_BasePet		basePet				= m_PetObj.GetComponent<_BasePet>();
			if ( basePet.GetCurState() == (int)_BasePet.eFSM_STATE.eFSM_EVENT_S_IDLE_INUI ) {
				basePet.ChangeState( (int)_BasePet.eFSM_STATE.eFSM_EVENT_E_IDLE_INUI );
			}
		}
	}


	/// <summary>
	/// While dragging, TouchManager's X delta for touch 0 accumulates into m_DrgOffsetX. Each frame
	/// the yaw becomes the base minus SpringLerp(0, offset, 4, m_DrgTime), and m_DrgTime rises by
	/// frame time up to 1. At 1 the current yaw becomes the new base and the accumulators reset.
	/// </summary>
	private	void UpdateCharDragRot() {
		if ( m_bOnCharRotDrag ) {
			float	curMousePosX		= Input.mousePosition.x;
			m_DrgDeltaAcumX				+= TouchManager.GetDeltaPosX(0);
			m_DrgOffsetX				= m_DrgDeltaAcumX;

			if ( m_DrgOffsetX != 0f ) {
				m_DrgMoveStart			= true;
			}
		}
		
		if ( m_PetObj != null &&  m_bRollBackCharRot ) {
			m_bRollBackCharRot			= false;
			m_DrgMoveStart				= true;
			
			Vector3		localAngles		= m_PetObj.transform.localEulerAngles;
			m_RotYInDragStart			= localAngles.y;

			// Takes the shorter way back to 0 degrees. A yaw of 90 gives offset 90, which springs
			// down to 0. A yaw of 300 gives offset -60, which springs up to 360.
			if ( m_RotYInDragStart < 180f ) {
				m_DrgOffsetX			= m_PetObj.transform.localEulerAngles.y;
			}
			else {
				m_DrgOffsetX			= ( 360.0f - m_PetObj.transform.localEulerAngles.y ) * -1.0f;
			}
			
			m_DrgTime					= 0f;
		}


		if ( m_DrgMoveStart ) {
			m_DrgTime						+= Time.deltaTime;

			if ( m_DrgTime > 1f ) {
				m_DrgTime					= 1f;
			}
		}

		if ( m_PetObj != null ) {
			float			spring			= NGUIMath.SpringLerp( 0.0f, m_DrgOffsetX, 4f, m_DrgTime );

			Vector3			localAngles		= m_PetObj.transform.localEulerAngles;
			localAngles.y					= m_RotYInDragStart;
			localAngles.y					-= spring;
			
			m_PetObj.transform.localEulerAngles	= localAngles;

			// 기준 위치 변경.
			if ( m_DrgTime >= 1f ) {
				m_MousePosXInPush			= Input.mousePosition.x;
				m_DrgDeltaAcumX				= 0f;
				
				m_DrgTime					= 0f;
				m_RotYInDragStart			= localAngles.y;
				
				m_DrgMoveStart				= false;
			}
		}
	}

	/// <summary>
	/// Counts the cooldown down and clamps it at zero. The drag and roll-back update runs only once
	/// the cooldown reaches zero.
	/// </summary>
	void Update() {
		m_CharRotCoolTime					-= Time.deltaTime;
		if ( m_CharRotCoolTime < 0f ) {
			m_CharRotCoolTime				= 0f;
		}
		if ( m_CharRotCoolTime <= 0f ) {
			UpdateCharDragRot();
		}
	}
}
