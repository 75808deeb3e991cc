/*
 * Action popup for one defender unit. SetInfo records whether the defender belongs to the player's
 * guild and which unit owns the popup, enables or greys the start-battle and log buttons, and
 * stores the three callbacks that the Push methods forward to. Update then keeps the start-battle
 * button in step with the defender's lock time.
 */
using UnityEngine;

public class GvGSiegePopUpBtnsUI : MonoBehaviour 
{
    public UILabel m_LabelShowDetail = null;
    public UILabel m_LabelShowLog = null;
    public UILabel m_LabelStartBattle = null;

    public UIButton m_ButtonShowLog = null;
    public UIButton m_ButtonStartBattle = null;

    public OnShowDetailDelegate onShowDetail = null;
    public OnShowLogDelegate onShowLog = null;
    public OnStartBattleDelegate onStartBattle = null;

    bool m_MyGuild = false;
    GvGSiegeDefenderUnitUI m_Parent = null;

    public void SetInfo(bool myguild, GvGSiegeDefenderUnitUI parent, 
        OnShowDetailDelegate showdetailfunc, OnShowLogDelegate showlogFunc, OnStartBattleDelegate battlefunc)
    {
        m_MyGuild = myguild;
        m_Parent = parent;

        // Defenders in the player's own guild, and locked defenders (lock time above 0), cannot be
        // attacked. The two Color32 values are the disabled and enabled label colours used
        // throughout this class.
        if (m_MyGuild || m_Parent.GetDefenderInfo().m_LeftLockTime > 0f) 
        {
            m_ButtonStartBattle.enabled = false;
            m_LabelStartBattle.color = new Color32(92, 85, 85, 255);
        }
        else
        {
            m_ButtonStartBattle.enabled = true;
            m_LabelStartBattle.color = new Color32(51, 199, 237, 255);
        }

        // The log button's state is set only here; Update never rechecks it.
        if (GvGSiegeManager.GetState() == EnumDefine.GVGSiegeState.Ready)
        {
            m_ButtonShowLog.enabled = false;
            m_LabelShowLog.color = new Color32(92, 85, 85, 255);
        }
        else
        {
            m_ButtonShowLog.enabled = true;
            m_LabelShowLog.color = new Color32(51, 199, 237, 255);
        }

        onShowDetail = showdetailfunc;
        onShowLog = showlogFunc;
        onStartBattle = battlefunc;
    }

    void Awake() 
    {
        UIHelper.ResetUILabelContent(m_LabelShowDetail);
        UIHelper.ResetUILabelContent(m_LabelShowLog);
        UIHelper.ResetUILabelContent(m_LabelStartBattle);
    }

    // Use this for initialization
    void Start () 
    {
        UIHelper.SetLabelContent(m_LabelShowDetail, 5574, false);
        UIHelper.SetLabelContent(m_LabelShowLog, 5574, true);
        UIHelper.SetLabelContent(m_LabelStartBattle, 5575, false);
    }

    void OnDestroy () 
    {
        m_LabelShowDetail = null;
        m_LabelShowLog = null;
        m_LabelStartBattle = null;
        m_ButtonShowLog = null;
        m_ButtonStartBattle = null;

        onShowDetail = null;
        onShowLog = null;
        onStartBattle = null;
    }

    void Update() {
        // Needs SetInfo first, since it reads m_Parent every frame. For enemy defenders it enables
        // start-battle once the lock time reaches 0 and disables it if the lock time rises again.
        // Each branch acts only when the button's state disagrees with the lock time, so the
        // colour changes once per switch. Own-guild buttons are never changed here.
        if (!m_MyGuild && m_Parent.GetDefenderInfo().m_LeftLockTime <= 0f && !m_ButtonStartBattle.enabled){
            m_ButtonStartBattle.enabled = true;
            m_LabelStartBattle.color = new Color32(51, 199, 237, 255);
        }
        if (!m_MyGuild && m_Parent.GetDefenderInfo().m_LeftLockTime > 0f && m_ButtonStartBattle.enabled) {
            m_ButtonStartBattle.enabled = false;
            m_LabelStartBattle.color = new Color32(92, 85, 85, 255);
        }
    }

    public delegate void OnShowDetailDelegate();
    public delegate void OnShowLogDelegate();
    public delegate void OnStartBattleDelegate();

    public void PushShowDetailBtn() {
        // Each push method calls its callback and does nothing if none is set.
        if (onShowDetail != null) {
            onShowDetail();
        }
    }

    public void PushShowLogBtn() {
        if (onShowLog != null) {
            onShowLog();
        }
    }

    public void PushStartBattleBtn() {
        if (onStartBattle != null) {
            onStartBattle();
        }
    }
}
