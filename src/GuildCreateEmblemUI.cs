/*
 * Runs the guild emblem picker, which builds an emblem from a back layer and a front layer, each
 * chosen from its own scrolling grid. SetListInfo fills both grids with one unit per sprite name,
 * gives each unit its index and this object, and resets both picks to 0. Units report clicks back
 * through SelectLayer01 and SelectLayer02, which update the preview sprites. SetPopupT decides
 * what PushOKBtn does. Creation stores the two indexes in GuildManager and closes, while a change
 * first checks rubies and then sends a request, or applies the change directly in local test mode.
 * Cancel and both receive handlers show the lobby's guild UI again when they can find it.
 */
using LitJson;
using UnityEngine;

public class GuildCreateEmblemUI : MonoBehaviour
{
    /// <summary>
    /// Min comes after None = -1 and so is 0. INCREATE is 1, INCHANGE 2 and Max 3. PushOKBtn acts
    /// only on INCREATE and INCHANGE.
    /// </summary>
    public enum PopupT
    {
        None = -1,
        Min,
        INCREATE = 1,
        INCHANGE,
        Max
    }

    public GameObject Item_Layer01;
    public GameObject m_GridObj_Layer01;
    public UIScrollView m_ScrollView_Layer01;

    public GameObject Item_Layer02;
    public GameObject m_GridObj_Layer02;
    public UIScrollView m_ScrollView_Layer02;

    public UILabel m_LabelTitle;
    public UILabel m_LabelTitleS;
    public UILabel m_LabelEmblemDesc1;
    public UILabel m_LabelEmblemDesc2;
    public UILabel m_LabelEmblemDesc3;

    public UILabel m_LabelCancelBtn;
    public UILabel m_LabelOKBtn;

    public UISprite m_EmblemLayer_Back;
    public UISprite m_EmblemLayer_Front;

    /// <summary>
    /// Indexes into the two layer name arrays for the current picks. SetListInfo sets both to 0.
    /// </summary>
    int m_IndexEmblem01;
    int m_IndexEmblem02;

    /// <summary>
    /// Stays None until SetPopupT is called. While it is None, the OK button only plays its sound.
    /// </summary>
    GuildCreateEmblemUI.PopupT m_PopupT = GuildCreateEmblemUI.PopupT.None;

    private void Awake()
    {
        UIHelper.ResetUILabelContent(m_LabelTitle);
        UIHelper.ResetUILabelContent(m_LabelTitleS);
        UIHelper.ResetUILabelContent(m_LabelEmblemDesc1);
        UIHelper.ResetUILabelContent(m_LabelEmblemDesc2);
        UIHelper.ResetUILabelContent(m_LabelEmblemDesc3);
        UIHelper.ResetUILabelContent(m_LabelCancelBtn);
        UIHelper.ResetUILabelContent(m_LabelOKBtn);
    }

    /// <summary>
    /// Registers PushCancelBtn as the back-button handler each time the object is shown.
    /// PushCancelBtn pairs this with UIHelper.BackRemove.
    /// </summary>
    private void OnEnable()
    {
        UIHelper.SetObjForBackBtn(null, null, this.gameObject, "PushCancelBtn");
    }

    private void OnDestroy()
    {
        Item_Layer01 = null;
        m_GridObj_Layer01 = null;
        m_ScrollView_Layer01 = null;

        Item_Layer02 = null;
        m_GridObj_Layer02 = null;
        m_ScrollView_Layer02 = null;


        m_LabelTitle = null;
        m_LabelTitleS = null;
        m_LabelEmblemDesc1 = null;
        m_LabelEmblemDesc2 = null;
        m_LabelEmblemDesc3 = null;

        m_LabelCancelBtn = null;
        m_LabelOKBtn = null;

        m_EmblemLayer_Back = null;
        m_EmblemLayer_Front = null;

    }

    private void Start()
    {
        UIHelper.SetContent(m_LabelTitle, 589);
        UIHelper.SetContent(m_LabelTitleS, 589);
        UIHelper.SetContent(m_LabelEmblemDesc1, 589, true);
        UIHelper.SetContent(m_LabelEmblemDesc2, 590);
        UIHelper.SetContent(m_LabelEmblemDesc3, 590, true);

        UIHelper.SetContent(m_LabelCancelBtn, 351);
        UIHelper.SetContent(m_LabelOKBtn, 591);
    }

    public void SetPopupT(GuildCreateEmblemUI.PopupT popupT)
    {
        m_PopupT = popupT;
    }

    public void SetListInfo()
    {
        // If either grid is missing, nothing is built and the picks and preview keep their old
        // values.
        if (m_GridObj_Layer01 == null || m_GridObj_Layer02 == null)
        {
            return;
        }

        // One item per sprite name is requested, and the loop then reads that many children by
        // index, so the grid must end up with at least that many.
        UIHelper.MakeGridNum(m_GridObj_Layer01, EnumDefine.m_EmblemLayer01_Name.Length, Item_Layer01);

        for (int i = 0; i < EnumDefine.m_EmblemLayer01_Name.Length; ++i)
        {
            GameObject obj = m_GridObj_Layer01.transform.GetChild(i).gameObject;
            obj.SetActive(true);
            obj.transform.localScale = new Vector3(1, 1, 1);
            // SetInfo and SetCreateEmblemUI reach every component on the child, giving the unit
            // its sprite index and the object it reports clicks to.
            obj.SendMessage("SetInfo", i);
            obj.SendMessage("SetCreateEmblemUI", this.gameObject);
        }

        m_GridObj_Layer01.GetComponent<UIGrid>().Reposition();
        // Springs the scroll view back to its zero position at strength 8.
        SpringPanel.Begin(m_ScrollView_Layer01.gameObject, Vector3.zero, 8.0f);

        //layer02
        UIHelper.MakeGridNum(m_GridObj_Layer02, EnumDefine.m_EmblemLayer02_Name.Length, Item_Layer02);

        for (int i = 0; i < EnumDefine.m_EmblemLayer02_Name.Length; ++i)
        {
            GameObject obj = m_GridObj_Layer02.transform.GetChild(i).gameObject;
            obj.SetActive(true);
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.SendMessage("SetInfo", i);
            obj.SendMessage("SetCreateEmblemUI", this.gameObject);
        }

        m_GridObj_Layer02.GetComponent<UIGrid>().Reposition();
        SpringPanel.Begin(m_ScrollView_Layer02.gameObject, Vector3.zero, 8.0f);

        // Both picks reset to 0, so every fill of the lists previews the first sprite of each
        // layer.
        m_IndexEmblem01 = 0;
        m_IndexEmblem02 = 0;

        m_EmblemLayer_Back.spriteName = EnumDefine.m_EmblemLayer01_Name[m_IndexEmblem01];
        m_EmblemLayer_Front.spriteName = EnumDefine.m_EmblemLayer02_Name[m_IndexEmblem02];
    }

    /// <summary>
    /// Called through SendMessage by a back-layer unit with its stored index. The back preview
    /// sprite changes at once.
    /// </summary>
    public void SelectLayer01(int index)
    {
        m_IndexEmblem01 = index;
        m_EmblemLayer_Back.spriteName = EnumDefine.m_EmblemLayer01_Name[m_IndexEmblem01];
    }

    public void SelectLayer02(int index)
    {
        m_IndexEmblem02 = index;
        m_EmblemLayer_Front.spriteName = EnumDefine.m_EmblemLayer02_Name[m_IndexEmblem02];
    }

    /// <summary>
    /// Order: sound, then the guild UI is shown if the lobby object, its LobbyScene and the guild
    /// UI are all found, then the back handler is removed and this popup is hidden. A failed lookup
    /// only skips the reactivation.
    /// </summary>
    public void PushCancelBtn()
    {
        SndManager.PlaySnd(148);
        GameObject obj = GameObject.Find("_LobbyScene");
        if (obj != null)
        {
            LobbyScene scene = obj.GetComponent<LobbyScene>();
            if (scene != null)
            {
                GameObject GuildUIObj = scene.GetGuildUI();
                if (GuildUIObj != null)
                {
                    GuildUIObj.SetActive(true);
                }
            }
        }

        UIHelper.BackRemove();

        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows and refreshes the guild UI, then closes through PushCancelBtn, which also plays the
    /// cancel sound and removes the back handler.
    /// </summary>
    public void RecvCreateMarkOK()
    {
        GameObject obj = GameObject.Find("_LobbyScene");
        if (obj != null)
        {
            LobbyScene scene = obj.GetComponent<LobbyScene>();
            if (scene != null)
            {
                GameObject GuildUIObj = scene.GetGuildUI();
                if (GuildUIObj != null)
                {
                    GuildUIObj.SetActive(true);
                    GuildUIObj.SendMessage("RecvRefreshGuildEmblem");
                }
            }
        }

        PushCancelBtn();
    }

    /// <summary>
    /// Also sends SetEmblem to PF_GuildMark when the player is in the JOIN state. It then shows a
    /// notice popup and hides itself directly.
    /// </summary>
    public void RecvChangeMarkOK()
    {
        GameObject obj = GameObject.Find("_LobbyScene");
        if (obj != null)
        {
            LobbyScene scene = obj.GetComponent<LobbyScene>();
            if (scene != null)
            {
                GameObject GuildUIObj = scene.GetGuildUI();
                if (GuildUIObj != null)
                {
                    GuildUIObj.SetActive(true);
                    GuildUIObj.SendMessage("RecvRefreshGuildEmblem");

                    if (GuildManager.GetGuildState() == GuildManager.GuildState.JOIN)
                    {
                        GameObject guildMarkObj = GameObject.Find("PF_GuildMark");
                        if (guildMarkObj != null)
                        {
                            guildMarkObj.SendMessage("SetEmblem", GuildManager.GuildState.JOIN);
                        }
                    }
                }
            }
        }

        UIHelper.PopupUI_SmallOk(617, null);
        this.gameObject.SetActive(false);
    }

    public void PushOKBtn()
    {
        SndManager.PlaySnd(33);
        // Creation stores the picks in GuildManager in both modes and goes straight to
        // RecvCreateMarkOK. No request is sent here.
        if (m_PopupT == GuildCreateEmblemUI.PopupT.INCREATE)
        {
            if (DebugForTestUI.IsLocalTest() == true)
            {
                GuildManager.SetGuildEmblemLayer1(m_IndexEmblem01);
                GuildManager.SetGuildEmblemLayer2(m_IndexEmblem02);

                RecvCreateMarkOK();
            }
            else
            {
                GuildManager.SetGuildEmblemLayer1(m_IndexEmblem01);
                GuildManager.SetGuildEmblemLayer2(m_IndexEmblem02);
                RecvCreateMarkOK();
            }
        }
        else if (m_PopupT == GuildCreateEmblemUI.PopupT.INCHANGE)
        {
            // A change needs at least the Min value of the GNRCE record in rubies. For example,
            // with 50 rubies against a Min of 100, a shop popup opens and nothing changes.
            GlobalRefData globalRefData = FileManager.findGlobalRefFromId("GNRCE");
            if (PlayerDataManager.GetRuby() < (int)globalRefData.Min)
            {
                UIHelper.PopupUI_SmallSellEX(null, new PopUpSmallSelEXUI.FuncLR(UIHelper.GoShopRubyTabFuncInLobby), 268, false, 268, true, 269, false, null);
                return;
            }

            if (DebugForTestUI.IsLocalTest() == true)
            {
                GuildManager.SetGuildEmblemLayer1(m_IndexEmblem01);
                GuildManager.SetGuildEmblemLayer2(m_IndexEmblem02);

                RecvChangeMarkOK();
            }
            else
            {
                // On this path the picks are not stored in GuildManager here, unlike local test
                // mode.
                HttpSendHelper.Instance.SendMsg_ChangeGuildMark(GuildManager.GetGuildID(), m_IndexEmblem01, m_IndexEmblem02);
            }
        }
    }

    private void Update()
    {
    }
}
