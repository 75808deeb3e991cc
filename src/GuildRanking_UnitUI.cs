/*
 * One row of the guild ranking list. The ranking panel sends it SetInfo with a GuildRankUnit, and
 * the row fills its emblem sprites, level, name, rank and exp from that unit. The rank and score
 * labels are hidden when the guild content type is Tower. The show-info button sends the stored
 * unit to PF_GuildUI.
 */
using UnityEngine;


public class GuildRanking_UnitUI : cUIScrollListBase
{
    private GuildRankingUI.GuildRankUnit m_GuildInfo;
    public UISprite m_EmblemLayer_Back;
    public UISprite m_EmblemLayer_Front;
    public UILabel m_LabelLevel;
    public UILabel m_LabelName;
    public UILabel m_LabelRank;
    public UILabel m_LabelScore;

    void Awake()
    {
        UIHelper.ResetUILabelContent(m_LabelLevel);
        UIHelper.ResetUILabelContent(m_LabelName);
        UIHelper.ResetUILabelContent(m_LabelRank);
        UIHelper.ResetUILabelContent(m_LabelScore);
    }

    void OnDestroy()
    {
        m_GuildInfo = null;
    }

    void Start()
    {
        // Checked only once in Start, so rows already built keep their label visibility if the
        // content type changes later.
        if ((int)GeneralDefine.m_GuildContentT == (int)GeneralDefine.GuildContentT.Tower)
        {
            m_LabelRank.gameObject.SetActive(false);
            m_LabelScore.gameObject.SetActive(false);
        }
        else
        {
            m_LabelRank.gameObject.SetActive(true);
            m_LabelScore.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Private, but reached by SendMessage from GuildRankingUI.RefreshGridItem. The emblem layer
    /// numbers index the sprite name tables, and the score is the name of text 407 followed by the
    /// exp with group separators, such as 123,456.
    /// </summary>
    private void SetInfo(GuildRankingUI.GuildRankUnit info)
    {
        m_GuildInfo = info;

        m_EmblemLayer_Back.spriteName = EnumDefine.m_EmblemLayer01_Name[m_GuildInfo.m_EmblemLayer1];
        m_EmblemLayer_Front.spriteName = EnumDefine.m_EmblemLayer02_Name[m_GuildInfo.m_EmblemLayer2];

        GeneralDefine.m_SB.Length = 0;
        GeneralDefine.m_SB.AppendFormat("Lv.{0}", m_GuildInfo.m_Lv);
        m_LabelLevel.text = GeneralDefine.m_SB.ToString();
        m_LabelName.text = m_GuildInfo.m_Name;

        UIHelper.SetContentArgs(m_LabelRank, 573, true, m_GuildInfo.m_Ranking);

        TextData nextlevel = FileManager.findTextDataFromId(407);
        GeneralDefine.m_SB.Length = 0;
        GeneralDefine.m_SB.AppendFormat("{0} {1:n0}", nextlevel.name, m_GuildInfo.m_Exp);

        m_LabelScore.text = GeneralDefine.m_SB.ToString();
    }

    public void PushShowInfoBtn()
    {
        // Sends whatever unit SetInfo last stored, so a reused row reports the guild it currently
        // shows.
        GameObject guildUI_Obj = GameObject.Find("PF_GuildUI");
        if (guildUI_Obj != null)
        {
            guildUI_Obj.SendMessage("RecvGuildInfo", m_GuildInfo);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
