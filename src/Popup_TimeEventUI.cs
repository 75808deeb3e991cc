/*
 * Shows a weekly event notice. CDayTimeEventList holds one day's events, and the popup keeps seven
 * of them indexed 0 for Sunday through 6 for Saturday. SetInfo picks today's index, highlights
 * that day, clears the seven lists, refills them from the total event list by each event's
 * m_Today, and sizes the draggable panel to today's count. The panel then calls RefreshGridItem
 * for each row. Awake must run before SetInfo, because Awake creates the seven lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class CDayTimeEventList
{
    /// <summary>
    /// Events of one day in the order they were added.
    /// </summary>
    private List<PlayerDataManager.STimeEventInfo> m_DayTimeEvtList = new List<PlayerDataManager.STimeEventInfo>();

    public CDayTimeEventList()
    {
        m_DayTimeEvtList = new List<PlayerDataManager.STimeEventInfo>();
    }

    public List<PlayerDataManager.STimeEventInfo> GetDayTimeEvtList()
    {
        return m_DayTimeEvtList;
    }

    public void AddTimeEvent(PlayerDataManager.STimeEventInfo timeEvent)
    {
        m_DayTimeEvtList.Add(timeEvent);
    }

    public int GetCount()
    {
        return m_DayTimeEvtList.Count;
    }

    /// <summary>
    /// This and ClearAllTimeEvent both empty the list; the popup calls one on destroy and the other
    /// before refilling.
    /// </summary>
    public void DeleteAllTimeEvent()
    {
        m_DayTimeEvtList.Clear();
    }

    public void ClearAllTimeEvent()
    {
        m_DayTimeEvtList.Clear();
    }

    /// <summary>
    /// The finalizer runs when the garbage collector collects the wrapper.
    /// </summary>
    ~CDayTimeEventList()
    {
        m_DayTimeEvtList.Clear();
        m_DayTimeEvtList = null;
    }
}

public class Popup_TimeEventNoticeUI : MonoBehaviour {

    /// <summary>
    /// Sun starts at 0 so values match array indices, and Max equals 7.
    /// </summary>
    private enum eDayOfWeek
    {
        None = -1,

        Min = 0,
        Sun = 0,
        Mon,
        Tue,
        Wed,
        Thu,
        Fri,
        Sat,

        Max,
    }

    public GameObject m_TimeEventUnit;
    public UIDraggablePanel2 m_DraggablePanel2;

    public UILabel m_Title;
    public UILabel[] m_LabelDays = new UILabel[7];
    public UIButton[] m_DaysBtn = new UIButton[7];
    public GameObject[] m_TodayRectObj = new GameObject[7];

    //debug test용
    public int localTestListCnt = 0;
    /// <summary>
    /// Day index used when testFlag is true; otherwise SetInfo overwrites it.
    /// </summary>
    public int m_Day = (int)eDayOfWeek.Sun; 
    public bool testFlag;

    //text스크립트에 쓰는 번호
    int[] m_TextScriptNum = new int[] { 5418, 5415, 5415, 5416, 5416, 5417, 5417 };           //SunMonTueWedThuFriSat

    CDayTimeEventList[] m_WeekTimeEventList = new CDayTimeEventList[7];

    Color m_BackupColor;

    int m_GMT = 7; //팝업의 타이틀에 쓰이는 GMT값

    void Awake()
    {
        // The row template starts hidden; RefreshGridItem activates each row it fills.
        m_TimeEventUnit.SetActive(false);
        
        UIHelper.SetObjForBackBtn(null, null, gameObject, "PushCloseBtn");

        //color백업
        m_BackupColor = m_LabelDays[0].color;

        UIHelper.ResetUILabelContent(m_Title);

        for( int i=0; i<7; i++)
        {
            UIHelper.ResetUILabelContent(m_LabelDays[i]);
            m_TodayRectObj[i].SetActive(false);
            m_WeekTimeEventList[i] = new CDayTimeEventList();
        }
    }

    // Use this for initialization
    void Start()
    {
        //mgr의 값 받아서, title 설정
        UIHelper.SetContentArgs(m_Title, 5439, false, m_GMT);
        // Days that share a text ID differ by the flag: Mon/Tue use 5415, Wed/Thu 5416 and Fri/Sat
        // 5417, with the second day of each pair passing true.
        UIHelper.SetLabelContent(m_LabelDays[0], m_TextScriptNum[0]);
        UIHelper.SetLabelContent(m_LabelDays[1], m_TextScriptNum[1]);
        UIHelper.SetLabelContent(m_LabelDays[2], m_TextScriptNum[2], true);
        UIHelper.SetLabelContent(m_LabelDays[3], m_TextScriptNum[3]);
        UIHelper.SetLabelContent(m_LabelDays[4], m_TextScriptNum[4], true);
        UIHelper.SetLabelContent(m_LabelDays[5], m_TextScriptNum[5]);
        UIHelper.SetLabelContent(m_LabelDays[6], m_TextScriptNum[6], true);
    }

    void OnDestroy()
    {
        m_Title = null;
        m_TimeEventUnit = null;
        m_DraggablePanel2 = null;

        for( int i=0; i<7; i++)
        {
            m_LabelDays[i] = null;
            m_TodayRectObj[i] = null;

            m_DaysBtn[i] = null;
        }
        m_LabelDays = null;
        m_TodayRectObj = null;

        m_DaysBtn = null;
        m_TextScriptNum = null;

        DeleteAllWeekTimeEvtList();
    }

    public void SetInfo()
    {
        UIHelper.SetObjForBackBtn(null, null, gameObject, "PushCloseBtn");

        if (!testFlag)
        {
            // The value is cast to int and used directly as an array index, so it must be 0 to 6.
            m_Day = (int)PlayerDataManager.GetDay();
        }

        //요일이동
        for (int i = 0; i < 7; i++)
        {   
            //오늘요일이 아닌것
            if (i != m_Day)
            {
                // Other days get the button's disabled color and no frame; today gets the saved
                // normal color and its frame.
                m_LabelDays[i].color = m_DaysBtn[i].disabledColor;
                m_TodayRectObj[i].SetActive(false);
            }
            else
            {   //오늘 요일
                m_TodayRectObj[i].SetActive(true);
                m_LabelDays[i].color = m_BackupColor;
            }
        }

        //이벤트 들어갈 리스트 날림
        ClearAllWeekTimeEvtList();
        // Clearing first keeps repeated SetInfo calls from adding the same events twice.
        SetWeekTimeEvtList();
        RefreshList();
    }

    public void RefreshList()
    {
        if (DebugForTestUI.IsLocalTest())
        {
            // In local test mode the row count comes from localTestListCnt instead of today's
            // list.
            m_DraggablePanel2.Init(localTestListCnt, true, RefreshGridItem);
        }
        else
        {
            m_DraggablePanel2.Init(m_WeekTimeEventList[m_Day].GetCount(), true, RefreshGridItem);
        }
    }
    
    public void RefreshGridItem(UIListItem itmeEventInfo, int index)
    {   
        // 비활성 설정된것 Active(true) 설정
         itmeEventInfo.Target.SetActive(true);

         // index is the row's position in today's list, and the row receives that STimeEventInfo
         // through SendMessage("SetInfo").
         itmeEventInfo.Target.SendMessage( "SetInfo", m_WeekTimeEventList[m_Day].GetDayTimeEvtList()[index]);        
    }

    void SetWeekTimeEvtList()
    {
        var timeEvtList = PlayerDataManager.GetTotalTimeEventList();
        for (int i = 0; i < timeEvtList.Count; i++)
        {
            // Each event goes to the list of its m_Today, which must be 0 to 6: an event with
            // m_Today 3 lands in Wednesday's list.
            m_WeekTimeEventList[timeEvtList[i].m_Today].AddTimeEvent(timeEvtList[i]);
        }
    }

    void DeleteAllWeekTimeEvtList()
    {
        for (int i = 0; i < 7; i++)
        {
            m_WeekTimeEventList[i].DeleteAllTimeEvent();
            m_WeekTimeEventList[i] = null;
        }

        m_WeekTimeEventList = null;
    }

    void ClearAllWeekTimeEvtList()
    {
        for (int i = 0; i < 7; i++)
        {
            m_WeekTimeEventList[i].ClearAllTimeEvent();
        }
    }

    public void PushCloseBtn()
	{
        UIHelper.BackRemove();

        // The sound plays before the object is deactivated.
        SndManager.PlaySnd(148);
        gameObject.SetActive(false);
	}

    // Update is called once per frame
    void Update()
    {
    }
}
