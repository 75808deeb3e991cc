/*
 * Fills one row of the guild ranking list with emblem, level, name, rank and score. The row's data
 * arrives through SetInfo, which is private and reached by SendMessage from the list. The stored
 * entry is later passed to the object named "PF_GuildUI" when the info button is pressed. Rank and
 * score are hidden when the guild content type is 0.
 */
using UnityEngine;

public class PvPGuildRanking_UnitUI : cUIScrollListBase
{
	public UILabel m_LabelLevel;
    public UILabel m_LabelName;
    public UISprite m_EmblemLayer_Back;
    public UISprite m_EmblemLayer_Front;
    public UILabel m_LabelRank;
    public UILabel m_LabelScore;

    private GuildRankingUI.GuildRankUnit m_GuildInfo;

    private void Awake()
    {
        UIHelper.ResetUILabelContent(m_LabelLevel);
        UIHelper.ResetUILabelContent(m_LabelName);
        UIHelper.ResetUILabelContent(m_LabelRank);
        UIHelper.ResetUILabelContent(m_LabelScore);
    }

    private void OnDestroy()
    {
        m_GuildInfo = null;
    }

    private void Start()
    {
        if ((int)GeneralDefine.m_GuildContentT == 0)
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

	private void SetInfo(GuildRankingUI.GuildRankUnit info)
	{
        m_GuildInfo = info;

        // The emblem layer values index the sprite name tables directly, so each must lie within
        // its table's bounds.
        m_EmblemLayer_Back.spriteName = EnumDefine.m_EmblemLayer01_Name[m_GuildInfo.m_EmblemLayer1];
        m_EmblemLayer_Front.spriteName = EnumDefine.m_EmblemLayer02_Name[m_GuildInfo.m_EmblemLayer2];

        GeneralDefine.m_SB.Length = 0;
        GeneralDefine.m_SB.AppendFormat("Lv.{0}", m_GuildInfo.m_Lv);
        m_LabelLevel.text = GeneralDefine.m_SB.ToString();
        m_LabelName.text = m_GuildInfo.m_Name;

        UIHelper.SetContentArgs(m_LabelRank, 573, true, m_GuildInfo.m_Ranking);

        TextData txtData = FileManager.findTextDataFromId(5281);
        GeneralDefine.m_SB.Length = 0;
        // Writes the score with thousands grouping after a fixed text entry; for example, 123456
        // becomes 123,456 under the current culture.
        GeneralDefine.m_SB.AppendFormat("{0} {1:n0}", txtData.desc, m_GuildInfo.m_Exp);
        m_LabelScore.text = GeneralDefine.m_SB.ToString();
	}

    public void PushShowInfoBtn()
    {
        // The guild screen is found by its object name. If no such object exists, the press does
        // nothing.
        GameObject obj = GameObject.Find("PF_GuildUI");
        
        if (obj != null)
        {
            obj.SendMessage("RecvGuildInfo", m_GuildInfo);
        }
    }
	
	private void Update ()
    {
	}
}
