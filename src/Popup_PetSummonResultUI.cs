/*
 * Shows the result popup for a pet or item gained from the shop, mail, evolution or summoning.
 * SetItemList drops entries whose dsc is below 1 and shows the first one through ShowItem and
 * SetInfo, which sets the name, places a pooled pet model or an inventory item icon, and hides the
 * grade images and buttons. OnResult or ShowInPetSummon then runs ResultAni_Start, which plays the
 * flash, reveals the grade images one by one and finally shows either the OK button or the add-buy
 * panel. PushOKBtn returns the pet to the pool, restores the stored UIs and hides the popup.
 * PushAddBuyBtn checks inventory space and currency before sending another gacha purchase.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Popup_PetSummonResultUI : MonoBehaviour {
	/// <summary>
	/// Init is called from both Awake and SetInfo, so this flag keeps the item prefab from being
	/// loaded twice. It also means the prefab exists even when SetInfo runs before the object has
	/// woken.
	/// </summary>
	private bool m_bInit = false;

	/// <summary>
	/// Holds only entries with dsc of at least 1. SetItemList resets m_CurItemIndex to 0, and that
	/// index selects the entry ShowItem displays.
	/// </summary>
	private List<NetMessages.tItemData> m_RecvItems = new List<NetMessages.tItemData>();
	private int m_CurItemIndex = 0;
	private _BaseItem m_CurBaseItem = null;

	/// <summary>
	/// Set by SetShopID and cleared by PushOKBtn. The add-buy panel appears only when this is
	/// non-null and m_bShowDCPrice is true.
	/// </summary>
	private ShopData m_ShopData = null;

	public GameObject m_FlashEffObj = null;
	public GameObject m_CenterEffectObj = null;
	public UILabel m_LabelName = null;
	/// <summary>
	/// These three arrays are indexed by grade minus 1 and looped up to GeneralDefine.m_MaxGrade,
	/// so each needs at least that many elements.
	/// </summary>
	public GameObject[] m_GradeImg = null;
	public Animation[] m_GradeAnimations = null;
	public GameObject[] m_GradeImg_Static = null;

	private GameObject m_InvenItemSrc = null;
	public GameObject m_PetItemGuidePos = null;
	private GameObject m_PetItemObj = null;		
	private InvenItem_UnitUI m_PetItemScript = null;

	public GameObject m_PetGuidePosObj = null;
	private GameObject m_PetObj = null;			
	/// <summary>
	/// Remembers the ID and grade the pooled pet was issued with, so PayBackPet returns it under
	/// the same key.
	/// </summary>
	private int m_PetObjID = 0;
	private int m_PetObjGrade = 1;

	public GameObject m_OKBtnObj = null;	
	public UILabel m_LabelOK = null;

	public GameObject m_AddBuyObj = null;
	public GameObject m_AddTipObj = null;
	public UILabel m_LabelAddTip = null;
	public UILabel m_LabelAddBuy = null;
	public UILabel m_LabelAddOK = null;
	public UISprite m_SprPriceInAddBuy = null;

	/// <summary>
	/// PushOKBtn reactivates each stored UI, sends it a message and then clears the field, so each
	/// one is restored once.
	/// </summary>
	private GameObject m_BackupPetSummonUI = null;
	private GameObject m_BackupPetUpgradeUI = null;

	private GachaTrig_002 m_GachaTrigPet = null;

	/// <summary>
	/// Records which inventory group ran out, so the GoInvenUI callbacks open that same group.
	/// </summary>
	private EnumDefine.ItemGroupT m_LackInvenGroupT = EnumDefine.ItemGroupT.None;
	private bool m_bShowDCPrice = false;
	/// <summary>
	/// When true, PushOKBtn turns the lobby pet light off again and resets this flag.
	/// </summary>
	private bool m_bOffPetLightInClose = false;

	
	#region GRADE_EFFECT
	private string m_GradeAniName = "Ani_UI_Scale";
	#endregion

	/// <summary>
	/// Only BYSHOP, BYMAIL, BYEVOLUTION and BYSUMMON make the result coroutine run the mission
	/// check.
	/// </summary>
	public enum ResultT : int
	{
		None = -1,
		Min = 0,
		BYSHOP = 1,
		BYMAIL = 2,
		BYEVOLUTION = 3,		// 펫 진화..
		BYSUMMON = 4,			// 펫 소환..
		BYVIEWMODE = 5,
		Max = 6
	}

	private ResultT m_ResultT = ResultT.None;
	
	#region CallFunc
	public void SetBackupPetSummonUI(GameObject obj)
	{
		m_BackupPetSummonUI = obj;
	}

	public void SetBackupPetUpgradeUI(GameObject obj)
	{
		m_BackupPetUpgradeUI = obj;
	}

	public void SetGachaTrigPet(GachaTrig_002 trig)
	{
		m_GachaTrigPet = trig;
	}

	public void ShowDCPrice(bool bShow)
	{
		m_bShowDCPrice = bShow;
	}

	public void SetOffPetLightInClose(bool bOff)
	{
		m_bOffPetLightInClose = bOff;
	}
	#endregion

	#region INFOFUNC
	void OnEnable()
	{
	}

	void OnDisable()
	{

	}

	public void SetResultT(ResultT resultT)
	{
		m_ResultT = resultT;
	}
	#endregion

	void OnDestroy()
	{
		for(int i=0; i< m_RecvItems.Count; i++)
		{
			m_RecvItems[i] = null;
		}
		m_RecvItems.Clear();
		m_RecvItems = null;

		m_FlashEffObj = null;
		m_CenterEffectObj = null;
		m_LabelName = null;

		for(int i=0; i<m_GradeImg.Length; i++)
		{
			m_GradeImg[i] = null;
		}
		m_GradeImg = null;

		for(int i=0; i<m_GradeAnimations.Length; i++)
		{
			m_GradeAnimations[i] = null;
		}
		m_GradeAnimations = null;

		for(int i=0; i<m_GradeImg_Static.Length; i++)
		{
			m_GradeImg_Static[i] = null;
		}
		m_GradeImg_Static = null;

		m_InvenItemSrc = null;
		m_PetItemGuidePos = null;
		m_PetItemObj = null;
		m_PetItemScript = null;

		m_PetGuidePosObj = null;
		m_PetObj = null;

		m_OKBtnObj = null;
		m_LabelOK = null;

		m_AddBuyObj = null;
		m_AddTipObj = null;
		m_LabelAddTip = null;
		m_LabelAddBuy = null;
		m_LabelAddOK = null;
		m_SprPriceInAddBuy = null;

		m_BackupPetSummonUI = null;
		m_BackupPetUpgradeUI = null;

		m_GachaTrigPet = null;
	}

	#region Init
	private void Init()
	{
		if(m_bInit == true)
			return;

		m_bInit = true;

		UIHelper.ResetUILabelContent(m_LabelName);
		UIHelper.ResetUILabelContent(m_LabelOK);
		UIHelper.ResetUILabelContent(m_LabelAddTip);
		UIHelper.ResetUILabelContent(m_LabelAddBuy);
		UIHelper.ResetUILabelContent(m_LabelAddOK);

		// Fills m_InvenItemSrc and m_PetItemObj by ref under the guide position; SetInfo shows
		// this object for results that are not pets.
		UIHelper.LoadPrefabUIEx(m_PetItemGuidePos.transform, ref m_InvenItemSrc, ref m_PetItemObj, "UIs/__Basic/", "PF_Inven_Item", "BasicUI.unity3d", true);
		m_PetItemObj.SetActive(true);
		m_PetItemScript = m_PetItemObj.GetComponent<InvenItem_UnitUI>();
	}

	void Awake()
	{
		Init();
	}

	// Use this for initialization
	void Start () {
		// The button and tip labels take their text from text-table ids.
		UIHelper.SetContent(m_LabelOK, 301);
		UIHelper.SetContent(m_LabelAddTip, 5424);
		UIHelper.SetContent(m_LabelAddOK, 301);
	}
	#endregion

	public List<NetMessages.tItemData> GetRewardItemList()
	{
		return m_RecvItems;
	}

	/// <summary>
	/// Returns the list count, or falls back to 1 when the list is null but a current item is set.
	/// </summary>
	public int GetRecvItemNum()
	{
		int rewardCount = 0;

		if(m_RecvItems != null)
			rewardCount = m_RecvItems.Count;
		else if(m_CurBaseItem != null)
			rewardCount = 1;

		return rewardCount;
	}

	public _BaseItem GetCurBaseItem()
	{
		return m_CurBaseItem;
	}

	/// <summary>
	/// For example, entries with dsc values 2, 0 and 1 keep the 2 and the 1, and the dsc-2 entry is
	/// shown. If every entry is dropped, nothing is shown and the previous display stays.
	/// </summary>
	public void SetItemList(List<NetMessages.tItemData> items)
	{
		m_RecvItems.Clear();

		for(int i=0; i<items.Count; i++)
		{
			if(items[i].dsc < 1)
				continue;

			m_RecvItems.Add(items[i]);
		}
		
		m_CurItemIndex = 0;

		if(m_CurItemIndex < m_RecvItems.Count)
			ShowItem();
	}

	/// <summary>
	/// Builds a fresh item from the current entry, with its stack count taken from dsc and the new
	/// mark cleared.
	/// </summary>
	private void ShowItem()
	{
		_BaseItem _item = new _BaseItem();
		CommonHelper.SetBaseItemInfo(m_RecvItems[m_CurItemIndex], ref _item);
		_item.SetNewMark(false);
		_item.SetStackCount(m_RecvItems[m_CurItemIndex].dsc);
		SetInfo(_item);
	}

	public void SetInfo(_BaseItem baseItem)
	{
		Init();

		if(baseItem == null)
		{
			SDebug.Log("Error SetInfo In PetUI : BaseItem is NULL");
			return;
		}

		// The current item is replaced before the pet-data lookup, so a missing PetData returns
		// with the new item stored but the old display left on screen.
		m_CurBaseItem = baseItem;
		
		EnumDefine.ItemT itemT = m_CurBaseItem.GetItemType();

		PetData petData = null;
		if(itemT == EnumDefine.ItemT.Pet)
		{
			petData = FileManager.findPetData((int)m_CurBaseItem.GetItemSubType(), m_CurBaseItem.GetGrade());
			if(petData == null)
				return;
		}		

		// Turns the lobby pet light on. It goes off again only through PushOKBtn when
		// m_bOffPetLightInClose is set.
		GameObject lobbySceneObj = GameObject.Find("_LobbyScene");
		if(lobbySceneObj != null)
		{
			lobbySceneObj.SendMessage("SetActivePetLight", true);
		}

		string strName = string.Empty;
		if(itemT == EnumDefine.ItemT.Pet)
		{
			TextData textData = FileManager.findTextDataFromId(petData.Name);
			if(textData != null)
				strName = textData.name;

			m_LabelName.text = strName;	
		}
		else
		{
			ItemRefData itemRefData = FileManager.findItemRefFromId(m_CurBaseItem.GetRefID());
			if(itemRefData != null)
				strName = itemRefData.Name;

			m_LabelName.text = strName;
		}

		
		
		// Hides every grade image; ResultAni_Start switches the right ones back on.
		for(int i=0; i<GeneralDefine.m_MaxGrade; i++)
		{
			m_GradeImg[i].SetActive(false);
			m_GradeImg_Static[i].SetActive(false);
		}

		// Returns any previous model to the pool first, so repeated SetInfo calls do not keep old
		// pets issued.
		if(m_PetObj != null)
		{
			ObjectManager.PayBackPet(m_PetObjID, m_PetObjGrade, m_PetObj);
			m_PetObj = null;
		}

		if(m_CurBaseItem.GetItemType() == EnumDefine.ItemT.Pet)
		{
			m_CenterEffectObj.SetActive(true);
			m_PetItemObj.SetActive(false);

			// The pet source must be loaded before IssuePet can hand out a model.
			if(ObjectManager.IsLoadedPetSource(petData.ID, petData.Grade) == false)
				ObjectManager.LoadPetSource(petData.ID, (int)petData.Grade, 1);

			// GetMonUid makes each issued UI pet name distinct.
			string petName = "UI_Pet_" + ObjectManager.GetMonUid().ToString();
			m_PetObj = ObjectManager.IssuePet(petData.ID, petData.Grade, petName);
			if(m_PetObj != null)
			{
				m_PetObjID = petData.ID;
				m_PetObjGrade = petData.Grade;
				m_PetObj.transform.parent = m_PetGuidePosObj.transform;
				m_PetObj.transform.localPosition = new Vector3(0, petData.OffsetY_InUI, 0);
				m_PetObj.transform.localRotation = Quaternion.identity;
				m_PetObj.transform.localScale = UIHelper.GetPetScaleInUI();

				// Zeroing spring, damper and max distance makes the joint apply no force, so the
				// model stays where it was placed.
				SpringJoint _spring = m_PetObj.GetComponent<SpringJoint>();
				_spring.spring = 0.0f;
				_spring.damper = 0.0f;
				_spring.maxDistance = 0.0f;

				_BasePet _pet = m_PetObj.GetComponent<_BasePet>();
				_pet.ChangeState(_BasePet.STATE.UI_IDLE);
			}
		}
		else
		{
			m_CenterEffectObj.SetActive(false);
			m_PetItemObj.SetActive(true);
			m_PetItemScript.SetInfo(m_CurBaseItem);
			m_PetItemScript.SetPushPossible(false);
		}

		// Both buttons stay hidden until the result coroutine finishes.
		m_OKBtnObj.SetActive(false);
		m_AddBuyObj.SetActive(false);
	}

	public void ShowInPetSummon()
	{
		StartCoroutine(ResultAni_Start());
	}

	// OnResult
	public void OnResult()
	{
		StartCoroutine(ResultAni_Start());
	}

	/// <summary>
	/// For a grade-3 pet on the per-grade path, the timing is a 0.5s pause, then images 0 to 2
	/// appearing 0.2s apart, then another 0.5s before the buttons, about 1.6s in all.
	/// </summary>
	IEnumerator ResultAni_Start()
	{
		SndManager.PlaySnd(SndDefine.Popup_Pet_UIEntrance);

		// Turning the flash object off and on again restarts its effect even if it was already
		// active.
		m_FlashEffObj.SetActive(false);
		m_FlashEffObj.SetActive(true);

		if(m_PetObj != null)
		{
			_BasePet _pet = m_PetObj.GetComponent<_BasePet>();
			_pet.ChangeState(_BasePet.STATE.EVOLUTION);
		}

		yield return new WaitForSeconds(0.5f);
		
		// 진화, 소환, 상점, 우편함에서 획득시에 체크한다
		if(m_CurBaseItem != null)
		{
			if(m_ResultT == ResultT.BYSHOP || 
				m_ResultT == ResultT.BYMAIL || 
				m_ResultT == ResultT.BYEVOLUTION || 
				m_ResultT == ResultT.BYSUMMON) {
				CommonHelper.CheckItemForMission(m_CurBaseItem);
			}
		}
		
		m_FlashEffObj.SetActive(false);

		if( m_CurBaseItem.GetItemType() == EnumDefine.ItemT.Pet )
		{
			int grade = m_CurBaseItem.GetGrade();
				
			#region GRADE_EFFECT_BY_GRADE
			// Above grade 6 only one image lights up; for example, grade 7 lights index 6. At
			// grade 6 or below, every image up to grade minus 1 lights in turn and the rest are
			// hidden.
			if(grade > 6)
			{
				m_GradeImg[m_CurBaseItem.GetGrade()-1].SetActive(true);
				m_GradeAnimations[m_CurBaseItem.GetGrade()-1].Play(m_GradeAniName);
				yield return new WaitForSeconds(0.2f);
			}
			else
			{
				for(int i=0; i<GeneralDefine.m_MaxGrade; i++)
				{
					if(m_CurBaseItem.GetGrade()-1 >= i)
					{
						m_GradeImg[i].SetActive(true);
						m_GradeAnimations[i].Play(m_GradeAniName);

						yield return new WaitForSeconds(0.2f);
					}
					else
					{
						m_GradeImg[i].SetActive(false);
					}
				}
			}
			#endregion

			yield return new WaitForSeconds(0.5f);
		}


		// Replaces the OK button with the add-buy panel, which offers another purchase at the
		// discounted price.
		if(m_bShowDCPrice == true && m_ShopData != null)
		{
			m_OKBtnObj.SetActive(false);
			m_AddBuyObj.SetActive(true);

			EnumDefine.PriceImgT priceT = EnumDefine.PriceImgT.None;
			// The chosen value is cast to index both the atlas-name and sprite-name arrays, so
			// those arrays must stay in enum order. Any other price type leaves the sprite
			// unchanged.
			if(m_ShopData.PriceT == EnumDefine.ShopPriceT.RUBY)
			{
				priceT = EnumDefine.PriceImgT.Min;
			}
			else if(m_ShopData.PriceT == EnumDefine.ShopPriceT.GOLD)
			{
				priceT = EnumDefine.PriceImgT.GOLD;
			}
			else if(m_ShopData.PriceT == EnumDefine.ShopPriceT.DRAGONCLAW)
			{
				priceT = EnumDefine.PriceImgT.DRAGONCLAW;
			}

			if(priceT != EnumDefine.PriceImgT.None)
			{
				UIAtlas atlas = UIHelper.LoadAtlas("UIs/__Basic/", EnumDefine.m_PriceImg_AtlasName[(int)priceT], "BasicUI.unity3d");						
				m_SprPriceInAddBuy.atlas = atlas;
				m_SprPriceInAddBuy.spriteName = EnumDefine.m_PriceImg_SpriteName[(int)priceT];
			}

			UIHelper.SetContentArgs(m_LabelAddBuy, 5424, true, m_ShopData.DCPrice);

			// For example, a Price of 300 with a DCPrice of 270 shows the tip, while equal prices
			// hide it.
			if(m_ShopData.Price > m_ShopData.DCPrice)
			{
				m_AddTipObj.SetActive(true);
			}
			else
			{
				m_AddTipObj.SetActive(false);
			}
		}
		else
		{
			m_OKBtnObj.SetActive(true);
		}
	}

	public void SetShopID(int shopId)
	{
		m_ShopData = FileManager.findIfShopDataFromId(shopId);
	}

	public int GetShopID()
	{
		int shopId = -1;

		if(m_ShopData != null)
			shopId = m_ShopData.ID;

		return shopId;
	}

	#region etcBtnFunc
	/// <summary>
	/// Closes the popup. The gacha trigger is notified last, after the popup has been deactivated.
	/// </summary>
	public void PushOKBtn()
	{
		m_ShopData = null;

		if(m_PetObj != null)
		{
			ObjectManager.PayBackPet(m_PetObjID, m_PetObjGrade, m_PetObj);
			m_PetObj = null;
		}	

		if(m_BackupPetSummonUI != null)
		{
			m_BackupPetSummonUI.SetActive(true);
			m_BackupPetSummonUI.SendMessage("ReturnInShowDetailInfo");	
			m_BackupPetSummonUI = null;
		}

		if(m_BackupPetUpgradeUI != null)
		{
			m_BackupPetUpgradeUI.SetActive(true);
			m_BackupPetUpgradeUI.SendMessage("ReturnInShowPetUpgrade");
			m_BackupPetUpgradeUI = null;
		}

		if(m_bOffPetLightInClose == true)
		{
			m_bOffPetLightInClose = false;
			GameObject lobbySceneObj = GameObject.Find("_LobbyScene");
			if(lobbySceneObj != null)
			{
				lobbySceneObj.SendMessage("SetActivePetLight", false);
			}
		}

		gameObject.SetActive(false);

		if(m_GachaTrigPet != null)
		{
			m_GachaTrigPet.OnPressOk();
			m_GachaTrigPet = null;
		}
	}

	public void GoInvenUIFunc()
	{
		UIHelper.ShowInvenArrangeUI(m_LackInvenGroupT);	
	}

	public void GoInvenUIExtendFunc()
	{
		UIHelper.ShowInvenArrangeExtendUI(m_LackInvenGroupT);	
	}

	/// <summary>
	/// For each group, free slots are checked against ProductNum. For example, an inventory size of
	/// 100 with 98 items held leaves 2 slots, which is fewer than a ProductNum of 3, so a popup
	/// opens and the result closes. Currency is then checked against DCPrice by price type. Every
	/// failed check shows a popup and calls PushOKBtn.
	/// </summary>
	public void PushAddBuyBtn()
	{
		EnumDefine.ItemGroupT itemGroupT = EnumDefine.ItemGroupT.Pet;
		int maxInvenSize = PlayerDataManager.GetInvenSize(itemGroupT);
		int addItemNum = ItemHelper.GetNumInvenItem(itemGroupT);
		int loopTimes = m_ShopData.ProductNum;
		int leftInvenSize = maxInvenSize - addItemNum;
		
		if(leftInvenSize < loopTimes)
		{
			m_LackInvenGroupT = itemGroupT;	
			UIHelper.PopupUI_SmallSellEX2(null,  GoInvenUIFunc, GoInvenUIExtendFunc, 265, false, 265, true, 137, false, 264, false, null);	
			PushOKBtn();	
			return;
		}

		// The same space check is repeated for the Min group.
		itemGroupT = EnumDefine.ItemGroupT.Min;
		maxInvenSize = PlayerDataManager.GetInvenSize(itemGroupT);
		addItemNum = ItemHelper.GetNumInvenItem(itemGroupT);
		loopTimes = m_ShopData.ProductNum;
		leftInvenSize = maxInvenSize - addItemNum;
		
		if(leftInvenSize < loopTimes)
		{
			m_LackInvenGroupT = itemGroupT;
			UIHelper.PopupUI_SmallSellEX2(null,  GoInvenUIFunc, GoInvenUIExtendFunc, 265, false, 265, true, 137, false, 264, false, null);
			PushOKBtn();		
			return;
		}

		if(m_ShopData.PriceT == EnumDefine.ShopPriceT.GOLD &&
			PlayerDataManager.GetGold() < m_ShopData.DCPrice)
		{
			if(GeneralDefine.m_bUseGoldShop == true)
			{
				UIHelper.PopupUI_SmallSellEX(null, UIHelper.GoShopGoldTabFuncInLobby, 268, false, 896, false, 5438);
			}
			else
			{
				UIHelper.PopupUI_SmallOk(272, null);
			}

			PushOKBtn();
			return;
		}

		if(m_ShopData.PriceT == EnumDefine.ShopPriceT.RUBY &&
			PlayerDataManager.GetRuby() < m_ShopData.DCPrice)
		{
			UIHelper.PopupUI_SmallSellEX(null, UIHelper.GoShopRubyTabFuncInLobby, 268, false, 268, true, 269);
			PushOKBtn();
			return;
		}
		

		/////-------------------------
		// Drg 타입 상점 재화, 양 체크
		if(m_ShopData.PriceT == EnumDefine.ShopPriceT.DRAGONCLAW &&
			PlayerDataManager.GetItemNum(m_ShopData.PriceItemID) < m_ShopData.DCPrice)
		{
			UIHelper.PopupUI_SmallOk(531, null);
			PushOKBtn();
			return;
		}
		/////-------------------------


		if(DebugForTestUI.IsLocalTest() == true)
		{
			// DB 로컬테스트시..
			UIHelper.PopupUI_SmallOk(261, null);

			PushOKBtn();
			return;
		}

		// Uses the shop entry's job, or the player's active job when the entry has none.
		EnumDefine.JobT activeJobT = EnumDefine.JobT.None;
		if(m_ShopData.JobT == EnumDefine.JobT.None)
		{
			activeJobT = PlayerDataManager.GetActiveJobT();
		}
		else
		{
			activeJobT = m_ShopData.JobT;
		}

		// The trigger is told about the add-buy before the purchase request for one gacha is sent.
		if(m_GachaTrigPet != null)
		{
			m_GachaTrigPet.OnAddBuy();
		}

		HttpSendHelper.Instance.SendMsg_Shop(EnumDefine.ShopT.Gacha, m_ShopData.ID, activeJobT, 1);
	}
	#endregion

	// Update is called once per frame
	void Update () {
	
	}
}
