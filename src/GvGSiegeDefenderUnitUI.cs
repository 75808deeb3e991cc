/*
 * Shows one siege defender slot. SetDefenderinfo takes a DefenderInfo from the own or enemy
 * guild's squad by squad number and slot index and remembers the squad's formation id. RefreshUI
 * then draws the job face, the "Lv.N name" label and two medal icons from that record. Update
 * polls the same DefenderInfo every frame: it tints the battling sprite by the remaining lock time
 * and redraws when the left medal count changes. Tapping the slot places the defender popup under
 * this object and gives it three callbacks, for the detail view, the battle log and starting an
 * attack. Nothing is drawn while m_Info is null, because RefreshUI and Update both return early.
 */
using System;
using UnityEngine;

public class GvGSiegeDefenderUnitUI : MonoBehaviour
{
    /// <summary>
    /// One face object per job; RefreshUI activates only the entry whose index equals the
    /// defender's m_JobT cast to int.
    /// </summary>
    public GameObject[] m_CHFace;

    public UILabel m_LabweldaRenderName;
    public GameObject m_Medal1_ON;
    public GameObject m_Medal1_OFF;
    public GameObject m_Medal2_ON;
    public GameObject m_Medal2_OFF;

    public UISprite m_SprBattling;
    public TweenScale m_TweenScale;

    /// <summary>
    /// Update rereads m_LeftLockTime and m_LeftMedalCnt from this record every frame, so changes to
    /// them show without another SetDefenderinfo call.
    /// </summary>
    private GvGSiegeManager.DefenderInfo m_Info;
    /// <summary>
    /// Medal count last drawn; Update compares it with m_Info.m_LeftMedalCnt and calls RefreshUI
    /// only when the two differ.
    /// </summary>
    private int m_CurMedalCnt;
    /// <summary>
    /// Chooses which guild's data SetDefenderinfo reads, and makes RequestDefenderPlayerInfo refuse
    /// to attack own-guild units.
    /// </summary>
    private bool m_IsMyGuild = true;
    /// <summary>
    /// Tint used while m_LeftLockTime is above zero; m_ColorBattlingOff is used at zero or below.
    /// </summary>
    private Color m_ColorBattlingOn = new Color32(255, 90, 90, 255);
    private Color m_ColorBattlingOff = new Color32(45, 255, 107, 255);

    /// <summary>
    /// FormationData FromId of the defender's squad, sent with the attack request; it keeps its
    /// previous value, zero at first, when the squad has no formation.
    /// </summary>
    private int m_StageId;

    public GvGSiegeManager.DefenderInfo GetDefenderInfo()
    {
        return m_Info;
    }

    /// <summary>
    /// If the chosen guild info is null, the lookup is skipped but any previous m_Info is still
    /// redrawn; if the squad is missing, the method returns before the tween reset and the redraw.
    /// </summary>
    public void SetDefenderinfo(bool isMyGuild, int squadNum, int index)
    {
        m_IsMyGuild = isMyGuild;

        if (m_IsMyGuild)
        {
            if (GvGSiegeManager.GetMySiegeGuildInfo() != null)
            {
                if (GvGSiegeManager.GetMySiegeGuildInfo().GetSquadInfo(squadNum) == null)
                    return;

                m_Info = GvGSiegeManager.GetMySiegeGuildInfo().GetSquadInfo(squadNum).GetDefender(index);

                if (GvGSiegeManager.GetMySiegeGuildInfo().GetSquadInfo(squadNum).GetFormationData() != null)
                    m_StageId = GvGSiegeManager.GetMySiegeGuildInfo().GetSquadInfo(squadNum).GetFormationData().FromId;
            }
        }
        else
        {
            if (GvGSiegeManager.GetEnemySiegeGuildInfo() != null)
            {
                if (GvGSiegeManager.GetEnemySiegeGuildInfo().GetSquadInfo(squadNum) == null)
                    return;

                m_Info = GvGSiegeManager.GetEnemySiegeGuildInfo().GetSquadInfo(squadNum).GetDefender(index);

                if (GvGSiegeManager.GetEnemySiegeGuildInfo().GetSquadInfo(squadNum).GetFormationData() != null)
                    m_StageId = GvGSiegeManager.GetEnemySiegeGuildInfo().GetSquadInfo(squadNum).GetFormationData().FromId;
            }
        }

        // Seeding the count here keeps the first Update from seeing a difference and redrawing a
        // second time.
        if (m_Info != null)
            m_CurMedalCnt = m_Info.m_LeftMedalCnt;

        // Rewinds the tween that PushDefenderUnitBtn plays, so the slot starts from the tween's
        // first frame.
        m_TweenScale.ResetToBeginning();

        RefreshUI();
    }

    private void Awake()
    {
        UIHelper.ResetUILabelContent(m_LabweldaRenderName);
    }

	void Start () {
	}

    private void OnDestroy()
    {
        m_CHFace = null;
        m_LabweldaRenderName = null;
        m_Medal1_ON = null;
        m_Medal1_OFF = null;
        m_Medal2_ON = null;
        m_Medal2_OFF = null;
        m_Info = null;
    }
	
    public void RefreshUI()
    {
        if (m_Info == null)
            return;

        // If m_JobT falls outside the array, every face stays hidden.
        for (int i = 0; i < m_CHFace.Length; ++i)
        {
            if (i != (int)m_Info.m_JobT)
                m_CHFace[i].SetActive(false);
            else
                m_CHFace[i].SetActive(true);
        }

        // For an m_IsDummy defender, the nickname is overwritten in the record itself with a text
        // entry found by the owning guild's m_GuildLv, so later readers such as
        // RequestDefenderDetail see that name too.
        if (m_Info.m_IsDummy == true)
        {
            int dataId;
            if (m_Info.m_IsMyGuild == true)
                dataId = FileManager.findSiegeDummyName(GvGSiegeManager.GetMySiegeGuildInfo().m_GuildLv);
            else
                dataId = FileManager.findSiegeDummyName(GvGSiegeManager.GetEnemySiegeGuildInfo().m_GuildLv);

            m_Info.m_NickNmae = FileManager.findTextDataFromId(dataId).name;
        }

        // GeneralDefine.m_SB is a shared StringBuilder, so it is cleared before use and read out
        // at once; with m_CharLv 25 and nickname "Knight" the label reads "Lv.25 Knight".
        GeneralDefine.m_SB.Length = 0;
        GeneralDefine.m_SB.AppendFormat("Lv.{0} {1}", m_Info.m_CharLv, m_Info.m_NickNmae);
        m_LabweldaRenderName.text = GeneralDefine.m_SB.ToString();

        // Medal 1 lights from one left medal and medal 2 from two; any count other than 0 or 1,
        // negative values included, lights both.
        if (m_CurMedalCnt == 0)
        {
            m_Medal1_ON.SetActive(false);
            m_Medal1_OFF.SetActive(true);
            m_Medal2_ON.SetActive(false);
            m_Medal2_OFF.SetActive(true);
        }
        else if (m_CurMedalCnt == 1)
        {
            m_Medal1_ON.SetActive(true);
            m_Medal1_OFF.SetActive(false);
            m_Medal2_ON.SetActive(false);
            m_Medal2_OFF.SetActive(true);
        }
        else if (m_CurMedalCnt == 2)
        {
            m_Medal1_ON.SetActive(true);
            m_Medal1_OFF.SetActive(false);
            m_Medal2_ON.SetActive(true);
            m_Medal2_OFF.SetActive(false);
        }
        else
        {
            m_Medal1_ON.SetActive(true);
            m_Medal1_OFF.SetActive(false);
            m_Medal2_ON.SetActive(true);
            m_Medal2_OFF.SetActive(false);
        }
    }

    /// <summary>
    /// Colours are assigned only when they differ from the current tint, and a lock time of exactly
    /// zero counts as not battling.
    /// </summary>
    private void Update()
    {
        if (m_Info == null)
            return;

        if (m_Info.m_LeftLockTime <= 0.0f && m_SprBattling.color != m_ColorBattlingOff)
        {
            m_SprBattling.color = m_ColorBattlingOff;
        }

        if (m_Info.m_LeftLockTime > 0.0f && m_SprBattling.color != m_ColorBattlingOn)
        {
            m_SprBattling.color = m_ColorBattlingOn;
        }

        if (m_CurMedalCnt != m_Info.m_LeftMedalCnt)
        {
            m_CurMedalCnt = m_Info.m_LeftMedalCnt;
            RefreshUI();
        }
    }

    /// <summary>
    /// Does nothing if UIHelper returns no popup; otherwise the popup becomes a child of this slot
    /// with an identity local transform, so it sits on top of the slot.
    /// </summary>
    public void PushDefenderUnitBtn()
    {
        GameObject gvgSiegeMenuUI = UIHelper.GetSiegeDefenderPopUpUI();
        if (gvgSiegeMenuUI != null)
        {
            GvGSiegeMenuUI menuUI = gvgSiegeMenuUI.GetComponent<GvGSiegeMenuUI>();
            gvgSiegeMenuUI.transform.parent = this.gameObject.transform;
            gvgSiegeMenuUI.transform.localPosition = Vector3.zero;
            gvgSiegeMenuUI.transform.localRotation = Quaternion.identity;
            gvgSiegeMenuUI.transform.localScale = Vector3.one;
            gvgSiegeMenuUI.SetActive(true);

            GvGSiegePopUpBtnsUI popup = gvgSiegeMenuUI.GetComponent<GvGSiegePopUpBtnsUI>();
            // The three Request methods below are passed as callbacks; m_IsMyGuild tells the popup
            // which side this unit belongs to.
            popup.SetInfo(m_IsMyGuild, this, RequestDefenderDetail, RequestDefedenceLog, RequestDefenderPlayerInfo);

            m_TweenScale.ResetToBeginning();
            m_TweenScale.Play();
        }
    }

    /// <summary>
    /// Stores job, account id and nickname in FriendUserInfo, then sets the visit state on the
    /// object named "_LobbyScene", if it exists, through SendMessage. Any siege state other than
    /// Progress gives the Ready visit state.
    /// </summary>
    public void RequestDefenderDetail()
    {
        FriendUserInfo.SetInfo(m_Info.m_JobT, m_Info.m_AccountId, m_Info.m_NickNmae);

        GameObject lobbyScene = GameObject.Find("_LobbyScene");
        if (lobbyScene != null)
        {
            if (GvGSiegeManager.GetState() == EnumDefine.GVGSiegeState.Ready)
                lobbyScene.SendMessage("SetVisitState", eVisitState.GvGSiegeReady);
            else if (GvGSiegeManager.GetState() == EnumDefine.GVGSiegeState.Progress)
                lobbyScene.SendMessage("SetVisitState", eVisitState.GvGSiegeProgress);
            else
                lobbyScene.SendMessage("SetVisitState", eVisitState.GvGSiegeReady);
        }

        if (DebugForTestUI.IsLocalTest() == false)
        {
            FriendUserInfo.SetInfo(m_Info.m_JobT, m_Info.m_AccountId, m_Info.m_NickNmae);
            // Outside local test, the player info request passes 8 for m_IsDummy defenders and 7
            // otherwise.
            if (m_Info.m_IsDummy == true)
                HttpSendHelper.Instance.SendMsg_PlayerInfo(m_Info.m_AccountId, 8);
            else
                HttpSendHelper.Instance.SendMsg_PlayerInfo(m_Info.m_AccountId, 7);
        }
        else
            SDebug.Log("LocalTest.");
    }

    /// <summary>
    /// Opens the battle log popup for this defender's account; the guild id comes from
    /// m_Info.m_IsMyGuild, not from the slot's m_IsMyGuild field.
    /// </summary>
    public void RequestDefedenceLog()
    {
        if (DebugForTestUI.IsLocalTest() == true)
        {
            GameObject battleLogObj = UIHelper.GetSiegePopUpBattleLogUI();
            if (battleLogObj != null)
            {
                battleLogObj.SetActive(true);
                GvGSiegeBattleLogUI logUI = battleLogObj.GetComponent<GvGSiegeBattleLogUI>();
                logUI.SetInfo(m_Info.m_AccountId, m_Info.m_IsMyGuild == true ? GvGSiegeManager.GetMySiegeGuildInfo().m_GuildId : GvGSiegeManager.GetEnemySiegeGuildInfo().m_GuildId);
            }
        }
        else
        {
            GameObject battleLogObj = UIHelper.GetSiegePopUpBattleLogUI();
            if (battleLogObj != null)
            {
                battleLogObj.SetActive(true);
                GvGSiegeBattleLogUI logUI = battleLogObj.GetComponent<GvGSiegeBattleLogUI>();
                logUI.SetInfo(m_Info.m_AccountId, m_Info.m_IsMyGuild == true ? GvGSiegeManager.GetMySiegeGuildInfo().m_GuildId : GvGSiegeManager.GetEnemySiegeGuildInfo().m_GuildId);
            }
        }
    }

    public void RequestDefenderPlayerInfo()
    {
        // 자기 길드 유닛이면 리턴
        if (m_IsMyGuild == true)
            return;

        // 공격 횟수가 0이하 이면 팝업 띄우고 리턴
        if (GvGSiegeManager.GetAttackChanceCnt() <= 0)
        {
            UIHelper.PopupUI_SmallOk(5593);
            return;
        }

        // Local test sends nothing to the server and loads the PvP scene directly as a single-room
        // siege game on stage 1.
        if (DebugForTestUI.IsLocalTest() == true)
        {
            PlayerDataManager.ClearGamePlayerInfo();
            PlayerDataManager.SetStageID(1);
            PlayerDataManager.SetStageClearT(EnumDefine.StageClearT.GVG_SIEGE);
            PlayerDataManager.SetGameModeT(EnumDefine.GameModeT.GVG_SIEGE);
            PlayerDataManager.SetGameRoomT(EnumDefine.GameRoomT.SINGLE);
            ResetScene.LoadLevel("06_PvPScene", true);
        }
        else
        {
            // With enemy guild id 0, nothing is sent and no popup is shown.
            if (GvGSiegeManager.GetEnemyGuildId() != 0)
            {
                // Any lock time other than exactly zero, negative values included, blocks the
                // attack with a popup, whereas Update's tint treats only positive time as
                // battling.
                if (m_Info.m_LeftLockTime != 0.0f)
                {
                    UIHelper.PopupUI_SmallOk(5589);
                    return;
                }

                // Sends the defender account, the enemy guild id, the player's active job and the
                // formation id saved by SetDefenderinfo.
                HttpSendHelper.Instance.SendMsg_GvGSiegeStart(m_Info.m_AccountId, GvGSiegeManager.GetEnemyGuildId(),
                    PlayerDataManager.GetActiveJobT(), m_StageId);
            }
        }
    }
}
