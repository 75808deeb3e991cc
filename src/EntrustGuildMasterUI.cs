/*
 * Keeps the list of guild members offered when handing over guild leadership and feeds it to a
 * scrolling panel one row at a time. RequestEntrustGuildMasterInfo works one of two ways. In local
 * test mode it adds nine random entries and redraws at once. Otherwise it sets the member request
 * kind and sends a guild member list request. RecvGuildMemberInfo only redraws from whatever the
 * list already holds, so the list has to be filled first, through GetEntrustGuildMasterList.
 * SetDisplayInfo gives the panel the entry count and RefreshGridItem, and the panel uses
 * RefreshGridItem to push entries into rows by index.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class EntrustGuildMasterUI : MonoBehaviour
{
    /// <summary>
    /// One member row's data. The texture load step and the profile texture are private and reached
    /// only through the getter and setter pairs below.
    /// </summary>
    public class EntrustGuildMasterUnit
    {
        public string m_PlatformID;
        public int m_AccountId;
        public string m_ProfilePath;
        EnumDefine.LoadStepT m_TexLoadStep;
        Texture2D m_ProfileTexture2D;
        public bool m_ShowProfile;
        /// <summary>
        /// Defaults to 1, so an entry that never gets a PVP level still has a level the row can
        /// look up.
        /// </summary>
        public int m_PvpLevel = 1;
        public string m_KakaoName;
        public string m_Name;
        public EnumDefine.JobT m_JobT;
        public int m_Level;
        /// <summary>
        /// Seconds value that the row splits into day, hour, minute and second parts for its
        /// last-connect label.
        /// </summary>
        public int m_LastConnectSec;
        /// <summary>
        /// In the row, 0 shows the offline marker and 1 the online marker. Any other value leaves
        /// both markers as they were.
        /// </summary>
        public int m_OnOff;
        public bool m_MessageBlocked;
        public int m_GuildExp;
        public int m_GuildFundNum;

        public EnumDefine.LoadStepT GetTexLoadStep()
        {
            return this.m_TexLoadStep;
        }

        public void SetTexLoadStep(EnumDefine.LoadStepT step)
        {
            this.m_TexLoadStep = step;
        }

        public Texture2D GetProfileTexture()
        {
            return this.m_ProfileTexture2D;
        }

        public void SetProfileTexture(Texture2D tex)
        {
            this.m_ProfileTexture2D = tex;
        }
    }
    public GameObject Item;
    /// <summary>
    /// Shared by reference through GetEntrustGuildMasterList. The panel reads rows from it by
    /// index.
    /// </summary>
    List<EntrustGuildMasterUnit> m_EntrustGuildMasterList = new List<EntrustGuildMasterUnit>();
    public UIDraggablePanel2 m_DraggablePanel2;
    public List<EntrustGuildMasterUI.EntrustGuildMasterUnit> GetEntrustGuildMasterList()
    {
        return this.m_EntrustGuildMasterList;
    }

    private void OnDestroy()
    {
        this.Item = null;
        this.m_DraggablePanel2 = null;
    }

    private void Start()
    {
    }

    /// <summary>
    /// Nulls each slot and then clears it. The list object itself is kept, so references handed out
    /// by GetEntrustGuildMasterList stay valid.
    /// </summary>
    public void ResetEntrustGuildMasterList()
    {
        for (int i = 0; i < this.m_EntrustGuildMasterList.Count; i++)
        {
            this.m_EntrustGuildMasterList[i] = null;
        }
        this.m_EntrustGuildMasterList.Clear();
    }

    public void RecvGuildMemberInfo()
    {
        this.SetDisplayInfo(true);
    }

    public void RequestEntrustGuildMasterInfo()
    {
        if (DebugForTestUI.IsLocalTest())
        {
            // Nine random members. Int Random.Range excludes its upper bound, so levels run from 1
            // to 70 and job values from 0 to 2, matching the three job objects a row toggles.
            for (int i = 0; i < 9; i++)
            {
                EntrustGuildMasterUI.EntrustGuildMasterUnit item = new EntrustGuildMasterUI.EntrustGuildMasterUnit();
                item.m_AccountId = Random.Range(1000, 2000);
                item.m_ProfilePath = string.Empty;
                item.m_ShowProfile = true;
                item.m_KakaoName = "aabb";
                item.m_Name = "cccddd";
                item.m_JobT = (EnumDefine.JobT)Random.Range(0, 3);
                item.m_Level = Random.Range(1, 71);
                item.m_PvpLevel = Random.Range(1, 20);
                item.m_LastConnectSec = 3333333 + Random.Range(0, 9999999);
                item.m_OnOff = Random.Range(0, 2);
                item.m_MessageBlocked = true;
                item.m_GuildExp = Random.Range(0, 9999);
                item.m_GuildFundNum = 0;
                // Entries are appended, not replaced. A second local request without
                // ResetEntrustGuildMasterList therefore shows 18 rows.
                this.m_EntrustGuildMasterList.Add(item);
            }
            this.SetDisplayInfo(true);
        }
        else
        {
            // Sets the request kind to ENTRUST before sending. No redraw happens on this path.
            GuildManager.SetRequestGuildMemberType(GuildManager.RequestGuildMemberT.ENTRUST);
            HttpSendHelper.Instance.SendMsg_GuildMemberList(GuildManager.GetGuildID());
        }
    }

    public void RefreshGridItem(UIListItem item, int index)
    {
        // With an empty list the row is left untouched and is not activated.
        if (this.m_EntrustGuildMasterList.Count <= 0)
        {
            return;
        }
        item.Target.SetActive(true);
        // SendMessage calls SetInfo on every component of the row object, so the row script
        // receives the same entry object, not a copy.
        item.Target.SendMessage("SetInfo", this.m_EntrustGuildMasterList[index]);
    }

    private void SetDisplayInfo(bool resetPos)
    {
        // Both callers pass resetPos as true.
        this.m_DraggablePanel2.Init(this.m_EntrustGuildMasterList.Count, resetPos, new UIDraggablePanel2.ChangeIndexDelegate(this.RefreshGridItem));
    }

    private void Update()
    {
    }
}
