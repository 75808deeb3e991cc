/*
 * Drives the siege battle screen, which pages sideways between the enemy guild's squads and the
 * player's own. SetInfo must run first: it creates the squad unit prefabs under each guide
 * position, loads the hidden defender popup and formation panels, and puts the view on the enemy
 * page. RefreshGuildsInfo reads names, battle counts, scores and attack chances from
 * GvGSiegeManager on enable, on start and when defender data arrives. A drag or an arrow slide
 * ends in OnDragFinished, which snaps the scroll bar to one end and sets the page state, check
 * marks and arrows. Update sends the player back once the siege leaves the Progress state.
 */
using UnityEngine;
using System.Collections;

public class GvGSiegePlayUI : MonoBehaviour
{
    /// <summary>
    /// Each page matches one end of the scroll bar: EnemyGuild with value 1.0 and MyGuild with 0.0.
    /// None holds only until SetInfo picks the enemy page.
    /// </summary>
    public enum ShowInfoState
    {
        None = -1,
        Min = 0,
        EnemyGuild,
        MyGuild,
        Max,
    }

    public UILabel m_LabelUITitle = null;
    public UILabel m_LabelVS = null;
    public UILabel m_LabelVS2 = null;
    public UILabel m_LabelTotalBattleCount = null;
    public UILabel m_LabelScore = null;
    public UILabel m_LabelAttackChance = null;
    public UILabel m_LabelReciptBtn = null;

    public UILabel m_LabelMyGuildName = null;
    public UILabel m_LabelMGTotalBattleCnt = null;
    public UILabel m_LabelMGScore = null;

    public UILabel m_LabelEnemyGuildName = null;
    public UILabel m_LabelEGTotalBattleCnt = null;
    public UILabel m_LabelEGScore = null;

    public UILabel m_LabelAttackChanceCnt = null;

    public GameObject[] m_MySquadGuidePos = null;
    public GameObject[] m_EnemySquadGuidePos = null;

    private GameObject m_SiegeSquadUnitSrc = null;
    /// <summary>
    /// Each array has three slots, so a guide position array longer than three would index past the
    /// end in SetInfo and RecvDefendersInfo.
    /// </summary>
    private GameObject[] m_MySiegeSquadUnit = new GameObject[3];
    private GameObject[] m_EnemySiegeSquadUnit = new GameObject[3];

    public GameObject m_BattleLogObj = null;

    public UIScrollView m_SquadScrollView = null;
    public UIScrollBar m_ScrollBar = null;
    
    public GameObject m_MyGuildSquads = null;
    public GameObject m_EnemyGuildSquads = null;

    public GameObject m_MyGCheckObj = null;
    public GameObject m_EnemyGCheckObj = null;

    public GuildFriendMark m_EnemyGuildMark = null;
    public GuildFriendMark m_MyGuildMark = null;

    public GameObject m_LeftArrowObj = null;
    public GameObject m_RightArrowObj = null;

    /// <summary>
    /// The Src fields are passed by ref into UIHelper.LoadPrefabUIEx and set back to null once
    /// SetInfo has finished loading.
    /// </summary>
    private GameObject m_DefenderPopUpBtnsObjSrc = null;
    private GameObject m_DefenderPopUpBtnsObj = null;

    private GameObject m_SiegeFormInfoUISrc = null;
    private GameObject m_SiegeFormInfoUI = null;

    /// <summary>
    /// OnDragFinished treats None the same as EnemyGuild, so a drag that ends in this state snaps
    /// as if it started on the enemy page.
    /// </summary>
    private GvGSiegePlayUI.ShowInfoState m_UIState = GvGSiegePlayUI.ShowInfoState.None;

    int m_MGTotalBattleCnt = 0;
    int m_MGScore = 0;
    int m_EGTotalBattleCnt = 0;
    int m_EGScore = 0;
    bool m_ExitPopupShown = false;

    /// <summary>
    /// Returns null until SetInfo has loaded the formation panel.
    /// </summary>
    public GameObject GetSiegeFormInfoUIObj()
    {
        return m_SiegeFormInfoUI;
    }

    private GameObject m_Parent = null;
    public void SetParent(GameObject parent) {
        m_Parent = parent;
    }

    public GameObject GetDefenderPopUpBtnsObj()
    {
        return m_DefenderPopUpBtnsObj;
    }

    /// <summary>
    /// Builds the screen's children, so it must run before RecvDefendersInfo, OnDragFinished or
    /// DisableBtnsUI, which all use objects created here. The back button handler is given as the
    /// string "PushBackBtn", which has to match the method of that name.
    /// </summary>
    public void SetInfo()
    {
        UIHelper.SetObjForBackBtn(null, null, gameObject, "PushBackBtn");

        for (int i = 0; i < m_MySquadGuidePos.Length; i++)
        {
            // Both loops pass the same m_SiegeSquadUnitSrc, which is cleared only after both have
            // run. Each unit takes its colour gradient from its own guild's name label.
            UIHelper.LoadPrefabUIEx(m_MySquadGuidePos[i].transform, ref m_SiegeSquadUnitSrc, ref m_MySiegeSquadUnit[i], "UIs/__Basic/__LobbySceneUI/__GuildUI/GvG_Siege/", "PF_GvG_Siege_Squad_Unit", "BasicUI.unity3d", true);
            m_MySiegeSquadUnit[i].SetActive(true);
            GvGSiegeSquadUnitUI squad = m_MySiegeSquadUnit[i].GetComponent<GvGSiegeSquadUnitUI>();
            squad.Setinfo(gameObject, i, true, m_LabelMyGuildName.gradientTop, m_LabelMyGuildName.gradientBottom);
        }

        for (int i = 0; i < m_EnemySquadGuidePos.Length; i++)
        {
            UIHelper.LoadPrefabUIEx(m_EnemySquadGuidePos[i].transform, ref m_SiegeSquadUnitSrc, ref m_EnemySiegeSquadUnit[i], "UIs/__Basic/__LobbySceneUI/__GuildUI/GvG_Siege/", "PF_GvG_Siege_Squad_Unit", "BasicUI.unity3d", true);
            m_EnemySiegeSquadUnit[i].SetActive(true);
            GvGSiegeSquadUnitUI squad = m_EnemySiegeSquadUnit[i].GetComponent<GvGSiegeSquadUnitUI>();
            squad.Setinfo(gameObject, i, false, m_LabelEnemyGuildName.gradientTop, m_LabelEnemyGuildName.gradientBottom);
        }

        m_SiegeSquadUnitSrc = null;

        UIHelper.LoadPrefabUIEx(gameObject.transform, ref m_DefenderPopUpBtnsObjSrc, ref m_DefenderPopUpBtnsObj, "UIs/__Basic/__LobbySceneUI/__GuildUI/GvG_Siege/", "PF_GvG_Siege_PlayerInfoUI", "BasicUI.unity3d", true);
        m_DefenderPopUpBtnsObj.SetActive(false);
        m_DefenderPopUpBtnsObjSrc = null;

        // The formation panel is parented under the UI camera, not under this object, so
        // deactivating this screen does not hide it.
        UIHelper.LoadPrefabUIEx(GameObject.Find("UI Root/Camera").transform, ref m_SiegeFormInfoUISrc, ref m_SiegeFormInfoUI, "UIs/__Basic/__LobbySceneUI/__GuildUI/GvG_Siege/", "PF_GvG_Siege_FormationUI", "BasicUI.unity3d", true);
        m_SiegeFormInfoUI.SetActive(false);
        m_SiegeFormInfoUISrc = null;

        m_EnemyGuildMark.SetMark(GvGSiegeManager.GetEnemySiegeGuildInfo().m_GuildName, GvGSiegeManager.GetEnemySiegeGuildInfo().m_GuildMark1, GvGSiegeManager.GetEnemySiegeGuildInfo().m_GuildMark2);
        m_MyGuildMark.SetMark(GvGSiegeManager.GetMySiegeGuildInfo().m_GuildName, GvGSiegeManager.GetMySiegeGuildInfo().m_GuildMark1, GvGSiegeManager.GetMySiegeGuildInfo().m_GuildMark2);

        // Starts on the enemy page with scroll value 1.0, the enemy check mark and the left arrow
        // shown, which is the same setup OnDragFinished applies for EnemyGuild.
        m_UIState = GvGSiegePlayUI.ShowInfoState.EnemyGuild;
        m_ScrollBar.value = 1.0f;
        m_MyGCheckObj.SetActive(false);
        m_EnemyGCheckObj.SetActive(true);
        m_LeftArrowObj.SetActive(true);
        m_RightArrowObj.SetActive(false);

        // The drag callback is attached only here, so drags before SetInfo trigger no snapping.
        m_SquadScrollView.onDragFinished = new UIScrollView.OnDragFinished(OnDragFinished);
        m_SquadScrollView.UpdatePosition();
    }

    void Awake() 
    {
        // Clears every label before Start fills the static captions by text ID. The guild name and
        // figure labels are filled later by RefreshGuildsInfo.
        UIHelper.ResetUILabelContent(m_LabelUITitle);
        UIHelper.ResetUILabelContent(m_LabelVS);
        UIHelper.ResetUILabelContent(m_LabelVS2);
        UIHelper.ResetUILabelContent(m_LabelTotalBattleCount);
        UIHelper.ResetUILabelContent(m_LabelScore);
        UIHelper.ResetUILabelContent(m_LabelReciptBtn);
        UIHelper.ResetUILabelContent(m_LabelAttackChance);

        UIHelper.ResetUILabelContent(m_LabelMyGuildName);
        UIHelper.ResetUILabelContent(m_LabelMGTotalBattleCnt);
        UIHelper.ResetUILabelContent(m_LabelMGScore);

        UIHelper.ResetUILabelContent(m_LabelEnemyGuildName);
        UIHelper.ResetUILabelContent(m_LabelEGTotalBattleCnt);
        UIHelper.ResetUILabelContent(m_LabelEGScore);
    }

    // Use this for initialization
    void Start () 
    {
        // Unity calls OnEnable before Start, so on first activation RefreshGuildsInfo runs twice:
        // once from OnEnable and once below.
        UIHelper.SetLabelContent(m_LabelUITitle, 5557, false);
        UIHelper.SetLabelContent(m_LabelVS, 5566, false);
        UIHelper.SetLabelContent(m_LabelVS2, 5566, false);
        UIHelper.SetLabelContent(m_LabelTotalBattleCount, 5566, true);
        UIHelper.SetLabelContent(m_LabelScore, 5567, false);
        UIHelper.SetLabelContent(m_LabelReciptBtn, 5560, true);
        UIHelper.SetLabelContent(m_LabelAttackChance, 5601, false);

        RefreshGuildsInfo();
    }

    void OnEnable() {
        // Runs on every activation, so reopening the screen rereads the guild figures and lets
        // Update raise its exit popup again.
        m_ExitPopupShown = false;
        RefreshGuildsInfo();
    }

    void OnDestroy () 
    {
        // Drops references to labels, spawned units, guide positions and panels. Each array is
        // emptied slot by slot before the array itself is nulled.
        m_LabelUITitle = null;
        m_LabelVS = null;
        m_LabelVS2 = null;
        m_LabelTotalBattleCount = null;
        m_LabelScore = null;
        m_LabelReciptBtn = null;
        m_LabelAttackChance = null;

        m_LabelMyGuildName = null;
        m_LabelMGTotalBattleCnt = null;
        m_LabelMGScore = null;

        m_LabelEnemyGuildName = null;
        m_LabelEGTotalBattleCnt = null;
        m_LabelEGScore = null;

        m_LabelAttackChanceCnt = null;
        m_SiegeSquadUnitSrc = null;
        for (int i = 0; i < m_MySiegeSquadUnit.Length; i++) {
            m_MySiegeSquadUnit[i] = null;
        }
        m_MySiegeSquadUnit = null;
        for (int i = 0; i < m_EnemySiegeSquadUnit.Length; i++) {
            m_EnemySiegeSquadUnit[i] = null;
        }
        m_EnemySiegeSquadUnit = null;
        for (int i = 0; i < m_MySquadGuidePos.Length; i++) {
            m_MySquadGuidePos[i] = null;
        }
        m_MySquadGuidePos = null;
        for (int i = 0; i < m_EnemySquadGuidePos.Length; i++) {
            m_EnemySquadGuidePos[i] = null;
        }
        m_EnemySquadGuidePos = null;
        m_DefenderPopUpBtnsObjSrc = null;
        m_DefenderPopUpBtnsObj = null;
        m_BattleLogObj = null;
        m_SquadScrollView = null;
        m_ScrollBar = null;
        m_MyGuildSquads = null;
        m_EnemyGuildSquads = null;
        m_MyGCheckObj = null;
        m_EnemyGCheckObj = null;
        m_LeftArrowObj = null;
        m_RightArrowObj = null;
        m_SiegeFormInfoUISrc = null;
        m_SiegeFormInfoUI = null;
        m_Parent = null;
    }

    public void RefreshGuildsInfo()
    {
        // Every label is built through the shared GeneralDefine.m_SB. Its Length is reset to 0
        // before each use so text from the previous label, or from another caller, is not carried
        // over.
        GeneralDefine.m_SB.Length = 0;
        GeneralDefine.m_SB.Append(GvGSiegeManager.GetMySiegeGuildInfo().m_GuildName);
        m_LabelMyGuildName.text = GeneralDefine.m_SB.ToString();

        GeneralDefine.m_SB.Length = 0;
        GeneralDefine.m_SB.Append(GvGSiegeManager.GetMySiegeGuildInfo().m_DailyBattleCnt.ToString());
        m_LabelMGTotalBattleCnt.text = GeneralDefine.m_SB.ToString();

        GeneralDefine.m_SB.Length = 0;
        GeneralDefine.m_SB.Append(GvGSiegeManager.GetMySiegeGuildInfo().m_SiegePoint.ToString());
        m_LabelMGScore.text = GeneralDefine.m_SB.ToString();

        GeneralDefine.m_SB.Length = 0;
        GeneralDefine.m_SB.Append(GvGSiegeManager.GetEnemySiegeGuildInfo().m_GuildName);
        m_LabelEnemyGuildName.text = GeneralDefine.m_SB.ToString();

        GeneralDefine.m_SB.Length = 0;
        GeneralDefine.m_SB.Append(GvGSiegeManager.GetEnemySiegeGuildInfo().m_DailyBattleCnt.ToString());
        m_LabelEGTotalBattleCnt.text = GeneralDefine.m_SB.ToString();

        GeneralDefine.m_SB.Length = 0;
        GeneralDefine.m_SB.Append(GvGSiegeManager.GetEnemySiegeGuildInfo().m_SiegePoint.ToString());
        m_LabelEGScore.text = GeneralDefine.m_SB.ToString();

        GeneralDefine.m_SB.Length = 0;
        // Writes the manager's attack chance count over the maximum: with a count of 2 and a
        // maximum of 3, the label reads "2/3".
        GeneralDefine.m_SB.AppendFormat("{0}/{1}", GvGSiegeManager.GetAttackChanceCnt(), GeneralDefine.m_GvGSiegeMaxCount);
        m_LabelAttackChanceCnt.text = GeneralDefine.m_SB.ToString();
    }

    public void HideBattleLog() {
        if(m_BattleLogObj != null) {
            m_BattleLogObj.SetActive(false);
        }
    }

    public void PushBackBtn()
    {
        // Removes this screen's back-button registration, shows the parent set by SetParent if
        // there is one, then hides this screen. The exit popup in Update also uses this method as
        // its OK callback.
        UIHelper.BackRemove();
        if (m_Parent != null)
        {
            m_Parent.SetActive(true);
        }
        gameObject.SetActive(false);
    }

    public void OnDragFinished()
    {
        // Snaps the bar to a page end. From the enemy page (value 1.0), the bar must be pulled
        // down to 0.75 or less to switch to the player's page; from that page (0.0), it must reach
        // 0.25 or more to switch back. Otherwise the bar returns to the current page's end, so 0.8
        // on the enemy page snaps back to 1.0.
        m_ScrollBar.barSize = 0.5f;

        if (m_UIState == GvGSiegePlayUI.ShowInfoState.EnemyGuild) {
            if (m_ScrollBar.value <= 0.75f) {
                m_UIState = GvGSiegePlayUI.ShowInfoState.MyGuild;
                m_ScrollBar.value = 0.0f;
                m_MyGCheckObj.SetActive(true);
                m_EnemyGCheckObj.SetActive(false);

                m_LeftArrowObj.SetActive(false);
                m_RightArrowObj.SetActive(true);
            }
            else {
                m_ScrollBar.value = 1.0f;
            }
        }
        else if (m_UIState == GvGSiegePlayUI.ShowInfoState.MyGuild) {
            if (m_ScrollBar.value >= 0.25f) {
                m_UIState = GvGSiegePlayUI.ShowInfoState.EnemyGuild;
                m_ScrollBar.value = 1.0f;
                m_MyGCheckObj.SetActive(false);
                m_EnemyGCheckObj.SetActive(true);

                m_LeftArrowObj.SetActive(true);
                m_RightArrowObj.SetActive(false);
            }
            else {
                m_ScrollBar.value = 0.0f;
            }
        }
        else {
            if (m_ScrollBar.value <= 0.75f) {
                m_UIState = GvGSiegePlayUI.ShowInfoState.MyGuild;
                m_ScrollBar.value = 0.0f;
                m_MyGCheckObj.SetActive(true);
                m_EnemyGCheckObj.SetActive(false);

                m_LeftArrowObj.SetActive(false);
                m_RightArrowObj.SetActive(true);
            }
            else {
                m_ScrollBar.value = 1.0f;
            }
        }

        // Called after the bar value changes so the scroll view moves to the page just chosen.
        m_SquadScrollView.UpdatePosition();

        // Closes any open defender popup so it does not stay open across a page change.
        DisableBtnsUI();
    }

    /// <summary>
    /// Rereads the guild figures and resets every squad unit of both guilds. It relies on the units
    /// SetInfo created, and passes black for both gradient colours instead of the guild label
    /// gradients SetInfo uses.
    /// </summary>
    public void RecvDefendersInfo()
    {
        RefreshGuildsInfo();

        for (int i = 0; i < m_MySquadGuidePos.Length; i++) {
            m_MySiegeSquadUnit[i].SetActive(true);
            GvGSiegeSquadUnitUI squad = m_MySiegeSquadUnit[i].GetComponent<GvGSiegeSquadUnitUI>();
            squad.Setinfo(gameObject, i, true, Color.black, Color.black);
        }

        for (int i = 0; i < m_EnemySquadGuidePos.Length; i++) {
            m_EnemySiegeSquadUnit[i].SetActive(true);
            GvGSiegeSquadUnitUI squad = m_EnemySiegeSquadUnit[i].GetComponent<GvGSiegeSquadUnitUI>();
            squad.Setinfo(gameObject, i, false, Color.black, Color.black);
        }
    }

    public void DisableBtnsUI() {
        m_DefenderPopUpBtnsObj.SetActive(false);
    }

    public void PushBtnLeftArrow() {
        StartCoroutine(LeftSlide());
    }

    IEnumerator LeftSlide()
    {
        // Shows the shared no-input overlay to block touches, then lowers the value by 3 per
        // second until it is exactly 0.0. From 1.0 this takes about a third of a second. The loop
        // ends only at exactly 0.0, so it depends on the value never passing below 0.
        // OnDragFinished then sees 0.0 ≤ 0.75 and switches to MyGuild.
        GameObject ForNoInputObj = UIManager.GetCommonUI(UIManager.CommonUI.PF_NoInputUI);
        ForNoInputObj.SetActive(true);

        while (m_ScrollBar.value != 0.0f)
        {
            m_ScrollBar.value -= Time.deltaTime * 3.0f;
            yield return null;
        }

        ForNoInputObj.SetActive(false);
        OnDragFinished();
    }

    public void PushBtnRightArrow() {
        StartCoroutine(RightSlide());
    }

    IEnumerator RightSlide()
    {
        // Mirrors LeftSlide but raises the value to exactly 1.0. OnDragFinished then sees 1.0 ≥
        // 0.25 and switches to the enemy page.
        GameObject ForNoInputObj = UIManager.GetCommonUI(UIManager.CommonUI.PF_NoInputUI);
        ForNoInputObj.SetActive(true);

        while (m_ScrollBar.value != 1.0f)
        {
            m_ScrollBar.value += Time.deltaTime * 3.0f;
            yield return null;
        }

        ForNoInputObj.SetActive(false);
        OnDragFinished();
    }

    /// <summary>
    /// Runs every frame. While the siege is not in progress it raises the popup once per
    /// activation, and PushBackBtn only runs when the player confirms.
    /// </summary>
    void Update() {
        if(GvGSiegeManager.GetState() != EnumDefine.GVGSiegeState.Progress) {
            if (m_ExitPopupShown) {
                return;
            }
            m_ExitPopupShown = true;
            UIHelper.PopupUI_SmallOk(5610, PushBackBtn);
            return;
        }
    }
}
