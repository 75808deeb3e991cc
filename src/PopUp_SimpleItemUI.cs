/*
 * Shows the details of one inventory item. Awake loads an item icon prefab under m_ItemGuidePos.
 * SetInfo fills in the icon, name, grade color and description, then builds a thinned list of sell
 * quantities as child rows of m_Grid. Those rows are destroyed on disable, so each opening builds
 * them afresh. While any of three inventory screens is active, the use and sell controls stay
 * hidden; otherwise Use appears only for the three potion types. PushBackBtn hides the popup,
 * forwards PushBackBtn to the parent given by SetParentObj, and re-shows any object passed to
 * SetHideGameObject.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopUp_SimpleItemUI : MonoBehaviour
{
	private GameObject 				m_ParentObj;
	private _BaseItem				m_BaseItem;
	
	public UILabel  				m_LabelCount;
	
	public UILabel m_LabelItemName;
	public UILabel m_LabelDesc;
	public UILabel m_LabelUseBtn;
	public UILabel m_LabelSellBtn;
	public GameObject m_ItemGuidePos;
	/// <summary>
	/// Created once in Awake; if loading fails, only a log line is written and m_Item stays null.
	/// </summary>
	private GameObject m_ItemObj;
	private InvenItem_UnitUI m_Item;
	
	public GameObject m_UseBtnObj;
	public GameObject m_SellBtnObj;
	public GameObject m_SellScrollObj;
	
	/// <summary>
	/// An object hidden while this popup is open; PushBackBtn re-activates it and then clears the
	/// reference.
	/// </summary>
	GameObject m_HideGameObject;

	public GameObject m_objUnit;
	
	public UICenterOnChild m_Grid;

	private int m_ItemStackCount;

	/// <summary>
	/// Quantity rows created by SetInfo; OnDisable is the only place they are destroyed and
	/// removed.
	/// </summary>
	List<GameObject> m_UnitList = new List<GameObject>();
	
	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelCount);
		
		UIHelper.ResetUILabelContent(m_LabelItemName);
		UIHelper.ResetUILabelContent(m_LabelDesc);
		UIHelper.ResetUILabelContent(m_LabelUseBtn);
		UIHelper.ResetUILabelContent(m_LabelSellBtn);
		UIManager.LoadPrefabUI(UIManager.ResPFT.Min, m_ItemGuidePos.transform, ref m_ItemObj);
		if(m_ItemObj != null){
			m_ItemObj.SetActive(true);
			m_Item = m_ItemObj.GetComponent<InvenItem_UnitUI>();
			
		}else{
			SDebug.Log("Error : m_ItemObj NULL");
		}
	}
	
	void OnEnable()
	{
		
	}

	void OnDisable()
	{
		// Destroys every row, so reopening and calling SetInfo again does not stack a second set
		// of rows on the grid.
		for (int i = 0; i < m_UnitList.Count; ++i)
		{
			Destroy(m_UnitList[i]);
		}

		m_UnitList.Clear();
	}

	void OnDestroy()
	{
		m_LabelCount = null;
		
		m_ParentObj = null;
		
		m_BaseItem = null;
		
		m_LabelItemName = null;
		m_LabelDesc = null;
		m_LabelUseBtn = null;
		m_LabelSellBtn = null;
		
		m_ItemGuidePos = null;
		
		m_ItemObj = null;
		m_Item = null;
		
		m_UseBtnObj = null;
		m_SellBtnObj = null;
		m_SellScrollObj = null;
		
		m_HideGameObject = null;		
	}

	// Use this for initialization
	void Start ()
	{
		UIHelper.SetContent(m_LabelUseBtn, 5347, true);		// 사용하기
		UIHelper.SetContent(m_LabelSellBtn, 726, false);	// 판매하기
		UIHelper.SetContent(m_LabelCount, 943, false);		// 판매 수량
	}
	

	public void SetParentObj(GameObject parent)
	{
		m_ParentObj = parent;
	}
	
	public void SetInfo(_BaseItem item)
	{
		// Registers the back-button handler; PushBackBtn removes it again with BackRemove.
		UIHelper.SetObjForBackBtn(null, null, gameObject, "PushBackBtn");
		
		m_BaseItem = item;
		
		// 이미지를 먼저 그림
		m_Item.SetInfo(item);
		m_Item.SetPushPossible(false);
		m_Item.HideNewMark();
		
		m_ItemStackCount = item.GetStackCount();
		
		
		// 설명 표시
		ItemRefData refdata = FileManager.findItemRefFromId(m_BaseItem.GetRefID());
		if (refdata != null)
		{
			if (m_BaseItem.GetItemType() == EnumDefine.ItemT.RankUpMat)
			{
				// Rank-up materials get their part type's rune text appended in parentheses,
				// giving "Name(rune)". The per-part flag in m_PartsTRuneDesc decides whether the
				// rune's name or its desc is used.
				TextData itemTypeRune = FileManager.findTextDataFromId(EnumDefine.m_PartsTRuneID[(int)m_BaseItem.GetPartsType()]);

				// GeneralDefine.m_SB is a shared StringBuilder; setting Length to 0 drops any text
				// another caller left in it before formatting.
				GeneralDefine.m_SB.Length = 0;
				if (EnumDefine.m_PartsTRuneDesc[(int)m_BaseItem.GetPartsType()] == false)
				{
					GeneralDefine.m_SB.AppendFormat("{0}({1})", refdata.Name, itemTypeRune.name);
				}
				else
				{
					GeneralDefine.m_SB.AppendFormat("{0}({1})", refdata.Name, itemTypeRune.desc);
				}
				
				m_LabelItemName.text = GeneralDefine.m_SB.ToString();
			}
			else
			{
				m_LabelItemName.text = refdata.Name;
			}
	
			m_LabelItemName.color = UIHelper.GetGradeColor(m_BaseItem.GetGrade());
			// The data stores line breaks as a backslash followed by n; these are turned into real
			// newlines.
			m_LabelDesc.text = refdata.Desc.Replace("\\n", "\n").ToString();
		}
		
		// 판매 수량은 무조건 보여줌
		m_SellScrollObj.SetActive(true);

		// The index of rows actually created, used for vertical placement; it differs from i
		// because most quantities are skipped.
		int itemCounter = 0;
		// Rows are thinned by magnitude: 1 to 10 each, then multiples of 10 up to 100, multiples
		// of 100 up to 1000, and so on. The last quantity is always included, and above 1,000,000
		// only the last remains. For a stack of 235 this gives 1–10, 20, 30 … 100, 200, 235, which
		// is 21 rows. A stack of 0 gives none.
		for ( int i = 0 ; i < item.GetStackCount() ; i++ )
		{
			// cnt is the 1-based quantity the row would offer.
			int cnt = i+1;
			
			// 최초는 표시
			if ( (cnt >= 1) && (cnt <= 10) )
			{
				
			}
			else if( (cnt > 10) && (cnt <= 100) )
			{
				int temp = cnt%10;
				if( (temp > 0) && (i+1 != item.GetStackCount())) continue;
			}
			else if( (cnt > 100) && (cnt <= 1000) )
			{
				int temp = cnt%100;
				if( (temp > 0) && (i+1 != item.GetStackCount())) continue;
			}
			else if( (cnt > 1000) && (cnt <= 10000) )
			{
				int temp = cnt%1000;
				if( (temp > 0) && (i+1 != item.GetStackCount())) continue;
			}
			else if( (cnt > 10000) && (cnt <= 100000) )
			{
				int temp = cnt%10000;
				if( (temp > 0) && (i+1 != item.GetStackCount())) continue;
			}
			else if( (cnt > 100000) && (cnt <= 1000000) )
			{
				int temp = cnt%100000;
				if( (temp > 0) && (i+1 != item.GetStackCount())) continue;
			}
			else if( (i+1 != item.GetStackCount()) )
			{
				continue;
			}

			GameObject newObj = (GameObject)Instantiate(m_objUnit);
			newObj.transform.parent = m_Grid.gameObject.transform;	// 포지션 설정
			// The row's name and its label are both the quantity as text, e.g. "235".
			newObj.name = ((int)cnt).ToString();
			newObj.GetComponentInChildren<UILabel>().text = cnt.ToString();
			newObj.transform.localScale = new Vector3(1f, 1f, 1f);
			// Rows are stacked downward 30 units apart by created-row index; Recenter then
			// re-centers the grid on its children.
			newObj.transform.localPosition = new Vector3(1f, -itemCounter*30f, 1f);
			itemCounter++;

			m_UnitList.Add(newObj);
			
		}

		m_Grid.Recenter();
		
		// MixUI중일 경우는 판매버튼과 수량표시는 보이지 않도록.
		GameObject go = GameObject.Find("PF_Inven_MixUI");
		GameObject go2 = GameObject.Find("PF_Inven_RankUp");
		GameObject go3 = GameObject.Find("PF_Inven_LvGrowthUI");
	
		if ( (go != null && go.activeSelf) || (go2 != null && go2.activeSelf) || (go3 != null && go3.activeSelf) )
		{
			m_UseBtnObj.SetActive(false);
			m_SellBtnObj.SetActive(false);
			m_SellScrollObj.SetActive(false);
			// Returns early, so from these screens the popup is view-only and the use/sell setup
			// below is skipped.
			return;
		}
		
		// Only the three potion types can be used from here; every other type shows just the sell
		// controls.
		if(m_BaseItem.GetItemType() == EnumDefine.ItemT.EXP_Portion ||
			m_BaseItem.GetItemType() == EnumDefine.ItemT.ATT_Portion ||
			m_BaseItem.GetItemType() == EnumDefine.ItemT.DEF_Portion)
		{
			m_UseBtnObj.SetActive(true);
		}else
		{
			m_UseBtnObj.SetActive(false);
		}
		
		m_SellBtnObj.SetActive(true);
		m_SellScrollObj.SetActive(true);				
	}
	
	public void HideSellObject()
	{
		m_UseBtnObj.SetActive(false);
		m_SellBtnObj.SetActive(false);
		m_SellScrollObj.SetActive(false);
	}
	
	
	public void SetHideGameObject(GameObject hideGameObject)
	{
		// A null argument is ignored and keeps any object stored earlier.
		if(hideGameObject == null)
		{
			return;
		}
		
		m_HideGameObject = hideGameObject;
		m_HideGameObject.SetActive(false);
	}

	public void PushBackBtn()
	{
		UIHelper.BackRemove();
		
		gameObject.SetActive(false);
		// Requires SetParentObj to have been called first; the parent receives PushBackBtn after
		// this popup is already inactive.
		m_ParentObj.SendMessage("PushBackBtn");
		
		
		if(m_HideGameObject != null)
		{
			m_HideGameObject.SetActive(true);
			// The reference is cleared afterwards, so a later back press does not re-show the
			// object again.
			m_HideGameObject.SendMessage("ReActiveOn");
			
			m_HideGameObject = null;
		}
	}
}
