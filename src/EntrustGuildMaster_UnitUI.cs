/*
 * Fills one row of the leadership handover list and handles the handover choices for that member.
 * SetInfo takes an entry and sets the job, online, master and sub-master markers. It builds every
 * label in the shared builder GeneralDefine.m_SB, which is emptied before each use. Init loads the
 * last-connect word pieces and is called from both Start and SetInfo, with a flag so the lookups
 * run once whichever comes first. The entrust button opens a two-choice popup that leads to one of
 * two confirm handlers, one changing the member's sub-master rank and one handing over leadership.
 * In local test mode, every confirm renames the guild master locally and messages PF_GuildUI
 * instead of sending a request.
 */
using UnityEngine;

public class EntrustGuildMaster_UnitUI : cUIScrollListBase
{
    /// <summary>
    /// Set by Init so the text record lookups happen once per row object.
    /// </summary>
    bool m_bInit;
    EntrustGuildMasterUI.EntrustGuildMasterUnit m_Info;
    public GameObject[] m_JobProfileObj;
    public UILabel m_LabelName;
    public UILabel m_LabelLastConnect;
    public UIButton m_BtnEntrust;
    public GameObject m_LogOnObj;
    public GameObject m_LogOffObj;
    public UISprite m_SprPvpLv;
    public UILabel m_LabelPvpLv;
    public GameObject m_EntrustBtnObj;
    public UILabel m_LabelLevel;
    public UILabel m_LabelScore;
    public UILabel m_LabelEntrust;
    public UILabel m_LabelFundNum;
    public GameObject m_GuildMasterObj;
    public GameObject m_GuildSubMasterObj;

    /// <summary>
    /// Word pieces for the last-connect label. Init reads them from three text records, taking two
    /// pieces from each record's name and desc.
    /// </summary>
    string lastConnectStr;
    string dayStr;
    string hourStr;
    string minStr;
    string secStr;
    string lastStr;

    /// <summary>
    /// Returns the entry last passed to SetInfo, or null before the first SetInfo.
    /// </summary>
    public EntrustGuildMasterUI.EntrustGuildMasterUnit GetGameFriendInfo()
    {
        return this.m_Info;
    }

    private void Awake()
    {
        UIHelper.ResetUILabelContent(this.m_LabelName);
        UIHelper.ResetUILabelContent(this.m_LabelLastConnect);
        UIHelper.ResetUILabelContent(this.m_LabelPvpLv);
        UIHelper.ResetUILabelContent(this.m_LabelLevel);
        UIHelper.ResetUILabelContent(this.m_LabelScore);
        UIHelper.ResetUILabelContent(this.m_LabelFundNum);
        UIHelper.ResetUILabelContent(this.m_LabelEntrust);
    }

    private void OnDestroy()
    {
        this.m_Info = null;
        for (int i = 0; i < this.m_JobProfileObj.Length; i++)
        {
            this.m_JobProfileObj[i] = null;
        }
        this.m_JobProfileObj = null;
        this.m_LabelName = null;
        this.m_LabelLastConnect = null;
        this.m_BtnEntrust = null;
        this.m_LogOnObj = null;
        this.m_LogOffObj = null;
        this.m_SprPvpLv = null;
        this.m_LabelPvpLv = null;
        this.m_EntrustBtnObj = null;
        this.m_LabelLevel = null;
        this.m_LabelScore = null;
        this.m_LabelFundNum = null;
        this.m_LabelEntrust = null;
        this.m_GuildMasterObj = null;
        this.m_GuildSubMasterObj = null;
    }

    /// <summary>
    /// A second call returns at once. A row that receives SetInfo before Start still gets its word
    /// pieces, because SetInfo calls this first.
    /// </summary>
    void Init()
    {
        if (m_bInit)
        {
            return;
        }
        m_bInit = true;
        TextData data = null;
        data = FileManager.findTextDataFromId(174);
        lastConnectStr = data.name;
        dayStr = data.desc;

        data = FileManager.findTextDataFromId(175);
        hourStr = data.name;
        minStr = data.desc;

        data = FileManager.findTextDataFromId(176);
        secStr = data.name;
        lastStr = data.desc;

        UIHelper.SetContent(m_LabelEntrust, 638);
    }

    private void Start()
    {
        // The score and fund labels are visible only when the guild content type is not
        // GeneralUser. SetInfo fills their text either way.
        if ((int)GeneralDefine.m_GuildContentT == (int)GeneralDefine.ContentT.GeneralUser)
        {
            this.m_LabelScore.gameObject.SetActive(false);
            this.m_LabelFundNum.gameObject.SetActive(false);
        }
        else
        {
            this.m_LabelScore.gameObject.SetActive(true);
            this.m_LabelFundNum.gameObject.SetActive(true);
        }

        Init();
    }

    public void SetInfo(EntrustGuildMasterUI.EntrustGuildMasterUnit info)
    {
        Init();

        this.m_Info = info;

        // Only the object whose index equals the job value stays active. Indexes 0 to 2 are read,
        // so the array needs at least three entries, and a job value of 3 or more hides all of
        // them.
        for (int i = 0; i < 3; ++i)
        {
            if (i == (int)m_Info.m_JobT)
                m_JobProfileObj[i].SetActive(true);
            else
                m_JobProfileObj[i].SetActive(false);
        }

        this.m_EntrustBtnObj.SetActive(true);

        // Setting Length to 0 empties the shared builder. Every label below repeats this before
        // appending.
        GeneralDefine.m_SB.Length = 0;
        GeneralDefine.m_SB.AppendFormat("Lv.{0}", this.m_Info.m_Level);
        this.m_LabelLevel.text = GeneralDefine.m_SB.ToString();

        TextData textData = FileManager.findTextDataFromId(647);
        GeneralDefine.m_SB.Length = 0;
        // The n0 format adds group separators and drops decimals. For example, 12345 shows as
        // 12,345 under an English culture.
        GeneralDefine.m_SB.AppendFormat("{0} {1:n0}", textData.name, this.m_Info.m_GuildExp);
        this.m_LabelScore.text = GeneralDefine.m_SB.ToString();

        textData = FileManager.findTextDataFromId(5259);
        GeneralDefine.m_SB.Length = 0;
        GeneralDefine.m_SB.AppendFormat("{0} {1:n0}", textData.name, this.m_Info.m_GuildFundNum);
        this.m_LabelFundNum.text = GeneralDefine.m_SB.ToString();

        GeneralDefine.m_SB.Length = 0;
        // When the secondary name is empty, only m_Name is shown. Otherwise the secondary name
        // comes first with m_Name in brackets, as in "A (B)".
        if (m_Info.m_KakaoName == string.Empty)
        {            
            GeneralDefine.m_SB.AppendFormat("{0}", this.m_Info.m_Name);
        }
        else
        {
            GeneralDefine.m_SB.AppendFormat("{0} ({1})", this.m_Info.m_KakaoName, this.m_Info.m_Name);
        }
        this.m_LabelName.text = GeneralDefine.m_SB.ToString();

        // If the flag is set but there is no record for the PVP level, the sprite and label keep
        // whatever they showed before.
        if (GeneralDefine.m_bShowPvPSprAndLabel == true)
        {
            PvpExpData pvpExpData = FileManager.findPvpExpFromId(m_Info.m_PvpLevel);
            if (pvpExpData != null)
            {
                this.m_SprPvpLv.spriteName = pvpExpData.SpriteName;
                UIHelper.SetContent(m_LabelPvpLv, pvpExpData.NameID);
            }
        }
        else
        {
            this.m_SprPvpLv.gameObject.SetActive(false);
            this.m_LabelPvpLv.gameObject.SetActive(false);
        }

        // Values other than 0 and 1 leave both markers as they were. Update keeps them in step
        // after this.
        if (this.m_Info.m_OnOff == 0)
        {
            this.m_LogOnObj.SetActive(false);
            this.m_LogOffObj.SetActive(true);
        }
        else if (this.m_Info.m_OnOff == 1)
        {
            this.m_LogOnObj.SetActive(true);
            this.m_LogOffObj.SetActive(false);
        }
        int day = 0;
        int hour = 0;
        int minute = 0;
        int second = 0;
        // The seconds are split into day, hour, minute and second parts through ref arguments.
        CommonHelper.ConvertDateTime(m_Info.m_LastConnectSec, ref day, ref hour, ref minute, ref second);

        // Only the two largest units are shown, starting from the first nonzero one. For example,
        // 1 day 5 hours 3 minutes shows days and hours, and anything under a minute shows seconds
        // alone.
        if (day > 0)
        {
            GeneralDefine.m_SB.Length = 0;
            // Nine pieces: the leading phrase, the day count and its word, the hour count and its
            // word, then the trailing phrase, joined by single spaces.
            GeneralDefine.m_SB.AppendFormat("{0}{1}{2}{3}{4}{5}{6}{7}{8}",
                lastConnectStr, " ", day.ToString(), dayStr, " ", hour.ToString(), hourStr, " ", lastStr);

            this.m_LabelLastConnect.text = GeneralDefine.m_SB.ToString();
        }
        else if (hour > 0)
        {
            GeneralDefine.m_SB.Length = 0;
            GeneralDefine.m_SB.AppendFormat("{0}{1}{2}{3}{4}{5}{6}{7}{8}",
                lastConnectStr, " ", hour.ToString(), hourStr, " ", minute.ToString(), minStr, " ", lastStr);
            this.m_LabelLastConnect.text = GeneralDefine.m_SB.ToString();
        }
        else if (minute > 0)
        {
            GeneralDefine.m_SB.Length = 0;
            GeneralDefine.m_SB.AppendFormat("{0}{1}{2}{3}{4}{5}{6}{7}{8}",
                lastConnectStr, " ", minute.ToString(), minStr, " ", second.ToString(), secStr, " ", lastStr);
            this.m_LabelLastConnect.text = GeneralDefine.m_SB.ToString();
        }
        else
        {
            GeneralDefine.m_SB.Length = 0;
            GeneralDefine.m_SB.AppendFormat("{0}{1}{2}{3}{4}{5}",
                lastConnectStr, " ", second.ToString(), secStr, " ", lastStr);
            this.m_LabelLastConnect.text = GeneralDefine.m_SB.ToString();
        }

        // The player's own row gets a disabled button with the disabled colour on its label. Every
        // other row is set back to enabled with the default colour.
        if(this.m_Info.m_AccountId == PlayerDataManager.GetAccountID())
        {
            this.m_BtnEntrust.enabled = false;
            this.m_LabelEntrust.color = m_BtnEntrust.disabledColor;
        }
        else
        {
            this.m_BtnEntrust.enabled = true;
            this.m_LabelEntrust.color = m_BtnEntrust.defaultColor;
        }

        // The master is matched by name, while sub-masters below are matched by account id.
        if (m_Info.m_Name == GuildManager.GetGuildMasterName())
            m_GuildMasterObj.SetActive(true);
        else
            m_GuildMasterObj.SetActive(false);

        // Hidden first, then shown if the account id appears anywhere in the sub-master list. The
        // list getter is called again on every pass.
        m_GuildSubMasterObj.SetActive(false);
        for (int i = 0; i < GuildManager.GetSubMasterAccountList().Count; i++)
        {
            if (GuildManager.GetSubMasterAccountList()[i] == m_Info.m_AccountId)
                m_GuildSubMasterObj.SetActive(true);
        }
    }

    /// <summary>
    /// Confirm handler for the sub-master choice. A member who is already a sub-master is sent back
    /// to NORMAL, and any other member is raised to SUB_GUILDMASTER.
    /// </summary>
    void SubMasterEntrustBtnOK()
    {
        if (GuildManager.IsSubGuildMaster(m_Info.m_AccountId))
        {
            // In local test mode, both branches rename the master, show a popup with the member
            // name, then send PF_GuildUI RecvGuildInfoBase followed by PushBackBtn.
            if (DebugForTestUI.IsLocalTest() == true)
            {
                GuildManager.SetGuildMasterName(m_Info.m_Name);
                UIHelper.PopupUI_SmallOk(639, null, m_Info.m_Name);
                GameObject obj = GameObject.Find("PF_GuildUI");
                if (obj != null)
                {
                    obj.SendMessage("RecvGuildInfoBase");
                    obj.SendMessage("PushBackBtn");
                }
                else
                {
                    Debug.Log("Error : Not Found PF_GuildUI");
                }
            }
            else
            {
                HttpSendHelper.Instance.SendMsg_ChangeGuildMemLvl(GuildManager.GetGuildID(), m_Info.m_AccountId, EnumDefine.GuildMemberT.NORMAL);
            }
        }
        else
        {
            if (DebugForTestUI.IsLocalTest() == true)
            {
                GuildManager.SetGuildMasterName(m_Info.m_Name);
                UIHelper.PopupUI_SmallOk(639, null, m_Info.m_Name);
                GameObject obj = GameObject.Find("PF_GuildUI");
                if (obj != null)
                {
                    obj.SendMessage("RecvGuildInfoBase");
                    obj.SendMessage("PushBackBtn");
                }
                else
                {
                    Debug.Log("Error : Not Found PF_GuildUI");
                }
            }
            else
            {
                HttpSendHelper.Instance.SendMsg_ChangeGuildMemLvl(GuildManager.GetGuildID(), m_Info.m_AccountId, EnumDefine.GuildMemberT.SUB_GUILDMASTER);
            }
        }
    }

    /// <summary>
    /// Confirm handler for handing over leadership. The request carries the member's account id and
    /// name.
    /// </summary>
    void EntrustBtnOK()
    {
        if (DebugForTestUI.IsLocalTest() == true)
        {
            GuildManager.SetGuildMasterName(m_Info.m_Name);
            UIHelper.PopupUI_SmallOk(639, null, m_Info.m_Name);
            GameObject obj = GameObject.Find("PF_GuildUI");
            if (obj != null)
            {
                obj.SendMessage("RecvGuildInfoBase");
                obj.SendMessage("PushBackBtn");
            }
            else
            {
                Debug.Log("Error : Not Found PF_GuildUI");
            }
        }
        else
        {
            HttpSendHelper.Instance.SendMsg_ChangeGuildMaster(GuildManager.GetGuildID(), m_Info.m_AccountId, m_Info.m_Name);
        }
    }

    /// <summary>
    /// Opens the two-choice popup, whose callbacks are PushSubMasterEntrustBtn and
    /// PushMasterEntrustBtn. The two calls differ only in one text id, chosen by whether the member
    /// is already a sub-master.
    /// </summary>
    public void PushEntrustBtn()
    {
        if (GuildManager.IsSubGuildMaster(m_Info.m_AccountId))
        {
            UIHelper.PopupUI_SmallSellEX2(null, PushSubMasterEntrustBtn, PushMasterEntrustBtn, 781, true, 5264, false, 611, false, 5262, true);
        }
        else
        {
            UIHelper.PopupUI_SmallSellEX2(null, PushSubMasterEntrustBtn, PushMasterEntrustBtn, 781, true, 5260, false, 611, false, 5262, true);
        }
    }

    /// <summary>
    /// Second confirmation for the sub-master choice, with the member name passed into the popup
    /// text. SubMasterEntrustBtnOK runs on confirm.
    /// </summary>
    public void PushSubMasterEntrustBtn()
    {
        if (GuildManager.IsSubGuildMaster(m_Info.m_AccountId))
        {
            UIHelper.PopupUI_SmallSell(5264, SubMasterEntrustBtnOK, null, m_Info.m_Name);
        }
        else
        {
            UIHelper.PopupUI_SmallSell(5260, SubMasterEntrustBtnOK, null, m_Info.m_Name);
        }
    }

    /// <summary>
    /// Second confirmation before EntrustBtnOK hands over leadership.
    /// </summary>
    public void PushMasterEntrustBtn()
    {
        UIHelper.PopupUI_SmallSell(637, EntrustBtnOK, null, m_Info.m_Name);
    }

    /// <summary>
    /// Re-applies the online markers every frame, touching an object only when its active state
    /// differs. A change to m_OnOff on the shared entry therefore shows up without another SetInfo.
    /// </summary>
    private void Update()
    {
        if (this.m_Info.m_OnOff == 0)
        {
            if (this.m_LogOnObj.activeSelf == true)
            {
                this.m_LogOnObj.SetActive(false);
            }
            if (this.m_LogOffObj.activeSelf == false)
            {
                this.m_LogOffObj.SetActive(true);
            }
        }
        else if (this.m_Info.m_OnOff == 1)
        {
            if (this.m_LogOnObj.activeSelf == false)
            {
                this.m_LogOnObj.SetActive(true);
            }
            if (this.m_LogOffObj.activeSelf == true)
            {
                this.m_LogOffObj.SetActive(false);
            }
        }
    }
}
