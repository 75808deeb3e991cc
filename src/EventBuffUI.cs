/*
 * Shows up to four rows of active time-limited event buffs. RefreshTimeEvent hides every row, then
 * tests each event type in a fixed order and fills the next free row with its icon and text, so
 * earlier checks win the top rows. A row index is shared across the parallel arrays: row i uses
 * m_EventObj[i], the matching icon object in each per-type array and m_LabelEvent[i]. When more
 * events are active than rows, a log line is written and the rest are not shown. Start runs the
 * first refresh, and any code can request another through the static SetRefreshUI, which Update
 * picks up on the next frame.
 */
using UnityEngine;
using System.Collections;

public class EventBuffUI : MonoBehaviour 
{
    /// <summary>
    /// Row containers; the per-type icon arrays and m_LabelEvent are indexed in parallel with this
    /// array and must be at least as long, since RefreshTimeEvent indexes them all with the same i.
    /// </summary>
    public GameObject[] m_EventObj;
    public UILabel[] m_LabelEvent;
    public GameObject[] m_Expx2Obj;
    public GameObject[] m_ItemDropx2Obj;
    public GameObject[] m_Goldx2Obj;
    public GameObject[] m_PartsStrObj;
    /// <summary>
    /// Shared icon object for several event types: RAIDACCDROP_100P, GUILDEXP_x2, RUNE_SYNTHESIS,
    /// the EXP_X2_ types, ITEM_DROP_CNT_X2 and CUSTOM_EVENT; only the row text tells them apart.
    /// </summary>
    public GameObject[] m_CustomEventObj;
    public GameObject[] m_GrowthStoneEventObj;

    /// <summary>
    /// Alternative sprite groups; Start shows the GL group and hides the JP, SE and TW groups.
    /// </summary>
    public GameObject[] m_CustomSpriteJPObj;
    public GameObject[] m_CustomSpriteSEObj;
    public GameObject[] m_CustomSpriteGLObj;
    public GameObject[] m_CustomSpriteTWObj;

    /// <summary>
    /// Row limit checked by EventListStackCheck; it is static so the instance array below can use
    /// it as its length in a field initializer.
    /// </summary>
    static int              m_MaxLineNum = 4;
    /// <summary>
    /// Records which event type fills each row; reset to None on every refresh.
    /// </summary>
    EnumDefine.TimeEventT[] m_TimeEvents = new EnumDefine.TimeEventT[m_MaxLineNum];
 
    /// <summary>
    /// Static, so the flag is shared by every instance; the first Update that sees it refreshes and
    /// clears it.
    /// </summary>
    static bool m_bRefreshUI = false;               // 다시 갱신해야 할때.

    /// <summary>
    /// Lets code without a reference to this component ask for a rebuild; the rebuild itself
    /// happens in Update, not here.
    /// </summary>
    public static void SetRefreshUI()
    {
        m_bRefreshUI = true;
    }

    #region EVENT_FUNC

    void Awake()
    {
        // Runs before Start, clearing every row label before the first refresh sets text.
        UIHelper.ResetUILabelContentArray(m_LabelEvent);
    }

    void OnDestroy()
    {
        for (int i = 0; i < m_EventObj.Length; ++i)
            m_EventObj[i] = null;
        m_EventObj = null;
        for (int i = 0; i < m_LabelEvent.Length; ++i)
            m_LabelEvent[i] = null;
        m_LabelEvent = null;
        for (int i = 0; i < m_Expx2Obj.Length; ++i)
            m_Expx2Obj[i] = null;
        m_Expx2Obj = null;
        for (int i = 0; i < m_ItemDropx2Obj.Length; ++i)
            m_ItemDropx2Obj[i] = null;
        m_ItemDropx2Obj = null;
        for (int i = 0; i < m_Goldx2Obj.Length; ++i)
            m_Goldx2Obj[i] = null;
        m_Goldx2Obj = null;
        for (int i = 0; i < m_PartsStrObj.Length; ++i)
            m_PartsStrObj[i] = null;
        m_PartsStrObj = null;
        for (int i = 0; i < m_CustomEventObj.Length; ++i)
            m_CustomEventObj[i] = null;
        m_CustomEventObj = null;
        for (int i = 0; i < m_GrowthStoneEventObj.Length; ++i)
            m_GrowthStoneEventObj[i] = null;
        m_GrowthStoneEventObj = null;
        for (int i = 0; i < m_CustomSpriteJPObj.Length; ++i)
            m_CustomSpriteJPObj[i] = null;
        m_CustomSpriteJPObj = null;
        for (int i = 0; i < m_CustomSpriteSEObj.Length; ++i)
            m_CustomSpriteSEObj[i] = null;
        m_CustomSpriteSEObj = null;
        for (int i = 0; i < m_CustomSpriteGLObj.Length; ++i)
            m_CustomSpriteGLObj[i] = null;
        m_CustomSpriteGLObj = null;
        for (int i = 0; i < m_CustomSpriteTWObj.Length; ++i)
            m_CustomSpriteTWObj[i] = null;
        m_CustomSpriteTWObj = null;
    }

    // Use this for initialization
    void Start ()
    {
        for (int i = 0; i < m_CustomSpriteJPObj.Length; ++i)
            m_CustomSpriteJPObj[i].SetActive(false);
        for (int i = 0; i < m_CustomSpriteSEObj.Length; ++i)
            m_CustomSpriteSEObj[i].SetActive(false);
        for (int i = 0; i < m_CustomSpriteGLObj.Length; ++i)
            m_CustomSpriteGLObj[i].SetActive(true);
        for (int i = 0; i < m_CustomSpriteTWObj.Length; ++i)
            m_CustomSpriteTWObj[i].SetActive(false);

        // Builds the initial rows; later rebuilds come from SetRefreshUI.
        RefreshTimeEvent();
 	}
    #endregion

    /// <summary>
    /// Rebuilds all rows from the current event state. Each active event claims row
    /// curActiveObjIndex and advances it; if five events are active, the first four in check order
    /// fill rows 0 to 3 and the fifth hits EventListStackCheck, which logs and returns, so it and
    /// every later event are left out.
    /// </summary>
    public void RefreshTimeEvent()
    {
        for (int i = 0; i < m_TimeEvents.Length; i++)
        {
            m_TimeEvents[i] = EnumDefine.TimeEventT.None;
        }
        int curActiveObjIndex = 0;

        // Clears every row and every icon in it, so types that ended since the last refresh
        // disappear; loops over m_EventObj.Length, so each parallel array needs that many entries.
        for (int i = 0; i < m_EventObj.Length; ++i)
        {
            m_EventObj[i].SetActive(false);
            m_Expx2Obj[i].SetActive(false);
            m_ItemDropx2Obj[i].SetActive(false);
            m_Goldx2Obj[i].SetActive(false);
            m_PartsStrObj[i].SetActive(false);
            m_CustomEventObj[i].SetActive(false);
            m_GrowthStoneEventObj[i].SetActive(false);

            m_LabelEvent[i].text = string.Empty;
        }

        // TimeEventT.Min is checked first and gets the exp x2 icon and EVENTBUFF_EXP_X2 text.
        if (PlayerDataManager.IsOnTimeEvent(EnumDefine.TimeEventT.Min))
        {
            // Checked before writing, so index 4 is never written; the return ends the whole
            // refresh, not just this event.
            if(EventListStackCheck(curActiveObjIndex))
                return;

            m_TimeEvents[curActiveObjIndex] = EnumDefine.TimeEventT.Min;
            m_EventObj[curActiveObjIndex].SetActive(true);
            m_Expx2Obj[curActiveObjIndex].SetActive(true);
            UIHelper.SetContent(m_LabelEvent[curActiveObjIndex], (int)EnumSystemText.EVENTBUFF_EXP_X2, false);
            curActiveObjIndex++;
        }
        // Each following block repeats the same pattern: stack check, record the type, show the
        // row and its type icon, set the label, advance the row.
        if (PlayerDataManager.IsOnTimeEvent(EnumDefine.TimeEventT.ITEMDROP_x2))
        {
            if(EventListStackCheck(curActiveObjIndex))
                return;

            m_TimeEvents[curActiveObjIndex] = EnumDefine.TimeEventT.ITEMDROP_x2;
            m_EventObj[curActiveObjIndex].SetActive(true);
            m_ItemDropx2Obj[curActiveObjIndex].SetActive(true);
            UIHelper.SetContent(m_LabelEvent[curActiveObjIndex], (int)EnumSystemText.EVENTBUFF_ITEMDROP_X2, false);
            curActiveObjIndex++;
        }
        if (PlayerDataManager.IsOnTimeEvent(EnumDefine.TimeEventT.GOLD_x2))
        {
            if(EventListStackCheck(curActiveObjIndex))
                return;

            m_TimeEvents[curActiveObjIndex] = EnumDefine.TimeEventT.GOLD_x2;
            m_EventObj[curActiveObjIndex].SetActive(true);
            m_Goldx2Obj[curActiveObjIndex].SetActive(true);
            UIHelper.SetContent(m_LabelEvent[curActiveObjIndex], (int)EnumSystemText.EVENTBUFF_EXP_X2, true);
            curActiveObjIndex++;
        }
        if (PlayerDataManager.IsOnTimeEvent(EnumDefine.TimeEventT.PARTSSTR_30OFF))
        {
            if(EventListStackCheck(curActiveObjIndex))
                return;

            m_TimeEvents[curActiveObjIndex] = EnumDefine.TimeEventT.PARTSSTR_30OFF;
            m_EventObj[curActiveObjIndex].SetActive(true);
            m_PartsStrObj[curActiveObjIndex].SetActive(true);
            UIHelper.SetContent(m_LabelEvent[curActiveObjIndex], (int)EnumSystemText.EVENTBUFF_ITEMDROP_X2, true);
            curActiveObjIndex++;
        }

        // From here on several types share m_CustomEventObj, so the label text is what
        // distinguishes their rows.
        if (PlayerDataManager.IsOnTimeEvent(EnumDefine.TimeEventT.RAIDACCDROP_100P))
        {
            if(EventListStackCheck(curActiveObjIndex))
                return;

            m_TimeEvents[curActiveObjIndex] = EnumDefine.TimeEventT.RAIDACCDROP_100P;
            m_EventObj[curActiveObjIndex].SetActive(true);
            m_CustomEventObj[curActiveObjIndex].SetActive(true);
            UIHelper.SetContent(m_LabelEvent[curActiveObjIndex], (int)EnumSystemText.EVENTBUFF_RAIDACCDROP_100P, false);
            curActiveObjIndex++;
        }
        if (PlayerDataManager.IsOnTimeEvent(EnumDefine.TimeEventT.GUILDEXP_x2))
        {
            if(EventListStackCheck(curActiveObjIndex))
                return;

            m_TimeEvents[curActiveObjIndex] = EnumDefine.TimeEventT.GUILDEXP_x2;
            m_EventObj[curActiveObjIndex].SetActive(true);
            m_CustomEventObj[curActiveObjIndex].SetActive(true);
            UIHelper.SetContent(m_LabelEvent[curActiveObjIndex], (int)EnumSystemText.EVENTBUFF_RAIDACCDROP_100P, true);
            curActiveObjIndex++;
        }
        if (PlayerDataManager.IsOnTimeEvent(EnumDefine.TimeEventT.GROWTHSTONE))
        {
            if (EventListStackCheck(curActiveObjIndex))
                return;

            m_TimeEvents[curActiveObjIndex] = EnumDefine.TimeEventT.GROWTHSTONE;
            m_EventObj[curActiveObjIndex].SetActive(true);
            m_GrowthStoneEventObj[curActiveObjIndex].SetActive(true);
            UIHelper.SetContent(m_LabelEvent[curActiveObjIndex], (int)EnumSystemText.EVENTBUFF_GROWTH_GET_X2, false);
            curActiveObjIndex++;
        }

        // --------------------------------------------------------------------------
        // 커스텀 이벤트들 체크.
        // --------------------------------------------------------------------------
        if (PlayerDataManager.IsOnTimeEvent(EnumDefine.TimeEventT.RUNE_SYNTHESIS))
        {
            if (EventListStackCheck(curActiveObjIndex))
                return;

            m_TimeEvents[curActiveObjIndex] = EnumDefine.TimeEventT.RUNE_SYNTHESIS;
            m_EventObj[curActiveObjIndex].SetActive(true);
            m_CustomEventObj[curActiveObjIndex].SetActive(true);
            UIHelper.SetContent(m_LabelEvent[curActiveObjIndex], (int)EnumSystemText.EVENTBUFF_RUNE_SYNTHESIS, false);
            curActiveObjIndex++;
        }

        // The EXP_X2 variants each have their own text id but share the custom icon object.
        if (PlayerDataManager.IsOnTimeEvent(EnumDefine.TimeEventT.EXP_X2_NOMAL))
        {
            if (EventListStackCheck(curActiveObjIndex))
                return;

            m_TimeEvents[curActiveObjIndex] = EnumDefine.TimeEventT.EXP_X2_NOMAL;
            m_EventObj[curActiveObjIndex].SetActive(true);
            m_CustomEventObj[curActiveObjIndex].SetActive(true);
            UIHelper.SetContent(m_LabelEvent[curActiveObjIndex], (int)EnumSystemText.EVENTBUFF_EXP_X2_NOMAL, false);
            curActiveObjIndex++;
        }

        if (PlayerDataManager.IsOnTimeEvent(EnumDefine.TimeEventT.EXP_X2_TIMEATTACK))
        {
            if (EventListStackCheck(curActiveObjIndex))
                return;

            m_TimeEvents[curActiveObjIndex] = EnumDefine.TimeEventT.EXP_X2_TIMEATTACK;
            m_EventObj[curActiveObjIndex].SetActive(true);
            m_CustomEventObj[curActiveObjIndex].SetActive(true);
            UIHelper.SetContent(m_LabelEvent[curActiveObjIndex], (int)EnumSystemText.EVENTBUFF_EXP_X2_TIMEATTACK, false);
            curActiveObjIndex++;
        }

        if (PlayerDataManager.IsOnTimeEvent(EnumDefine.TimeEventT.EXP_X2_DAILY))
        {
            if (EventListStackCheck(curActiveObjIndex))
                return;

            m_TimeEvents[curActiveObjIndex] = EnumDefine.TimeEventT.EXP_X2_DAILY;
            m_EventObj[curActiveObjIndex].SetActive(true);
            m_CustomEventObj[curActiveObjIndex].SetActive(true);
            UIHelper.SetContent(m_LabelEvent[curActiveObjIndex], (int)EnumSystemText.EVENTBUFF_EXP_X2_DAILY, false);
            curActiveObjIndex++;
        }

        if (PlayerDataManager.IsOnTimeEvent(EnumDefine.TimeEventT.EXP_X2_RAID))
        {
            if (EventListStackCheck(curActiveObjIndex))
                return;

            m_TimeEvents[curActiveObjIndex] = EnumDefine.TimeEventT.EXP_X2_RAID;
            m_EventObj[curActiveObjIndex].SetActive(true);
            m_CustomEventObj[curActiveObjIndex].SetActive(true);
            UIHelper.SetContent(m_LabelEvent[curActiveObjIndex], (int)EnumSystemText.EVENTBUFF_EXP_X2_RAID, false);
            curActiveObjIndex++;
        }

        if (PlayerDataManager.IsOnTimeEvent(EnumDefine.TimeEventT.EXP_X2_EXTRA))
        {
            if (EventListStackCheck(curActiveObjIndex))
                return;

            m_TimeEvents[curActiveObjIndex] = EnumDefine.TimeEventT.EXP_X2_EXTRA;
            m_EventObj[curActiveObjIndex].SetActive(true);
            m_CustomEventObj[curActiveObjIndex].SetActive(true);
            UIHelper.SetContent(m_LabelEvent[curActiveObjIndex], (int)EnumSystemText.EVENTBUFF_EXP_X2_EXTRA, false);
            curActiveObjIndex++;
        }

        if (PlayerDataManager.IsOnTimeEvent(EnumDefine.TimeEventT.EXP_X2_TRAINING))
        {
            if (EventListStackCheck(curActiveObjIndex))
                return;

            m_TimeEvents[curActiveObjIndex] = EnumDefine.TimeEventT.EXP_X2_TRAINING;
            m_EventObj[curActiveObjIndex].SetActive(true);
            m_CustomEventObj[curActiveObjIndex].SetActive(true);
            UIHelper.SetContent(m_LabelEvent[curActiveObjIndex], (int)EnumSystemText.EVENTBUFF_EXP_X2_TRAINING, false);
            curActiveObjIndex++;
        }

        if (PlayerDataManager.IsOnTimeEvent(EnumDefine.TimeEventT.ITEM_DROP_CNT_X2))
        {
            if (EventListStackCheck(curActiveObjIndex))
                return;

            m_TimeEvents[curActiveObjIndex] = EnumDefine.TimeEventT.ITEM_DROP_CNT_X2;
            m_EventObj[curActiveObjIndex].SetActive(true);
            m_CustomEventObj[curActiveObjIndex].SetActive(true);
            UIHelper.SetContent(m_LabelEvent[curActiveObjIndex], (int)EnumSystemText.EVENTBUFF_ITEM_DROP_CNT_X2, false);
            curActiveObjIndex++;
        }

        if (PlayerDataManager.IsOnTimeEvent(EnumDefine.TimeEventT.CUSTOM_EVENT))
        {
            if (EventListStackCheck(curActiveObjIndex))
                return;

            m_TimeEvents[curActiveObjIndex] = EnumDefine.TimeEventT.CUSTOM_EVENT;
            m_EventObj[curActiveObjIndex].SetActive(true);
            m_CustomEventObj[curActiveObjIndex].SetActive(true);
            // The custom event has no system text id; its description comes from
            // PlayerDataManager, and each two-character sequence of backslash and n in it is
            // turned into a real line break.
            m_LabelEvent[curActiveObjIndex].text = PlayerDataManager.GetTimeEventDesc(EnumDefine.TimeEventT.CUSTOM_EVENT).Replace("\\n", "\n").ToString();
            curActiveObjIndex++;
        }
    }

    /// <summary>
    /// Returns true when objIndex has reached m_MaxLineNum, meaning no row is left; with the limit
    /// of 4, index 3 is accepted and index 4 is rejected and logged.
    /// </summary>
    bool EventListStackCheck(int objIndex)
    {
        if (objIndex >= m_MaxLineNum)
        {
            SDebug.Log("ERROR! : Event Stack is Full. now MaxLineNum : " + m_MaxLineNum);
            return true;
        }
        return false; 
    }

    void Update ()
    {
        // Rebuilds at most once per frame however many times SetRefreshUI was called before it.
        if (m_bRefreshUI)
        {
            // RefreshTimeEvent may return early when rows run out; the flag is cleared either way.
            RefreshTimeEvent();
            m_bRefreshUI = false;
        }
    }
}
