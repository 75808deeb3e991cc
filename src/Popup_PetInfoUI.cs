/*
 * Shows a popup for one pet item. SetInfo fills the job icon, name, lock marker and grade markers
 * from the pet's data, then borrows a 3D pet model from ObjectManager, parents it under a guide
 * object and puts it in a waiting state. Press and release callbacks plus Update drive a drag
 * rotation that eases the model toward the accumulated horizontal drag. Server responses update
 * player data and other UIs; the lift and sell responses then close the popup through PushBackBtn,
 * which hands the model back and either restores a hidden summon UI or turns the lobby pet light
 * off.
 */
using UnityEngine;

using NetMessages;
using InternalPacket;
using PacketDef;

using System.Collections.Generic;

public class Popup_PetInfoUI : MonoBehaviour{
#region public
	/// <summary>
	/// DetailInfo shares value 0 with Min and Max follows as 2, so Min through Max-1 covers the two
	/// views; SetRightViewT acts only on DetailInfo and EvolutionInfo, and any other value changes
	/// nothing.
	/// </summary>
	public enum RightViewT{
		None			= -1,
		Min				= 0,
		DetailInfo		= Min,
		EvolutionInfo	= 1,
		Max,
	}

	public UILabel			m_LabelTitle;
	public UILabel			m_LabelTitleS;

	public UISprite			m_SprInfoJobT;
	
	public UILabel			m_LabelName;
	public GameObject		m_PetGuidePosObj;

	public GameObject		m_LockObj;

	/// <summary>
	/// SetInfo indexes this from 0 up to GeneralDefine.m_MaxGrade - 1, so it needs at least that
	/// many entries.
	/// </summary>
	public GameObject[]		m_GradeObj;
	
	public GameObject		m_RightDetailInfoObj;
	public GameObject		m_RightEvolutionObj;
#endregion
#region private
	private _BaseItem		m_BaseItem;

	/// <summary>
	/// Borrowed from ObjectManager and returned with PayBackPet using the id and grade stored
	/// below, which must match the values it was issued with.
	/// </summary>
	private GameObject		m_PetObj = null;
	
	private	int				m_PetObjID = 0;
	private	int				m_PetObjGrade = 0;
	
	/// <summary>
	/// While positive, Update skips the rotation update and PushPetRotRect refuses to start a drag.
	/// </summary>
	private float			m_CharRotCoolTime = 0.0f;
	private bool	 		m_bOnCharRotDrag = false;
	
	/// <summary>
	/// Base Y angle; each frame the model's angle is this value minus the eased drag offset.
	/// </summary>
	private float	 		m_RotYInDragStart = 0.0f;
	private float			m_DrgOffsetX = 0.0f;
	
	/// <summary>
	/// Sum of touch deltas since the drag began, copied into m_DrgOffsetX as the rotation target.
	/// </summary>
	private float			m_DrgDeltaAcumX = 0.0f;
	/// <summary>
	/// Easing progress, clamped to 1; reaching 1 makes the current angle the new base.
	/// </summary>
	private float			m_DrgTime = 0.0f;
	
	private float			m_MousePosXInPush = 0.0f;
	private bool			m_DrgMoveStart = false;
	/// <summary>
	/// Set when a new model is issued so the next update eases it back to a zero Y angle.
	/// </summary>
	private bool			m_bRollBackCharRot = false;

	/// <summary>
	/// Summon UI hidden while this popup is open; PushBackBtn reactivates it and clears this
	/// reference.
	/// </summary>
	private GameObject 		m_BackupPetSummonUI = null;
#endregion

#region public
	public void SetBackupPetSummonUI(GameObject obj)
	{
		m_BackupPetSummonUI = obj;
	}
#endregion
	
#region MonoBehaviour
#region UNITY_EDITOR
	void OnEnable(){
	}
	void OnDisable(){
	}
#endregion
	void OnDestroy () {
		m_LabelTitle		= null;
		m_LabelTitleS		= null;
		m_SprInfoJobT		= null;
		m_LabelName			= null;
		m_PetGuidePosObj	= null;
		m_LockObj			= null;
		for (int i = 0; i < m_GradeObj.Length; i++) {
			m_GradeObj[i]	= null;
		}
		m_GradeObj			= null;
		m_RightDetailInfoObj 	= null;
		m_RightEvolutionObj = null;
		
		m_PetObj					= null;

		m_BackupPetSummonUI			= null;
	}
	
	void Awake(){
		UIHelper.ResetUILabelContent(m_LabelTitle);
		UIHelper.ResetUILabelContent(m_LabelTitleS);
		
		UIHelper.ResetUILabelContent(m_LabelName);
	}

	void Start () {
		UIHelper.SetLabelContent(m_LabelTitle, 5384, true);
		UIHelper.SetLabelContent(m_LabelTitleS, 5384, true);
	}
#endregion
	
#region class function Utility
	public void SetInfo(_BaseItem baseItem)
	{
		// A null item only logs, leaving whatever was shown before.
		if (baseItem == null)
		{
			SDebug.Log("Error SetInfo In PetUI : BaseItem is NULL");
			return;
		}

        m_BaseItem = baseItem;


        // Registers PushBackBtn on this object as the back-button handler.
        UIHelper.SetObjForBackBtn(null, null, gameObject, "PushBackBtn");

		// The lookup uses the item's subtype and grade; if no data is found the method stops here,
		// after the back-button registration but before any labels or model change.
		PetData currPetData = FileManager.findPetData( (int)m_BaseItem.GetItemSubType(),  m_BaseItem.GetGrade() );
		if (currPetData == null)
		{ return; }

		// Info Job
		UIAtlas atlas = UIHelper.LoadAtlas("UIs/__Basic/", EnumDefine.m_PetJob_AtlasName[ (int)(currPetData.JobT) ], "BasicUI.unity3d");
		m_SprInfoJobT.atlas = atlas;
		m_SprInfoJobT.spriteName = EnumDefine.m_PetJob_SpriteName[ (int)(currPetData.JobT) ];

		// Info Name
		UIHelper.SetContent(m_LabelName, currPetData.Name, false);

		// Info Lock
		if(m_BaseItem.GetItemLockInfo())
			m_LockObj.SetActive(true); 
		else
			m_LockObj.SetActive(false); 

		// Grade
		for (int i=0; i<GeneralDefine.m_MaxGrade; ++i)
		{ m_GradeObj[i].SetActive(false); }
		
		// Grades above 6 light only the marker at grade-1, and lower grades light every marker up
		// to it: grade 3 lights 0, 1 and 2, grade 8 lights only 7, and grade 0 lights none.
		for (int i=0; i<GeneralDefine.m_MaxGrade; ++i)
		{
			if (m_BaseItem.GetGrade() > 6)
			{
				if ( (m_BaseItem.GetGrade()-1) == i)
				{ m_GradeObj[i].SetActive(true);}
			}
			else
			{
				if ( (m_BaseItem.GetGrade()-1) >= i)
				{ m_GradeObj[i].SetActive(true);}
			}
		}
		
		// Character
		if (m_PetObj != null)
		{
			// Returns the previous model first, so repeated calls, such as the one from
			// RecvUpgradeBtn, never hold two models.
			ObjectManager.PayBackPet(m_PetObjID, m_PetObjGrade, m_PetObj);
			m_PetObj = null;
		}
	
		if (ObjectManager.IsLoadedPetSource( currPetData.ID, currPetData.Grade) == false)
		{ 	ObjectManager.LoadPetSource( currPetData.ID, currPetData.Grade, 1);	}
		
		
		// Each issued model gets a distinct name from the next monster uid.
		string tmpPetMdlStaticName = "UI_Pet_" + ObjectManager.GetMonUid();
		
		m_PetObj = ObjectManager.IssuePet( currPetData.ID, currPetData.Grade, tmpPetMdlStaticName);
		if (m_PetObj != null)
		{
			m_CharRotCoolTime	= 0.0f;
			// Zero cooldown and a pending rollback let the next Update ease the new model to face
			// forward.
			m_bRollBackCharRot = true;
			
			m_PetObjID = currPetData.ID;
			m_PetObjGrade = currPetData.Grade;
			
			m_PetObj.transform.parent				= m_PetGuidePosObj.transform;
			m_PetObj.transform.localPosition 		= new Vector3(0, currPetData.OffsetY_InUI, 0);
			m_PetObj.transform.localRotation		= Quaternion.identity;
			m_PetObj.transform.localScale 			= UIHelper.GetPetScaleInUI();
			
			// The issued model must carry a SpringJoint and a _BasePet; its spring, damper and max
			// distance are all zeroed.
			SpringJoint CurSpringJoint	= m_PetObj.GetComponent<SpringJoint>();
			CurSpringJoint.spring		= 0;
			CurSpringJoint.damper		= 0;
			CurSpringJoint.maxDistance 	= 0;
			
			_BasePet petController       = m_PetObj.GetComponent<_BasePet>();
			petController.ChangeState((int)CHARACTER_FSM.FSM_REPAIR_WAIT, null);
		}
		
		//collider 사용을 위해 - 라이트 설정
		GameObject lobbyObj = GameObject.Find("_LobbyScene") ;
		if(lobbyObj != null)
		{
			// Turns the lobby pet light on; PushBackBtn turns it off again when no summon UI is
			// waiting.
			lobbyObj.SendMessage("SetActivePetLight", true);
		}
	}
	
	
	public void RefreshLock()
	{
		if (m_BaseItem.GetItemLockInfo())
		{m_LockObj.SetActive(true);} // Lock ON (아이템 판매, 삭제 금지)
		else
		{m_LockObj.SetActive(false);}
	}
	
	
	public void SetHideActionBtn(){
		if (m_RightDetailInfoObj.activeSelf)
		{ m_RightDetailInfoObj.SendMessage("SetHideActionBtn"); }
	}


	public void SetRightViewT(RightViewT RightViewT)
	{
		if (RightViewT == RightViewT.DetailInfo)
		{
			m_RightDetailInfoObj.SetActive(true);
			m_RightDetailInfoObj.SendMessage("SetInfo", m_BaseItem);
			
			m_RightEvolutionObj.SetActive(false);
		}
		else if (RightViewT == RightViewT.EvolutionInfo)
		{
			m_RightDetailInfoObj.SetActive(false);
			
			m_RightEvolutionObj.SetActive(true);
			m_RightEvolutionObj.SendMessage("SetInfo", m_BaseItem);
		}
	}
	
	
	/// <summary>
	/// Starting a drag records the current Y angle as the base and resets the accumulated delta and
	/// timer; it is ignored without a model or during cooldown.
	/// </summary>
	public void PushPetRotRect(){
		if (m_PetObj != null)
		{
			if (m_CharRotCoolTime > 0.0f)
			{ return; }

			m_bOnCharRotDrag = true;
			
			m_MousePosXInPush = Input.mousePosition.x;
			m_DrgTime = 0.0f;
			m_DrgMoveStart = false;
			
			m_DrgDeltaAcumX = 0;
			
			Vector3 currRotEuler = m_PetObj.transform.localEulerAngles;
			m_RotYInDragStart = currRotEuler.y;
		}
	}
	
	
	/// <summary>
	/// Stops delta accumulation, but easing continues in UpdateCharDragRot; a pet still in
	/// FSM_REPAIR_WAIT moves on to FSM_REPAIR.
	/// </summary>
	public void PopPetRotRect(){
		if (m_PetObj != null)
		{
			m_bOnCharRotDrag = false;
			
			_BasePet petController       = m_PetObj.GetComponent<_BasePet>();
			if (petController.GetCurState() == (int)CHARACTER_FSM.FSM_REPAIR_WAIT)
			{
				petController.ChangeState((int)CHARACTER_FSM.FSM_REPAIR, null);
			}
		}
	}
	
	
	/// <summary>
	/// Order matters: the model is returned and the back registration removed before this object is
	/// hidden and the summon UI, if any, is shown again and told ReturnInShowDetailInfo.
	/// </summary>
	public void PushBackBtn(){

		if (m_PetObj != null)
		{
			ObjectManager.PayBackPet(m_PetObjID, m_PetObjGrade, m_PetObj);
			m_PetObj = null;
		}
		
		UIHelper.BackRemove();
		
		gameObject.SetActive(false);
		
		if (m_BackupPetSummonUI == null) 
		{
			//Collider 사용을 위해 - 라이트 설정
			GameObject lobbyObj = GameObject.Find("_LobbyScene") ;
			if(lobbyObj != null)
			{
				lobbyObj.SendMessage("SetActivePetLight", false);
			}
		}
		else
		{
			m_BackupPetSummonUI.SetActive(true);
			m_BackupPetSummonUI.SendMessage("ReturnInShowDetailInfo");
			m_BackupPetSummonUI = null;
		}
	}


	
	void UpdateCharDragRot(){
		if (m_bOnCharRotDrag)
		{
			float mousePosX = Input.mousePosition.x;
			
			// Only touch index 0 is read.
			m_DrgDeltaAcumX += TouchManager.GetDeltaPosX(0);
			m_DrgOffsetX = m_DrgDeltaAcumX;
			
			if (m_DrgOffsetX != 0.0f)
			{ m_DrgMoveStart = true; }
		}


		
		// Rollback picks the offset that brings the angle back to 0 by the shorter way: from 30
		// the offset is 30, giving 30 - 30 = 0; from 300 it is -(360 - 300) = -60, giving 300 + 60
		// = 360, which equals 0.
		if ( (m_PetObj != null) && (m_bRollBackCharRot) )
		{
			m_bRollBackCharRot = false;
			m_DrgMoveStart = true;
			
			Vector3 currRotEuler = m_PetObj.transform.localEulerAngles;
			m_RotYInDragStart = currRotEuler.y;
			
			if(m_RotYInDragStart < 180) {
				m_DrgOffsetX = m_PetObj.transform.localEulerAngles.y;
			} else {
				m_DrgOffsetX = (360 - m_PetObj.transform.localEulerAngles.y) * (-1);
			}
			
			m_DrgTime = 0.0f;
		}
		
		if (m_DrgMoveStart)
		{
			// The timer only advances once movement has started, and is capped at 1.
			m_DrgTime += (Time.deltaTime);
			
			if (m_DrgTime > 1.0f)
			{ m_DrgTime = 1.0f; }
		}
		
		if (m_PetObj != null)
		{
			// SpringLerp eases from 0 toward the target offset as m_DrgTime grows.
			float dragDeltaFinal = NGUIMath.SpringLerp(0.0f, m_DrgOffsetX, 4, m_DrgTime);
			
			Vector3 currRotEuler = m_PetObj.transform.localEulerAngles;
			currRotEuler.y = m_RotYInDragStart;
			currRotEuler.y -= dragDeltaFinal;
			m_PetObj.transform.localEulerAngles = currRotEuler;
			
			// At the end of an easing cycle the reached angle becomes the new base and the
			// accumulator and timer reset, so a continuing drag starts a fresh cycle.
			if (m_DrgTime >= 1.0f)
			{
				m_MousePosXInPush = Input.mousePosition.x;
				m_DrgDeltaAcumX = 0.0f;
				m_DrgTime = 0.0f;
				
				m_RotYInDragStart = currRotEuler.y;
				
				m_DrgMoveStart = false;
			}
		}
		
	}
#endregion
	
#region SC RESPONSE
	public void RecvLift(EnumDefine.JobT jobT, int liftItemID) {
		
		// Without hero info for the job the method returns without closing the popup.
		PlayerDataManager.HeroInfo ownerHeroInfo = PlayerDataManager.GetHeroInfo(jobT);
		if (ownerHeroInfo == null)
		{
            SDebug.Log("Error RecvEquip jobT : " + jobT);
			return;
		}
		
		// The pet is lifted only if it is found in the pet group; the inventories and lobby pets
		// are refreshed either way before the popup closes.
		_BaseItem liftPetItem = PlayerDataManager.GetItem(EnumDefine.ItemGroupT.Pet, liftItemID, false);
		if (liftPetItem != null)
		{
			ItemHelper.LiftPet(jobT, 
						liftPetItem);
		}
		
		GameObject invenObj = UIHelper.GetInven_PetUI();
		if (invenObj != null)
		{
			invenObj.SetActive(true);
			invenObj.SendMessage("SetInfo");
		}
		
		GameObject invenGeneralObj = UIHelper.GetInven_GeneralInvenUI();
		if (invenGeneralObj != null)
		{ invenGeneralObj.SendMessage("SetListInfo", Inven_InventoryUI.DisplayT.PET); }
			
		// Update tavern
		GameObject lobbyObj = GameObject.Find("_LobbyScene");
		if(lobbyObj != null)
			lobbyObj.SendMessage("InitMyPets");
		
		PushBackBtn();
	}
	
	// 아이템 잠그기 / 풀기
	public void RecvItemLock(NetMessages.LockItemAns lockdata) {
		// Only a lockflag of 1 locks; any other value unlocks.
		bool bLock = false;
		if (lockdata.lockflag == 1)
			bLock = true;
		else
			bLock = false;

		m_BaseItem.SetItemLockInfo(bLock); // 서버답변으로

		RefreshLock();
		
		return;
	}

	/// <summary>
	/// For each uid in the Pet group, gold is set to amount (the same absolute value each time),
	/// then the item is removed when count is 0, otherwise its stack count is set to count. Other
	/// groups or an empty list change nothing but still close the popup.
	/// </summary>
	public void RecvSellItem(EnumDefine.ItemGroupT itemGroupT, 
						int[] uidList,  
						int amount,
		                int count = 0) {
    	foreach(int uid in uidList)
    	{
			if (itemGroupT == EnumDefine.ItemGroupT.Pet)
			{
				// GOLD
                PlayerDataManager.SetGold(amount);
					
				// ITEM
				if(count == 0) {
					ItemHelper.RemoveItem(itemGroupT, uid);
				} else {
					ItemHelper.UpdateItemStackCountbyUid(itemGroupT, uid, count);
				}
				
				GameObject invenGeneralObj = UIHelper.GetInven_GeneralInvenUI();
				if (invenGeneralObj != null)
				{ invenGeneralObj.SendMessage("SetListInfo", Inven_InventoryUI.DisplayT.PET); }
			}
		}
		PushBackBtn();
	}
	
	/// <summary>
	/// Sets gold, updates the stack counts of diitems, and resets the pet to level 1 with 0 exp at
	/// the new grade before redrawing this popup in the evolution view.
	/// </summary>
	public void RecvUpgradeBtn(int uid, int grade, int gold, List<tUpdateItem> diitems) {

		PlayerDataManager.SetGold(gold);
		if(diitems!=null)
			ItemHelper.UpdateItemStackCountbyUidEx(EnumDefine.ItemGroupT.Min, diitems);
		
		_BaseItem petItem = PlayerDataManager.GetItem(EnumDefine.ItemGroupT.Pet, uid, true);
		if(petItem != null) {
			
			petItem.SetLevel(1);
			petItem.SetExp(0);
			petItem.SetGrade(grade);
			petItem.SetLastInfo(false);
			
			// Set rightUi Info
			SetInfo(petItem);		
			
			SetRightViewT(RightViewT.EvolutionInfo);
		}
		
		GameObject popUIPetMain = GameObject.Find ("PF_Pet_MainUI");
		if(popUIPetMain != null && popUIPetMain.activeSelf)
		{
			popUIPetMain.SendMessage("SetInfo");	
		}
		
		GameObject popUIInevnGeneral = GameObject.Find ("PF_Inven_GeneralIvenUI");
		if(popUIInevnGeneral != null && popUIInevnGeneral.activeSelf)
		{
			popUIInevnGeneral.SendMessage("SetListInfoRefresh");
		}

		// Update pets on tavern GUI
		GameObject LobbyObj = GameObject.Find("_LobbyScene") ;
		if(LobbyObj != null)
			LobbyObj.SendMessage("InitMyPets");
			
		{
			// The result popup is given this object so it can return to it, and this popup is
			// hidden only when both that popup and the pet item exist.
			GameObject tmpAniCastingObj = UIHelper.GetPopUpPetSummonResultUI();
			if(tmpAniCastingObj != null && petItem != null)
			{
				tmpAniCastingObj.SetActive(true);
				tmpAniCastingObj.SendMessage("SetResultT", Popup_PetSummonResultUI.ResultT.BYEVOLUTION);
				tmpAniCastingObj.SendMessage("ShowDCPrice", false);
				
				tmpAniCastingObj.SendMessage("SetBackupPetUpgradeUI", gameObject);
				
				tmpAniCastingObj.SendMessage("SetInfo", petItem);
				tmpAniCastingObj.SendMessage("ShowInPetSummon");
				
				gameObject.SetActive(false);
			}
		}
	}
#endregion
	
#region OnMessage
	/// <summary>
	/// Puts the model back into FSM_REPAIR_WAIT; ReActiveOn does the same.
	/// </summary>
	public void ReturnInShowPetUpgrade(){
		if (m_PetObj != null)
		{
			_BasePet petController       = m_PetObj.GetComponent<_BasePet>();
			petController.ChangeState((int)CHARACTER_FSM.FSM_REPAIR_WAIT, null);
		}
	}
	
	public void ReActiveOn(){
		ReturnInShowPetUpgrade();
	}
#endregion
	
	// Update is called once per frame
	void Update () {
		
		// The cooldown counts down and is clamped at zero; the drag rotation runs only once it
		// reaches zero.
		m_CharRotCoolTime -= Time.deltaTime;
		if (m_CharRotCoolTime < 0.0f)
		{ m_CharRotCoolTime = 0.0f; }
		
		// DRAG-UPDATE
		if (m_CharRotCoolTime <= 0.0f)
		{ UpdateCharDragRot();	}
	}
}
