/*
 * Mailbox window that lists mail one category tab at a time. It is backed by a static list shared
 * by every instance and filled through AddMailBoxInfo. Start sets the captions and calls
 * SetInitInfo, which picks the first category that has mail. Switching tabs goes through
 * ChangeCategoryT and then SetListInfo, which fills grid rows for that category. Receiving one or
 * all mail removes entries from the list, hides their rows, and refreshes the per-tab new marks
 * and the receive-all button.
 */
using UnityEngine;
using System.Collections.Generic;

public class MailBoxUI : MonoBehaviour {

	public GameObject Item;
	public GameObject m_GridObj;
	public GameObject m_ScrollViewObj;
	public UIScrollView m_ScrollView;

	public UILabel m_LabelTitle;
	public UILabel m_LabelTitleS;					//텍스트 깨짐 방지용
	public UILabel[] m_LabelTabs;
	/// <summary>
	/// Indexed by category value in ChangeCategoryT, so it needs one entry for each value below
	/// MailCategoryT.Max.
	/// </summary>
	public GameObject[] m_TabCheckObjs;
	/// <summary>
	/// New-mail marks in tab order (Min, FSPOINT, GACHA, GIFT), as set by RefreshNewMark.
	/// </summary>
	public GameObject[] m_TabNewObjs;
	public UILabel m_LabelClose;
	public UILabel m_LabelAllRecv;
	public UIButton m_AllRecvBtn;
	public GameObject m_EmptyMailObj;
	public UILabel m_LabelEmptyMail;

	/// <summary>
	/// Stays None until SetInitInfo or a tab button chooses a category.
	/// </summary>
	EnumDefine.MailCategoryT m_CurCategoryT = EnumDefine.MailCategoryT.None;
	
	public class MailUnitInfo
	{
		public int uId;
		public EnumDefine.MailCategoryT categoryT;
		public EnumDefine.MailT mailT;
		public EnumDefine.MailRewardT mailRewardT;
		public EnumDefine.JobT friendJobT;
		public string friendName;
		public int itemcd;
		public int num;
		/// <summary>
		/// Entries with remainSec 0 stay in the list but get no grid row.
		/// </summary>
		public int remainSec;
	}
	/// <summary>
	/// Static, so mail can be added while no window exists and is kept when a window is closed or
	/// destroyed.
	/// </summary>
	static List<MailUnitInfo> m_MailBoxList = new List<MailUnitInfo>();

	/// <summary>
	/// Raised by SetForceNewMark and cleared in OnEnable each time the window opens.
	/// </summary>
	static bool m_bForceNewMark = false;
	public static void SetForceNewMark()
	{
		m_bForceNewMark = true;
	}
	public static bool IsForceNewMark()
	{
		return m_bForceNewMark;
	}


	public static List<MailUnitInfo> GetMailList()
	{
		return m_MailBoxList;
	}
	
	public static int GetMailListNum()
	{
		return m_MailBoxList.Count;
	}

	//private함수 -----------------------------------------------------------------------
	// Use this for initialization
	void Awake () {
		UIHelper.ResetUILabelContent(m_LabelTitle);
		UIHelper.ResetUILabelContent(m_LabelTitleS);
		UIHelper.ResetUILabelContentArray(m_LabelTabs);
		UIHelper.ResetUILabelContent(m_LabelClose);
		UIHelper.ResetUILabelContent(m_LabelAllRecv);
		UIHelper.ResetUILabelContent(m_LabelEmptyMail);
	}
	
	void OnEnable() {
		UIHelper.SetObjForBackBtn(null, null, this.gameObject, "PushCloseBtn");
		// On the first enable this runs before Start, while the category still holds its None
		// default. Start's SetInitInfo then picks the real tab.
		SetListInfo();
		RefreshNewMark();
		// Cleared after the marks are redrawn, so IsForceNewMark is true only between
		// SetForceNewMark and the next opening.
		m_bForceNewMark = false;
		RefreshAllRecvBtn();
		
		// PushCloseBtn releases this lock.
		UIHelper.LockStageMapSwipe(true);
	}

	void OnDisable() {
	}

	void OnDestroy() {
		Item = null;
		m_GridObj = null;
		m_ScrollViewObj = null;
		m_ScrollView = null;
		
		m_LabelTitle = null;
		m_LabelTitleS = null;
		for(int i=0 ; i<m_LabelTabs.Length ; ++i)
		{
			m_LabelTabs[i] = null;
		}
		m_LabelTabs = null;
		for(int i=0 ; i<m_TabCheckObjs.Length ; ++i)
		{
			m_TabCheckObjs[i] = null;
		}
		m_TabCheckObjs = null;
		for(int i=0 ; i<m_TabNewObjs.Length ; ++i)
		{
			m_TabNewObjs[i] = null;
		}
		m_TabNewObjs = null;
		m_LabelClose = null;
		m_LabelAllRecv = null;
		m_AllRecvBtn = null;
		m_EmptyMailObj = null;
		m_LabelEmptyMail = null;
	}

	void Start()
	{
		TextData textData = null;
	
		UIHelper.SetLabelContent(m_LabelTitle, (int)EnumDefine.Text.TEG_MAILBOX);
		UIHelper.SetLabelContent(m_LabelTitleS, (int)EnumDefine.Text.TEG_MAILBOX);
		textData = FileManager.findTextDataFromId((int)EnumDefine.Text.TEG_TORCH_HORN);
		GeneralDefine.m_SB.Length = 0;
		// Tab 0 joins the name and desc of one text record with a comma.
		GeneralDefine.m_SB.AppendFormat("{0}{1}{2}", textData.name, ",", textData.desc);
		m_LabelTabs[0].text = GeneralDefine.m_SB.ToString();
		UIHelper.SetLabelContent(m_LabelTabs[1], (int)EnumDefine.Text.TEG_MAIL_FSPOINT);
		UIHelper.SetLabelContent(m_LabelTabs[2], (int)EnumDefine.Text.TEG_MAIL_FSPOINT, true);
		UIHelper.SetLabelContent(m_LabelTabs[3], (int)EnumDefine.Text.TEG_MAIL_ITEM);
		UIHelper.SetLabelContent(m_LabelClose, (int)EnumDefine.Text.TEG_CLOSE);
		UIHelper.SetLabelContent(m_LabelAllRecv, (int)EnumDefine.Text.TEG_MAIL_ITEM, true);
		bool emptyMailObjActive = m_EmptyMailObj.activeSelf;
		// The empty-mail object is switched on only while its label is filled, then put back to
		// its earlier state.
		m_EmptyMailObj.SetActive(true);
		UIHelper.SetLabelContent(m_LabelEmptyMail, (int)EnumDefine.Text.TEG_NOMAIL);
		m_EmptyMailObj.SetActive(emptyMailObjActive);
		
		SetInitInfo();
	}
	
	
	//public함수 --------------------------------------------------------------------
	public static void AddMailBoxInfo(int uid, EnumDefine.MailCategoryT categoryT, EnumDefine.MailT mailT, EnumDefine.MailRewardT mailRewardT, EnumDefine.JobT friendJobT, string friendName, int itemcd, int num, int remainSec)
	{
		MailUnitInfo newMailUnit = new MailUnitInfo();
		newMailUnit.uId = uid;
		newMailUnit.categoryT = categoryT;
		newMailUnit.mailT = mailT;
		newMailUnit.mailRewardT = mailRewardT;
		newMailUnit.friendJobT = friendJobT;
		newMailUnit.friendName = friendName;
		newMailUnit.itemcd = itemcd;
		newMailUnit.num = num;
		newMailUnit.remainSec = remainSec;
		
		m_MailBoxList.Add(newMailUnit);
	}
	

	
	public void ChangeCategoryT(EnumDefine.MailCategoryT categoryT)
	{
		m_CurCategoryT = categoryT;

		for(int i=0 ; i<(int)EnumDefine.MailCategoryT.Max ; ++i)
		{
			if(i == (int)m_CurCategoryT)
			{
				m_TabCheckObjs[i].SetActive(true);
			}
			else
			{
				m_TabCheckObjs[i].SetActive(false);
			}
		}
		RefreshAllRecvBtn();
	}
	
	
	void SetInitInfo()
	{
		// Searches categories from Min upward and stops at the first one that owns any mail,
		// whatever its remainSec. With an empty list it stays on Min. For example, mail only in
		// GACHA and GIFT selects whichever of the two has the lower enum value.
		EnumDefine.MailCategoryT curCategoryT = EnumDefine.MailCategoryT.Min;

		bool hasMailInCategory = false;
		for(int categoryIdx=(int)EnumDefine.MailCategoryT.Min ; categoryIdx<(int)EnumDefine.MailCategoryT.Max ; ++categoryIdx)
		{
			for(int i=0 ; i<m_MailBoxList.Count ; ++i)
			{
				if(categoryIdx == (int)m_MailBoxList[i].categoryT)
				{
					hasMailInCategory = true;
					curCategoryT = m_MailBoxList[i].categoryT;
					break;
				}
			}

			if(hasMailInCategory)
			{
				break;
			}
		}
		
		ChangeCategoryT(curCategoryT);
		
		SetListInfo();
		RefreshNewMark();
	}
	
	void SetListInfo()
	{
		if(m_GridObj == null) return;
		
		int cnt=0;
		for(int i=0 ; i<m_MailBoxList.Count ; ++i)
		{
			// Only mail in the current category with remainSec above 0 gets a row.
			if(m_CurCategoryT == m_MailBoxList[i].categoryT && m_MailBoxList[i].remainSec > 0)
				++cnt;
		}
		
		//내용이 없으면 모두받기 버튼을 비활성시킴
		if(cnt == 0)
		{
			// An empty category disables receive-all here. A non-empty one leaves the button state
			// to RefreshAllRecvBtn.
			m_AllRecvBtn.isEnabled = false;
			m_LabelAllRecv.color = m_AllRecvBtn.disabledColor;
			m_EmptyMailObj.SetActive(true);
		}
		else
		{
			m_EmptyMailObj.SetActive(false);
		}
		
		// Rows below are taken in order through cntChild, so the grid must have at least cnt
		// children after this call.
		UIHelper.MakeGridNum(m_GridObj, cnt, Item, false);
		
		int totalAddFSPoint = 0;
		int cntChild=0;
		
		for(int i=0 ; i<m_MailBoxList.Count ; ++i)
		{
			if(m_CurCategoryT != m_MailBoxList[i].categoryT || m_MailBoxList[i].remainSec == 0)	continue;
			
			GameObject tempObj = m_GridObj.transform.GetChild(cntChild++).gameObject;
			tempObj.SetActive(true);
			// Each reused row is shown and its scale reset to 1 before SetInfo.
			tempObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			
			MailBox_UnitUI mailUnitUI = tempObj.GetComponent<MailBox_UnitUI>();
			mailUnitUI.SetInfo(m_MailBoxList[i]);
			mailUnitUI.SetParent(this.gameObject);
			
			if(m_CurCategoryT == EnumDefine.MailCategoryT.FSPOINT)
			{
				// Sums the FS points of the shown rows for the cap check below.
				totalAddFSPoint += m_MailBoxList[i].num;
			}
		}

		//프래그스 포인트 최대 개수 초과시 버튼 비활성
		if(m_CurCategoryT == EnumDefine.MailCategoryT.FSPOINT
			&& totalAddFSPoint + PlayerDataManager.GetFSPoint() > (int)FileManager.findGlobalRefFromId("MFP").Max)
		{
			// The button is disabled when the points would pass the cap, the Max of global ref
			// "MFP". For example, a cap of 100, 90 points held and mails of 5 and 10 give 105,
			// which is above 100.
			m_AllRecvBtn.isEnabled = false;
			m_LabelAllRecv.color = m_AllRecvBtn.disabledColor;
		}
		
		// After the rows change, the grid is laid out again and the scroll view is returned to its
		// start.
		m_GridObj.GetComponent<UIGrid>().Reposition();
		m_ScrollView.ResetPosition();
	}
	
	
	//Button 함수----------------------------------------------------------------------------
	public void PushTorchHornBtn()
	{
		// Each tab button ignores a press on the tab already shown.
		if(m_CurCategoryT == EnumDefine.MailCategoryT.Min) return;
		
		ChangeCategoryT(EnumDefine.MailCategoryT.Min);
		SetListInfo();
	}
	
	public void PushFSPointBtn()
	{
		if(m_CurCategoryT == EnumDefine.MailCategoryT.FSPOINT) return;

		ChangeCategoryT(EnumDefine.MailCategoryT.FSPOINT);
		SetListInfo();
	}
	
	public void PushGachaBtn()
	{
		if(m_CurCategoryT == EnumDefine.MailCategoryT.GACHA) return;
		
		ChangeCategoryT(EnumDefine.MailCategoryT.GACHA);
		SetListInfo();
	}
	
	public void PushGiftBtn()
	{
		if(m_CurCategoryT == EnumDefine.MailCategoryT.GIFT) return;

		ChangeCategoryT(EnumDefine.MailCategoryT.GIFT);
		SetListInfo();
	}
	
	public void PushCloseBtn()
	{
		// Hides the window and unlocks the stage-map swiping locked in OnEnable.
		UIHelper.BackRemove();
		this.gameObject.SetActive(false);
		UIHelper.LockStageMapSwipe(false);
	}
	
	
	//기능 함수-------------------------------------------------------------------------
	public static void ResetMailInfo()
	{
		for(int i=0 ; i<m_MailBoxList.Count ; ++i)
		{
			m_MailBoxList[i] = null;
		}
		m_MailBoxList.Clear();
	}
	
	public static void DeleteMailBoxUnit(int uid)
	{
		for(int i=0 ; i<m_MailBoxList.Count ; ++i)
		{
			if(m_MailBoxList[i].uId == uid)
			{
				// Only the first entry with this uid is removed; the loop stops after it.
				m_MailBoxList.Remove(m_MailBoxList[i]);
				
				// Outside the lobby scene, or when the window is inactive, only the list changes
				// and no row is hidden.
				if(Application.loadedLevelName == "03_LobbyScene")
				{
					GameObject mailBoxUIObj = GameObject.Find("UI Root/Camera").transform.FindChild("PF_MailBox").gameObject;
					if(mailBoxUIObj != null && mailBoxUIObj.activeSelf)
					{
						mailBoxUIObj.SendMessage("DeleteGridUnit", uid);
					}
				}
				
				break;
			}
		}
	}
	
	public void DeleteGridUnit(int uid)
	{
		int childCnt = m_GridObj.transform.childCount;
		for(int i=0 ; i<childCnt ; ++i)
		{
			Transform child = m_GridObj.transform.GetChild(i);
			GameObject childObj = child.gameObject;

			// Only visible rows are checked, so a row already hidden is skipped.
			if(!childObj.activeSelf) continue;
			
			MailBox_UnitUI mailBoxUnitUI = childObj.GetComponent<MailBox_UnitUI>();
			MailUnitInfo mailUnitInfo = mailBoxUnitUI.GetMailInfo();
			if(mailUnitInfo.uId == uid)
			{
				childObj.SetActive(false);
				m_GridObj.GetComponent<UIGrid>().Reposition();
				break;
			}
		}
	}
	
	
	public void RecvAccept(int uid)
	{
		// The static method also hides the matching row when the lobby scene is loaded and the
		// window is active.
		DeleteMailBoxUnit(uid);
		
		RefreshAllRecvBtn();
		RefreshNewMark();
	}
	
	public void RecvAllAccept(EnumDefine.MailCategoryT categoryT)
	{
		// Walks backward so that removals do not shift entries not yet checked.
		for(int i=m_MailBoxList.Count-1 ; i>=0 ; --i)
		{
			if(m_MailBoxList[i].categoryT == categoryT)
			{
				m_MailBoxList.Remove(m_MailBoxList[i]);
			}
		}
		
		int childCnt = m_GridObj.transform.childCount;
		// Every visible row is hidden, whatever category was passed.
		for(int i=0 ; i<childCnt ; ++i)
		{
			Transform child = m_GridObj.transform.GetChild(i);
			GameObject childObj = child.gameObject;
			
			if(!childObj.activeSelf)	continue;

			childObj.SetActive(false);
		}
		
		m_GridObj.GetComponent<UIGrid>().Reposition();

		RefreshAllRecvBtn();
		RefreshNewMark();
	}
	
	public void ItemResultPopUp(int uid, _BaseItem baseItem, EnumDefine.PartsNoticeStageT noticeType)
	{
		// Parts and costumes go to the lobby's parts-result popup and pets to the pet-summon
		// popup. Any other item gets a mission check and a small OK popup naming the item. uid is
		// not read.
		if(baseItem.GetItemType() == EnumDefine.ItemT.Parts
			|| baseItem.GetItemType() == EnumDefine.ItemT.Costume)
		{
			GameObject lobbySceneObj = GameObject.Find("_LobbyScene");
			if(lobbySceneObj != null)
			{
				LobbyScene lobbyScene = lobbySceneObj.GetComponent<LobbyScene>();
				if(lobbyScene != null)
				{
					GameObject partsResultUIObj = lobbyScene.GetPopUpPartsResultUI();;
					if(partsResultUIObj != null)
					{
						partsResultUIObj.SetActive(true);
						
						Popup_PartsResultUI partsResultUI = partsResultUIObj.GetComponent<Popup_PartsResultUI>();
						if(partsResultUI != null)
						{
							partsResultUI.SetResultT(Popup_PartsResultUI.ResultT.BYMAIL);
							partsResultUI.SetPartsNoticeStageT(noticeType);
							partsResultUI.SetSingleItem(baseItem, false);
							partsResultUI.ShowDCPrice(false);
						}
					}
				}
			}
		}
		else if(baseItem.GetItemType() == EnumDefine.ItemT.Pet)
		{
			GameObject PetSummonResultUIObj = UIHelper.GetPopUpPetSummonResultUI();
			if(PetSummonResultUIObj != null)
			{
				PetSummonResultUIObj.SetActive(true);
				PetSummonResultUIObj.SendMessage("SetResultT", Popup_PetSummonResultUI.ResultT.BYMAIL);
				PetSummonResultUIObj.SendMessage("ShowDCPrice", false);
				PetSummonResultUIObj.SendMessage("SetInfo", baseItem);
				PetSummonResultUIObj.SendMessage("ShowInPetSummon");
				PetSummonResultUIObj.SendMessage("SetOffPetLightInClose", true);

				//펫 획득창이 바로 튀어나오는 kapakapa 현상 해결 =======
				this.gameObject.SetActive(false);
			}
		}
		else
		{
			CommonHelper.CheckItemForMission(baseItem, true);

			ItemRefData itemRefData = FileManager.findItemRefFromId(baseItem.GetRefID());
			if(itemRefData != null)
			{
				UIHelper.PopupUI_SmallOk((int)EnumDefine.Text.TEG_ITEMINGET, null, itemRefData.Name);
			}
		}
	}
	
	void RefreshNewMark()
	{
		bool isTorchNewMail = false;
		bool isFSPointNewMail = false;
		bool isGachaNewMail = false;
		bool isGiftNewMail = false;
		
		for(int i=0 ; i<m_MailBoxList.Count ; ++i)
		{
			// A tab is marked when the list holds any mail of its category, including entries with
			// remainSec 0.
			if(m_MailBoxList[i].categoryT == EnumDefine.MailCategoryT.Min)			isTorchNewMail = true;
			else if(m_MailBoxList[i].categoryT == EnumDefine.MailCategoryT.FSPOINT)	isFSPointNewMail = true;
			else if(m_MailBoxList[i].categoryT == EnumDefine.MailCategoryT.GACHA)	isGachaNewMail = true;
			else if(m_MailBoxList[i].categoryT == EnumDefine.MailCategoryT.GIFT)	isGiftNewMail = true;
		}
		
		if(isTorchNewMail) m_TabNewObjs[0].SetActive(true);
		else m_TabNewObjs[0].SetActive(false);
		
		if(isFSPointNewMail) m_TabNewObjs[1].SetActive(true);
		else m_TabNewObjs[1].SetActive(false);
		
		if(isGachaNewMail) m_TabNewObjs[2].SetActive(true);
		else m_TabNewObjs[2].SetActive(false);
		
		if(isGiftNewMail) m_TabNewObjs[3].SetActive(true);
		else m_TabNewObjs[3].SetActive(false);
	}
	
	void RefreshAllRecvBtn()
	{
		// Gacha mail always leaves receive-all disabled.
		if(m_CurCategoryT == EnumDefine.MailCategoryT.GACHA)
		{
			m_AllRecvBtn.isEnabled = false;
			m_LabelAllRecv.color = m_AllRecvBtn.disabledColor;
			return;
		}
		else if(m_CurCategoryT == EnumDefine.MailCategoryT.FSPOINT)
		{
			int totalAddFSPoint = 0;
			for(int i=0 ; i<m_MailBoxList.Count ; ++i)
			{
				if(m_CurCategoryT != m_MailBoxList[i].categoryT || m_MailBoxList[i].remainSec == 0)	continue;
				
				totalAddFSPoint += m_MailBoxList[i].num;
			}
			
			// Same cap check as in SetListInfo.
			if(totalAddFSPoint + PlayerDataManager.GetFSPoint() > (int)FileManager.findGlobalRefFromId("MFP").Max)
			{
				m_AllRecvBtn.isEnabled = false;
				m_LabelAllRecv.color = m_AllRecvBtn.disabledColor;
				return;
			}
		}

		// Otherwise the button is enabled when any mail of the current category exists, regardless
		// of remainSec.
		for(int i=0 ; i<m_MailBoxList.Count ; ++i)
		{
			if(m_MailBoxList[i].categoryT == m_CurCategoryT)
			{
				m_AllRecvBtn.isEnabled = true;
				m_LabelAllRecv.color = m_AllRecvBtn.defaultColor;
				return;
			}
		}

		m_AllRecvBtn.isEnabled = false;
		m_LabelAllRecv.color = m_AllRecvBtn.disabledColor;
	}

	/// <summary>
	/// Only sends the receive-all request for the current category, and sends nothing in local test
	/// mode. Nothing local changes here.
	/// </summary>
	public void PushAllAcceptBtn()
	{
		//일괄 수락
		if(!DebugForTestUI.IsLocalTest())	//테스트 코드
			HttpSendHelper.Instance.SendMsg_PostBoxAllReward(m_CurCategoryT);
	}
	// Update is called once per frame
	void  Update () {
	
	}
}
