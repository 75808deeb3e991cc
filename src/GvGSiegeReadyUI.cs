/*
 * Sets up the siege readiness screen: it fills the guild's own ranking, win rate and record
 * labels, and it loads squad cards plus several hidden sub-screens from the BasicUI bundle.
 * SetInfo must run first, because it loads squad cards into the fixed three-slot m_SiegeSquadUnit
 * array and creates the defender popup, formation and buff-list objects that the getters return.
 * GvGSiegeSquadUnitUI cards receive this object as their parent, hide it, and open the formation
 * or buff sub-screen through the getters. On every activation the squad cards are redrawn, and
 * once the siege state leaves Ready a one-time popup sends the player back through PushBackBtn.
 */
using System.Collections.Generic;
using UnityEngine;

public class GvGSiegeReadyUI : MonoBehaviour
{
    public UILabel m_LabelUITitle;
    public UILabel m_LabelMySiegeInfoPrefix;
    public UILabel m_LabelMySiegeRankDesc;
    public UILabel m_LabelMySiegeOddsDesc;
    public UILabel m_LabelMySiegeWinDrawLoseDesc;
    public UILabel m_LabelMySiegeRank;
    public UILabel m_LabelMySiegeOdds;
    public UILabel m_LabelMySiegeWinDrawLose;
    public UILabel m_LabelSiegeBuffsBtn;
    public UILabel m_LabelSiegeFormationsBtn;
    public UILabel m_LabelSiegeObjectsBtn;
    public UILabel m_LabelSiegeReady;
    public GameObject[] m_SquadGuidePos;

    /// <summary>
    /// Holds exactly three slots, so m_SquadGuidePos must not have more than three entries, or
    /// SetInfo indexes past the end.
    /// </summary>
    private GameObject[] m_SiegeSquadUnit = new GameObject[3];
    private GameObject m_SiegeSquadUnitSrc;

    private GameObject m_Parent;

    private GameObject m_DefenderPopUpBtnsObjSrc;
    private GameObject m_DefenderPopUpBtnsObj;

    private GameObject m_SiegeFormInfoUISrc;
    private GameObject m_SiegeFormInfoUI;
    private GameObject m_SiegeBuffListUISrc;
    private GameObject m_SiegeBuffListUI;
    /// <summary>
    /// Cleared in OnEnable, so the state popup in Update can fire again on each reactivation.
    /// </summary>
    private bool m_NotReadyPopupShown = false;

    public void SetParent(GameObject parent)
    {
        m_Parent = parent;
    }

    public GameObject GetDefenderPopUpBtnsObj()
    {
        return m_DefenderPopUpBtnsObj;
    }

    public GameObject GetSiegeFormInfoUIObj()
    {
        return m_SiegeFormInfoUI;
    }

    public GameObject GetSiegeBuffListUIObj()
    {
        return m_SiegeBuffListUI;
    }

    /// <summary>
    /// Blanks every label before Start fills in the localized text, so editor placeholder text
    /// never shows.
    /// </summary>
    private void Awake()
    {
        UIHelper.ResetUILabelContent(m_LabelUITitle);
        UIHelper.ResetUILabelContent(m_LabelMySiegeInfoPrefix);
        UIHelper.ResetUILabelContent(m_LabelMySiegeRankDesc);
        UIHelper.ResetUILabelContent(m_LabelMySiegeOddsDesc);
        UIHelper.ResetUILabelContent(m_LabelMySiegeWinDrawLoseDesc);
		UIHelper.ResetUILabelContent(m_LabelMySiegeRank);
		UIHelper.ResetUILabelContent(m_LabelMySiegeOdds);
		UIHelper.ResetUILabelContent(m_LabelMySiegeWinDrawLose);
		UIHelper.ResetUILabelContent(m_LabelSiegeBuffsBtn);
		UIHelper.ResetUILabelContent(m_LabelSiegeFormationsBtn);

        UIHelper.ResetUILabelContent(m_LabelSiegeObjectsBtn);
        UIHelper.ResetUILabelContent(m_LabelSiegeReady);
    }

    private void OnDestroy()
    {
        m_LabelUITitle = null;
        m_LabelMySiegeInfoPrefix = null;
        m_LabelMySiegeRankDesc = null;
        m_LabelMySiegeOddsDesc = null;
        m_LabelMySiegeWinDrawLoseDesc = null;
        m_LabelMySiegeRank = null;
        m_LabelMySiegeOdds = null;
        m_LabelMySiegeWinDrawLose = null;
        m_LabelSiegeBuffsBtn = null;
        m_LabelSiegeFormationsBtn = null;
        m_LabelSiegeObjectsBtn = null;
        m_LabelSiegeReady = null;
        m_SiegeSquadUnitSrc = null;
        for (int i = 0; i < m_SiegeSquadUnit.Length; ++i)
        {
            m_SiegeSquadUnit[i] = null;
        }
        m_SiegeSquadUnit = null;
        for (int i = 0; i < m_SquadGuidePos.Length; ++i)
        {
            m_SquadGuidePos[i] = null;
        }
        m_SquadGuidePos = null;
        m_Parent = null;
        m_DefenderPopUpBtnsObjSrc = null;
        m_DefenderPopUpBtnsObj = null;
        m_SiegeFormInfoUISrc = null;
        m_SiegeFormInfoUI = null;
    }

    /// <summary>
    /// On the first activation the squad slots may still be null, and RefreshSquadBuffs skips them.
    /// On later activations the slots are re-initialised with fresh guild data.
    /// </summary>
    void OnEnable()
    {
        m_NotReadyPopupShown = false;
        RefreshSquadBuffs();
    }

	private void Start()
    {
        UIHelper.SetLabelContent(m_LabelUITitle, 5556);
        UIHelper.SetLabelContent(m_LabelMySiegeInfoPrefix, 5558);
        UIHelper.SetLabelContent(m_LabelMySiegeRankDesc, 5561);
        UIHelper.SetLabelContent(m_LabelMySiegeOddsDesc, 5561, true);
        UIHelper.SetLabelContent(m_LabelMySiegeWinDrawLoseDesc, 5562);
        UIHelper.SetLabelContent(m_LabelSiegeBuffsBtn, 5559);
        UIHelper.SetLabelContent(m_LabelSiegeFormationsBtn, 5559, true);
        UIHelper.SetLabelContent(m_LabelSiegeObjectsBtn, 5560);
        UIHelper.SetLabelContent(m_LabelSiegeReady, 5558, true);
    }

    /// <summary>
    /// Must run before the getters or RefreshSquadBuffs can return anything useful. Only the squad
    /// cards are reactivated; the defender popup, formation and buff-list objects are created
    /// hidden.
    /// </summary>
    public void SetInfo()
    {
        // The back button is bound by the method name string, so renaming PushBackBtn would break
        // it.
        UIHelper.SetObjForBackBtn(null, null, gameObject, "PushBackBtn");

        for (int i = 0; i < m_SquadGuidePos.Length; i++)
        {
            // The same source field is passed on every pass, so whatever the helper keeps there is
            // shared across all squad slots. It is only cleared after the loop ends.
            UIHelper.LoadPrefabUIEx(m_SquadGuidePos[i].transform, 
                ref m_SiegeSquadUnitSrc, 
                ref m_SiegeSquadUnit[i], 
                "UIs/__Basic/__LobbySceneUI/__GuildUI/GvG_Siege/",
                "PF_GvG_Siege_Squad_Unit",
                "BasicUI.unity3d",
                true);
            m_SiegeSquadUnit[i].SetActive(true);
            GvGSiegeSquadUnitUI siegeSquadUnit = m_SiegeSquadUnit[i].GetComponent<GvGSiegeSquadUnitUI>();
            // Passing Color.black for both gradient colours tells Setinfo to leave the squad name
            // label's gradient unchanged.
            siegeSquadUnit.Setinfo(this.gameObject, i, true, Color.black, Color.black);
        }
        m_SiegeSquadUnitSrc = null;

        UIHelper.LoadPrefabUIEx(transform,
            ref m_DefenderPopUpBtnsObjSrc, 
            ref m_DefenderPopUpBtnsObj,
            "UIs/__Basic/__LobbySceneUI/__GuildUI/GvG_Siege/",
            "PF_GvG_Siege_PlayerInfoUI",
            "BasicUI.unity3d",
            true);
        m_DefenderPopUpBtnsObj.SetActive(false);
        m_DefenderPopUpBtnsObjSrc = null;

        // The formation and buff-list screens are parented under the object found at "UI
        // Root/Camera", not under this screen. Hiding this screen therefore leaves them visible.
        UIHelper.LoadPrefabUIEx(GameObject.Find("UI Root/Camera").transform,
            ref m_SiegeFormInfoUISrc, 
            ref m_SiegeFormInfoUI,
            "UIs/__Basic/__LobbySceneUI/__GuildUI/GvG_Siege/",
            "PF_GvG_Siege_FormationUI",
            "BasicUI.unity3d",
            true);
        m_SiegeFormInfoUI.SetActive(false);
        m_SiegeFormInfoUISrc = null;

        // Siege Buff List
        UIHelper.LoadPrefabUIEx(GameObject.Find("UI Root/Camera").transform,
            ref m_SiegeBuffListUISrc,
            ref m_SiegeBuffListUI,
            "UIs/__Basic/__LobbySceneUI/__GuildUI/GvG_Siege/",
            "PF_GvG_Siege_BuffSelectUI",
            "BasicUI.unity3d",
            true);

        GvGSiegeBuyAdditionalBuffUI siegeBuyAdditionalBuff = m_SiegeBuffListUI.GetComponent<GvGSiegeBuyAdditionalBuffUI>();
        // Init runs while the object is still active, before it is hidden below.
        siegeBuyAdditionalBuff.Init();

        m_SiegeBuffListUI.SetActive(false);
        m_SiegeBuffListUISrc = null;

        // A ranking of zero or below is shown as "-" rather than as a number.
        if (GvGSiegeManager.GetMySiegeGuildInfo().m_SiegeRanking <= 0)
        {
            m_LabelMySiegeRank.text = "-";
        }
        else
        {
            m_LabelMySiegeRank.text = GvGSiegeManager.GetMySiegeGuildInfo().m_SiegeRanking.ToString();
        }

        float winRate = 0.0f;
        // Skips the division when wins, losses and draws are all zero, so an unplayed guild shows
        // 0.0% instead of NaN. For example, 3 wins, 1 draw and 1 loss give 3 / 5 × 100 = 60, shown
        // as "60.0%".
        if (GvGSiegeManager.GetMySiegeGuildInfo().m_SiegeWinCnt != 0 ||
            (GvGSiegeManager.GetMySiegeGuildInfo().m_SiegeLoseCnt + GvGSiegeManager.GetMySiegeGuildInfo().m_SiegeDrawCnt != 0))
        {
            winRate = ((float)GvGSiegeManager.GetMySiegeGuildInfo().m_SiegeWinCnt /
                       ((float)GvGSiegeManager.GetMySiegeGuildInfo().m_SiegeWinCnt + (float)GvGSiegeManager.GetMySiegeGuildInfo().m_SiegeLoseCnt + (float)GvGSiegeManager.GetMySiegeGuildInfo().m_SiegeDrawCnt)) * 100.0f;
        }

        // The shared StringBuilder is emptied before each use, because other UI code writes into
        // it too.
        GeneralDefine.m_SB.Length = 0;
        GeneralDefine.m_SB.AppendFormat("{0}%", winRate.ToString("N1"));
        m_LabelMySiegeOdds.text = GeneralDefine.m_SB.ToString();

        GeneralDefine.m_SB.Length = 0;
        // The counts are written in the order win/draw/lose, which is not the order the condition
        // above reads them.
        GeneralDefine.m_SB.AppendFormat("{0}/{1}/{2}",
            GvGSiegeManager.GetMySiegeGuildInfo().m_SiegeWinCnt,
            GvGSiegeManager.GetMySiegeGuildInfo().m_SiegeDrawCnt,
            GvGSiegeManager.GetMySiegeGuildInfo().m_SiegeLoseCnt);
        m_LabelMySiegeWinDrawLose.text = GeneralDefine.m_SB.ToString();
	}

    /// <summary>
    /// Used both by the back button and as the callback of the popup in Update. It removes the
    /// back-button entry, shows the parent screen again if one was given, and hides this screen.
    /// </summary>
    public void PushBackBtn()
    {
        UIHelper.BackRemove();

        if (m_Parent != null)
        {
            m_Parent.SetActive(true);
        }

        this.gameObject.SetActive(false);
    }

    public void DisableBtnsUI()
    {
        m_DefenderPopUpBtnsObj.SetActive(false);
    }

    /// <summary>
    /// Re-runs Setinfo on each loaded squad card, which also re-reads the squad's formation, buff
    /// and defenders.
    /// </summary>
    public void RefreshSquadBuffs()
    {
        for (int i = 0; i < m_SquadGuidePos.Length; i++)
        {
            if (m_SiegeSquadUnit[i] != null)
            {
                GvGSiegeSquadUnitUI siegeSquadUnit = m_SiegeSquadUnit[i].GetComponent<GvGSiegeSquadUnitUI>();
                siegeSquadUnit.Setinfo(this.gameObject, i, true, Color.black, Color.black);
            }
        }
    }

    /// <summary>
    /// Polled every frame; once the state leaves Ready the player is sent back, and the popup is
    /// requested once per activation.
    /// </summary>
    private void Update()
    {
        // New Siege에서 준비시간이 끝나면 
        if (!m_NotReadyPopupShown && GvGSiegeManager.GetState() != EnumDefine.GVGSiegeState.Ready)
        {
            m_NotReadyPopupShown = true;
            UIHelper.PopupUI_SmallOk(5609, PushBackBtn);
            return;
        }
	}
}
