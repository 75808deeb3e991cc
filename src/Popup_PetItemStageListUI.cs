/*
 * Shows a pet item with a scrollable list of the places where that item can be obtained, and
 * re-shows a previously hidden summon UI when it closes. Awake creates the item icon under the
 * guide position, and SetInfo fills the name, the icon and the list, so Awake must run first. The
 * draggable panel calls RefreshGridItem for each visible row. Each row gets its guide index and
 * this popup as its parent, and a row calls back into the popup through PushBackBtn.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class Popup_PetItemStageListUI : MonoBehaviour
{
	public UILabel		m_LabelName = null;
	
	private GameObject	m_InvenItemSrc = null;
	public GameObject	m_PetItemGuidePos = null;
	private GameObject	m_PetItemObj = null;
	private InvenItem_UnitUI	m_PetItemScript = null;
	public GameObject	Item;
	public UIDraggablePanel2	m_DraggablePanel2 = null;
	
	private _BaseItem	m_BaseItem = null;
	/// <summary>
	/// Set by SetBackupPetSummonUI and cleared in PushBackBtn, so it is reactivated at most once
	/// per assignment.
	/// </summary>
	private GameObject	m_BackupPetSummonUI = null;
	
	List<ItemGainGuideData> m_ItemGainGuideList = new List<ItemGainGuideData>();
	
	#region Unity Base Function
	public void	SetBackupPetSummonUI(GameObject obj)
	{
		m_BackupPetSummonUI = obj;
	}
	
	void OnEnable()
	{
	}

	void OnDisable()
	{
	}
	
	void OnDestroy()
	{
		m_LabelName = null;
		
		m_InvenItemSrc = null;
		m_PetItemGuidePos = null;
		m_PetItemObj = null;
		m_PetItemScript = null;
		Item = null;
		m_DraggablePanel2 = null;
		
		m_ItemGainGuideList.Clear();
		m_ItemGainGuideList = null;
		
		m_BackupPetSummonUI = null;
	}

	// Use this for initialization
	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelName);
		UIHelper.LoadPrefabUIEx(m_PetItemGuidePos.transform, ref m_InvenItemSrc, ref m_PetItemObj, "UIs/__Basic/",
			"PF_Inven_Item", "BasicUI.unity3d", true);
		m_PetItemObj.SetActive(true);
		m_PetItemScript = m_PetItemObj.GetComponent<InvenItem_UnitUI>();
	}

	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}
	
	#endregion Unity Base Function
	
	public void SetInfo(_BaseItem baseItem)
	{
		if (null == baseItem) {
			SDebug.Log("Error In SetInfo : baseItem is Null");
			return;
		}
		
		m_BaseItem = baseItem;
		
		UIHelper.SetObjForBackBtn(null, null, gameObject, "PushBackBtn");
		
		ItemRefData itemRefData = FileManager.findItemRefFromId(m_BaseItem.GetRefID());
		if (null != itemRefData) {
			// Item names store line breaks as the two characters backslash and n, and Replace
			// turns them into real newlines.
			m_LabelName.text = itemRefData.Name.Replace("\\n", "\n").ToString();
		}
		
		m_PetItemScript.SetInfo(m_BaseItem);
		m_PetItemScript.SetPushPossible(false);
		
		SetItemGainGuideList();
	}
	
	public void RefreshGridItem(UIListItem item, int index)
	{
		item.Target.SetActive(true);
		
		item.Target.SendMessage("SetInfo", m_ItemGainGuideList[index].Index);
		item.Target.SendMessage("SetParent", gameObject);
	}
	
	void SetItemGainGuideList()
	{
		// Clearing first stops a repeated SetInfo call from appending to the earlier results. The
		// lookup key is the item's first extra data value.
		m_ItemGainGuideList.Clear();
		FileManager.GetItemGainGuildList(m_BaseItem.GetExData_1(), ref m_ItemGainGuideList);
		
		int dataCount = m_ItemGainGuideList.Count;
		bool updateContents = true;
		
		m_DraggablePanel2.Init(dataCount, updateContents, new UIDraggablePanel2.ChangeIndexDelegate(RefreshGridItem));
	}
	
	public void PushBackBtn()
	{
		UIHelper.BackRemove();
		gameObject.SetActive(false);
		
		if (null != m_BackupPetSummonUI) {
			m_BackupPetSummonUI.SetActive(true);
			m_BackupPetSummonUI.SendMessage("ReturnInShowDetailInfo");
			m_BackupPetSummonUI = null;
		}
	}
}
