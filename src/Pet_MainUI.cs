/*
 * Shows the pets equipped by the active job's hero in a row of inventory item slots and lets the
 * player put a chosen pet into one. SetActiveSelectPetSlot stores the pet and opens the slot
 * picker; a slot button sends the equip request, or in local test applies it directly through
 * RecvEquip. RecvEquip writes the uid into the hero's cached equip array, then redraws these
 * slots, the inventory list and the lobby's pets.
 */
using UnityEngine;

public class Pet_MainUI : MonoBehaviour
{
    public UILabel			m_LabelTitle;       // 현재 악마 장비
	public UILabel			m_LabelSummonPet;   // 난전용 사역마 장착창
	
	public GameObject		m_SelectPetSlot;
	public GameObject[]		m_SelectPetSlotObjs;
	
	private GameObject		     m_InvenItemSrc = null;
	public GameObject[]          m_EquipInfoGuidePos;
	private GameObject[]	     m_EquipInfoObj;
	private InvenItem_UnitUI[]   m_EquipInfoScript;

	public GameObject[]		     m_EquipInfoLockObj;
	
	/// <summary>
	/// Pet waiting to be equipped; it is read when a slot button is pressed, so
	/// SetActiveSelectPetSlot must have set it first.
	/// </summary>
	private _BaseItem		     m_EquipDestItem = null;
	
	void OnEnable()
	{
	}
    
	void OnDisable()
    {
        
	}
	
	void OnDestroy()
	{
		m_LabelTitle = null;
		m_LabelSummonPet = null;
		
		m_SelectPetSlot = null;
		for ( int i = 0; i < m_SelectPetSlotObjs.Length; ++i )
		{
			m_SelectPetSlotObjs[i] = null;
		}
		m_SelectPetSlotObjs = null;
		
		m_InvenItemSrc = null;
		for ( int i = 0; i < m_EquipInfoGuidePos.Length; ++i )
		{
			m_EquipInfoGuidePos[i] = null;
		}
		m_EquipInfoGuidePos = null;
		
		for ( int i = 0; i < m_EquipInfoObj.Length; ++i )
		{
			m_EquipInfoObj[i] = null;
		}
		m_EquipInfoObj = null;
		for ( int i = 0; i < m_EquipInfoScript.Length; ++i )
		{
			m_EquipInfoScript[i] = null;
		}
		m_EquipInfoScript = null;
		
		for ( int i = 0; i < m_EquipInfoLockObj.Length; ++i )
		{
			m_EquipInfoLockObj[i] = null;
		}
		m_EquipInfoLockObj = null;
    }

    void Awake()
    {
		UIHelper.ResetUILabelContent(m_LabelTitle);
		UIHelper.ResetUILabelContent(m_LabelSummonPet);
		
		int maxNum = m_EquipInfoGuidePos.Length;
		m_EquipInfoObj			= new GameObject[maxNum];
		m_EquipInfoScript		= new InvenItem_UnitUI[maxNum];
		for ( int i = 0; i < maxNum; ++i )
		{
			// One inventory item per guide, kept active, with its script cached for SetInfo.
			UIHelper.LoadPrefabUIEx(m_EquipInfoGuidePos[i].transform, ref m_InvenItemSrc, ref m_EquipInfoObj[i], "UIs/__Basic/", "PF_Inven_Item","BasicUI.unity3d",true);
			m_EquipInfoObj[i].SetActive(true);
			m_EquipInfoScript[i] = m_EquipInfoObj[i].GetComponent<InvenItem_UnitUI>();
		}

		// 장비 슬롯 오픈
		for(int i = 0; i < m_EquipInfoLockObj.Length; i++)
		{
			// Slots at or past m_PetEquipCountMax show a lock and lose their picker button, e.g. a
			// max of 2 with 3 slots locks the third.
			if(i < GeneralDefine.m_PetEquipCountMax)
				m_EquipInfoLockObj[i].SetActive(false);
			else
				m_EquipInfoLockObj[i].SetActive(true);
		}

		for(int i = 0; i < m_SelectPetSlotObjs.Length; i++)
		{
			if(i < GeneralDefine.m_PetEquipCountMax)
				m_SelectPetSlotObjs[i].SetActive(true);
			else
				m_SelectPetSlotObjs[i].SetActive(false);
		}
    }
    
	void Start()
	{
		UIHelper.SetLabelContent(m_LabelTitle, 5376, false);
		UIHelper.SetLabelContent(m_LabelSummonPet, 5376, true);

		// Picker stays hidden until SetActiveSelectPetSlot opens it.
		m_SelectPetSlot.SetActive(false);
	}

	public void SetInfo()
	{
		// 모두 초기화
		for ( int i=0; i<m_EquipInfoScript.Length; ++i )
		{
			// Every slot is emptied first so one whose pet was removed drops its old display.
			m_EquipInfoScript[i].SetEmpty();
		}
		//
		EnumDefine.JobT activeJob = PlayerDataManager.GetActiveJobT();
		PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(activeJob);
		for ( int i=0; i<heroInfo.m_PetEquip.Length; ++i )
		{
			// Only uids above 0 count as equipped; indexes past the slot array are skipped.
			if ( heroInfo.m_PetEquip[i] > 0 )
			{
				_BaseItem targetItem = PlayerDataManager.GetItem(EnumDefine.ItemGroupT.Pet, heroInfo.m_PetEquip[i], true );
				if ( i < m_EquipInfoScript.Length )
				{
					m_EquipInfoScript[i].SetInvenDspT(Inven_InventoryUI.DisplayT.PET);
					m_EquipInfoScript[i].SetInfo( targetItem );
				}
			}
		}
	}
	
	public void SetActiveSelectPetSlot( _BaseItem equipDestItem )
	{
		if ( null == equipDestItem )
		{
			return;
		}
		
		m_EquipDestItem = equipDestItem;

		m_SelectPetSlot.SetActive(true);
	}
	
	public void PushEquipPetSlot_01()
	{
		EquipPetSlot(0);
		m_SelectPetSlot.SetActive(false);
	}
	public void PushEquipPetSlot_02()
	{
		EquipPetSlot(1);
		m_SelectPetSlot.SetActive(false);
	}
	public void PushEquipPetSlot_03()
	{
		EquipPetSlot(2);
		m_SelectPetSlot.SetActive(false);
	}
	
	// 장착시 처리
	// 서버로 전송
	//    현재 장착한 펫UID와 장착할 펫UID 정보를 전송한다.
	private void EquipPetSlot(int slot)
	{
		EnumDefine.JobT activeJob = PlayerDataManager.GetActiveJobT();
		PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(activeJob);
		int equipPetUid = heroInfo.m_PetEquip[slot];
		
		// Local test skips the server and passes only the new pet's uid.
		if (DebugForTestUI.IsLocalTest())
		{
			RecvEquip(activeJob, slot, m_EquipDestItem.GetUid( ) );
		}
		else
		{
			HttpSendHelper.Instance.SendMsg_EquipPet(activeJob,m_EquipDestItem.GetUid(),equipPetUid,slot);
		}
	}
	
	//--------------------------------------------
	// 서버 펫 장착 호출 함수
	//--------------------------------------------
	public void RecvEquip(EnumDefine.JobT jobT, int slot, int petUid)
	{
		// 캐싱 데이터도 갱신함.
		PlayerDataManager.HeroInfo heroData = PlayerDataManager.GetHeroInfo( jobT );
		if ( null == heroData )
		{
			SDebug.Log("Error RecvEquip jobT : "+jobT);
			return;
		}
		
		// An unknown job or out-of-range slot is logged and nothing changes.
		if ( slot < 0 || slot >= heroData.m_PetEquip.Length )
		{
			SDebug.Log("Error RecvEquip slot : "+slot);
			return;
		}
		
		heroData.m_PetEquip[slot] = petUid;
		
		SetInfo();
		
		GameObject inventoryUI = UIHelper.GetInven_GeneralInvenUI();
		if ( null != inventoryUI )
		{
			// Each follow-up refresh runs only if its target object is found.
			inventoryUI.SendMessage("SetListInfo", Inven_InventoryUI.DisplayT.PET );
		}
		
		GameObject lobbyObj = GameObject.Find( "_LobbyScene" );
		if ( null != lobbyObj )
		{
			lobbyObj.SendMessage("InitMyPets");
		}
    }	
	
	//----------------------------------
	// 
	public void PushSummonPet()
	{
		GameObject petSummonUI = UIHelper.GetPopUpPetSummonUI();
		if ( null != petSummonUI )
		{
			// 펫 소환 UI 팝업
			petSummonUI.SetActive(true);
			petSummonUI.SendMessage("SetInfoInit" );
			petSummonUI.SendMessage("SetSummonPetList" );
		}
	}
	//--------------------------------------------
	// PushUI 처리할 함수
	//--------------------------------------------
	public void PushBackBtn()
	{
		// Closes the picker, forwards the back action to the inventory panel and notifies the
		// tutorial.
		m_SelectPetSlot.SetActive(false);

		GameObject inventoryUI = GameObject.Find("Panel_UI_07_Inventory");
		inventoryUI.SendMessage("PushBackBtn");
		
		ExTutorialManager.OnExitInventory();
	}
	
	void Update()
	{
	}
}
