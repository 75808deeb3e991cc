using UnityEngine;
using System.Collections.Generic; // List 쓰려면 해줘야한다.

/// <summary>
/// 트레이닝 타워 즉시 획득 UI
/// </summary>
public class TrTowerInstantClearRewardUI : MonoBehaviour 
{
	#region Defines
	public UILabel m_LabelInstantClearTitle;			// 클리어 보상 라벨
	public UILabel m_LabelInstantClearRewardTop;		// 층 보상
	public UILabel m_LabelInstantClearRewardBottom;		// 층 보상
	public UILabel m_LabelInstantClearRewardOKBtn;
	public UILabel m_LabelInstantClearRewardGold;		// 골드량
	public UILabel m_LabelInstantClearRewardExp;		// 경험치량.
	public UILabel m_LabelInstantClearTicketCount;		// 소모될 이용권의 양

	public GameObject m_InvenItem;						// InvenItem 프리팹(GridSizeDiv4:4개,GridSizeDiv5:5개,GridSizeDiv6:6개)
	public GameObject m_LayerRewardGridObj;				// 층 보상 리스트 그리드
	public UIScrollView m_LayerRewardScrollView = null;	// 층 보상 리스트 스크롤뷰
	public GameObject m_RandomRewardGridObj;			// 추가 보상 리스트 그리드
	public UIScrollView m_RandomRewardScrollView = null;// 추가 보상 리스트 스크롤뷰

	private int					m_RewardGold;			// 획득한 골드량
	private int					m_RewardExp;			// 획득한 경험치량
	/// <summary>
	/// Both lists are appended to by SetRewardInfo without clearing, and are emptied only in
	/// PushBackBtn.
	/// </summary>
	private List<_BaseItem>		m_LayerRewardItemList = new List<_BaseItem>();	// 층 보상 아이템 리스트
	private List<_BaseItem>		m_RandomRewardItemList = new List<_BaseItem>();	// 추가 보상 아이템 리스트
	#endregion

	#region Mono---------------------------------------
	void Awake() 
	{
		UIHelper.ResetUILabelContent(m_LabelInstantClearTitle);

		UIHelper.ResetUILabelContent(m_LabelInstantClearRewardTop);

		// 상단의 바텀라벨은 함수로 접근하여 보상설정후 건들이기때문에 리셋해줍니다
		UIHelper.ResetUILabelContent(m_LabelInstantClearRewardBottom);

		UIHelper.ResetUILabelContent(m_LabelInstantClearRewardOKBtn);

		// 상단의 골드는 함수로 접근하여 값을 셋팅히가때문에 리셋 해줍니다
		UIHelper.ResetUILabelContent(m_LabelInstantClearRewardGold);

		// 상단의 경험치량은 함수로 접근하여 값을 셋팅히가때문에 리셋 해줍니다
		UIHelper.ResetUILabelContent(m_LabelInstantClearRewardExp);

		UIHelper.ResetUILabelContent(m_LabelInstantClearTicketCount);
	}
	void OnDestroy() 
	{
		m_LabelInstantClearTitle = null;
		m_LabelInstantClearRewardTop = null;
		m_LabelInstantClearRewardBottom = null;
		m_LabelInstantClearRewardOKBtn = null;
		m_LabelInstantClearRewardGold = null;
		m_LabelInstantClearRewardExp = null;
		m_LabelInstantClearTicketCount = null;

		m_LayerRewardGridObj = null;
		m_LayerRewardScrollView = null;

		m_RandomRewardGridObj = null;
		m_RandomRewardScrollView = null;

		for(int i = 0; i < m_LayerRewardItemList.Count; i++)
		{
			m_LayerRewardItemList[i] = null;
		}
		m_LayerRewardItemList.Clear();

		for(int i = 0; i < m_RandomRewardItemList.Count; i++)
		{
			m_RandomRewardItemList[i] = null;
		}
		m_RandomRewardItemList.Clear();
	}

	/// <summary>
	/// These values come from SetInfo, so SetInfo must run before the object is activated;
	/// otherwise the labels show the previous values, which are 0 after PushBackBtn.
	/// </summary>
	void OnEnable()
	{
		// 함수로 접근하여 값을 설정하는 골드, 캔디를 갱신해줍니다
		m_LabelInstantClearRewardGold.text = m_RewardGold.ToString();
		m_LabelInstantClearRewardExp.text = m_RewardExp.ToString();
	}
	#endregion

	#region Functions----------------------------------
	// 셋팅하기
	public void SetInfo(int gold, int exp)
	{
		// 뒤로가기 버튼 設定	
		UIHelper.SetObjForBackBtn(null, null, gameObject, "PushBackBtn");
		// 골드량, 경험치량
		m_RewardGold = gold;
		m_RewardExp = exp;
	}

	void Start () 
	{
		// 상단 이미지 타이틀
		UIHelper.SetContent(m_LabelInstantClearTitle, 5448);
		// 상단라벨
		UIHelper.SetContent(m_LabelInstantClearRewardTop, 5231, false);
		// TrainingType3 하단라벨
		UIHelper.SetContent(m_LabelInstantClearRewardBottom, 5231, true);
		// 확인 버튼
		UIHelper.SetContent(m_LabelInstantClearRewardOKBtn, 301);
	}

	/// <summary>
	/// 확인 버튼 누를시 발생
	/// </summary>
	public void PushBackBtn()
	{
		// 클리어 보상 UI를 닫는다
		UIHelper.BackRemove();
		// Active False
		gameObject.SetActive(false);
		// 골드, 경험치량 초기화
		m_RewardGold = 0;
		// Resetting the amounts and clearing the lists lets the next SetRewardInfo start empty.
		// The parent must have a RefreshLabel receiver, because SendMessage logs an error without
		// one.
		m_RewardExp = 0;
		// 아이템리스트 초기화 (트레이닝타워에서 매번 새로설정하기때문에)
		m_LayerRewardItemList.Clear();
		m_RandomRewardItemList.Clear();
		// 클리어 보상을 닫는 UI를 닫은후에 나타날 TrainingTower 씬의 씬에 보낼보상정보가 있는 컴포넌트를 부모로 갖는 GameObj.내에다가 "RefreshLabel"를 SendMessage 합니다
		transform.parent.gameObject.SendMessage("RefreshLabel");
	}

	/// <summary>
	/// 보상 정보셋팅.
	/// </summary>
	public void SetRewardInfo()
	{
		// 체크, 갯수 아이템 종류 분류라서 0개이고 아이템류만 없을 경우
		bool IsSpecialItemCase = false;
		// 기본적으로 DropItem이 1개로 정해져 있다면 루팅보상은 없을테지만 혹시나 모르니 예외처리로 "DropItem이 없거나 1개기때문"
		if(BattleManager.GetResultRewardItemNum() < 1)
		{
			// 획득할 Gold 정보
			int gold = (int)BattleManager.GetRewardGoldInNoItemResult();
			// When there are no result items, the gold amount is shown as the item with id 8 in
			// the additional list. The random reward list from BattleManager is skipped in this
			// case.
			ItemData idata = FileManager.findItemFromId(8, false);
			_BaseItem binfo = new _BaseItem();
			binfo.SetPartsType((EnumDefine.PartsT)idata.Parts);
			binfo.SetId(idata.ID);
			binfo.SetItemType((EnumDefine.ItemT)idata.Type);
			binfo.SetItemSubType(idata.SubType);
			binfo.SetQuality((EnumDefine.QualityT)idata.Quality);
			binfo.SetRefID(idata.Ref);
			binfo.SetAmount(gold);					// GOLD로 셋팅
			binfo.SetItemSkillType(idata.SkillType);
			// 추가보상 리스트에 추가
			m_RandomRewardItemList.Add(binfo);

			IsSpecialItemCase = true;
		}
		else if(BattleManager.GetResultRewardItemNum() == 1)
		{
			// A single EventItem result is treated like the no-item case. The gold item is added
			// first, then the event item, both to the additional list, so the floor list stays
			// empty. Any other single item takes the normal path below.
			_BaseItem binfo = BattleManager.GetResultRewardItem(0);
			// 만약 BossItem 이라면
			if(binfo.GetItemType() == EnumDefine.ItemT.EventItem)
			{
				// 획득할 Gold 정보
				int gold = (int)BattleManager.GetRewardGoldInNoItemResult();
				ItemData idata = FileManager.findItemFromId(8, false);
				_BaseItem binfo2 = new _BaseItem();
				binfo2.SetPartsType((EnumDefine.PartsT)idata.Parts);
				binfo2.SetId(idata.ID);
				binfo2.SetItemType((EnumDefine.ItemT)idata.Type);
				binfo2.SetItemSubType(idata.SubType);
				binfo2.SetQuality((EnumDefine.QualityT)idata.Quality);
				binfo2.SetRefID(idata.Ref);
				binfo2.SetAmount(gold);					// GOLD로 셋팅
				binfo2.SetItemSkillType(idata.SkillType);
				// 추가보상 리스트에 추가
				m_RandomRewardItemList.Add(binfo2);
				m_RandomRewardItemList.Add(binfo);

				IsSpecialItemCase = true;
			}
		}

		// 0개도 아니고, 아이템류만 없는 경우라는 특수한 경우가 아니라면
		if(false == IsSpecialItemCase)
		{
			// 첫번째 보상리스트
			for(int i = 0; i < BattleManager.GetResultRewardItemNum(); ++i)
			{
				// 일단 리스트에 정보를 가져와서 
				_BaseItem binfo = BattleManager.GetResultRewardItem(i);
				// 층 보상 리스트에 추가
				m_LayerRewardItemList.Add(binfo);
			}
			// 두번째 보상리스트
			for(int i = 0; i < BattleManager.GetRandomRewardItemNum(); ++i)
			{
				// 일단 리스트에 정보를 가져와서 
				_BaseItem binfo = BattleManager.GetRandomRewardItem(i);
				// 추가 보상 리스트에 추가
				m_RandomRewardItemList.Add(binfo);
			}
		}

		// 층 보상 리스트 셋팅
		SetLayerRewardListInfo();
		// 추가 보상 리스트 셋팅
		SetRandomRewardListInfo();
	}

	/// <summary>
	/// 층 보상 아이템 리스트 셋팅
	/// </summary>
	private void SetLayerRewardListInfo()
	{
		// With no grid the list is not shown, but its items stay in the list until PushBackBtn.
		if(null == m_LayerRewardGridObj)
			return;

		// 보상 갯수로 Inven 갯수설정
		UIHelper.MakeGridNum(m_LayerRewardGridObj, m_LayerRewardItemList.Count, m_InvenItem, true);
		// GetChild is indexed up to Count-1, so MakeGridNum must leave at least Count children in
		// the grid.
		int gridIndex = 0;

		// 리스트에서 아이템 정보를 가져온다
		for(int i = 0; i < m_LayerRewardItemList.Count; ++i)
		{
			// 설정시킬 그리드에 자식중에서 지금 건드려질 자식 gameobj 를 가져온다
			GameObject resultRewardItemGameObj = m_LayerRewardGridObj.transform.GetChild(gridIndex++).gameObject;
			resultRewardItemGameObj.SetActive(true);
			// Each reused child is forced to unit scale so every slot shows at full size.
			resultRewardItemGameObj.transform.localScale = new Vector3(1f,1f,1f);
			// 그 자식 gameobj에서 정보를 설정시킬 컴포넌트의 내부로직을 가져오고
			InvenItem_UnitUI resultRewardInvenUnit = resultRewardItemGameObj.GetComponent<InvenItem_UnitUI>();
			// 타입은 Reward 타입으로 설정하여 Lock버튼과 Option버튼의 그림이 나오지 않도록한다
			resultRewardInvenUnit.SetDspT(EnumDefine.InvenUnitDspT.Reward);
			// 해당 컴포넌트들의 정보들을 셋팅시킨다
			resultRewardInvenUnit.SetInfo(m_LayerRewardItemList[i]);
		}

		// 셋팅완료 후에 그리드를 재 배열시켜줍니다
		m_LayerRewardGridObj.GetComponent<UIGrid>().Reposition();
		// 스크롤뷰 초기화
		SpringPanel.Begin(m_LayerRewardScrollView.gameObject, Vector3.zero, 8);
	}
	private void SetRandomRewardListInfo()
	{
		if(null == m_RandomRewardGridObj)
			return;

		// These are the same steps as the floor list, applied to the additional list. The scroll
		// view springs back to its origin with strength 8.
		UIHelper.MakeGridNum(m_RandomRewardGridObj, m_RandomRewardItemList.Count, m_InvenItem, true);
		int gridIndex = 0;

		for(int i = 0; i < m_RandomRewardItemList.Count; ++i)
		{
			GameObject resultRewardItemGameObj = m_RandomRewardGridObj.transform.GetChild(gridIndex++).gameObject;
			resultRewardItemGameObj.SetActive(true);
			resultRewardItemGameObj.transform.localScale = new Vector3(1f,1f,1f);
			InvenItem_UnitUI resultRewardInvenUnit = resultRewardItemGameObj.GetComponent<InvenItem_UnitUI>();
			resultRewardInvenUnit.SetDspT(EnumDefine.InvenUnitDspT.Reward);
			resultRewardInvenUnit.SetInfo(m_RandomRewardItemList[i]);
		}
		m_RandomRewardGridObj.GetComponent<UIGrid>().Reposition();
		SpringPanel.Begin(m_RandomRewardScrollView.gameObject, Vector3.zero, 8);
	}
	#endregion

	void Update()
	{
	}
}
