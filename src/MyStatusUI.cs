/*
 * Drives a player status panel showing name, level, job, HP and MP bars with delayed damage
 * gauges, buff and debuff icons, mini-shop buff icons, rush cooldown, gained gold and tower score.
 * Awake and Start fill static labels, but hero-dependent state waits for InitYellowData, which
 * Update runs on the first frame ObjectManager.m_MyHero exists. After that, each frame polls the
 * hero script, hero controller and BattleManager and rewrites labels only when the shown value
 * changes. The HP-gain popup compares against m_PrevHP before UpdateSlider overwrites it, so that
 * order matters.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyStatusUI : MonoBehaviour
{
    /// <summary>
    /// Job portraits indexed by job value; Start uses only the first three entries, so this needs
    /// at least three.
    /// </summary>
    public GameObject[] m_JobProfileObj;

    /// <summary>
    /// Cooldown labels per buff/debuff slot, by the same index as m_BuffDebuffObj; may be shorter,
    /// since every access checks its Length first.
    /// </summary>
    public UILabel[] m_LabelBuffCoolTime;
    public UILabel m_LabelName;
    public UILabel m_LabelLv;
    public UILabel m_LabelCurLevel;
    public UILabel m_LabelJob;
    public UISlider m_SliderHP;
    public UISprite m_SpriteBackHP;
    public UISlider m_SliderMP;
    public UISprite m_SpriteBackMP;
    public GameObject m_GainGoldObj;
    public UILabel m_LabelGainGold;
    public Animation m_AniGoldUp;

    public GameObject m_ScoreObj;
    public UILabel m_LabelScore;
    public UILabel m_LabelScoreV;
    public Animation m_AniScoreUp;

    public GameObject m_RushCoolTimeObj;
    public UISprite m_SpriteRushCoolTime;

    public GameObject[] m_MiniShopBuffObjs;
    public UISprite[] m_SprMiniShopBuffImg;

    public GameObject m_HPUpObj;
    public UILabel m_LabelHPUp;
    public Animation m_AniHPUp;

    /// <summary>
    /// Last shown level, gold and score, so labels and the gold animation change only when the
    /// polled value changes.
    /// </summary>
    int m_PrevLv;
    int m_PrevGainGold;
    int m_PrevScore;//무한 대전

    /// <summary>
    /// Cached by InitYellowData; every per-frame update after the init gate dereferences them.
    /// </summary>
    _BaseHero m_HeroScript;
    _HeroCtrl m_HeroCtrl;

    /// <summary>
    /// False until InitYellowData finds the hero; Update does nothing else until then, so the hero
    /// fields are never read uninitialised.
    /// </summary>
    bool m_bInitYellowData;

    /// <summary>
    /// HP delayed-gauge state: m_YellowTime runs from 1 down to 0 as the blend weight, after
    /// m_YellowDelayTime seconds of hold; m_YellowHP is the HP the gauge drains from, and m_PrevHP
    /// is last frame's raw HP.
    /// </summary>
    float m_YellowDelayTime;
    float m_YellowTime;
    float m_PrevHP;
    float m_YellowHP;

    /// <summary>
    /// MP counterpart of the HP delayed-gauge fields, updated the same way.
    /// </summary>
    float m_YellowDelayTimeMP;
    float m_YellowTimeMP;
    float m_PrevMP;
    float m_YellowMP;

    /// <summary>
    /// Last max values, so the right-hand labels change only when the integer part of the max
    /// changes.
    /// </summary>
    float m_PrevMaxHP;
    float m_PrevMaxMP;
    /// <summary>
    /// Three parallel arrays indexed together: slot object, icon sprite and variation overlay
    /// sprite.
    /// </summary>
    public GameObject[] m_BuffDebuffObj;
    public UISprite[] m_SprBuffDebuff;
    public UISprite[] m_SprVariationBuffDebuff;

    public UILabel m_LabelHPL;
    public UILabel m_LabelHPR;
    public UILabel m_LabelMPL;
    public UILabel m_LabelMPR;

    /// <summary>
    /// Clears every label before the first frame so no editor text shows, then hides icons until
    /// the hero data arrives.
    /// </summary>
    void Awake()
    {
        UIHelper.ResetUILabelContentArray(m_LabelBuffCoolTime);

        UIHelper.ResetUILabelContent(m_LabelName);
        UIHelper.ResetUILabelContent(m_LabelLv);
        UIHelper.ResetUILabelContent(m_LabelCurLevel);
        UIHelper.ResetUILabelContent(m_LabelJob);
        UIHelper.ResetUILabelContent(m_LabelGainGold);
        UIHelper.ResetUILabelContent(m_LabelScore);
        UIHelper.ResetUILabelContent(m_LabelScoreV);
        UIHelper.ResetUILabelContent(m_LabelHPUp);

        UIHelper.ResetUILabelContent(m_LabelHPL);
        UIHelper.ResetUILabelContent(m_LabelHPR);
        UIHelper.ResetUILabelContent(m_LabelMPL);
        UIHelper.ResetUILabelContent(m_LabelMPR);

        HideIcons();
    }

    /// <summary>
    /// Drops every serialized and cached reference; the loops expect each array to be assigned.
    /// </summary>
    void OnDestroy()
    {
        for (int i = 0; i < m_JobProfileObj.Length; ++i)
        {
            m_JobProfileObj[i] = null;
        }
        m_JobProfileObj = null;

        for (int i = 0; i < m_LabelBuffCoolTime.Length; ++i)
        {
            m_LabelBuffCoolTime[i] = null;
        }
        m_LabelBuffCoolTime = null;
        m_LabelName = null;
        m_LabelLv = null;
        m_LabelCurLevel = null;
        m_LabelJob = null;
        m_SliderHP = null;
        m_SpriteBackHP = null;
        m_SliderMP = null;
        m_SpriteBackMP = null;
        m_GainGoldObj = null;
        m_LabelGainGold = null;
        m_AniGoldUp = null;
        m_ScoreObj = null;
        m_LabelScore = null;
        m_LabelScoreV = null;
        m_AniScoreUp = null;

        m_LabelHPL = null;
        m_LabelHPR = null;
        m_LabelMPL = null;
        m_LabelMPR = null;
        m_RushCoolTimeObj = null;
        m_SpriteRushCoolTime = null;
        for (int i = 0; i < m_MiniShopBuffObjs.Length; ++i)
        {
            m_MiniShopBuffObjs[i] = null;
        }
        m_MiniShopBuffObjs = null;
        for (int i = 0; i < m_SprMiniShopBuffImg.Length; ++i)
        {
            m_SprMiniShopBuffImg[i] = null;
        }
        m_SprMiniShopBuffImg = null;
        m_HPUpObj = null;
        m_LabelHPUp = null;
        m_AniHPUp = null;
        m_HeroScript = null;
        m_HeroCtrl = null;
        for (int i = 0; i < m_BuffDebuffObj.Length; ++i)
        {
            m_BuffDebuffObj[i] = null;
        }
        m_BuffDebuffObj = null;

        for (int i = 0; i < m_SprBuffDebuff.Length; ++i)
        {
            m_SprBuffDebuff[i] = null;
        }
        m_SprBuffDebuff = null;

        for (int i = 0; i < m_SprVariationBuffDebuff.Length; ++i)
        {
            m_SprVariationBuffDebuff[i] = null;
        }
        m_SprVariationBuffDebuff = null;
    }

    /// <summary>
    /// Fills the hero-independent parts of the panel from the active job and saved hero info;
    /// tutorial mode then overrides level, job and portrait.
    /// </summary>
    void Start()
    {
        EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();
        PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(jobT);
        m_LabelLv.text = "Lv";
        // Exactly one portrait stays active: the one whose index equals the job value.
        for (int i = 0; i < 3; ++i)
        {
            if (i == (int)jobT)
                m_JobProfileObj[i].SetActive(true);
            else
                m_JobProfileObj[i].SetActive(false);
        }

        m_LabelName.text = PlayerDataManager.GetNickName();
        m_LabelCurLevel.text = heroInfo.m_Lv.ToString();
        m_PrevLv = heroInfo.m_Lv;
        // Job name comes from a text-table ID looked up by job index.
        UIHelper.SetContent(m_LabelJob, EnumDefine.m_JobTTexIDs[(int)jobT], false);
        m_LabelJob.color = UIHelper.GetJobTColor(jobT);
        if (m_LabelGainGold != null)
            m_LabelGainGold.text = "0";
        if (m_AniGoldUp != null)
            m_AniGoldUp.Stop();
        m_PrevGainGold = 0;

        m_PrevScore = 0;
        if (m_LabelScore != null)
            UIHelper.SetContent(m_LabelScore, 407, false);
        if (m_LabelScoreV != null)
            m_LabelScoreV.text = "0";
        if (m_AniScoreUp != null)
            m_AniScoreUp.Stop();


        m_bInitYellowData = false;
        // Tutorial shows a fixed level 30 and the JobT.Min job whatever the saved hero is; Update
        // also skips level polling in tutorial, so these stay put.
        if (PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.TUTORIAL)
        {
            m_GainGoldObj.SetActive(false);

            m_LabelCurLevel.text = 30.ToString();
            m_PrevLv = 30;
            UIHelper.SetContent(m_LabelJob, EnumDefine.m_JobTTexIDs[(int)EnumDefine.JobT.Min], false);
            m_LabelJob.color = UIHelper.GetJobTColor(EnumDefine.JobT.Min);

            //튜토리얼 전용
            for (int i = 0; i < 3; ++i)
            {
                if (i == (int)EnumDefine.JobT.Min)
                    m_JobProfileObj[i].SetActive(true);
                else
                    m_JobProfileObj[i].SetActive(false);
            }
        }
        else if (m_GainGoldObj != null)
            m_GainGoldObj.SetActive(true);
    }

    /// <summary>
    /// Runs once, on the first frame the hero exists: caches hero components and seeds previous and
    /// delayed values with current ones so no drain or popup fires on the first update.
    /// </summary>
    void InitYellowData()
    {
        // BaseStatT.Min is read as current HP throughout this class, alongside MHP as its maximum.
        _BaseHero hero = ObjectManager.m_MyHero.GetComponent<_BaseHero>();
        if (hero != null)
        {
            m_HeroScript = hero;
            m_HeroCtrl = (_HeroCtrl)hero.GetCtrl();
            m_YellowTime = 0.0f;
            m_PrevHP = m_HeroScript.GetStatusBase(EnumDefine.BaseStatT.Min);
            m_YellowHP = m_HeroScript.GetStatusBase(EnumDefine.BaseStatT.Min);

            m_YellowTimeMP = 0.0f;
            m_PrevMP = m_HeroScript.GetStatusBase(EnumDefine.BaseStatT.MP);
            m_YellowMP = m_HeroScript.GetStatusBase(EnumDefine.BaseStatT.MP);

            // Set only inside the null check, so a hero without _BaseHero makes Update retry next
            // frame.
            m_bInitYellowData = true;

            m_PrevMaxHP = m_HeroScript.GetStatusBase(EnumDefine.BaseStatT.MHP);
            m_PrevMaxMP = m_HeroScript.GetStatusBase(EnumDefine.BaseStatT.MMP);

            // Left labels show current values and right labels show maxima, truncated to int.
            m_LabelHPL.text = ((int)m_YellowHP).ToString();
            m_LabelHPR.text = ((int)m_PrevMaxHP).ToString();
            m_LabelMPL.text = ((int)m_YellowMP).ToString();
            m_LabelMPR.text = ((int)m_PrevMaxMP).ToString();

            // Mini-shop icons are built only here, so they reflect the hero's buffs at that moment
            // and are never refreshed.
            InitMiniShopBuff();
        }
    }

    /// <summary>
    /// Fills mini-shop icon slots in order, blessing buff first then each regular mini-shop buff,
    /// and hides every unused slot after them.
    /// </summary>
    void InitMiniShopBuff()
    {
        // Next free slot; e.g. blessing buff found plus buff IDs [4, 0, 9] with data for both
        // gives slots 0, 1, 2 and hides the rest.
        int bUseSlotIndex = 0;

		//대전모드에서는 미니상점의 점령 보너스가 나오면 안되기 때문에 따로 나오지 않도록 한다.
		if (PlayerDataManager.GetGameModeT() != EnumDefine.GameModeT.INFINITY_TOWER &&
			PlayerDataManager.GetGameModeT() != EnumDefine.GameModeT.PVP_PRIVATE &&
			PlayerDataManager.GetGameModeT() != EnumDefine.GameModeT.PVP_TEAM &&
			PlayerDataManager.GetGameModeT() != EnumDefine.GameModeT.GVG &&
			PlayerDataManager.GetGameModeT() != EnumDefine.GameModeT.GVG_SIEGE)
		{
			// IDs of zero or less mean no buff; IDs with no data row are skipped without using a
			// slot.
			int nMiniShopBlessingBuffid = m_HeroScript.GetMiniShopRandomBuffID();//미니상점 축하 버프 id
            if (nMiniShopBlessingBuffid > 0)
            {
                MiniShopBlessingBuffData data = FileManager.findIfMiniShopBlessingBuffDataFromId(nMiniShopBlessingBuffid);
                if (data != null)
                {
                    m_MiniShopBuffObjs[bUseSlotIndex].SetActive(true);
                    m_SprMiniShopBuffImg[bUseSlotIndex].spriteName = data.IconImgInGame;
                    ++bUseSlotIndex;
                }
            }

            List<int> miniShopBuffIds = m_HeroScript.GetMiniShopBuffIDs();
            for (int i = 0; i < miniShopBuffIds.Count; ++i)
            {
                if (miniShopBuffIds[i] > 0)
                {
                    MiniShopBuffData data = FileManager.findIfMiniShopBuffDataFromId(miniShopBuffIds[i]);
                    if (data != null)
                    {
                        m_MiniShopBuffObjs[bUseSlotIndex].SetActive(true);
                        m_SprMiniShopBuffImg[bUseSlotIndex].spriteName = data.IconImgInGame;
                        ++bUseSlotIndex;
                    }
                }
            }
        }

        // In the excluded modes the index stays 0, so this loop hides every slot.
        for (int i = bUseSlotIndex; i < m_MiniShopBuffObjs.Length; ++i)
        {
            m_MiniShopBuffObjs[i].SetActive(false);
        }
    }

    /// <summary>
    /// Per-frame refresh, gated on the one-time hero init; status bars and icons need the hero,
    /// level, gold and score only need the gate.
    /// </summary>
    void Update()
    {
        if (!m_bInitYellowData && ObjectManager.m_MyHero != null)
        {
            InitYellowData();
        }

        if (!m_bInitYellowData)
            return;

		// Gold counter is hidden in PvP modes, checked every frame while it is active.
		if (m_GainGoldObj != null && m_GainGoldObj.activeSelf)
		{
			if(PlayHelper.IsPvPMode())
				m_GainGoldObj.SetActive(false);
		}

        if (ObjectManager.m_MyHero != null)
        {
            float hp = m_HeroScript.GetStatusBase(EnumDefine.BaseStatT.Min);
            // Compared on integer parts against last frame's HP, and skipped when that was 0, so
            // fractions and the first reading show no popup; e.g. 120 then 150.7 shows "+30HP".
            if ((int)m_PrevHP != 0 && (int)m_PrevHP < (int)hp)
            {
                int plusHP = (int)hp - (int)m_PrevHP;
                // Toggling off then on re-enables the popup even if it is already showing, so a
                // new gain restarts it.
                m_HPUpObj.SetActive(false);
                m_HPUpObj.SetActive(true);
                // Shared builder is cleared before every use since other code writes into it.
                GeneralDefine.m_SB.Length = 0;
                GeneralDefine.m_SB.AppendFormat("+{0}HP", plusHP);
                m_LabelHPUp.text = GeneralDefine.m_SB.ToString();
            }
            else
            {
                // Popup is hidden once its animation finishes and no new gain arrives.
                if (m_HPUpObj.activeSelf && !m_AniHPUp.isPlaying)
                    m_HPUpObj.SetActive(false);
            }

            // UpdateSlider updates m_PrevHP, so it must run after the popup check above.
            UpdateSlider();
            UpdateBuffDebuff();
            UpdateRushCoolTime();
        }
        else
        {
            // Hero gone after init: buff, debuff and rush icons are hidden while labels keep their
            // last values.
            HideIcons();
        }

        // Tutorial keeps the fixed level set in Start.
        int heroLv = 0;
        if (PlayerDataManager.GetGameModeT() != EnumDefine.GameModeT.TUTORIAL)
        {
            heroLv = BattleManager.GetHeroLvInBattle();
            if (m_PrevLv != heroLv)
            {
                m_PrevLv = heroLv;
                m_LabelCurLevel.text = heroLv.ToString();
            }
        }

		// Gold is polled in every mode except tutorial and the PvP and guild battle modes listed.
		if (PlayerDataManager.GetGameModeT() != EnumDefine.GameModeT.TUTORIAL
			&& PlayerDataManager.GetGameModeT() != EnumDefine.GameModeT.PVP_PRIVATE
			&& PlayerDataManager.GetGameModeT() != EnumDefine.GameModeT.PVP_TEAM
			&& PlayerDataManager.GetGameModeT() != EnumDefine.GameModeT.GVG
			&& PlayerDataManager.GetGameModeT() != EnumDefine.GameModeT.GVG_SIEGE)
		{
            int nGetGoldInBattleApplyAddPercent = (int)BattleManager.GetGoldInBattleApplyAddPercent();
            // Animation replays only on change; {0:n0} adds group separators, e.g. 12345 becomes
            // "12,345" under an English culture.
            if (m_PrevGainGold != nGetGoldInBattleApplyAddPercent)
            {
                m_PrevGainGold = nGetGoldInBattleApplyAddPercent;
                GeneralDefine.m_SB.Length = 0;
                GeneralDefine.m_SB.AppendFormat("{0:n0}", nGetGoldInBattleApplyAddPercent);
                m_LabelGainGold.text = GeneralDefine.m_SB.ToString();
                m_AniGoldUp.Stop();
                m_AniGoldUp.Play();
            }
        }

        // Score label updates only in infinity tower mode and only when the score changes.
        if (PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.INFINITY_TOWER)
        {
            int nGetIFScore = BattleManager.GetIFTowerScore();
            if (m_PrevScore != nGetIFScore)
            {
                m_PrevScore = nGetIFScore;
                GeneralDefine.m_SB.Length = 0;
                GeneralDefine.m_SB.AppendFormat("{0:n0}", nGetIFScore);
                m_LabelScoreV.text = GeneralDefine.m_SB.ToString();
            }
        }

    }

    /// <summary>
    /// Plays a removal effect on the slot showing the given debuff; scans from the end because
    /// debuffs fill slots backwards, and stops at the first active match.
    /// </summary>
    public void PlayRemoveDebuffEff(EnumDefine.DebuffT debuffT)
    {
        for (int i = m_BuffDebuffObj.Length - 1; i >= 0; --i)
        {
            if (m_BuffDebuffObj[i].activeSelf == false)
                continue;

            if (m_SprBuffDebuff[i].spriteName == PlayHelper.GetDebuffSprName(debuffT))//찾은 디버프가 CureManager에서 나와서 없어진 디버프라면
            {
                // Effect 180 is reparented to the slot's parent and placed at the slot's local
                // position.
                GameObject remove = FxManager.PlayEff(180, Vector3.zero, 0f);
                remove.transform.parent = m_BuffDebuffObj[i].transform.parent;
                remove.transform.localPosition = m_BuffDebuffObj[i].transform.localPosition;
                remove.transform.localRotation = Quaternion.identity;
                remove.transform.localScale = Vector3.one;

                remove.SendMessage("SetDebuffType", debuffT);
                return;
            }
        }
    }

    /// <summary>
    /// Sets HP and MP bars from current/max ratios, then drives the delayed gauges with the same
    /// values.
    /// </summary>
    void UpdateSlider()
    {
        float hp = m_HeroScript.GetStatusBase(EnumDefine.BaseStatT.Min);
        float maxHp = m_HeroScript.GetStatusBase(EnumDefine.BaseStatT.MHP);
        // Negative current values are clamped to 0 for the bar and gauge; the labels later read
        // the raw value.
        if (hp < 0)
            hp = 0;

        float mp = m_HeroScript.GetStatusBase(EnumDefine.BaseStatT.MP);
        float maxMp = m_HeroScript.GetStatusBase(EnumDefine.BaseStatT.MMP);
        if (mp < 0)
            mp = 0;

        float hpRate = hp / maxHp;
        m_SliderHP.value = hpRate;
        float mpRate = mp / maxMp;
        m_SliderMP.value = mpRate;

        UpdateYellowGageHP(hpRate, hp, maxHp);
        UpdateYellowGageMP(mpRate, mp, maxMp);
    }

    /// <summary>
    /// Delayed HP gauge with three phases: idle until HP drops, hold for the delay, then drain
    /// m_YellowTime from 1 to 0 at m_YellowGageSpeed per second.
    /// </summary>
    void UpdateYellowGageHP(float rate, float hp, float maxHp)
    {
        // A drop only starts a new cycle when idle; further damage mid-cycle keeps the original
        // m_YellowHP.
        if (m_YellowTime <= 0)
        {
            if (m_PrevHP > hp)
            {
                m_YellowDelayTime = GeneralDefine.m_YellowDelayTime;
                m_YellowTime = 1.0f;
                m_YellowHP = m_PrevHP;
            }
        }
        else if (m_YellowDelayTime > 0)
        {
            // Hold phase: the gauge stays at the pre-drop value until the delay runs out.
            m_YellowDelayTime -= Time.deltaTime;
            if (m_YellowDelayTime < 0)
            {
                m_YellowDelayTime = 0;
            }
        }
        else
        {
            // Drain phase runs only after the delay reaches 0.
            m_YellowTime -= Time.deltaTime * GeneralDefine.m_YellowGageSpeed;
            if (m_YellowTime < 0)
            {
                m_YellowTime = 0;
            }
        }

        float yellowRate = m_YellowHP / maxHp;
        // Blends the bar rate toward the pre-drop rate by m_YellowTime; e.g. max 200 and HP 150 to
        // 100 gives 0.75 at weight 1, 0.625 at 0.5 and 0.5 at 0.
        m_SpriteBackHP.fillAmount = rate * (1.0f - m_YellowTime) + yellowRate * m_YellowTime;

        // Re-reads the raw stat for the label and for next frame's comparison, rewriting the text
        // only when the integer part changes.
        float hp2 = m_HeroScript.GetStatusBase(EnumDefine.BaseStatT.Min);
        if ((int)hp2 != (int)m_PrevHP)
        {
            m_LabelHPL.text = ((int)hp2).ToString();
        }
        m_PrevHP = hp2;

        float maxHp2 = m_HeroScript.GetStatusBase(EnumDefine.BaseStatT.MHP);
        if ((int)maxHp2 != (int)m_PrevMaxHP)
        {
            m_LabelHPR.text = ((int)maxHp2).ToString();
        }
        m_PrevMaxHP = maxHp2;
    }

    /// <summary>
    /// Same three-phase delayed gauge and label update as the HP version, using the MP fields.
    /// </summary>
    void UpdateYellowGageMP(float rate, float mp, float maxMp)
    {
        if (m_YellowTimeMP <= 0)
        {
            if (m_PrevMP > mp)
            {
                m_YellowDelayTimeMP = GeneralDefine.m_YellowDelayTime;
                m_YellowTimeMP = 1.0f;
                m_YellowMP = m_PrevMP;
            }
        }
        else if (m_YellowDelayTimeMP > 0)
        {
            m_YellowDelayTimeMP -= Time.deltaTime;
            if (m_YellowDelayTimeMP < 0)
            {
                m_YellowDelayTimeMP = 0;
            }
        }
        else
        {
            m_YellowTimeMP -= Time.deltaTime * GeneralDefine.m_YellowGageSpeed;
            if (m_YellowTimeMP < 0)
            {
                m_YellowTimeMP = 0;
            }
        }

        float yellowRate = m_YellowMP / maxMp;
        m_SpriteBackMP.fillAmount = rate * (1.0f - m_YellowTimeMP) + yellowRate * m_YellowTimeMP;

        float mp2 = m_HeroScript.GetStatusBase(EnumDefine.BaseStatT.MP);
        if ((int)mp2 != (int)m_PrevMP)
        {
            m_LabelMPL.text = ((int)mp2).ToString();
        }
        m_PrevMP = mp2;

        float maxMp2 = m_HeroScript.GetStatusBase(EnumDefine.BaseStatT.MMP);
        if ((int)maxMp2 != (int)m_PrevMaxMP)
        {
            m_LabelMPR.text = ((int)maxMp2).ToString();
        }
        m_PrevMaxMP = maxMp2;

    }

    /// <summary>
    /// Lays out buffs from slot 0 forward and debuffs from the last slot backward, then refreshes
    /// each slot's icon, cooldown text and SetSkill data.
    /// </summary>
    void UpdateBuffDebuff()
    {
        List<BaseBuff> buffList = m_HeroScript.GetBuffList();
        List<BaseDebuff> debuffList = m_HeroScript.GetDebuffList();
        int iShowStateCount = 0;
        // Counts debuffs that will show: Time-type ones only while their display time is positive,
        // every other type always.
        for (int i = 0; i < debuffList.Count; ++i)
        {
            if (debuffList[i].GetLifeCycleType() == EnumDefine.DebuffLifeCycleType.Time)
            {
                if (debuffList[i].GetDspTime() > 0)
                {
                    ++iShowStateCount;
                }
            }
            else//무한이든 무효화든.
            {
                ++iShowStateCount;//블루포션에 의한 무효화 Debuff()
            }
        }

        // Activation: the first buff-count slots and the last debuff-count slots are on; e.g. 8
        // slots, 2 buffs, 3 debuffs turns on 0, 1, 5, 6, 7 and off 2, 3, 4.
        int curStateCount = m_BuffDebuffObj.Length;
        int activeStateCount = buffList.Count;
        for (int i = 0; i < curStateCount; i++)
        {
            if (i < activeStateCount)
            {
                if (!m_BuffDebuffObj[i].activeSelf)
                    m_BuffDebuffObj[i].SetActive(true);
            }
            else if (i > m_BuffDebuffObj.Length - 1 - iShowStateCount)
            {
                if (!m_BuffDebuffObj[i].activeSelf)
                    m_BuffDebuffObj[i].SetActive(true);
            }
            else
            {
                if (m_BuffDebuffObj[i].activeSelf)
                    m_BuffDebuffObj[i].SetActive(false);
            }
        }

        // Buffs fill upward from nCurUIIndex and debuffs downward from idx; the two meet in the
        // middle.
        int nCurUIIndex = 0;
        int idx = m_BuffDebuffObj.Length - 1;
        for (int i = 0; i < buffList.Count; ++i)
        {
            if (nCurUIIndex >= curStateCount)
                break;

            EnumDefine.BuffT buffT = buffList[i].GetBuffType();

			// The cooldown label is shown only for Timer buffs; e.g. 1.43 shows "1.4" and 7.6
			// shows "8".
			if (m_LabelBuffCoolTime.Length > nCurUIIndex) {
				// The label is turned on and its text is updated only for the Timer life cycle.
				m_LabelBuffCoolTime [nCurUIIndex].gameObject.SetActive(buffList[i].GetLifeCycleType () == EnumDefine.BuffLifeCycleType.Timer);
				if (buffList[i].GetLifeCycleType () == EnumDefine.BuffLifeCycleType.Timer) 
				{
					m_LabelBuffCoolTime [nCurUIIndex].text = buffList [i].m_Time < 2.0f ? buffList [i].m_Time.ToString ("F1") : buffList [i].m_Time.ToString ("F0");
				}
			}

            // Variation overlay is set per buff slot; debuff slots below always hide it.
            SetBuffVariation(buffT, nCurUIIndex);
            // Sprite name is assigned only on change, avoiding a rewrite each frame.
            if (m_SprBuffDebuff[nCurUIIndex].spriteName != PlayHelper.GetBuffSprName(buffT))
            {
                m_SprBuffDebuff[nCurUIIndex].spriteName = PlayHelper.GetBuffSprName(buffT);
            }

            // A fresh descriptor is sent each frame to the slot object's SetSkill handler, keyed
            // by the sprite name.
            BossInfoUI.BuffDebuff buffDebuff = new BossInfoUI.BuffDebuff();
            buffDebuff.m_bBuff = true;
            buffDebuff.m_iBuffDebuffID = (int)buffList[i].GetBuffType();
            buffDebuff.m_strBuffName = PlayHelper.GetBuffSprName(buffT);//이게 어차피 string Key값이니까.
            m_BuffDebuffObj[nCurUIIndex].SendMessage("SetSkill", buffDebuff);

            nCurUIIndex++;
        }

        for (int i = 0; i < debuffList.Count; ++i)
        {
            // Debuffs stop once they would overwrite a buff slot, so buffs win when slots run out.
            if (idx < nCurUIIndex)
                break;

            float dspTime = debuffList[i].GetDspTime();
            // Same skip rule as the count above, keeping filled slots aligned with activated ones.
            if (debuffList[i].GetLifeCycleType() == EnumDefine.DebuffLifeCycleType.Time && dspTime <= 0)
                continue;

            EnumDefine.DebuffT debuffT = debuffList[i].GetDebuffType();

			// Debuff cooldown text uses the Timer life cycle and the same
			// one-decimal-under-two-seconds format.
			if (m_LabelBuffCoolTime.Length > idx) {
				m_LabelBuffCoolTime[idx].gameObject.SetActive(debuffList[i].GetLifeCycleType() == EnumDefine.DebuffLifeCycleType.Timer);
				if (debuffList[i].GetLifeCycleType () == EnumDefine.DebuffLifeCycleType.Timer) 
				{
					m_LabelBuffCoolTime [idx].text = (dspTime < 2.0f ? dspTime.ToString ("F1") : dspTime.ToString ("F0"));
				}
			}

            if (m_SprVariationBuffDebuff[idx].gameObject.activeSelf)
            {
                m_SprVariationBuffDebuff[idx].gameObject.SetActive(false);
            }
            if (m_SprBuffDebuff[idx].spriteName != PlayHelper.GetDebuffSprName(debuffT))
            {
                m_SprBuffDebuff[idx].spriteName = PlayHelper.GetDebuffSprName(debuffT);
            }

            BossInfoUI.BuffDebuff buffDebuff = new BossInfoUI.BuffDebuff();
            buffDebuff.m_bBuff = false;
            buffDebuff.m_iBuffDebuffID = (int)debuffList[i].GetDebuffType();
            buffDebuff.m_strBuffName = PlayHelper.GetDebuffSprName(debuffT);//이게 어차피 string Key값이니까.
            m_BuffDebuffObj[idx].SendMessage("SetSkill", buffDebuff);

            // Next debuff goes one slot further left.
            --idx;
        }
    }

    /// <summary>
    /// Shows the buff's variation overlay when it has one, hides it when the name is null.
    /// </summary>
    void SetBuffVariation(EnumDefine.BuffT buffT, int uiIndex)
    {
        string buffVarationSprName = PlayHelper.GetBuffVariationSprName(buffT);
        if (buffVarationSprName == null)
        {
            if (m_SprVariationBuffDebuff[uiIndex].gameObject.activeSelf)
            {
                m_SprVariationBuffDebuff[uiIndex].gameObject.SetActive(false);
            }
        }
        else
        {
            // The sprite name is set only when the overlay is switched on, not while it stays
            // active.
            if (!m_SprVariationBuffDebuff[uiIndex].gameObject.activeSelf)
            {
                m_SprVariationBuffDebuff[uiIndex].gameObject.SetActive(true);
                m_SprVariationBuffDebuff[uiIndex].spriteName = buffVarationSprName;
            }
        }
    }

    /// <summary>
    /// Hides buff/debuff slots and the rush cooldown; mini-shop icons are untouched.
    /// </summary>
    void HideIcons()
    {
        for (int i = 0; i < m_BuffDebuffObj.Length; ++i)
        {
            if (m_BuffDebuffObj[i].activeSelf)
                m_BuffDebuffObj[i].SetActive(false);
        }

        if (m_RushCoolTimeObj.activeSelf)
            m_RushCoolTimeObj.SetActive(false);
    }

    /// <summary>
    /// Shows the rush cooldown fill while the remaining time is positive and hides it otherwise;
    /// nothing changes if no controller was cached.
    /// </summary>
    void UpdateRushCoolTime()
    {
        if (m_HeroCtrl != null)
        {
            float curRushCoolTime = m_HeroCtrl.GetCurRushCoolTime();

            if (curRushCoolTime > 0)
            {
                if (!m_RushCoolTimeObj.activeSelf)
                    m_RushCoolTimeObj.SetActive(true);

                // Remaining over max as the fill; e.g. 3 of 10 seconds gives 0.3.
                float val = (curRushCoolTime / m_HeroCtrl.GetMaxRushCoolTime());
                m_SpriteRushCoolTime.fillAmount = val;
            }
            else
            {
                if (m_RushCoolTimeObj.activeSelf)
                    m_RushCoolTimeObj.SetActive(false);
            }
        }
    }
}
