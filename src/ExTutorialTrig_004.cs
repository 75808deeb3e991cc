/*
 * Runs an in-battle skill tutorial. Step1_Enter hides the option button and joystick and turns off
 * hero AI and swipe rush where they are in use, and Step1_Update waits two seconds. After that,
 * talks and panels alternate while the code presses the item skill button and the MP potion button
 * for the player. Talks and panels call back the named OnEndTalk_N and OnCloseTutorialUI_N
 * methods, which move Step2 through Step6 to End in order. End_Enter undoes the Step1 changes,
 * hides the tutorial UI, reports step 5 or runs the full skip, and disables the object;
 * m_OptionBtn is the one object carried from Step1 to End.
 */
using UnityEngine;

public class ExTutorialTrig_004 : _BaseTrig
{
    public enum eState
    {
        Sleep		= 0,
        Step1		= 1,
        Step2		= 2,
        Step3       = 3,
        Step4       = 4,
        Step5       = 5,
        Step6       = 6,
        End         = 7,
    }
    
    public eState m_InitState;
    public GameObject[] m_ActionTriggers;
    
    /// <summary>
    /// Held for End_Enter: GameObject.Find returns only active objects, so once Step1_Enter hides
    /// the button it could not be found by name again.
    /// </summary>
    private GameObject m_OptionBtn;
    
    public override void Init()
    {
        base.Init();
        
        RegistState((int)eState.Step1, new StateFunc.EnterFunc(Step1_Enter), new StateFunc.UpdateFunc(Step1_Update));
        RegistState((int)eState.Step2, new StateFunc.EnterFunc(Step2_Enter));
        RegistState((int)eState.Step3, new StateFunc.EnterFunc(Step3_Enter));
        RegistState((int)eState.Step4, new StateFunc.EnterFunc(Step4_Enter));
        RegistState((int)eState.Step5, new StateFunc.EnterFunc(Step5_Enter));
        RegistState((int)eState.Step6, new StateFunc.EnterFunc(Step6_Enter));
        RegistState((int)eState.End, new StateFunc.EnterFunc(End_Enter));
        
        ChangeState((int)m_InitState);
    }
    
    public override void OnAction()
    {
        ChangeState((int)eState.Step1);
    }
    
    public void OnSkip()
    {
        UIHelper.PopupUI_SmallSellEX2(
			new PopUpSmallSelEXUI.FuncLR( delegate()
			{
                SPlayerPrefs.SetInt("TutorialAllSkip", 1);
			    ChangeState((int)eState.End);
			}),
			new PopUpSmallSelEXUI.FuncLR( delegate()
			{
			    ChangeState((int)eState.End);
			}),
			null,
			5551, false, 5551, true, 301, true, 5552, false);  
    }    

    public void OnEndTalk_1()
    {
        ChangeState((int)eState.Step3);
    }
    
    public void OnCloseTutorialUI_1()
    {
        ChangeState((int)eState.Step4);
    }
    
    public void OnEndTalk_2()
    {
        ChangeState((int)eState.Step5);
    }
    
    public void OnCloseTutorialUI_2()
    {
        ChangeState((int)eState.Step6);
    }
    
    public void OnEndTalk_3()
    {
        ChangeState((int)eState.End);
    }
    
    public void Step1_Enter(StateParam param)
    {        
        // A missing option button returns here, before the AI, swipe and joystick changes, so
        // those are left as they were.
        GameObject go = GameObject.Find("Button_Option");
        if (go == null)
        {
            Debug.LogError("Not Found Button_Option");
            return;
        }
        
        m_OptionBtn = go;
        go.SetActive(false);
        
        // Hero AI is paused only while auto-play is on.
        if (UIManager.IsActiveAutoPlay() == true)
        {
            PlayHelper.GetMyHeroAiCtrl().SetAwake(false);
        }
        
        // Swipe rush is turned off only when the drag-rush option is above zero.
        if (OptionUI.GetDragRush() > 0)
        {
            _HeroCtrl heroCtrl = (_HeroCtrl)ObjectManager.m_MyHeroScript.GetCtrl();
            heroCtrl.SetEnableSwipeRush(false);
        }        
        
        // The joystick is looked for only when its parent panel exists and is active; a missing
        // child logs an error without undoing the earlier changes.
        GameObject analogJoystick = GameObject.Find("UI Root/Camera/Panel");
        if (analogJoystick != null && analogJoystick.activeSelf == true)
        {
            Transform joystickTrans = analogJoystick.transform.FindChild("AnalogJoystick");
            go = joystickTrans != null ? joystickTrans.gameObject : null;
            if (go != null)
            {
                go.SetActive(false);
            }
            else
            {
                Debug.LogError("Not Found AnalogJoystick");
            }
        }
    }
    
    /// <summary>
    /// For example, starting from zero at 0.02 seconds per frame, 100 updates reach 2 and start
    /// Step2.
    /// </summary>
    public void Step1_Update(float delta)
    {
        m_StateTimer += delta;
        if (m_StateTimer >= 2f)
        {
            ChangeState((int)eState.Step2);
        }
    }
    
    public void Step2_Enter(StateParam param)
    {
        // The skip button appears only after the two-second wait.
        UIManager.ShowCinemaSkipBtn(gameObject, "OnSkip");
        TutorialTalkUI talk = ExTutorialManager.ShowTalkUI(1f, 0, 20025, -1, -1);
        talk.SetEndHandler(gameObject, "OnEndTalk_1");
    }
    
    public void Step3_Enter(StateParam param)
    {
        // Tutorial : 이제 스킬을 사용하자.
        ExTutorialManager.ShowTutorialUI(10, gameObject, "OnCloseTutorialUI_1");
    }
    
    public void Step4_Enter(StateParam param)
    {
        // Presses the item skill button before the talk about it starts.
        UIManager.m_ItemSkillBtnScript.OnPressBtn();
        
        TutorialTalkUI talk = ExTutorialManager.ShowTalkUI(3f, 0, 20026, 20027, -1);
        talk.SetEndHandler(gameObject, "OnEndTalk_2");
    }
    
    public void Step5_Enter(StateParam param)
    {
        // Tutorial : 전투에서 패배하면, 튜토리얼로 돌아오거나 '대원 관리'에서 성장할 수 있어.
        ExTutorialManager.ShowTutorialUI(11, gameObject, "OnCloseTutorialUI_2");        
    }
    
    public void Step6_Enter(StateParam param)
    {
        // The MP potion press goes by message to the button object.
        UIManager.m_MpPotionBtn.SendMessage("OnPressBtn");
        
        TutorialTalkUI talk = ExTutorialManager.ShowTalkUI(3f, 0, 20028, 20029, -1);
        talk.SetEndHandler(gameObject, "OnEndTalk_3");
    }
    
    /// <summary>
    /// Each restore reads its condition again at this point rather than recalling what Step1_Enter
    /// did, so a setting changed during the tutorial decides what gets restored. m_OptionBtn is
    /// null if Step1_Enter never ran or did not find the button, and is then left alone.
    /// </summary>
    public void End_Enter(StateParam param)
    {
        if (m_OptionBtn != null)
        {
            m_OptionBtn.SetActive(true);
        }
        
        if (UIManager.IsActiveAutoPlay() == true)
        {
            PlayHelper.GetMyHeroAiCtrl().SetAwake(true);
        }
        
        if (OptionUI.GetDragRush() > 0)
        {
            _HeroCtrl heroCtrl = (_HeroCtrl)ObjectManager.m_MyHeroScript.GetCtrl();
            heroCtrl.SetEnableSwipeRush(true);
        }
        
        GameObject go = null;
        // The joystick is shown again only under the same conditions under which Step1_Enter
        // looked for it.
        GameObject analogJoystick = GameObject.Find("UI Root/Camera/Panel");
        if (analogJoystick != null && analogJoystick.activeSelf == true)
        {
            Transform joystickTrans = analogJoystick.transform.FindChild("AnalogJoystick");
            go = joystickTrans != null ? joystickTrans.gameObject : null;
            if (go != null)
            {
                go.SetActive(true);
            }
            else
            {
                Debug.LogError("Not Found AnalogJoystick");
            }
        }
        
        UIManager.m_CinemaSkipBtn.SetActive(false);
        
        ExTutorialManager.HideAllUIs();
        
        // Reports step 5 unless TutorialAllSkip was set by OnSkip's first choice, in which case
        // the full skip runs instead.
        if (SPlayerPrefs.GetInt("TutorialAllSkip") == 0)
            HttpSendHelper.Instance.SendMsg_TutorialStep(5);
        else
            ExTutorialManager.TutorialAllSkip();
        
        gameObject.SetActive(false);
    }
}
