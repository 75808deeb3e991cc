/*
 * Runs the guild-versus-guild ready screen. It fills the two team panels from the member lists and
 * opens the PVP connection. After that, each frame it marks members as ready and redraws the step
 * countdown. Awake clears the labels and runs system and screen setup before Start fills up to
 * three rows per side. Start sets each row's job icon, level, name and connect state, then
 * connects with the room id. Update polls the ready flags by matching member names against the
 * nickname labels written in Start, and refreshes the countdown only when its whole-number value
 * changes. It also pumps the shared managers and network queues. OnDestroy drops every inspector
 * reference.
 */
using UnityEngine;

public class GVGReadyScene : MonoBehaviour {
    public Camera m_UICam;
    public Camera m_WorldCam;
    public UILabel m_LabelCenterStatus;
    public UILabel m_LabelVS;
    public UILabel m_LabelVSS;
    /// <summary>
    /// One row object per member slot. Index i matches index i of the member list, and rows with no
    /// member stay hidden.
    /// </summary>
    public GameObject[] m_MyInfoObjs;
    public GameObject[] m_EnemyInfoObjs;
    public GuildFriendMark m_MyGuildMark;
    public UILabel m_MyGuildName;
    /// <summary>
    /// One object per job. The element whose index equals the member's job value cast to int is the
    /// one shown.
    /// </summary>
    public GameObject[] m_MyJobProfileObj_1;
    public UILabel m_MyLevel_1;
    public UILabel m_MyNickName_1;
    public UILabel m_MyConnectState_1;
    public GameObject[] m_MyJobProfileObj_2;
    public UILabel m_MyLevel_2;
    public UILabel m_MyNickName_2;
    public UILabel m_MyConnectState_2;
    public GameObject[] m_MyJobProfileObj_3;
    public UILabel m_MyLevel_3;
    public UILabel m_MyNickName_3;
    public UILabel m_MyConnectState_3;
    public GuildFriendMark m_EnemyGuildMark;
    public UILabel m_EnemyGuildName;
    public GameObject[] m_EnemyJobProfileObj_1;
    public UILabel m_EnemyLevel_1;
    public UILabel m_EnemyNickName_1;
    public UILabel m_EnemyConnectState_1;
    public GameObject[] m_EnemyJobProfileObj_2;
    public UILabel m_EnemyLevel_2;
    public UILabel m_EnemyNickName_2;
    public UILabel m_EnemyConnectState_2;
    public GameObject[] m_EnemyJobProfileObj_3;
    public UILabel m_EnemyLevel_3;
    public UILabel m_EnemyNickName_3;
    public UILabel m_EnemyConnectState_3;
   
	/// <summary>
	/// Per-slot ready flags. CheckReady sets each one at most once, and no code here resets them.
	/// </summary>
	private bool m_MyReady_1 = false;
	private bool m_MyReady_2 = false;
	private bool m_MyReady_3 = false;
	private bool m_EnemyReady_1 = false;
	private bool m_EnemyReady_2 = false;
	private bool m_EnemyReady_3 = false;

	/// <summary>
	/// Last countdown value written to the label. Starting at -1 makes the first check differ from
	/// any non-negative time, so the label is drawn at once.
	/// </summary>
	private int m_PrevRemailTime = -1;
    private void Awake() {
        // Labels are cleared here so nothing is left on screen before Start writes member data.
        UIHelper.ResetUILabelContent(m_LabelCenterStatus);
        UIHelper.ResetUILabelContent(m_LabelVS);
        UIHelper.ResetUILabelContent(m_LabelVSS);
        UIHelper.ResetUILabelContent(m_MyGuildName);
        UIHelper.ResetUILabelContent(m_MyLevel_1);
        UIHelper.ResetUILabelContent(m_MyNickName_1);
        UIHelper.ResetUILabelContent(m_MyConnectState_1);
        UIHelper.ResetUILabelContent(m_MyLevel_2);
        UIHelper.ResetUILabelContent(m_MyNickName_2);
        UIHelper.ResetUILabelContent(m_MyConnectState_2);
        UIHelper.ResetUILabelContent(m_MyLevel_3);
        UIHelper.ResetUILabelContent(m_MyNickName_3);
        UIHelper.ResetUILabelContent(m_MyConnectState_3);
        
        UIHelper.ResetUILabelContent(m_EnemyGuildName);
        UIHelper.ResetUILabelContent(m_EnemyLevel_1);
        UIHelper.ResetUILabelContent(m_EnemyNickName_1);
        UIHelper.ResetUILabelContent(m_EnemyConnectState_1);
        UIHelper.ResetUILabelContent(m_EnemyLevel_2);
        UIHelper.ResetUILabelContent(m_EnemyNickName_2);
        UIHelper.ResetUILabelContent(m_EnemyConnectState_2);
        UIHelper.ResetUILabelContent(m_EnemyLevel_3);
        UIHelper.ResetUILabelContent(m_EnemyNickName_3);
        UIHelper.ResetUILabelContent(m_EnemyConnectState_3);
        
        // Passes the current scene name so system setup can run if it has not already.
        InitScene.CheckSystemInit(Application.loadedLevelName);
        CommonHelper.SetScreenAdjust(m_UICam, m_WorldCam);
    }
	private void OnDestroy()
	{
        // Releases inspector references. Array elements are nulled before the array itself, and
        // each array is null-checked first.
        m_UICam = null;
		m_WorldCam = null;

        m_LabelVS = null;
        m_LabelVSS = null;

        if (m_MyInfoObjs != null)
        {
            for (int idx = 0; idx < m_MyInfoObjs.Length; idx++)
            {
                m_MyInfoObjs[idx] = null;
            }
            m_MyInfoObjs = null;
        }
        
        if (m_EnemyInfoObjs != null)
        {
            for (int idx = 0; idx < m_EnemyInfoObjs.Length; idx++)
            {
                m_EnemyInfoObjs[idx] = null;
            }
            m_EnemyInfoObjs = null;
        }

        m_MyGuildMark = null;
        m_MyGuildName = null;

        if (m_MyJobProfileObj_1 != null)
        {
            for (int idx = 0; idx < m_MyJobProfileObj_1.Length; idx++)
            {
                m_MyJobProfileObj_1[idx] = null;
            }
            m_MyJobProfileObj_1 = null;
        }
        m_MyLevel_1 = null;
        m_MyNickName_1 = null;
        m_MyConnectState_1 = null;

        if (m_MyJobProfileObj_2 != null)
        {
            for (int idx = 0; idx < m_MyJobProfileObj_2.Length; idx++)
            {
                m_MyJobProfileObj_2[idx] = null;
            }
            m_MyJobProfileObj_2 = null;
        }
        m_MyLevel_2 = null;
        m_MyNickName_2 = null;
        m_MyConnectState_2 = null;

        if (m_MyJobProfileObj_3 != null)
        {
            for (int idx = 0; idx < m_MyJobProfileObj_3.Length; idx++)
            {
                m_MyJobProfileObj_3[idx] = null;
            }
            m_MyJobProfileObj_3 = null;
        }
        m_MyLevel_3 = null;
        m_MyNickName_3 = null;
        m_MyConnectState_3 = null;

        m_EnemyGuildMark = null;
        m_EnemyGuildName = null;

        if (m_EnemyJobProfileObj_1 != null)
        {
            for (int idx = 0; idx < m_EnemyJobProfileObj_1.Length; idx++)
            {
                m_EnemyJobProfileObj_1[idx] = null;
            }
            m_EnemyJobProfileObj_1 = null;
        }
        m_EnemyLevel_1 = null;
        m_EnemyNickName_1 = null;
        m_EnemyConnectState_1 = null;

        if (m_EnemyJobProfileObj_2 != null)
        {
            for (int idx = 0; idx < m_EnemyJobProfileObj_2.Length; idx++)
            {
                m_EnemyJobProfileObj_2[idx] = null;
            }
            m_EnemyJobProfileObj_2 = null;
        }
        m_EnemyLevel_2 = null;
        m_EnemyNickName_2 = null;
        m_EnemyConnectState_2 = null;

        if (m_EnemyJobProfileObj_3 != null)
        {
            for (int idx = 0; idx < m_EnemyJobProfileObj_3.Length; idx++)
            {
                m_EnemyJobProfileObj_3[idx] = null;
            }
            m_EnemyJobProfileObj_3 = null;
        }
        m_EnemyLevel_3 = null;
        m_EnemyNickName_3 = null;
        m_EnemyConnectState_3 = null;
	}
    private void Start()
    {
        // Reset so the first CheckReaminTimeStatus call always repaints the center label.
        m_PrevRemailTime = -1;
        // Both VS labels get the same text id.
        UIHelper.SetContent(m_LabelVS, 5302, true);
        UIHelper.SetContent(m_LabelVSS, 5302, true);

        // Start expects both row arrays to be assigned, since it indexes them without null checks.
        // Every row is hidden first, and only rows with a member are shown again below.
        for (int idx = 0; idx < m_MyInfoObjs.Length; idx++)
        {
            m_MyInfoObjs[idx].SetActive(false);
        }

        for (int idx = 0; idx < m_EnemyInfoObjs.Length; idx++)
        {
            m_EnemyInfoObjs[idx].SetActive(false);
        }

        // Members 0, 1 and 2 fill slots 1, 2 and 3. A member at index 3 or later can activate a
        // row if one exists but fills no labels.
        var oList = GvGManager.GetGvGMemberList();
        for (int i = 0; i < oList.Count; i++)
        {
            // Guard so a member list longer than the row array does not index past its end.
            if ( i < m_MyInfoObjs.Length )
            {
                m_MyInfoObjs[i].SetActive( true );
            }
            if (i == 0)
            {
                // Guild mark and guild name come only from the first member, so the whole team is
                // shown under that member's guild.
                m_MyGuildMark.SetMark(oList[i].m_strGuildName, oList[i].m_EmblemLayer1, oList[i].m_EmblemLayer2);
                m_MyGuildName.text = oList[i].m_strGuildName;
                // Exactly one job icon is shown per slot. For a job value of 2, element 2 is
                // activated and every other element hidden. A value at or beyond the array length
                // leaves all icons hidden.
                for (int j = 0; j < m_MyJobProfileObj_1.Length; j++)
                {
                    if (j == (int)oList[i].m_JobT)
                    {
                        m_MyJobProfileObj_1[j].SetActive(true);
                    }
                    else
                    {
                        m_MyJobProfileObj_1[j].SetActive(false);
                    }
                }
                // Builds text such as "Lv 15" from the member level.
                m_MyLevel_1.text = "Lv " + oList[i].m_Level.ToString();
                m_MyNickName_1.text = oList[i].m_Name;

                // The row matching the local nickname is written with true and the others with
                // false. CheckReady later rewrites a row with true once that member reports ready.
                if ( oList[i].m_Name == PlayerDataManager.GetNickName() )
                {
                    UIHelper.SetContent(m_MyConnectState_1, 5320, true);
                }
                else
                {
                    UIHelper.SetContent(m_MyConnectState_1, 5320, false);
                }

            }
            else if (i == 1)
            {
                for (int j = 0; j < m_MyJobProfileObj_2.Length; j++)
                {
                    if (j == (int)oList[i].m_JobT)
                    {
                        m_MyJobProfileObj_2[j].SetActive(true);
                    }
                    else
                    {
                        m_MyJobProfileObj_2[j].SetActive(false);
                    }
                }
                m_MyLevel_2.text = "Lv " + oList[i].m_Level.ToString();
                m_MyNickName_2.text = oList[i].m_Name;

                if (oList[i].m_Name == PlayerDataManager.GetNickName())
                {
                    UIHelper.SetContent(m_MyConnectState_2, 5320, true);
                }
                else
                {
                    UIHelper.SetContent(m_MyConnectState_2, 5320, false);
                }

            }
            else if (i == 2)
            {
                for (int j = 0; j < m_MyJobProfileObj_3.Length; j++)
                {
                    if (j == (int)oList[i].m_JobT)
                    {
                        m_MyJobProfileObj_3[j].SetActive(true);
                    }
                    else
                    {
                        m_MyJobProfileObj_3[j].SetActive(false);
                    }
                }
                m_MyLevel_3.text = "Lv " + oList[i].m_Level.ToString();
                m_MyNickName_3.text = oList[i].m_Name;

                if (oList[i].m_Name == PlayerDataManager.GetNickName())
                {
                    UIHelper.SetContent(m_MyConnectState_3, 5320, true);
                }
                else
                {
                    UIHelper.SetContent(m_MyConnectState_3, 5320, false);
                }
            }
        }
        var oTargetList = GvGManager.GetGvGMemberList_Enemy();
        for (int i = 0; i < oTargetList.Count; i++)
        {
            if (i < m_EnemyInfoObjs.Length)
            {
                m_EnemyInfoObjs[i].SetActive(true);
            }
            if (i == 0)
            {
                m_EnemyGuildMark.SetMark(oTargetList[i].m_strGuildName, oTargetList[i].m_EmblemLayer1, oTargetList[i].m_EmblemLayer2);
                m_EnemyGuildName.text = oTargetList[i].m_strGuildName;
                for (int j = 0; j < m_EnemyJobProfileObj_1.Length; j++)
                {
                    if (j == (int)oTargetList[i].m_JobT)
                    {
                        m_EnemyJobProfileObj_1[j].SetActive(true);
                    }
                    else
                    {
                        m_EnemyJobProfileObj_1[j].SetActive(false);
                    }
                }
                m_EnemyLevel_1.text = "Lv " + oTargetList[i].m_Level.ToString();
                m_EnemyNickName_1.text = oTargetList[i].m_Name;
                // Enemy connect states always start with false. They change only through
                // CheckReady.
                UIHelper.SetContent(m_EnemyConnectState_1, 5320, false);
            }
            else if (i == 1)
            {
                for (int j = 0; j < m_EnemyJobProfileObj_2.Length; j++)
                {
                    if (j == (int)oTargetList[i].m_JobT)
                    {
                        m_EnemyJobProfileObj_2[j].SetActive(true);
                    }
                    else
                    {
                        m_EnemyJobProfileObj_2[j].SetActive(false);
                    }
                }
                m_EnemyLevel_2.text = "Lv " + oTargetList[i].m_Level.ToString();
                m_EnemyNickName_2.text = oTargetList[i].m_Name;
                UIHelper.SetContent(m_EnemyConnectState_2, 5320, false);
            }
            else if (i == 2)
            {
                for (int j = 0; j < m_EnemyJobProfileObj_3.Length; j++)
                {
                    if (j == (int)oTargetList[i].m_JobT)
                    {
                        m_EnemyJobProfileObj_3[j].SetActive(true);
                    }
                    else
                    {
                        m_EnemyJobProfileObj_3[j].SetActive(false);
                    }
                }
                m_EnemyLevel_3.text = "Lv " + oTargetList[i].m_Level.ToString();
                m_EnemyNickName_3.text = oTargetList[i].m_Name;
                UIHelper.SetContent(m_EnemyConnectState_3, 5320, false);
            }
        }
        // The connection is opened only after both panels are filled. The room id is cast to uint
        // and passed as the single extra argument.
        TcpNetworks.Instance.InitConnect(TcpNetworks.ConnectT.PVP_GVG, NetworkHelper.tcppvpport_, NetworkHelper.tcpippvp_, new object[] { (uint)PlayerDataManager.GetRoomID() });
    }
    /// <summary>
    /// Matches a name against the nickname label texts set in Start, checking own slots 1 to 3 and
    /// then enemy slots 1 to 3. A slot already marked ready is skipped and the search goes on to
    /// later slots. A name that matches no unready slot changes nothing.
    /// </summary>
    private void CheckReady(string name)
    {
        if (name == m_MyNickName_1.text && m_MyReady_1 == false)
        {
            UIHelper.SetContent(m_MyConnectState_1, 5320, true);
            m_MyReady_1 = true;
        }
        else if (name == m_MyNickName_2.text && m_MyReady_2 == false)
        {
            UIHelper.SetContent(m_MyConnectState_2, 5320, true);
            m_MyReady_2 = true;
        }
        else if (name == m_MyNickName_3.text && m_MyReady_3 == false)
        {
            UIHelper.SetContent(m_MyConnectState_3, 5320, true);
            m_MyReady_3 = true;
        }
        else if (name == m_EnemyNickName_1.text && m_EnemyReady_1 == false)
        {
            UIHelper.SetContent(m_EnemyConnectState_1, 5320, true);
            m_EnemyReady_1 = true;
        }
        else if (name == m_EnemyNickName_2.text && m_EnemyReady_2 == false)
        {
            UIHelper.SetContent(m_EnemyConnectState_2, 5320, true);
            m_EnemyReady_2 = true;
        }
        else if (name == m_EnemyNickName_3.text && m_EnemyReady_3 == false)
        {
            UIHelper.SetContent(m_EnemyConnectState_3, 5320, true);
            m_EnemyReady_3 = true;
        }
    }
    /// <summary>
    /// Called every frame, and both lists are fetched fresh each time. Because CheckReady skips
    /// slots already marked, repeated ready members do not rewrite their labels.
    /// </summary>
    private void ChangeReadyStatus()
    {
        var oList = GvGManager.GetGvGMemberList();
        var oTargetList = GvGManager.GetGvGMemberList_Enemy();
        for (int i = 0; i < oList.Count; i++)
        {
            // Only members whose ready flag is set are passed on. A member's label is never set
            // back once marked.
            if (oList[i].m_bReady == true)
                CheckReady(oList[i].m_Name);
        }
        for (int i = 0; i < oTargetList.Count; i++)
        {
            if (oTargetList[i].m_bReady == true)
                CheckReady(oTargetList[i].m_Name);
        }
    }
	private void CheckReaminTimeStatus()
	{
        // The cast to int drops any fractional part, so a remaining time of 4.7 is shown as 4.
        var nTime =  (int)PlayerDataManager.GetGVGStepRemainTime();
		// The label is rewritten only when the whole-number value changes, not every frame. For
		// example, 4.7 then 4.2 both give 4 and cause one write.
		if(m_PrevRemailTime != nTime)
		{
			m_PrevRemailTime = nTime;
            // A positive time is formatted into text 5321 as an argument. Zero or below shows text
            // 5321 with the true flag and no number.
            if (nTime > 0)
            {
                UIHelper.SetContentArgs(m_LabelCenterStatus, 5321, false, nTime);
            }
            else
            {
                UIHelper.SetContent(m_LabelCenterStatus, 5321, true);
            }
		}
	}
    private void Update()
    {
        // Ready status and the countdown are refreshed before the network checks and manager
        // updates run.
        ChangeReadyStatus();
		CheckReaminTimeStatus();
        // Network health checks run every frame, including the check for a party TCP disconnect.
        NetworkCheckManager.CheckUpdate();
        NetworkCheckManager.CheckTcpPartyDisconnect();
        // 타임매니져로 시간 예약을 잡는다.
        TimeManager.Update();
        // Touch관리자
        TouchManager.Update();
        // Back버튼 체크
        UIHelper.CheckBackBtn();

        // Fx관리자 업데이트
        FxManager.Update(Time.deltaTime);
        // Snd관리자 업데이트
        SndManager.Update(Time.deltaTime);

        // Both TCP clients are serviced at the end of every frame. The PVP client gets FlushQueue
        // and then Flush, while the chat client gets only FlushQueue.
        TcpNetworks.Instance.FlushQueue();
        TcpNetworks.Instance.Flush();
        TcpChatNetworks.Instance.FlushQueue();
    }
}
