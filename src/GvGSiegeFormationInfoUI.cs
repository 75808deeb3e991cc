/*
 * Runs the formation panel for one squad. SetInfo records the parent panel, guild side and squad,
 * fills every GvGSiegeFormationUnitUI row, and selects the first row, which calls back into
 * RefreshGrid through SendMessage. RefreshGrid refills the rows, then RefreshCurFormInfo draws the
 * selected formation: name, guild fund, current and next-level description, buff icon, line layout
 * with face icons, and the buy/upgrade button. The buy, equip and unequip handlers check siege
 * management authority first. In local test they change guild data and redraw; otherwise they send
 * a request that carries m_GridUnitIdx.
 */
using System;
using UnityEngine;

public class GvGSiegeFormationInfoUI : MonoBehaviour
{
    public GameObject m_ItemSrc;
    public UIGrid m_Grid;

    /// <summary>
    /// Face objects that RefreshCurFormInfo moves under the Pos_1, Pos_2 and following children of
    /// the shown line; icon j displays squad defender j.
    /// </summary>
    public GameObject[] m_FaceIcon = new GameObject[6];

    public UILabel m_LabelUITitle;
    public UILabel m_LabelFormName;
    public UILabel m_LabelCurHonerPtN;
    public UILabel m_LabelCurHonerPt;

    public UILabel m_LabelFormDesc;
    public UILabel m_LabelFormDescNext;
    
    public UILabel m_LabelFormLvDownBtn;
    public UILabel m_LabelFormLvUpBtn;
    public UIButton m_BtnFormLvUp;

    public UISprite m_SprBuffIcon;

    /// <summary>
    /// Row i receives grid index i from SetInfo and RefreshGrid, so m_GridUnitIdx indexes this
    /// array directly.
    /// </summary>
    public GvGSiegeFormationUnitUI[] m_FormationUnits;
    /// <summary>
    /// One layout per line pattern; only the entry whose index equals the formation's LinePattern
    /// is shown.
    /// </summary>
    public GameObject[] m_FormationLine;


    private GameObject m_Parent;
    /// <summary>
    /// Index of the selected row; the buy, select and disband requests send it along.
    /// </summary>
    private int m_GridUnitIdx;
    private GvGSiegeManager.SiegeGuildInfo m_GuildInfo;
    private GvGSiegeManager.SquadInfo m_SquadInfo;
    private bool m_isMyGuild = true;
    /// <summary>
    /// -1 until SetInfo runs; the title shows it plus one, so squad 0 reads as 1.
    /// </summary>
    private int m_SquadIdx = -1;
    /// <summary>
    /// Limits Update's not-Ready notice to one per opening; PushBackBtn clears it so the notice can
    /// show again after reopening.
    /// </summary>
    private bool m_NotReadyPopupShown = false;

    private void Awake()
    {
        UIHelper.ResetUILabelContent(m_LabelUITitle);
        UIHelper.ResetUILabelContent(m_LabelFormName);
        UIHelper.ResetUILabelContent(m_LabelCurHonerPtN);
        UIHelper.ResetUILabelContent(m_LabelCurHonerPt);
        UIHelper.ResetUILabelContent(m_LabelFormDesc);
        UIHelper.ResetUILabelContent(m_LabelFormDescNext);
        UIHelper.ResetUILabelContent(m_LabelFormLvDownBtn);
        UIHelper.ResetUILabelContent(m_LabelFormLvUpBtn);
    }

	// Use this for initialization
	void Start () {
        UIHelper.SetLabelContent(m_LabelCurHonerPtN, 5258, true);

        UIHelper.SetLabelContent(m_LabelFormLvDownBtn, 5608, false);
	}

    /// <summary>
    /// Registers PushBackBtn for the back button first. Missing guild or squad info returns after
    /// the title is set but before the rows are filled. m_FormationUnits must have at least one
    /// entry for the final selection call.
    /// </summary>
    public void SetInfo(GameObject parentUI, bool isMyGuild, int squadIdx)
    {
        UIHelper.SetObjForBackBtn(null, null, gameObject, "PushBackBtn");

        m_Parent = parentUI;
        m_isMyGuild = isMyGuild;
        m_SquadIdx = squadIdx;
        // Resetting to 0 makes every opening start on the first row.
        m_GridUnitIdx = 0;

        UIHelper.SetContentArgs(m_LabelUITitle, 5606, false, m_SquadIdx + 1);

        m_GuildInfo = GvGSiegeManager.GetSiegeGuildInfo(m_isMyGuild);
        if (m_GuildInfo == null)
            return;

        m_SquadInfo = m_GuildInfo.GetSquadInfo(m_SquadIdx);
        if (m_SquadInfo == null)
            return;


        for (int i = 0; i < m_FormationUnits.Length; ++i)
        {
            m_FormationUnits[i].SetInfo(this.gameObject, m_isMyGuild, m_SquadIdx, i);
        }

        RefreshGrid(m_GridUnitIdx);

        // The row sends RefreshGrid(0) back to this object, so RefreshGrid runs a second time
        // during opening.
        m_FormationUnits[0].SelectFormationUnit();
    }

    private void OnDestroy()
    {
        m_ItemSrc = null;
        m_Grid = null;

        m_LabelUITitle = null;
        m_LabelFormName = null;
        m_LabelCurHonerPtN = null;
        m_LabelCurHonerPt = null;
        m_LabelFormDesc = null;
        m_LabelFormDescNext = null;
        m_LabelFormLvDownBtn = null;
        m_LabelFormLvUpBtn = null;
        m_BtnFormLvUp = null;
        m_SprBuffIcon = null;

        for (int i = 0; i < m_FormationUnits.Length; ++i)
        {
            m_FormationUnits[i] = null;
        }
        m_FormationUnits = null;

        for (int i = 0; i < m_FormationLine.Length; ++i)
        {
            m_FormationLine[i] = null;
        }
        m_FormationLine = null;

        for (int i = 0; i < m_FaceIcon.Length; ++i)
        {
            m_FaceIcon[i] = null;
        }
        m_FaceIcon = null;

        m_Parent = null;
    }

    /// <summary>
    /// Pops the back-button entry, shows the parent given to SetInfo, and only deactivates this
    /// panel, so SetInfo can reopen it later.
    /// </summary>
    public void PushBackBtn()
    {
        UIHelper.BackRemove();
        m_NotReadyPopupShown = false;

        if (m_Parent != null)
            m_Parent.SetActive(true);

        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Called directly and by rows through SendMessage with their grid index; re-running each row's
    /// SetInfo updates its equipped mark and button states before the detail area is redrawn.
    /// </summary>
    public void RefreshGrid(int curGridIdx)
    {
        m_GridUnitIdx = curGridIdx;
        for (int i = 0; i < m_FormationUnits.Length; ++i)
        {
            m_FormationUnits[i].SetInfo(this.gameObject, m_isMyGuild, m_SquadIdx, i);
        }
        m_Grid.Reposition();
       RefreshCurFormInfo();
    }

    public void RefreshCurFormInfo()
    {
        if (m_GuildInfo == null)
            return;

        // This is the row's resolved data: the guild's owned level when one exists, otherwise the
        // level-1 table entry.
        GVGSiegeFormationData formdata = m_FormationUnits[m_GridUnitIdx].GetFormData();

        GeneralDefine.m_SB.Length = 0;
        GeneralDefine.m_SB.AppendFormat("Lv.{0} {1}", formdata.FormLv, formdata.Name);
        m_LabelFormName.text = GeneralDefine.m_SB.ToString();

        GeneralDefine.m_SB.Length = 0;
        // {0:n0} adds group separators and drops decimals; in a culture that uses commas, a fund
        // of 1234567 shows as 1,234,567.
        GeneralDefine.m_SB.AppendFormat("{0:n0}", (int)GuildManager.GetGuildFundNum());
        m_LabelCurHonerPt.text = GeneralDefine.m_SB.ToString();

        GeneralDefine.m_SB.Length = 0;
        // Desc serves as the format string, filled with the buff time and two parameters as
        // arguments 0, 1 and 2.
        GeneralDefine.m_SB.AppendFormat(formdata.Desc, formdata.GetBuffTime(), formdata.GetParam1(), formdata.GetParam2());
        m_LabelFormDesc.text = GeneralDefine.m_SB.ToString();

        // At max level the next-level line shows text 5607 alone. Below max, the table entry at
        // Index + 1 is taken as the next level, so the levels of one formation rely on consecutive
        // indexes.
        if (formdata.FormLv == GeneralDefine.m_SiegeFormMaxLv)
        {
            UIHelper.SetLabelContent(m_LabelFormDescNext, 5607, true);
        }
        else
        {
            GVGSiegeFormationData nextData = FileManager.findGVGSiegeFormationDataFromIndex(formdata.Index + 1);
            GeneralDefine.m_SB.Length = 0;
            GeneralDefine.m_SB.AppendFormat(nextData.Desc, nextData.GetBuffTime(), nextData.GetParam1(), nextData.GetParam2());
            string strDesc = GeneralDefine.m_SB.ToString();
            UIHelper.SetContentArgs(m_LabelFormDescNext, 5607, false, strDesc);
        }

        m_SprBuffIcon.spriteName = PlayHelper.GetBuffSprName((EnumDefine.BuffT)formdata.BuffId);

        for (int i = 0; i < m_FormationLine.Length; ++i)
        {
            if (i != formdata.LinePattern)
            {
                m_FormationLine[i].SetActive(false);
            }
            else
            {
                m_FormationLine[i].SetActive(true);

                // Icon j is moved under Pos_(j+1), so Pos_1 holds defender 0. The buff flag is
                // true only for defenders whose job equals the formation's JobT. A slot without a
                // defender is still shown with its previous contents.
                for (int j = 0; j < m_FaceIcon.Length; ++j)
                {
                    m_FaceIcon[j].transform.parent = m_FormationLine[i].transform.FindChild(string.Format("Pos_{0}", j + 1));
                    m_FaceIcon[j].transform.localPosition = Vector3.zero;
                    m_FaceIcon[j].transform.localScale = Vector3.one;
                    m_FaceIcon[j].SetActive(true);

                    GvGSiegeManager.SquadInfo squad = m_GuildInfo.GetSquadInfo(m_SquadIdx);
                    if (squad != null)
                    {
                        GvGSiegeManager.DefenderInfo defender = squad.GetDefender(j);
                        bool isActivateBuff = false;
                        if (defender != null)
                        {
                            GvGSiegeFormationFaceUI FaceUI = m_FaceIcon[j].GetComponent<GvGSiegeFormationFaceUI>();
                            FaceUI.SetIcon(squad.GetDefender(j), (int)defender.m_JobT == (int)formdata.JobT ? true : false);
                        }
                    }
                }
            }
        }

        // An owned formation shows the upgrade label and a missing one the buy label. For an enemy
        // guild the button is then drawn as disabled and cannot be clicked.
        if (m_GuildInfo.GetOwnedForms().Find(x => x.FromId == m_FormationUnits[m_GridUnitIdx].GetFormData().FromId) != null)
        {
            UIHelper.SetLabelContent(m_LabelFormLvUpBtn, 5608, true);
            m_BtnFormLvUp.ResetDefaultColor();
            m_BtnFormLvUp.isEnabled = true;
        }
        else
        {
            UIHelper.SetLabelContent(m_LabelFormLvUpBtn, 5613, true);
            m_BtnFormLvUp.isEnabled = true;
        }

        // Runs after the owned check, so an enemy guild always ends with label 5613 and a disabled
        // button, whatever it owns.
        if (m_isMyGuild == false)
        {
            UIHelper.SetLabelContent(m_LabelFormLvUpBtn, 5613, true);
            m_BtnFormLvUp.SetState(UIButtonColor.State.Disabled, true);
            m_BtnFormLvUp.isEnabled = false;
        }

    }

    /// <summary>
    /// Checks authority, then max level, then the fund against BuyPrice, showing a popup and
    /// stopping at the first check that fails.
    /// </summary>
    public void PushBuyOrLvupBtn()
    {
        if (GuildManager.AuthorityCheck(EnumDefine.GuildAuthorityT.SIEGE_MNAGEMENT) == false)
        {
            UIHelper.PopupUI_SmallOk(5615);
            return;
        }

        if (m_GuildInfo == null)
            return;

        GVGSiegeFormationData curFormData = m_FormationUnits[m_GridUnitIdx].GetFormData();

        if (curFormData.FormLv >= GeneralDefine.m_SiegeFormMaxLv)
        {
            UIHelper.PopupUI_SmallOk(5616);
            return;
        }

        // The fund is truncated to int before the comparison; a fund of 999 against a price of
        // 1000 shows popup 5622 with "999" and "1,000".
        if ((int)GuildManager.GetGuildFundNum() < curFormData.BuyPrice)
        {
             GeneralDefine.m_SB.Length = 0;
            GeneralDefine.m_SB.AppendFormat("{0:n0}", (int)GuildManager.GetGuildFundNum());
            string curMoney = GeneralDefine.m_SB.ToString();
            GeneralDefine.m_SB.Length = 0;
            GeneralDefine.m_SB.AppendFormat("{0:n0}", m_FormationUnits[m_GridUnitIdx].GetFormData().BuyPrice);
            string needMoney = GeneralDefine.m_SB.ToString();

            UIHelper.PopupUI_SmallOk(5622, null, curMoney, needMoney);
            return;
        }
        
        // 구매 뿐만 아니라 강화 또한 가능하도록 보유한 진형이면 다음 단계 인덱스를 사용
        int newIdx = curFormData.Index;
        // For example, owning the formation at index 10 sends 11 as an upgrade, while an unowned
        // index 10 is sent as 10 for purchase.
        if (m_GuildInfo.IsOwnedForm(newIdx))
            newIdx = curFormData.Index + 1;
        else
            newIdx = curFormData.Index;

        // Local test updates the owned level and m_SiegeHonerPt and redraws at once; otherwise
        // only the request is sent, with no redraw here.
        if (DebugForTestUI.IsLocalTest() == true)
        {
            m_GuildInfo.SetOwnedFormLv(newIdx);
            m_GuildInfo.m_SiegeHonerPt = m_GuildInfo.m_SiegeHonerPt - curFormData.BuyPrice;
            RecvBuyOrLvup(m_GridUnitIdx);
        }
        else
        {
            HttpSendHelper.Instance.SendMsg_GvGSiegeBuyFormation(m_GuildInfo.m_GuildId, newIdx, m_GridUnitIdx);
        }
    }

    /// <summary>
    /// Redraws using the stored m_GridUnitIdx and plays that row's name bounce.
    /// </summary>
    public void RecvBuyOrLvup(int gridUnitIdx)
    {
        RefreshGrid(m_GridUnitIdx);
        m_FormationUnits[m_GridUnitIdx].NameBounce();
    }

    /// <summary>
    /// formidx is the formation Index that a row's equip button sends; local test writes it
    /// straight into the squad and redraws, otherwise a select request is sent.
    /// </summary>
    public void PushEquipFormation(int formidx)
    {
        if (GuildManager.AuthorityCheck(EnumDefine.GuildAuthorityT.SIEGE_MNAGEMENT) == false)
        {
            UIHelper.PopupUI_SmallOk(5615);
            return;
        }

        if (DebugForTestUI.IsLocalTest() == true)
        {
            GvGSiegeManager.SiegeGuildInfo guildInfo = GvGSiegeManager.GetSiegeGuildInfo(m_isMyGuild);
            guildInfo.GetSquadInfo(m_SquadIdx).SetFormationIdx(formidx);
            // 선택을 했으므로 Grid를 refresh 하여 적용된 Squad를 보여주도록 한다
            RefreshGrid(m_GridUnitIdx);
        }
        else
        {
            HttpSendHelper.Instance.SendMsg_GvGSiegeSelectFormation(m_GuildInfo.m_GuildId, m_SquadIdx, formidx, m_GridUnitIdx);
        }
    }

    /// <summary>
    /// Local test clears the squad by setting formation index 0; otherwise a disband request is
    /// sent with the squad and selected row.
    /// </summary>
    public void PushUnEquipFormation()
    {
        if (GuildManager.AuthorityCheck(EnumDefine.GuildAuthorityT.SIEGE_MNAGEMENT) == false)
        {
            UIHelper.PopupUI_SmallOk(5615);
            return;
        }

         if (DebugForTestUI.IsLocalTest() == true)
        {
            GvGSiegeManager.SiegeGuildInfo guildInfo = GvGSiegeManager.GetSiegeGuildInfo(m_isMyGuild);
            guildInfo.GetSquadInfo(m_SquadIdx).SetFormationIdx(0);
            RefreshGrid(m_GridUnitIdx);
        }
        else
        {
            HttpSendHelper.Instance.SendMsg_GvGSiegeDisbandFormation(m_GuildInfo.m_GuildId, m_SquadIdx, m_GridUnitIdx);
        }
    }

    /// <summary>
    /// Runs every frame: once the siege leaves the Ready state, a notice appears once and OK closes
    /// the panel via PushBackBtn.
    /// </summary>
    private void Update()
    {
        if (!m_NotReadyPopupShown && GvGSiegeManager.GetState() != EnumDefine.GVGSiegeState.Ready)
        {
            m_NotReadyPopupShown = true;
            UIHelper.PopupUI_SmallOk(5609, PushBackBtn);
            return;
        }
    }

}
