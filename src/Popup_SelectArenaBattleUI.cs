/*
 * Offers a choice between two arena modes in the lobby. While the popup is enabled, an effect is
 * attached to the object named SubMenu_Button_Arena. PushBtn forwards the choice by SendMessage to
 * the _LobbyScene object and then hides the popup.
 */
using UnityEngine;

public class Popup_SelectArenaBattleUI : MonoBehaviour
{	
    public GameObject m_Button_PvP;
    public GameObject m_Button_GvG;

    public UILabel m_LabelArena;
    public UILabel m_LabelPvP;
    public UILabel m_LabelGvG;

    GameObject m_SelectedEff;

    void Awake()
    {
        UIHelper.ResetUILabelContent(m_LabelArena);
        UIHelper.ResetUILabelContent(m_LabelPvP);
        UIHelper.ResetUILabelContent(m_LabelGvG);
    }

    void OnEnable()
    {
        GameObject focusTrm = GameObject.Find("SubMenu_Button_Arena");
        if(focusTrm != null)
        {
            // The effect is parented to the menu button with a zero local position so it sits on
            // it; if that button is not found, no effect is created.
            m_SelectedEff = FxManager.PlayEff2D(22, 0f);
            m_SelectedEff.transform.parent = focusTrm.transform;
            m_SelectedEff.transform.localPosition = new Vector3(0f, 0f, 0f);
        }
    }

    void OnDisable()
    {
        // An active effect is hidden and its reference dropped on disable, so the next enable
        // creates a new one.
        if (m_SelectedEff != null)
        {
            if (m_SelectedEff.activeSelf)
            {
                m_SelectedEff.SetActive(false);
                m_SelectedEff = null;
            }
        }
    }

    void OnDestroy()
    {
        m_Button_PvP = null;
        m_Button_GvG = null;
        m_SelectedEff = null;
    }

    void Start()
    {
        SetLocalize();
    }

    void SetLocalize()
    {
        UIHelper.SetLabelContent(m_LabelArena, 775, true);
        // PvP and GvG share text ID 776 and differ only by the flag.
        UIHelper.SetLabelContent(m_LabelPvP, 776, false);
        UIHelper.SetLabelContent(m_LabelGvG, 776, true);
    }

    public void PushBackBtn()
    {
        gameObject.SetActive(false);
    }

    public void PushBtn(GameObject objBtn)
    {
        GameObject lobbyScene = GameObject.Find("_LobbyScene");
        // Without _LobbyScene nothing happens and the popup stays open. A button that matches
        // neither field still closes it.
        if (lobbyScene != null)
        {
            if (m_Button_PvP == objBtn)
            {
                lobbyScene.SendMessage("PushPvpPrivateBtn");
            }
            else if (m_Button_GvG == objBtn)
            {
                lobbyScene.SendMessage("PushPvpTeamBtn");
            }

            gameObject.SetActive(false);
        }
    }
}
