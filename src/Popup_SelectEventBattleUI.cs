/*
 * Offers a choice among the lobby's event battles. While the popup is enabled, an effect is
 * attached to the object named SubMenu_Button_SpecialDungeon. Start shows or hides the PosAdvent
 * button from GeneralDefine.m_UsePosAdvent. PushBtn maps the pressed button to a method name,
 * sends it by SendMessage to the _LobbyScene object and then hides the popup.
 */
using UnityEngine;

public class Popup_SelectEventBattleUI : MonoBehaviour
{	
    public GameObject m_Button_AdventQuest;
    public GameObject m_Button_DailyDungeon;
    public GameObject m_Button_InfinityTower;
    public GameObject m_Button_PosAdvent;

    public UILabel m_LabelDailyDungeon;
    public UILabel m_LabelInfinityDungeon;
    public UILabel m_LabelAdventDungeon;
    public UILabel m_LabelPosAdvent;

    GameObject m_SelectedEff;

    void Awake()
    {
        UIHelper.ResetUILabelContent(m_LabelDailyDungeon);
        UIHelper.ResetUILabelContent(m_LabelInfinityDungeon);
        UIHelper.ResetUILabelContent(m_LabelAdventDungeon);
        UIHelper.ResetUILabelContent(m_LabelPosAdvent);
    }

    void OnEnable()
    {
        GameObject focusTrm = GameObject.Find("SubMenu_Button_SpecialDungeon");
        if(focusTrm != null)
        {
            // The effect is parented to the menu button with a zero local position; if that button
            // is not found, no effect is created.
            m_SelectedEff = FxManager.PlayEff2D(22, 0f);
            m_SelectedEff.transform.parent = focusTrm.transform;
            m_SelectedEff.transform.localPosition = new Vector3(0f, 0f, 0f);
        }
    }

    void OnDisable()
    {
        // An active effect is hidden and its reference dropped, so each enable creates its own
        // effect.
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
        m_Button_AdventQuest = null;
        m_Button_DailyDungeon = null;
        m_Button_InfinityTower = null;
        m_Button_PosAdvent = null;

        m_LabelDailyDungeon = null;
        m_LabelInfinityDungeon = null;
        m_LabelAdventDungeon = null;
        m_LabelPosAdvent = null;

        m_SelectedEff = null;
    }

    void Start()
    {
        SetLocalize();

        // Posadvent 사용 유무
        if( GeneralDefine.m_UsePosAdvent )
        {
            m_Button_PosAdvent.SetActive(true);
        }
        else
        {
            m_Button_PosAdvent.SetActive(false);
        }
    }

    void SetLocalize()
    {
        UIHelper.SetLabelContent(m_LabelDailyDungeon, 740, false);
        UIHelper.SetLabelContent(m_LabelInfinityDungeon, 709, true);
        UIHelper.SetLabelContent(m_LabelAdventDungeon, 737, false);
        // Only the infinity dungeon label passes true.
        UIHelper.SetLabelContent(m_LabelPosAdvent, 5489, false);
    }

    public void PushBackBtn()
    {
        gameObject.SetActive(false);
    }

    public void PushBtn( GameObject objBtn )
    {
        GameObject lobbyScene = GameObject.Find("_LobbyScene");
        // Without _LobbyScene nothing is sent and the popup stays open.
        if (lobbyScene != null)
        {
            // Buttons are matched by reference against the assigned fields, and the first match
            // wins. An unmatched object sends nothing, but the popup still closes.
            if (m_Button_AdventQuest == objBtn)
            {
                lobbyScene.SendMessage("PushAdventQuestList");
            }
            else if (m_Button_DailyDungeon == objBtn)
            {
                lobbyScene.SendMessage("PushDailyDungeonBtn");
            }
            else if (m_Button_InfinityTower == objBtn)
            {
                lobbyScene.SendMessage("PushInfinityTowerBtn");
            }
            else if (m_Button_PosAdvent == objBtn)
            {
                lobbyScene.SendMessage("PushPosAdventBtn");
            }

            gameObject.SetActive(false);
        }
    }
}
