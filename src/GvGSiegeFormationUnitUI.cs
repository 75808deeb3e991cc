/*
 * Draws one selectable formation row. SetInfo resolves the row's formation data from m_FormId,
 * works out whether the squad has it equipped, sets the equip and unequip buttons, and writes the
 * labels. Button presses do no work here: they forward to the parent panel through SendMessage,
 * passing the grid index or the formation Index. NameBounce replays the row's scale tween, which
 * SetInfo switches off each time it runs.
 */
using System;
using UnityEngine;

public class GvGSiegeFormationUnitUI : MonoBehaviour
{
    public TweenScale m_Tween;

    /// <summary>
    /// With -1, SetInfo loads no data and keeps any m_FormData left from an earlier call.
    /// </summary>
    public int m_FormId = -1;
    public UILabel m_LabelFormName;
    public UILabel m_LabelIsEquip;
    public UILabel m_LabelFormConceptDesc;
    public UILabel m_LabelEquipBtn;
    public UILabel m_LabelUnEquipBtn;
    public UIButton m_BtnEquip;
    public UIButton m_BtnUnEquip;

    private GVGSiegeFormationData m_FormData;
    /// <summary>
    /// Updated only when the squad info exists; otherwise it keeps its previous value.
    /// </summary>
    private bool m_IsEquiped;
    private int m_GridIdx = -1;
    private GameObject m_Parent;
    private bool m_IsMyGuild = true;

    public int GetGridIdx()
    {
        return m_GridIdx;
    }

    public GVGSiegeFormationData GetFormData()
    {
        return m_FormData;
    }

    private void Awake()
    {
        UIHelper.ResetUILabelContent(m_LabelFormName);
        UIHelper.ResetUILabelContent(m_LabelIsEquip);
        UIHelper.ResetUILabelContent(m_LabelFormConceptDesc);
        UIHelper.ResetUILabelContent(m_LabelEquipBtn);
        UIHelper.ResetUILabelContent(m_LabelUnEquipBtn);
    }

	// Use this for initialization
	void Start () {
        UIHelper.SetLabelContent(m_LabelEquipBtn, 5612, false);
        UIHelper.SetLabelContent(m_LabelUnEquipBtn, 5612, true);
	}

    private void OnDestroy()
    {
        m_Tween = null;

        m_LabelFormName = null;
        m_LabelIsEquip = null;
        m_LabelFormConceptDesc = null;
        m_LabelEquipBtn = null;
        m_LabelUnEquipBtn = null;
        m_BtnEquip = null;
        m_BtnUnEquip = null;

        m_FormData = null;

        m_Parent = null;
    }

    public void SetInfo(GameObject parent, bool isMyGuild, int squadNum, int gridIdx)
    {
        // Stops any running bounce so a redraw does not leave the row mid-tween.
        if (m_Tween != null)
            m_Tween.enabled = false;

        m_Parent = parent;
        m_IsMyGuild = isMyGuild;
        m_GridIdx = gridIdx;

        GvGSiegeManager.SiegeGuildInfo guildInfo = GvGSiegeManager.GetSiegeGuildInfo(m_IsMyGuild);
        if (guildInfo == null)
            return;

        // Starts from the level-1 table entry, then swaps in the guild's owned entry with the same
        // FromId, which carries its current level; if several match, the last one wins.
        if (m_FormId > -1)
        {
            m_FormData = FileManager.findGVGSiegeFormationData(m_FormId, 1);
            // 만약 길드에 가지고 있는 똑같은 진형의 id면 진행도 적용하여 가져와서 데이터를 바꾼다.
            for (int i = 0; i < guildInfo.GetOwnedForms().Count; ++i)
            {
                if (guildInfo.GetOwnedForms()[i].FromId == m_FormId)
                {
                    m_FormData = guildInfo.GetOwnedForms()[i];
                }
            }
        }

        if (guildInfo.GetSquadInfo(squadNum) != null)
        {
            if (guildInfo.GetSquadInfo(squadNum).GetFormationData() != null)
            {
                // Equipped means the squad's formation has this row's FromId; a squad on FromId 3
                // marks only the row with FromId 3.
                if (guildInfo.GetSquadInfo(squadNum).GetFormationData().FromId == m_FormData.FromId)
                    m_IsEquiped = true;
                else
                    m_IsEquiped = false;
            }
            else
            {
                m_IsEquiped = false;
            }
        }

        // For the own guild, an equipped row allows only unequip, an owned unequipped row allows
        // only equip, and an unowned row allows neither; enemy rows allow neither.
        if (m_IsMyGuild == true)
        {
            if (m_IsEquiped == true)
            {
                m_BtnEquip.SetState(UIButtonColor.State.Disabled, true);
                m_BtnEquip.isEnabled = false;
                m_BtnUnEquip.ResetDefaultColor();
                m_BtnUnEquip.isEnabled = true;
            }
            else
            {
                if (guildInfo.IsOwnedForm(m_FormData.Index) == false)
                {
                    m_BtnEquip.SetState(UIButtonColor.State.Disabled, true);
                    m_BtnEquip.isEnabled = false;
                    m_BtnUnEquip.SetState(UIButtonColor.State.Disabled, true);
                    m_BtnUnEquip.isEnabled = false;
                }
                else
                {
                    m_BtnEquip.ResetDefaultColor();
                    m_BtnEquip.isEnabled = true;
                    m_BtnUnEquip.SetState(UIButtonColor.State.Disabled, true);
                    m_BtnUnEquip.isEnabled = false;
                }
            }
        }
        else
        {
            m_BtnEquip.SetState(UIButtonColor.State.Disabled, true);
            m_BtnEquip.isEnabled = false;
            m_BtnUnEquip.SetState(UIButtonColor.State.Disabled, true);
            m_BtnUnEquip.isEnabled = false;
        }

        RefreshLabel();
    }

    public void RefreshLabel()
    {
        GeneralDefine.m_SB.Length = 0;
        GeneralDefine.m_SB.AppendFormat("Lv.{0} {1}", m_FormData.FormLv, m_FormData.Name);
        m_LabelFormName.text = GeneralDefine.m_SB.ToString();

        if (m_IsEquiped == true)
        {
            UIHelper.SetLabelContent(m_LabelIsEquip, 5613, false);
        }
        else
        {
            m_LabelIsEquip.text = string.Empty;
        }

        GeneralDefine.m_SB.Length = 0;
        GeneralDefine.m_SB.Append(m_FormData.DescConcept);
        m_LabelFormConceptDesc.text = GeneralDefine.m_SB.ToString();
    }

    /// <summary>
    /// Asks the parent panel to select this row through its RefreshGrid(int); SetInfo must have set
    /// m_Parent first.
    /// </summary>
    public void SelectFormationUnit()
    {
        m_Parent.SendMessage("RefreshGrid", m_GridIdx);
    }

    public void PushEquipFormation()
    {
        // Sends the formation Index, not m_FormId, because the parent stores that Index in the
        // squad.
        m_Parent.SendMessage("PushEquipFormation", m_FormData.Index);
    }

    public void PushUnEquipFormation()
    {
        m_Parent.SendMessage("PushUnEquipFormation");
    }

    /// <summary>
    /// Does nothing without a tween; enabling it first undoes the disabling done by SetInfo.
    /// </summary>
    public void NameBounce()
    {
        if (m_Tween == null)
            return;

        m_Tween.enabled = true;
        m_Tween.ResetToBeginning();
        m_Tween.Play();
    }
}
