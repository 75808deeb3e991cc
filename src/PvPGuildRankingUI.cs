/*
 * Shows the guild PvP ranking in a recycling scroll panel, either as a paged full ranking or as a
 * name-search result. RequestGuildRankInfo asks the server for entries starting at a given rank;
 * in local test mode it instead appends nine fake entries. The Recv methods rebind the panel to
 * the current length of m_GuildRankList, which is exposed through GetGuildRankList. While the full
 * ranking is shown, rendering the last row requests the next page, unless a request is pending or
 * SetAllRankAllRecv has marked the list complete.
 */
using System.Collections.Generic;
using UnityEngine;

public class PvPGuildRankingUI : MonoBehaviour 
{
	private enum RankT
	{
        None = -1,
        /// <summary>
        /// Min is declared before AllRank but has the same value, so setting m_RankT to Min selects
        /// AllRank.
        /// </summary>
        Min = AllRank,
		AllRank = 0,
		SearchRank,
        Max,
	}

    public GameObject Item;
    public UIDraggablePanel2 m_DraggablePanel2;

    private RankT m_RankT = RankT.None;
    private List<GuildRankingUI.GuildRankUnit> m_GuildRankList = new List<GuildRankingUI.GuildRankUnit>();
    private bool m_bAllRankAllRecv;
    /// <summary>
    /// Set while a server page request is outstanding and cleared by RecvGuildRankInfo. This stops
    /// the last row from sending the same request again on each redraw.
    /// </summary>
    private bool m_RequestGuildRankInfo;
    /// <summary>
    /// Remembers the starting rank last requested. A value of 1 means a fresh list, which also
    /// resets the scroll position.
    /// </summary>
    private int m_RequestRank;

    public UILabel m_LabelFindGuildByName;
    public UIInput m_UIInputFindGuildByName;

    public void SetAllRankAllRecv()
    {
        m_bAllRankAllRecv = true;
    }

    public List<GuildRankingUI.GuildRankUnit> GetGuildRankList()
    {
        return m_GuildRankList;
    }
    
    private void Awake()
    {
        UIHelper.ResetUILabelContent(m_LabelFindGuildByName);
    }

    private void OnDestroy()
    {
        Item = null;
        m_DraggablePanel2 = null;
        m_LabelFindGuildByName = null;
        m_UIInputFindGuildByName = null;
    }

    private void Start()
    {
        UIHelper.SetLabelContent(m_LabelFindGuildByName, 632);
    }

    /// <summary>
    /// Each entry is set to null before the list is cleared.
    /// </summary>
    public void ResetGuildRankList()
    {
        for (int i = 0; i < m_GuildRankList.Count; ++i)
        {
            m_GuildRankList[i] = null;
        }

        m_GuildRankList.Clear();
    }

    public void RecvGuildRankInfo()
    {
        m_RankT = RankT.Min;
        m_RequestGuildRankInfo = false;
        
        if( m_RequestRank == 1 )
        {
            SetDisplayInfo(true);
        }
        else
        {
            SetDisplayInfo(false);
        }
    }

    public void RecvSearchGuildInfo()
    {
        m_RankT = RankT.SearchRank;
        SetDisplayInfo(true);
    }

    public void RequestGuildRankInfo(int rank)
    {
        m_RequestRank = rank;
        
        if (m_RequestRank == 1)
        {
            // Starting again from rank 1 means more pages may exist, so the completion flag is
            // reset.
            m_bAllRankAllRecv = false;
        }

        if (DebugForTestUI.IsLocalTest())
        {
            for (int i = 0; i < 9; ++i)
            {
                GuildRankingUI.GuildRankUnit info = new GuildRankingUI.GuildRankUnit();
                // The fake ids and rankings continue from the current count, so repeated local
                // pages keep numbering on.
                info.m_ID = m_GuildRankList.Count + 1;
                info.m_Name = "abbbc";
                info.m_MasterName = "Master";
                info.m_Lv = 11;
                info.m_Exp = UnityEngine.Random.Range(0, 999999);
                info.m_Ranking = m_GuildRankList.Count + 1;
                info.m_EmblemLayer1 = UnityEngine.Random.Range(0, 9);
                info.m_EmblemLayer2 = UnityEngine.Random.Range(0, 9);
                info.m_CurMemberNum = UnityEngine.Random.Range(0, 21);
                info.m_MaxMemberNum = 20;
                info.m_TitleMsg = "hahaha";
                m_GuildRankList.Add(info);
            }

            SetDisplayInfo(false);
        }
        else
        {
            m_RequestGuildRankInfo = true;
            HttpSendHelper.Instance.SendMsg_GuildPvPRankList(rank);
        }
    }

    public void RefreshGridItem(UIListItem item, int index)
    {
        if (m_GuildRankList.Count <= 0)
        {
            return;
        }

        item.Target.SetActive(true);

        // SendMessage calls any SetInfo method on the target's components, including a private one
        // such as PvPGuildRanking_UnitUI.SetInfo.
        item.Target.SendMessage("SetInfo", m_GuildRankList[index]);

        if (m_RankT == RankT.AllRank)
        {
            // Paging is triggered only by the final row. For example, with 20 entries, showing
            // index 19 requests the page that starts at rank 21.
            if ((m_GuildRankList.Count - 1 == index) && !m_RequestGuildRankInfo && !m_bAllRankAllRecv)
            {
                RequestGuildRankInfo(m_GuildRankList.Count + 1);
            }
        }
    }

    private void SetDisplayInfo(bool resetPos)
    {
        // The panel calls RefreshGridItem for each visible row index below the given count.
        m_DraggablePanel2.Init(m_GuildRankList.Count, resetPos, RefreshGridItem);
    }

    public void OnSubmitFindGuildByName()
    {
        // The input field is cleared and deselected whether or not the stripped text is empty.
        // Only non-empty text is sent as a search, and in local test mode nothing is sent.
        string txt = NGUIText.StripSymbols(m_UIInputFindGuildByName.value);

        m_UIInputFindGuildByName.value = string.Empty;
        m_UIInputFindGuildByName.isSelected = false;

        if (!string.IsNullOrEmpty(txt))
        {
            if (DebugForTestUI.IsLocalTest())
            {
            }
            else
            {
                HttpSendHelper.Instance.SendMsg_SearchGuild(txt);
            }
        }
        else
        {
            SDebug.Log("Null String");
        }
    }

    private void Update()
    {
    }
}
