/*
 * Draws one skill slot in a skill-upgrade list for the active job's hero. SetInfo stores the skill
 * and sets the new-mark, lock, icon and level label from player and skill-base data.
 * SetSkillUpgradeUI must supply the owning upgrade object before PushSelf can report a selection
 * to it. UpdateInfo redraws the slot from the stored skill, and SetSelect toggles the highlight.
 */
using UnityEngine;
using static EnumDefine;

public class SkillUpgradeItem_UnitUI : MonoBehaviour {

    private PlayerDataManager.SkillInfo m_SkillInfo;
    private GameObject m_SkillUpgradeObj;
    public GameObject m_SelectObj;
    public GameObject m_NewMarkObj;
    public GameObject m_LockObj;
    public UISprite m_SprBack;
    public UILabel m_LabelLv;
    public GameObject m_LvBGObj;
    public PlayerDataManager.SkillInfo GetSkillInfo()
    {
        return m_SkillInfo;
    }

    void Awake()
    {
        UIHelper.ResetUILabelContent(m_LabelLv);

        // set highlight off
        m_SelectObj.SetActive(false);
        m_NewMarkObj.SetActive(false);

    }
    
    void OnDestroy()
    {
        m_SkillInfo = null;
        m_SkillUpgradeObj = null;
        m_SelectObj = null;
        m_NewMarkObj = null;
        m_LockObj = null;
        m_SprBack = null;
        m_LabelLv = null;
        m_LvBGObj = null;

    }

	void Start () {	
	}

    public void SetInfo(PlayerDataManager.SkillInfo skillInfo)
    {
        if (skillInfo == null)
        {
            SDebug.Log("Error : SetInfo null");
            return;
        }

        m_SkillInfo = skillInfo;

        EnumDefine.JobT jobType = PlayerDataManager.GetActiveJobT();
        PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(jobType);
        // The new mark reflects whether UIHelper judges the current skill level learnable with
        // gold at the hero's level.
        if (UIHelper.IsLearnSkillbyGold( jobType, heroInfo.m_Lv, m_SkillInfo.m_Id, m_SkillInfo.m_Lv) )
        {
            m_NewMarkObj.SetActive(true);
        }
        else
        {
            m_NewMarkObj.SetActive(false);
        }

        bool isNoUpgrade = false;
        // Looks up the base data for the next skill level. A non-positive id means there is no
        // next level, and the lock then stays hidden.
        int baseId = FileManager.GetSkillBaseID(jobType, m_SkillInfo.m_Id, m_SkillInfo.m_Lv + 1);

        if (0 < baseId)
        {
            SkillBaseData skillBaseData = FileManager.findSkillBaseFromId(baseId);
            if (skillBaseData != null)
            {
                // The hero may upgrade up to ten levels below the listed requirement, with a
                // minimum of 1. For example, NeedLv 15 gives needLv 5, so a level-4 hero is
                // locked. NeedLv 8 gives -2, which is clamped to 1.
                int needLv = skillBaseData.NeedLv - 10;
                if(needLv < 1) { needLv = 1; }
                if (heroInfo.m_Lv < needLv) { isNoUpgrade = true; }
            }
            else
            {
                // A next-level id that has no base data also shows the lock.
                isNoUpgrade = true;
            }
        }
        m_LockObj.SetActive(isNoUpgrade);
        


        // setting skill base info;
        if (0 < m_SkillInfo.m_Lv )
        {
            int baseID = FileManager.GetSkillBaseID(jobType, m_SkillInfo.m_Id, m_SkillInfo.m_Lv);
            SkillBaseData skillBase = FileManager.findSkillBaseFromId(baseID);
            m_SprBack.spriteName = skillBase.Icon;

            // GeneralDefine.m_SB is a shared StringBuilder. Setting Length to 0 clears any earlier
            // contents before the label text is formatted.
            GeneralDefine.m_SB.Length = 0;
            GeneralDefine.m_SB.AppendFormat("{0}{1}", "Lv ", m_SkillInfo.m_Lv);
            m_LabelLv.text = GeneralDefine.m_SB.ToString();
            m_LvBGObj.SetActive(true);
        }
        else
        {
            // An unlearned skill has no level-0 data, so the icon comes from the level-1 entry and
            // the label is fixed at "Lv 0".
            int basePerkID = FileManager.GetSkillBaseID(jobType, m_SkillInfo.m_Id, 1);
            SkillBaseData skillBase = FileManager.findSkillBaseFromId(basePerkID);
            m_SprBack.spriteName = skillBase.Icon;

            m_LabelLv.text = "Lv 0";

            m_LvBGObj.SetActive(true);
        }
    }

    public void SetSkillUpgradeUI(GameObject skillUpgradeObj)
    {
        m_SkillUpgradeObj = skillUpgradeObj;
    }

    /// <summary>
    /// Sends "SelectSkill" with this slot's GameObject to the object set by SetSkillUpgradeUI,
    /// which must have been called first.
    /// </summary>
    public void PushSelf()
    {
        m_SkillUpgradeObj.SendMessage("SelectSkill", gameObject);
    }

    /// <summary>
    /// Re-runs SetInfo with the stored skill so that the new mark, lock and label follow changes in
    /// hero or skill level.
    /// </summary>
    public void UpdateInfo()
    {
        SetInfo(m_SkillInfo);
    }

    public void SetSelect(bool bSelect)
    {
        if (bSelect)
        {
            // select me
            m_SelectObj.SetActive(true);
        }
        else
        {
            m_SelectObj.SetActive(false);
        }

    }


	void Update () {
	}

}
