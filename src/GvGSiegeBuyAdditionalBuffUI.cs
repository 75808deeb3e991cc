using UnityEngine;

// 종족전 추가버프 구매/선택 UI
// 한번만 생성해서 구매 UI로 쓰이거나, 부대 1,2,3 에 따라 3개 생성해서 쓰인다.
public class GvGSiegeBuyAdditionalBuffUI : MonoBehaviour 
{
	public GameObject m_ItemSrc;
	public UIGrid m_Grid;

	public UILabel m_LabelUITitle;
	public UILabel m_LabelCurHonerPtN;
	public UILabel m_LabelCurHonerPt;

	bool m_bInit;
	GameObject[] m_SiegeUnits;
	GameObject m_Parent;


	bool m_isMyGuild = true;
	int m_SquadIdx = -1;
	bool m_bNotReadyPopupShown = false;

	
	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelUITitle);
		UIHelper.ResetUILabelContent(m_LabelCurHonerPtN);
		UIHelper.ResetUILabelContent(m_LabelCurHonerPt);
	}

	// Use this for initialization
	void Start () 
	{
		UIHelper.SetLabelContent(m_LabelCurHonerPtN, 5606, true);
	}

	// 구매 옵션 그리드 그려주기
	public void Init()
	{	
		// Grid rows are built once; later SetInfo calls reuse them for each squad.
		if(m_bInit)	return;

		// One row per buff table entry, and row i shows buff id i+1.
		m_SiegeUnits = new GameObject[FileManager.GetGVGSiegeBuffDataList().Count];
		for( int i = 0; i < FileManager.GetGVGSiegeBuffDataList().Count; ++i )
		{
			m_SiegeUnits[i] = (GameObject)GameObject.Instantiate(m_ItemSrc);
			m_SiegeUnits[i].transform.parent = m_Grid.transform;
			m_SiegeUnits[i].transform.localPosition = Vector3.zero;
			m_SiegeUnits[i].transform.localScale = Vector3.one;
			m_SiegeUnits[i].SetActive(true);

			m_Grid.Reposition();
		}

		m_bInit = true;
	}

	// 부모오브젝트와, 적용될 길드/부대번호를 지정
	public void SetInfo(GameObject parentUI, bool isMyGuild, int squadIdx)
	{
		UIHelper.SetObjForBackBtn(null, null, this.gameObject, "PushBackBtn");

		m_Parent = parentUI;
		m_isMyGuild = isMyGuild;
		m_SquadIdx = squadIdx;

		//UILabel Title -> 이 부대에 적용될 버프: "%d-1부대 추가 버프 선택" 으로 적용
		UIHelper.SetContentArgs(m_LabelUITitle, 5614, false, m_SquadIdx + 1);

		RefreshUnits();
		m_Grid.Reposition();
	}

	void OnDestroy()
	{
		m_ItemSrc = null;
		m_Grid = null;
		m_LabelUITitle	= null;
		m_LabelCurHonerPtN	= null;
		m_LabelCurHonerPt	= null;
		m_Parent = null;
	}

	// 정보UI 내리기
	public void PushBackBtn()
	{
		UIHelper.BackRemove();
		m_bNotReadyPopupShown = false;

		if (m_Parent != null)
			m_Parent.SetActive(true);

		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// Called again by SendMessage from the rows after a local buy or select so points and button
	/// states update.
	/// </summary>
	public void RefreshUnits()
	{
		m_LabelCurHonerPt.text = GvGSiegeManager.GetSiegeGuildInfo(m_isMyGuild).m_SiegeHonerPt.ToString();

		for( int i = 0; i < m_SiegeUnits.Length; ++i )
		{
			GvGSiegeBuyAdditionalBuffUnitUI buyUI = m_SiegeUnits[i].GetComponent<GvGSiegeBuyAdditionalBuffUnitUI>();
			buyUI.SetInfo(this.gameObject, m_isMyGuild, m_SquadIdx, i );
		}
	}

	// Update is called once per frame
	void Update () 
	{
		// 시작시 이용불가 메시지
		if( !m_bNotReadyPopupShown && GvGSiegeManager.GetState() != EnumDefine.GVGSiegeState.Ready )
		{
			m_bNotReadyPopupShown = true;
			UIHelper.PopupUI_SmallOk(5609, new PopUpSmallOkUI.FuncOK(PushBackBtn) );
			return ;
		}
	}
}
