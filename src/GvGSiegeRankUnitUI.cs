/*
 * Fills one row of the siege ranking list from a SiegeRankInfo: rank, guild name, total siege
 * points and guild mark. Awake clears the labels and Start sets the medal caption; each call to
 * SetInfo rewrites the row.
 */
using UnityEngine;

public class GvGSiegeRankUnitUI : cUIScrollListBase 
{
    public UILabel m_LabelSiegeRank = null;
    public UILabel m_LabelGuildName = null;
    public UILabel m_LabelGuildLv = null;
    public UILabel m_LabelOwnedMedal = null;
    public UILabel m_LabelOwnedMedalCnt = null;

    public GuildFriendMark m_GuildMark = null;

    private GvGSiegeGuildInfoUI.SiegeRankInfo m_SiegeRankData = null;

    public void SetInfo(GvGSiegeGuildInfoUI.SiegeRankInfo siegeRankData) {
        m_SiegeRankData = siegeRankData;

        GeneralDefine.m_SB.Length = 0;
        // The rank is shown with a trailing period, so rank 3 reads "3.".
        GeneralDefine.m_SB.AppendFormat("{0}.", m_SiegeRankData.m_SiegeRank);
        m_LabelSiegeRank.text = GeneralDefine.m_SB.ToString();

        // m_LabelGuildLv is cleared in Awake, but SetInfo writes nothing to it.
        m_LabelGuildName.text = m_SiegeRankData.m_GuildName;
        m_LabelOwnedMedalCnt.text = m_SiegeRankData.m_TotalSiegePoint.ToString();

        m_GuildMark.SetMark(m_SiegeRankData.m_GuildName, m_SiegeRankData.m_Mark1, m_SiegeRankData.m_Mark2);
    }

    void Awake() 
    {
        UIHelper.ResetUILabelContent(m_LabelSiegeRank);
        UIHelper.ResetUILabelContent(m_LabelGuildName);
        UIHelper.ResetUILabelContent(m_LabelGuildLv);
        UIHelper.ResetUILabelContent(m_LabelOwnedMedal);
        UIHelper.ResetUILabelContent(m_LabelOwnedMedalCnt);
    }

    // Use this for initialization
    void Start () 
    {
        UIHelper.SetLabelContent(m_LabelOwnedMedal, 5571, true);
    }

    void OnDestroy () 
    {
        m_SiegeRankData = null;
        m_LabelSiegeRank = null;
        m_LabelGuildName = null;
        m_LabelGuildLv = null;
        m_LabelOwnedMedal = null;
        m_LabelOwnedMedalCnt = null;
        m_GuildMark = null;
    }

    void Update() {
    
    }
}
