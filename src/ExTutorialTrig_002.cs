/*
 * Runs a short tutorial on the result screen: Step1_Enter finds GameScene_Result under _GameScene,
 * keeps it in m_GameSceneResult and reports step 3, and Step1_Update polls it until the result UI
 * is open. A talk then leads through OnEndTalk_1 to a tutorial panel, whose close handler moves to
 * Step4, which presses the result UI's exit button. There is no skip or End state, and Step4 is
 * the last step.
 */
using UnityEngine;

public class ExTutorialTrig_002 : _BaseTrig
{
    public enum eState
    {
        Sleep		= 0,
        Step1		= 1,
        Step2		= 2,
        Step3       = 3,
        Step4       = 4,
    }
    
    public eState m_InitState;
    public GameObject[] m_ActionTriggers;
    
    /// <summary>
    /// Set in Step1_Enter and read by Step1_Update and Step4_Enter, so both depend on Step1 having
    /// run and found the component.
    /// </summary>
    private GameScene_Result m_GameSceneResult;
    
    public override void Init()
    {		
        base.Init();
        
        RegistState((int)eState.Step1, new StateFunc.EnterFunc(Step1_Enter), new StateFunc.UpdateFunc(Step1_Update));
        RegistState((int)eState.Step2, new StateFunc.EnterFunc(Step2_Enter), new StateFunc.UpdateFunc(Step2_Update));
        RegistState((int)eState.Step3, new StateFunc.EnterFunc(Step3_Enter), new StateFunc.UpdateFunc(Step3_Update));
        RegistState((int)eState.Step4, new StateFunc.EnterFunc(Step4_Enter), new StateFunc.UpdateFunc(Step4_Update));
        
        ChangeState((int)m_InitState);
    }
    
    public override void OnAction()
    {
        ChangeState ((int)eState.Step1);
    }
    
    public void OnEndTalk_1()
    {
        ChangeState((int)eState.Step3);
    } 

    // 성장을 통해 스킬을 얻을 수 있다! 파일럿을 눌러 성장해보자.
    public void OnCloseTutorialUI_1()
    {
        ChangeState((int)eState.Step4);
    }
    
    public void Step1_Enter(StateParam param)
    {
        GameObject gameScene = GameObject.Find("_GameScene");
        // Each lookup stage stops at null, so a missing _GameScene and a missing child both end in
        // the single log below.
        Transform resultTrans = gameScene != null ? gameScene.transform.FindChild("_GameScene_Result") : null;
        GameObject go = resultTrans != null ? resultTrans.gameObject : null;
        if (go == null)
        {
            Debug.LogError("Not Found _GameScene_Result");
            return;
        }
        
        m_GameSceneResult = go.GetComponent<GameScene_Result>();
        if (m_GameSceneResult == null)
        {
            Debug.LogError("Not Found GameSceneResult");
            return;
        }
        
        // [newbie]5-2. 첫 플레이 종료 후에 마을주민과의 대화씬, 튜토리얼 정지.
        HttpSendHelper.Instance.SendMsg_TutorialStep(3);
    }
    
    /// <summary>
    /// Polls each frame; the talk in Step2 appears only after the result UI opens.
    /// </summary>
    public void Step1_Update(float delta)
    {
        if (m_GameSceneResult.IsOpenResultUI() == true)
        {
            ChangeState((int)eState.Step2);
        }
    }
    
    public void Step2_Enter(StateParam param)
    {
        TutorialTalkUI talk = ExTutorialManager.ShowTalkUI(1f, 0, 20018, -1, -1);
        talk.SetEndHandler(gameObject, "OnEndTalk_1");
    }
    
    public void Step2_Update(float delta)
    {        
    }

    public void Step3_Enter(StateParam param)
    {
        // Tutorial : 성장을 통해 스킬을 얻을 수 있다! 파일럿을 눌러 성장해보자.
        ExTutorialManager.ShowTutorialUI(5, gameObject, "OnCloseTutorialUI_1");
    }
    
    public void Step3_Update(float delta)
    {        
    }

    public void Step4_Enter(StateParam param)
    {
        // If there is no result UI, the exit button is not pressed and the tutorial stays in
        // Step4.
        ResultUI resultUI = m_GameSceneResult.GetResultUI();
        if (resultUI == null)
        {
            Debug.LogError("Not Found ResultUI");
            return;
        }
        
        resultUI.PushExitBtn();
    }
    
    public void Step4_Update(float delta)
    {        
    }
}
