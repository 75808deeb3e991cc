/*
 * Builds the LINE invite panel. A main view shows the message that will be sent and the reward
 * text, and a select view lists three message choices as rows. Start restores the chosen message
 * from the saved LineMsg_Index, reading Custom_LineMsg for the custom choice, then builds the
 * rows. A row's change button calls PushLineMsgChangeBtn here through SendMessage, which returns
 * to the main view with the new text. PushLineInviteBtn opens LINE with that text and notifies the
 * server.
 */
using System.Text;
using UnityEngine;

public class Friend_LineInviteUI : MonoBehaviour {
    public UILabel m_LabelTitle;
    public UILabel m_LabelDesc;
    public UILabel m_LabelActiveDesc;
    public UILabel m_LabelChange;
    public UILabel m_LabelRewardTitle;
    public UILabel m_LabelRewardDesc;
    public UILabel m_LabelBottomDesc;

    public GameObject m_MainViewObj;
    public GameObject m_SelectViewObj;

    public GameObject Item;
    public GameObject m_GridObj;
    public UIGridGameFriend m_GridScript;
    public UIScrollView m_ScrollView;

    void Awake() {
        UIHelper.ResetUILabelContent(m_LabelTitle);
        UIHelper.ResetUILabelContent(m_LabelDesc);
        UIHelper.ResetUILabelContent(m_LabelActiveDesc);
        UIHelper.ResetUILabelContent(m_LabelChange);
        UIHelper.ResetUILabelContent(m_LabelRewardTitle);
        UIHelper.ResetUILabelContent(m_LabelRewardDesc);
        UIHelper.ResetUILabelContent(m_LabelBottomDesc);
    }

    void OnEnable() {
        // Each time the panel is shown it opens on the main view.
        m_MainViewObj.SetActive(true);
        m_SelectViewObj.SetActive(false);
    }

    void OnDestroy() {
        m_LabelTitle = null;
        m_LabelDesc = null;
        m_LabelActiveDesc = null;
        m_LabelChange = null;
        m_LabelRewardTitle = null;
        m_LabelRewardDesc = null;
        m_LabelBottomDesc = null;

        m_MainViewObj = null;
        m_SelectViewObj = null;

        Item = null;
        m_GridObj = null;
        m_GridScript = null;
        m_ScrollView = null;
    }

    void Start() {
        UIHelper.SetContent(m_LabelTitle, 964, true);
        UIHelper.SetContent(m_LabelDesc, 965, false);
        UIHelper.SetContent(m_LabelChange, 965, true);
        UIHelper.SetContent(m_LabelRewardTitle, 966, false);
        
        // If the RFBLI entry exists, the reward line is text 191's name, a space and the entry's
        // Min as an int; a Min of 50.0 adds 50. Otherwise text 191 is set as it is.
        TextData textData = FileManager.findTextDataFromId(191);
        GlobalRefData dbGlobalRef = FileManager.findGlobalRefFromId("RFBLI");
        if(dbGlobalRef != null) {
            // GeneralDefine.m_SB is a shared StringBuilder, so its length is reset before each
            // use.
            GeneralDefine.m_SB.Length = 0;
            GeneralDefine.m_SB.AppendFormat("{0} {1}", textData.name, (int)dbGlobalRef.Min);
            m_LabelRewardDesc.text = GeneralDefine.m_SB.ToString();
        }
        else {
            UIHelper.SetContent(m_LabelRewardDesc, 191, false);
        }

        UIHelper.SetContent(m_LabelBottomDesc, 966, true);

        int index = 0;
        if(SPlayerPrefs.HasKey("LineMsg_Index")) {
            index = SPlayerPrefs.GetInt("LineMsg_Index");
        }

        // The saved index matches the rows built in SetListInfo: 0 and 1 are the two fixed rows
        // from text 967, and 2 is the custom row. With no saved key, index 0 is used; any other
        // value leaves the label as Awake reset it.
        if(index == 0) {
            UIHelper.SetContent(m_LabelActiveDesc, 967, false);
        }
        else if(index == 1) {
            UIHelper.SetContent(m_LabelActiveDesc, 967, true);
        }
        else if(index == 2) {
            m_LabelActiveDesc.text = SPlayerPrefs.GetString("Custom_LineMsg");
        }

        SetListInfo();
    }

    public void SetListInfo() {
        if(m_GridObj == null) {
            return;
        }

        // The select view is switched on while its rows are filled and laid out, then put back to
        // its earlier state at the end.
        bool isActive = m_SelectViewObj.activeSelf;
        m_SelectViewObj.SetActive(true);

        // Three rows: the first two show text 967's name and desc as fixed messages, and the third
        // is the editable custom message. Each row gets its index so it can save it when chosen.
        UIHelper.MakeGridNum(m_GridObj, 3, Item);

        TextData textData = FileManager.findTextDataFromId(967);
        for(int i = 0; i < 2; ++i) {
            GameObject Obj = m_GridObj.transform.GetChild(i).gameObject;
            Obj.SetActive(true);
            Obj.transform.localScale = new Vector3(1f, 1f, 1f);
            Obj.SendMessage("SetIndex", i);
            Obj.SendMessage("SetParent", this.gameObject);
            Obj.SendMessage("SetType", Friend_LineInvite_UnitUI.InputT.Type_StaticDesc);
            if(i == 0) {
                Obj.SendMessage("SetContent", textData.name);
            }
            else {
                Obj.SendMessage("SetContent", textData.desc);
            }
        }

        for(int i = 2; i < 3; ++i) {
            GameObject Obj = m_GridObj.transform.GetChild(i).gameObject;
            Obj.SetActive(true);
            Obj.transform.localScale = new Vector3(1f, 1f, 1f);
            Obj.SendMessage("SetIndex", i);
            Obj.SendMessage("SetParent", this.gameObject);
            Obj.SendMessage("SetType", Friend_LineInvite_UnitUI.InputT.Type_DynamicDesc);
        }
        

        m_GridScript.Reposition();
        m_ScrollView.ResetPosition();

        m_SelectViewObj.SetActive(isActive);
    }

    public void PushLineInviteBtn() {
        // The message and the redirect URL are each URL-escaped and joined by an encoded carriage
        // return and line feed, so the link follows the message on its own line. The server
        // request is sent after LINE is opened.
        string myMsg = WWW.EscapeURL(m_LabelActiveDesc.text);
        string myURL = WWW.EscapeURL(GeneralDefine.m_RedirectURL_Line);
        GeneralDefine.m_SB.Length = 0;
        GeneralDefine.m_SB.AppendFormat("http://line.me/R/msg/text/?{0}%0D%0A{1}", myMsg, myURL);
        Application.OpenURL(GeneralDefine.m_SB.ToString());
        HttpSendHelper.Instance.SendMsg_LindFriendPt();
    }

    public void PushChangeBtn() {
        m_MainViewObj.SetActive(false);
        m_SelectViewObj.SetActive(true);
    }

    /// <summary>
    /// Called by a row through SendMessage with that row's message text.
    /// </summary>
    public void PushLineMsgChangeBtn(string content) {
        m_MainViewObj.SetActive(true);
        m_SelectViewObj.SetActive(false);

        m_LabelActiveDesc.text = content;
    }

    void Update() {
    }
}
