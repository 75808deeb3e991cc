/*
 * Shows a matchmaking wait screen with a looping progress slider and a fixed wait limit.
 * SetGameModeT picks the description and which stop message the cancel button sends. SetTime sets
 * the loop length and restarts the slider. Update advances both timers each frame and cancels
 * matchmaking once the wait limit passes.
 */
using UnityEngine;

public class PartyMatchlingUI : MonoBehaviour
{
    public UILabel m_LabelDesc;
    public UILabel m_LabelCancelBtn;

    public UISlider m_SliderMatchingTime;

    private float m_CurMatchlingTime;
    private float m_MatchlingTimeMax = 10f;
    private float m_CurWaitTimer;
    private float m_WaitTimeMax = 60f;
    
    private EnumDefine.GameModeT m_GameModeType = EnumDefine.GameModeT.None;

    void Awake()
    {
        UIHelper.ResetUILabelContent(m_LabelDesc);
        UIHelper.ResetUILabelContent(m_LabelCancelBtn);
    }

    void OnDestroy()
    {
        m_LabelDesc = null;
        m_LabelCancelBtn = null;
        m_SliderMatchingTime = null;
    }

    /// <summary>
    /// Only the wait timer resets here, so each time the screen is shown it gets a fresh 60 seconds
    /// while the slider keeps its phase.
    /// </summary>
    void OnEnable()
    {
        m_CurWaitTimer = 0f;
    }

    void Start()
    {
        m_SliderMatchingTime.value = 0f;
        UIHelper.SetContent(m_LabelCancelBtn, TextInfo.UIMANAGE_1103, true);
    }

    public void SetGameModeT(EnumDefine.GameModeT modeT)
    {
        m_GameModeType = modeT;

        if (m_GameModeType == EnumDefine.GameModeT.PVP_TEAM)
        {
            UIHelper.SetContent(m_LabelDesc, TextInfo.TEAM_PVP_WAIT_MATCH, true);
        }
        else
        {
            UIHelper.SetContent(m_LabelDesc, TextInfo.UIMANAGE_1477, false);
        }
    }

    public void SetTime(float time)
    {
        m_MatchlingTimeMax = time;
        m_CurMatchlingTime = 0f;
        m_SliderMatchingTime.value = 0f;
    }

    public void PushCancelBtn()
    {
        if (m_GameModeType == EnumDefine.GameModeT.PVP_TEAM)
        {
            TcpSendHelper.Instance.sendMsg_PvPTeamMatchingStop((uint)PlayerDataManager.GetRoomID());
        }
        else
        {
            TcpSendHelper.Instance.sendMsg_MatchingStop((uint)PlayerDataManager.GetRoomID());
        }

        gameObject.SetActive(false);
    }
    
    /// <summary>
    /// The slider wraps to zero at the end of each loop. With a 10-second loop, 4 seconds in gives
    /// 0.4.
    /// </summary>
    void Update()
    {
        m_CurMatchlingTime += Time.deltaTime;
        if (m_CurMatchlingTime >= m_MatchlingTimeMax)
        {
            m_CurMatchlingTime = 0f;
            m_SliderMatchingTime.value = 0f;
        }
        else
        {
            m_SliderMatchingTime.value = (m_CurMatchlingTime / m_MatchlingTimeMax);
        }

        m_CurWaitTimer += Time.deltaTime;
        if (m_CurWaitTimer >= m_WaitTimeMax)
        {
            // PushCancelBtn sends the stop message and deactivates this object, which stops
            // further Update calls before the notice appears.
            PushCancelBtn();

            UIHelper.PopupUI_SmallOk(TextInfo.MATCH_CANCEL, null);
        }
    }
}
