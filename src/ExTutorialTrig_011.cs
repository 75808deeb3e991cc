/*
 * Runs a short in-battle tutorial as a state machine built on _BaseTrig. OnAction enters Step1,
 * which hides the option button and the analog joystick, pauses the hero AI when auto play is on,
 * and turns off swipe rush. After 0.1 s, Step2 shows the skip button and a talk. The talk's end
 * handler opens tutorial UI 21 in Step3, and either closing that UI or answering the skip popup
 * reaches End. End_Enter reverses each change Step1 made, clears the tutorial UIs, reports step 12
 * or runs the full skip, and then deactivates the trigger.
 */
using UnityEngine;

public class ExTutorialTrig_011 : _BaseTrig
{
    public enum eState
    {
        Sleep = 0,
        Step1 = 1,
        Step2 = 2,
        Step3 = 3,
        End = 4,
    }

    /// <summary>
    /// Init passes this value to ChangeState, so the trigger starts here. Sleep has no registered
    /// handler, so with the default value nothing runs until OnAction.
    /// </summary>
    public eState                   m_InitState         = eState.Sleep;
    public GameObject[]             m_ActionTriggers;

    /// <summary>
    /// Kept by Step1_Enter so End_Enter can show the same button again. It stays null if the lookup
    /// failed, and End_Enter then skips it.
    /// </summary>
    GameObject                      m_OptionBtn;

    //--------------------------------------
    public ExTutorialTrig_011()
    {
    }

    public override void Init()
    {
        base.Init();

        RegistState((int)eState.Step1, Step1_Enter, Step1_Update);
        RegistState((int)eState.Step2, Step2_Enter);
        RegistState((int)eState.Step3, Step3_Enter);
        RegistState((int)eState.End, End_Enter);

        ChangeState((int)m_InitState);
    }

    public override void OnAction()
    {
        ChangeState((int)eState.Step1);
    }

    public void OnSkip()
    {
        // Both answers end the tutorial. Only the first also stores TutorialAllSkip = 1, which
        // End_Enter reads to call TutorialAllSkip instead of reporting step 12.
        UIHelper.PopupUI_SmallSellEX2(() =>
        {
            // 전체 튜토리얼 SKIP
            SPlayerPrefs.SetInt("TutorialAllSkip", 1);
            ChangeState((int)eState.End);
        },
        () =>
        {
            ChangeState((int)eState.End);
        });
    }

    public void OnEndTalk_1()
    {
        ChangeState((int)eState.Step3);
    }

    public void OnCloseTutorialUI_1()
    {
        // The state changes to End before the auto play check. When auto play is off, OnPressBtn
        // is sent to the auto play button.
        ChangeState((int)eState.End);

        if (UIManager.IsActiveAutoPlay() == false)
            UIManager.m_AutoPlayBtn.SendMessage("OnPressBtn");
    }

    //--------------------------------------
    public void Step1_Enter(StateParam param)
    {
        GameObject obj = GameObject.Find("Button_Option");
        // Without the option button, the method returns before any other change, so AI, swipe rush
        // and joystick stay as they were.
        if (obj == null)
        {
            Debug.LogError("Not Found Button_Option");
            return;
        }

        m_OptionBtn = obj;
        obj.SetActive(false);

        // 자동전투가 켜져 있는 경우 끄기
        if (UIManager.IsActiveAutoPlay())
        {
            PlayHelper.GetMyHeroAiCtrl().SetAwake(false);
        }

        // 왼쪽 영역 드래그 처리
        if (OptionUI.GetDragRush() > 0)
        {
            _HeroCtrl heroCtrl = ObjectManager.m_MyHeroScript.GetCtrl() as _HeroCtrl;
            heroCtrl.SetEnableSwipeRush(false);
        }

        // 아날로그 조이스틱 체크
        GameObject root = GameObject.Find("UI Root/Camera/Panel");
        if (root != null && root.activeSelf)
        {
            Transform joystick = root.transform.FindChild("AnalogJoystick");
            obj = joystick != null ? joystick.gameObject : null;
            if (obj != null)
            {
                obj.SetActive(false);
            }
            else
            {
                Debug.LogError("Not Found AnalogJoystick");
            }
        }
    }

    public void Step1_Update(float delta)
    {
        // Example: if the timer starts at 0 and frames arrive at 60 per second (delta about
        // 0.0167), the sum reaches 0.1 on about the sixth frame.
        m_StateTimer += delta;
        if (m_StateTimer >= 0.1f)
        {
            ChangeState((int)eState.Step2);
        }
    }

    public void Step2_Enter(StateParam param)
    {
        UIManager.ShowCinemaSkipBtn(gameObject, "OnSkip");

        TutorialTalkUI talkUI = ExTutorialManager.ShowTalkUI(3.0f, 0, 20056, 20057, -1);
        // The handler is given as a method name on this gameObject, so renaming OnEndTalk_1 breaks
        // the step chain without a compile error.
        talkUI.SetEndHandler(gameObject, "OnEndTalk_1");
    }

    public void Step3_Enter(StateParam param)
    {
        ExTutorialManager.ShowTutorialUI(21, gameObject, "OnCloseTutorialUI_1");
    }

    public void End_Enter(StateParam param)
    {
        // Null when Step1_Enter found no option button.
        if (m_OptionBtn != null)
        {
            m_OptionBtn.SetActive(true);
        }

        // 아이템 사용을 위해서 자동전투를 다시 켠다
        if (UIManager.IsActiveAutoPlay())
            PlayHelper.GetMyHeroAiCtrl().SetAwake(true);

        // 왼쪽 드래그 영역 처리
        if (OptionUI.GetDragRush() > 0)
        {
            // Mirrors Step1_Enter: swipe rush is turned back on only under the same GetDragRush()
            // > 0 condition that turned it off.
            _HeroCtrl heroCtrl = ObjectManager.m_MyHeroScript.GetCtrl() as _HeroCtrl;
            heroCtrl.SetEnableSwipeRush(true);
        }

        // 아날로그 조이스틱 체크
        GameObject analog = null;
        GameObject root = GameObject.Find("UI Root/Camera/Panel");
        if (root != null && root.activeSelf)
        {
            Transform joystick = root.transform.FindChild("AnalogJoystick");
            analog = joystick != null ? joystick.gameObject : null;
            if (analog != null)
                analog.SetActive(true);
            else
                Debug.LogError("Not Found AnalogJoystick");

        }

        UIManager.m_CinemaSkipBtn.SetActive(false);
        ExTutorialManager.HideAllUIs();

        // 자동 튜토리얼과 합친다
        if (SPlayerPrefs.GetInt("TutorialAllSkip") == 0)
            HttpSendHelper.Instance.SendMsg_TutorialStep(12);
        else
            ExTutorialManager.TutorialAllSkip();

        // Deactivation comes last so every cleanup call above runs first.
        gameObject.SetActive(false);
    }
}
