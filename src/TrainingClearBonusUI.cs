/*
 * Bonus popup that lists the max-rank and first-clear reward items from BattleManager in two
 * grids. SetPopup stores a callback and builds both grids. PushOk later invokes that callback and
 * hides the popup, so SetPopup has to run before the OK button can be used.
 */
using UnityEngine;

public class TrainingClearBonusUI : MonoBehaviour 
{
	public UILabel m_LabelConfirm;
	public UILabel m_LabelFirstClearTitle;			// 최초 보상
	public UILabel m_LabelMaxRankClearTitle;		// 만점 보상

	public GameObject m_InvenItem;					// InvenItem 프리팹
	public GameObject m_MaxRankRewardGridObj;		// 만점 보상 리스트 그리드
	public UIScrollView m_MaxRankRewardScrollView = null;	// 만점 보상 리스트 스크롤뷰
	public GameObject m_FirstRewardGridObj;			// 최초 보상 리스트 그리드
	public UIScrollView	m_FirstRewardScrollView = null;	// 최초 보상 리스트 스크롤뷰

	/// <summary>
	/// Assigned only in SetPopup. PushOk calls it directly, so it must be set before the OK button
	/// is pressed.
	/// </summary>
	private System.Action m_StartResultAni = null;

	#region Mono
	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelFirstClearTitle);

		UIHelper.ResetUILabelContent(m_LabelMaxRankClearTitle);

		UIHelper.ResetUILabelContent(m_LabelConfirm);
	}
	void Start () 
	{
		// 라벨 설정
		UIHelper.SetLabelContent(m_LabelConfirm, 301);
		UIHelper.SetLabelContent(m_LabelFirstClearTitle, 994, true );
		UIHelper.SetLabelContent(m_LabelMaxRankClearTitle, 5230, true );
	}

	void OnEnable()
	{
	}

	void OnDestroy()
	{
		m_LabelConfirm = null;
		m_LabelFirstClearTitle = null;
		m_LabelMaxRankClearTitle = null;
		m_InvenItem = null;
		m_MaxRankRewardGridObj = null;
		m_MaxRankRewardScrollView = null;
		m_FirstRewardGridObj = null;
		m_FirstRewardScrollView = null;
	}
	#endregion

	#region Function

	public void SetPopup(System.Action StartResultAni)
	{
		m_StartResultAni = StartResultAni;
		
		// Each list builder returns early when its grid object is unassigned, so a missing grid
		// just skips that list.
		SetMaxRankRewardListInfo();
		SetFirstRewardListInfo();
	}

	private void SetMaxRankRewardListInfo()
	{
		if(null == m_MaxRankRewardGridObj)
			return;

		// MakeGridNum first sizes the grid to the item count, so GetChild(gridIndex) below finds
		// one child per item. gridIndex always equals i in this loop.
		UIHelper.MakeGridNum(m_MaxRankRewardGridObj, BattleManager.GetMaxRankRewardItemNum(), m_InvenItem);
		int gridIndex = 0;
		for(int i = 0; i < BattleManager.GetMaxRankRewardItemNum(); ++i)
		{
			_BaseItem binfo = BattleManager.GetMaxRankRewardItem(i);
			GameObject resultRewardItemGameObj = m_MaxRankRewardGridObj.transform.GetChild(gridIndex++).gameObject;
			resultRewardItemGameObj.SetActive(true);
			resultRewardItemGameObj.transform.localScale = new Vector3(1f,1f,1f);
			InvenItem_UnitUI resultRewardInvenUnit = resultRewardItemGameObj.GetComponent<InvenItem_UnitUI>();
			resultRewardInvenUnit.SetDspT(EnumDefine.InvenUnitDspT.Reward);
			resultRewardInvenUnit.SetInfo(binfo);
		}
		// Reposition lays the filled children out. SpringPanel.Begin then springs the scroll view
		// back to the origin at strength 8, so the list opens at its start.
		m_MaxRankRewardGridObj.GetComponent<UIGrid>().Reposition();
		SpringPanel.Begin(m_MaxRankRewardScrollView.gameObject, Vector3.zero, 8);
	}

	private void SetFirstRewardListInfo()
	{
		if(null == m_FirstRewardGridObj)
			return;

		// Same steps as the max-rank list, using the first-clear reward items.
		UIHelper.MakeGridNum(m_FirstRewardGridObj, BattleManager.GetFirstRewardItemNum(), m_InvenItem);
		int gridIndex = 0;

		for(int i = 0; i < BattleManager.GetFirstRewardItemNum(); ++i)
		{
			_BaseItem binfo = BattleManager.GetFirstRewardItem(i);
			GameObject resultRewardItemGameObj = m_FirstRewardGridObj.transform.GetChild(gridIndex++).gameObject;
			resultRewardItemGameObj.SetActive(true);
			resultRewardItemGameObj.transform.localScale = new Vector3(1f,1f,1f);
			InvenItem_UnitUI resultRewardInvenUnit = resultRewardItemGameObj.GetComponent<InvenItem_UnitUI>();
			resultRewardInvenUnit.SetDspT(EnumDefine.InvenUnitDspT.Reward);
			resultRewardInvenUnit.SetInfo(binfo);
		}
		m_FirstRewardGridObj.GetComponent<UIGrid>().Reposition();
		SpringPanel.Begin(m_FirstRewardScrollView.gameObject, Vector3.zero, 8);
	}
	#endregion

	#region BtnPush
	/// <summary>
	/// The callback runs before the popup is deactivated, so the caller's next step starts as this
	/// popup closes.
	/// </summary>
	public void PushOk()
	{
		m_StartResultAni();
		gameObject.SetActive(false);
	}

	#endregion
}
