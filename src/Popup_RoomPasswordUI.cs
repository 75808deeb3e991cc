/*
 * Checks a typed room password. SetPassWord stores the expected string and the action to run on a
 * match, and OnEnable clears the input and registers the back button. PushPassWord compares the
 * input with the stored string. StarOutPut masks the label.
 */
using UnityEngine;

public class Popup_RoomPasswordUI : MonoBehaviour {

    public UIInput  m_InputPassword;    //Password Input

    string          m_strPassWord;      //User Right WordPass

    private string m_strPassword;

    private System.Action m_MakeParty;

    void OnDestroy()
    {
        m_InputPassword = null;
        m_strPassWord = null;
    }

    void OnEnable()
    {
        UIHelper.SetObjForBackBtn(null, null, gameObject, "PushBack");
        m_InputPassword.value = string.Empty;
    }

    public void StarOutPut()
    {

        m_InputPassword.label.text = string.Empty;
        m_strPassword = string.Empty;
        for(int i = 0 ; i < m_InputPassword.value.Length ; ++i)
        {
            // Builds one asterisk per typed character, so "abc" shows as "***".
            m_strPassword += "*";
        }
        m_InputPassword.label.text = m_strPassword;
    }


    public void SetPassWord(string strPass, System.Action makeParty)
    {
        m_strPassWord = strPass;
        m_MakeParty = makeParty;
    }

    // 패스워드를누른다.
    public void PushPassWord()
    {
        // This is an exact, case-sensitive match. m_MakeParty must have been set by SetPassWord
        // and runs after the back entry is removed.
        if (m_InputPassword.value == m_strPassWord)
        {
            UIHelper.BackRemove();
            m_MakeParty();   
            gameObject.SetActive(false);
        }
        else
        {
            UIHelper.PopupUI_SmallOk(953);
        }
    }

    public void PushCancel()
    {
        UIHelper.BackRemove();
        gameObject.SetActive(false);
    }
}
