/*
 * Fills the sub-parts inventory grid for the active hero's job, showing the parts that match that
 * job's equip slot and padding the rest of the grid with empty slots. OnEnable and Start only
 * raise flags, and Update consumes them in a fixed order, so the grid is rebuilt on the next frame
 * rather than during those calls.
 */
using UnityEngine;
using static EnumDefine;

public class Inven_CharSubPartsUI : MonoBehaviour {
	// grid object
	private GameObject m_Item;
	public GameObject m_GridObj;
	public UIScrollView m_ScrollView;

	public UILabel m_SubInvenDesc;

	/// <summary>
	/// Update reads and clears these flags, so setting one several times before the next frame
	/// still causes only a single rebuild.
	/// </summary>
	private bool m_bReserveResetPostion 		= false;
	private bool m_bReserveSetListInfoRefresh 	= false;
	private bool m_bReserveSetListInfo 			= false;

	void Awake() {
		UIHelper.ResetUILabelContent(m_SubInvenDesc);

		m_Item = UIManager.LoadOriginalPrefab(UIManager.ResPFT.Min);

	}

	void OnDestroy()
	{
		m_Item = null;
		m_GridObj = null;
		m_ScrollView = null;
		m_SubInvenDesc = null;
	}

	void OnEnable()
	{
		// Enabling queues both a grid reposition with a scroll reset and a full list rebuild.
		m_bReserveResetPostion = true;

		SetListInfoRefresh();
	}

	// Use this for initialization
	void Start () {
		// Set Static text
		UIHelper.SetContent(m_SubInvenDesc, 948, false);

		SetListInfoRefresh();
	}

	void SetListInfoRefresh() {
		m_bReserveSetListInfoRefresh = true;
	}

	void Apply_SetListInfoRefresh() {
		SetListInfo(); // 실ㄱ바로 시전하면 filted_item 리스트 비워지득 실패한다
	}

	void SetListInfo() {
		m_bReserveSetListInfo = true;
	}

	void Apply_SetListInfo() {
		if( m_GridObj == null ) return;

		EnumDefine.JobT mainChT = PlayerDataManager.GetActiveJobT();
		PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(mainChT);

        // The hero's m_SubPartsSize sets the slot count before any items are placed.
        UIHelper.MakeGridNum(m_GridObj, heroInfo.m_SubPartsSize, m_Item, true);
		
		int unitNum = 0;
		
		System.Collections.Generic.List<_BaseItem > appliedList = PlayerDataManager.GetItemList(EnumDefine.ItemGroupT.Parts);
		
		// Only the NUL, AC and WZ jobs filter by equip slot, and any other job lets every part
		// through. Matching items fill the children in order from index 0.
		for ( int i =0; i < appliedList.Count; ++i ) {
			
			_BaseItem itemTemp = appliedList[i];
			
			// 배열에서 건너뜀.
			if( mainChT == EnumDefine.JobT.NUL && appliedList[i].GetEquip() != EnumDefine.ChEquipT.SubParts_Min) continue;
			if( mainChT == EnumDefine.JobT.AC && appliedList[i].GetEquip() != EnumDefine.ChEquipT.SubPartsAC) continue;
			if( mainChT == EnumDefine.JobT.WZ && appliedList[i].GetEquip() != EnumDefine.ChEquipT.SubPartsWZ) continue;			
			
			GameObject tmpGameObj = null; 

			// When there are more matching items than grid children, a new child is created under
			// the grid so the item is not dropped.
			if( unitNum >= m_GridObj.transform.childCount ) {
				SDebug.Log("ItemNum Error unitNum : " + unitNum + ", childNum : " + m_GridObj.transform.childCount );
				
				tmpGameObj = Instantiate(m_Item, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
				tmpGameObj.transform.parent = m_GridObj.transform;
				
			} else {
				tmpGameObj = m_GridObj.transform.GetChild(unitNum).gameObject;
			}
			
			tmpGameObj.SetActive(true);
			tmpGameObj.transform.localScale = new Vector3(1f, 1f, 1f);

			tmpGameObj.SendMessage("SetInvenDspT", Inven_InventoryUI.DisplayT.SUBPARTS );

			tmpGameObj.SendMessage("SetInfo", appliedList[i]);
			
			unitNum++;
		}

		//리스트 초기화(프리팹에  reset 배치)
		int childNum = m_GridObj.transform.childCount;
		
		// The remaining children become empty slots. For example, with 6 children and 4 matches,
		// children 4 and 5 get SetEmpty.
		if( unitNum < childNum ) {		
			for( int i = unitNum; i < childNum; ++i ) {
				
				GameObject tmpGameObj = m_GridObj.transform.GetChild(i).gameObject;
				
				tmpGameObj.SetActive(true);
				tmpGameObj.transform.localScale = new Vector3(1f, 1f, 1f);
				
				tmpGameObj.SendMessage("SetEmpty");
			}
		}
		
		m_ScrollView.ResetPosition();
		
		m_GridObj.GetComponent<UIGridEx>().Reposition();

		
	}

	/// <summary>
	/// Counts the grid's active children, scanning from the last index down.
	/// </summary>
	private int GetUnitNum() {
		int num = 0;
		int objNum = m_GridObj.transform.childCount;

		if( objNum > 0 ) {
			for( int i = objNum-1; 0 <= i; --i ) {
				Transform tr = m_GridObj.transform.GetChild(i); 

				if( tr == null ) continue;
				if( tr.gameObject == null ) continue;
				if( !tr.gameObject.activeSelf ) continue;

				++num;
			}
		}

		return num;
	}

	void Update() {
		if(m_bReserveResetPostion) {
			m_bReserveResetPostion = false;
			m_GridObj.GetComponent<UIGridEx>().Reposition();
			m_ScrollView.ResetPosition();
		}

		// The refresh runs before the list check below, so the flag it sets is handled within this
		// same Update.
		if(m_bReserveSetListInfoRefresh) {
			m_bReserveSetListInfoRefresh = false;

			Apply_SetListInfoRefresh();
		}

		if(m_bReserveSetListInfo) {
			m_bReserveSetListInfo = false;

			Apply_SetListInfo();
		}
	}
}
