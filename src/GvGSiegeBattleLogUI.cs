/*
 * Shows the siege battle records for one defender in a scrolling panel and fetches more from the
 * server as the user reaches the last row. The record list and the all-received flag are static,
 * so every instance shares them. Other code can read or replace the list through GetBattleLogList
 * and SetBattleLogList. SetInfo picks the defender and requests from index 1. RecvBattleLogList
 * marks the list complete, toggles the no-record notice and re-initialises the panel. The panel
 * then calls RefreshGridItems for each visible row.
 */
using UnityEngine;
using System.Collections.Generic;

// 종족전 전투기록을 표시하는 UI

public class GvGSiegeBattleLogUI : MonoBehaviour 
{
	/// <summary>
	/// Min and Win share the value 0, so Min is the first valid value and Max is one past Lose.
	/// </summary>
	private enum WinT
	{
		None = -1,
		Min = 0,
		Win = 0,
		Draw,
		Lose,
		Max = 3,
	};

	public class BattleLog
	{
		public int m_Index;
		public string m_Time = string.Empty;
		public int m_bWin = 1; // 0 : 승, 1 : 패
		public int m_GainMedalCnt;
		public string m_AttackerName = string.Empty;
	};
	
	/// <summary>
	/// Static, so it outlives this UI and is shared by all instances. Once it is true, reaching the
	/// last row no longer asks for more records.
	/// </summary>
	static bool m_bBattleLogAllRecv = false;
	static List<BattleLog> m_BattleLogList = new List<BattleLog>();
	private bool m_bInit = false;

	public GameObject Item;
	public UILabel m_LabelUITitle;
	public UILabel m_LabelBackBtn;
	public UILabel m_LabelNoBattle;
	public GameObject m_NoBattle;
	
	public static List<BattleLog> GetBattleLogList()
	{
		return m_BattleLogList;
	}

	public static void SetBattleLogList(List<BattleLog> list)
	{
		m_BattleLogList = list;
	}

	/// <summary>
	/// Clears the shared list and the complete flag, so the next time the last row is reached a new
	/// request can go out.
	/// </summary>
	public void ResetBattleLog()
	{
		m_bBattleLogAllRecv = false;
		for( int i = 0; i < m_BattleLogList.Count; ++i )
		{
			m_BattleLogList[i] = null;
		}
		m_BattleLogList.Clear();
	}

	
	// 스크롤 내용 표시함수
	private bool m_RequestBattleLog = false;
	public UIDraggablePanel2	m_DragablePanel2_BattleLog;
	public void RefreshGridItems( UIListItem item, int index)
	{
		// An empty list has no record at any index, so the row is left untouched.
		if( m_BattleLogList.Count <= 0 )
		{
			return;
		}

		// 받아온 정보 배치
		item.Target.SetActive(true);
		// The row object needs a SetInfo(BattleLog) receiver, such as GvGSiegeBattleLogUnitUI.
		item.Target.SendMessage("SetInfo", m_BattleLogList[index]);

		// 추가 받아오기
		if( m_BattleLogList.Count - 1 == index && m_RequestBattleLog == false && m_bBattleLogAllRecv == false )
		{
			// Requests the index after the last record's m_Index. For example, if the last record
			// has m_Index 20, the request is for 21.
			if( 0 < m_BattleLogList.Count )
				RequestBattleLog( m_BattleLogList[m_BattleLogList.Count-1].m_Index+1 );
			else 
				RequestBattleLog( 1 );
		}
	}
	
	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelUITitle);
		UIHelper.ResetUILabelContent(m_LabelBackBtn);
		UIHelper.ResetUILabelContent(m_LabelNoBattle);
	}

	private int m_DefenderId = 0;
	private int m_DefenderGId = 0;
	public void SetInfo(int defenderId, int defenderGId)
	{
		// Registers PushBackBtn on this object as the back button handler.
		UIHelper.SetObjForBackBtn(null, null, this.gameObject, "PushBackBtn");

		
		// 지금 정보를 요청하는 데이터가 같은 경우라면 새로 갱신하지 않음
		if( m_DefenderId == defenderId && m_DefenderGId == defenderGId )
		{
			// 기존의 데이터를 표시하되 스크롤 View 는 초기화 (표시)
			if( m_bInit )		SetDisplayInfo(true);
			return ;
		}

		m_DefenderId = defenderId;
		m_DefenderGId = defenderGId;


		// 전투기록 정보 다시 받아옴
		m_BattleLogList.Clear();
		// Clearing first lets RequestBattleLog(1) pass its Count >= index check. Otherwise it
		// would just redisplay the old records.
		RequestBattleLog( 1 );

		m_bInit = true;										
	}

	// Use this for initialization
	void Start () 
	{
		UIHelper.SetLabelContent(m_LabelUITitle, 5568, false);
		UIHelper.SetLabelContent(m_LabelBackBtn, 5570, false);
		UIHelper.SetLabelContent(m_LabelNoBattle, 5603, false);
	}

	void OnDestroy()
	{
		Item = null;
		m_LabelUITitle	= null;
		m_LabelBackBtn	= null;
		m_LabelNoBattle = null;
		m_NoBattle = null;
		for( int i = 0; i < m_BattleLogList.Count; ++i )
		{
			m_BattleLogList[i] = null;
		}
		m_BattleLogList.Clear();

		m_DragablePanel2_BattleLog = null;
	}

	public void RecvBattleLogList()
	{
		// Log 정보가 없는 경우에 "정보 없음" 표시
		if( m_BattleLogList.Count <= 0 )
		{
			m_NoBattle.SetActive(true);
		}
		else
		{
			m_NoBattle.SetActive(false);
		}

		// Set even when the result is empty, so an empty result also stops further requests.
		m_bBattleLogAllRecv = true;

		// 표시
		SetDisplayInfo(true);
	}

	static int localCount = 1;

	// 데이터 요청 및 리셋
	public void RequestBattleLog(int index)
	{
		// Indexes the list already covers are not fetched again. For example, Count 20 and index 5
		// only redraw the panel, with resetPos false.
		if( m_BattleLogList.Count >= index )
		{
			SetDisplayInfo(false);
			return ;
		}
		if(DebugForTestUI.IsLocalTest())
		{
			// Builds 20 fake records and swaps them in for the list. Random.Range with int bounds
			// excludes the upper bound, so each win flag and medal count is 0 or 1.
			m_BattleLogList.Clear();

			List<BattleLog> tempList = new List<BattleLog>();

			for( int i = 0 ; i < 20 ; i++ )
			{
				BattleLog TempLog = new BattleLog();

				TempLog.m_Index = localCount;
				TempLog.m_bWin = Random.Range(0,2);
				TempLog.m_GainMedalCnt = Random.Range(0,2);

				GeneralDefine.m_SB.Length = 0;
				GeneralDefine.m_SB.AppendFormat("{0}{1}", "Attacker_", localCount);
				TempLog.m_AttackerName = GeneralDefine.m_SB.ToString();

				tempList.Add(TempLog);
			}
			m_BattleLogList = tempList;
			SetDisplayInfo(false);
		}
		else
		{
			// Marks a request as in flight, so RefreshGridItems does not send another while this
			// one is pending.
			m_RequestBattleLog = true;
			HttpSendHelper.Instance.SendMsg_GvGSiegeLog( m_DefenderId, m_DefenderGId ); ;
		}
	}

	//---------------------------------------------------------------------------
	private void SetDisplayInfo(bool resetPos)
	{
		// Re-initialises the panel with the current record count and passes RefreshGridItems as
		// the callback that fills each row.
		m_DragablePanel2_BattleLog.Init( m_BattleLogList.Count, resetPos, RefreshGridItems );
	}
	
	// Update is called once per frame
	void Update () 
	{

	}
}
