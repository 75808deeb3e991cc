/*
 * Drives one message row in the LINE invite select view, either a fixed message or an input for a
 * custom message. The parent sets the index, itself and the type through SendMessage, and SetType
 * shows the matching sub-object. Submitted custom text is checked and saved in SPlayerPrefs. The
 * change button sends the row's text back to the parent, and Update enables that button on the
 * custom row only when there is text.
 */
using UnityEngine;

public class Friend_LineInvite_UnitUI : MonoBehaviour {
    /// <summary>
    /// Min and Type_StaticDesc are both 0 and Max is 2, so loops up to Max cover the two types.
    /// </summary>
    public enum InputT {
        None = -1,
        Min = 0,

        Type_StaticDesc = 0,
        Type_DynamicDesc = 1,

        Max,
    }

    int m_Index;
    InputT m_InputT = InputT.None;
    GameObject m_ParentObj;

    public GameObject[] m_InputTObj;

    public UIButton m_ChangeBtn;
    public UILabel m_LabelContent;
    public UIInput m_InputContent;
    public UILabel m_LabelInputContent;
    public UILabel m_LabelChange;

    /// <summary>
    /// The text this row hands to the parent; the custom row keeps its change button disabled while
    /// this is empty.
    /// </summary>
    string m_Content = string.Empty;

    void Awake() {
        UIHelper.ResetUILabelContent(m_LabelContent);
        UIHelper.ResetUILabelContent(m_LabelInputContent);
        UIHelper.ResetUILabelContent(m_LabelChange);
    }

    void OnDestroy() {
        m_ParentObj = null;

        for(int i = 0; i < m_InputTObj.Length; ++i) {
            m_InputTObj[i] = null;
        }
        m_InputTObj = null;

        m_ChangeBtn = null;
        m_LabelContent = null;
        m_InputContent = null;
        m_LabelInputContent = null;
        m_LabelChange = null;

        m_Content = string.Empty;
    }

    void Start() {
        UIHelper.SetContent(m_LabelChange, 673, false);
    }

    public void SetIndex(int index) {
        m_Index = index;
    }

    public void SetParent(GameObject parent) {
        m_ParentObj = parent;
    }

    public void SetType(InputT type) {
        m_InputT = type;
        // Turns on only the m_InputTObj entry at the type's index, so the array needs an entry for
        // each of the two types.
        for(int i = 0; i < (int)InputT.Max; ++i) {
            if(i == (int)type) {
                m_InputTObj[i].SetActive(true);
            }
            else {
                m_InputTObj[i].SetActive(false);
            }
        }

        // The custom row shows the saved message if one exists and makes it the row's content.
        // Otherwise it shows default text 968, and m_Content keeps its earlier value.
        if(type == InputT.Type_DynamicDesc) {
            if(SPlayerPrefs.HasKey("Custom_LineMsg")) {
                m_InputContent.value = string.Empty;
                m_LabelInputContent.text = SPlayerPrefs.GetString("Custom_LineMsg");
                m_Content = m_LabelInputContent.text;
            }
            else {
                m_InputContent.value = string.Empty;
                UIHelper.SetContent(m_LabelInputContent, 968, false);
            }
        }
    }

    public void SetContent(string str) {
        // Text data stores line breaks as a literal backslash followed by n; these become real
        // newlines.
        m_Content = str.Replace("\\n", "\n");
        m_LabelContent.text = m_Content;
    }

    public void OnSubmit() {
        // Input shorter than two characters shows popup 969, and only fully empty input resets the
        // row to default text 968 with no content. Longer input goes through NoRegistNick_Check: a
        // non-empty result is shown in popup 418 and clears the content, otherwise the text is
        // saved and becomes the content.
        if(m_InputContent.value.Length < 2) {
            if(m_InputContent.value.Length <= 0) {
                m_Content = string.Empty;
                m_InputContent.value = string.Empty;
                UIHelper.SetContent(m_LabelInputContent, 968, false);
            }

            UIHelper.PopupUI_SmallOk(969);
        }
        else {
            string SpecialString = FileManager.NoRegistNick_Check(m_InputContent.value);
            if(SpecialString != string.Empty) {
                m_Content = string.Empty;
                UIHelper.PopupUI_SmallOk(418, null, SpecialString);
            }
            else {
                SPlayerPrefs.SetString("Custom_LineMsg", m_InputContent.value);
                m_Content = m_InputContent.value;
            }
        }
    }

    public void PushLineMsgChangeBtn() {
        // Saving the index lets the parent panel restore this choice on its next Start.
        SPlayerPrefs.SetInt("LineMsg_Index", m_Index);
        m_ParentObj.SendMessage("PushLineMsgChangeBtn", m_Content);
    }

    void Update() {
        // The button state is written only when it differs from what m_Content calls for.
        if(m_InputT == InputT.Type_DynamicDesc) {
            if(m_Content == string.Empty) {
                if(m_ChangeBtn.isEnabled) {
                    m_ChangeBtn.isEnabled = false;
                    m_LabelChange.color = m_ChangeBtn.disabledColor;
                }
            }
            else {
                if(m_ChangeBtn.isEnabled == false) {
                    m_ChangeBtn.isEnabled = true;
                    m_LabelChange.color = m_ChangeBtn.defaultColor;
                }
            }
        }
    }
}
