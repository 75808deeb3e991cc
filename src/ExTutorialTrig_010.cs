/*
 * Waits until the lobby has no popup open, then guides a gacha draw through a chain of registered
 * states. Steps 4 to 6 use PlayerDataManager.GetActiveJobT() as an index into EnumDefine tables
 * for the shop scroll, the overlay button position and the shop id sent to the server. Step1 and
 * Step6 poll the lobby in update functions, and the rest advance through talk and overlay
 * callbacks. There is no skip button, and End presses OK on the parts result popup before hiding
 * the tutorial UIs.
 */
using UnityEngine;

public class ExTutorialTrig_010 : _BaseTrig
{
    public enum eState
    {
        Sleep = 0,
        Step1 = 1,
        Step2 = 2,
        Step3 = 3,
        Step4 = 4,
        Step5 = 5,
        Step6 = 6,
        Step7 = 7,
        End = 8,
    }


    public eState m_InitState = eState.Sleep;
    public GameObject[] m_ActionTriggers;


    public override void Init()
    {
        base.Init();

        this.RegistState((int)eState.Step1, new StateFunc.EnterFunc(Step1_Enter), new StateFunc.UpdateFunc(Step1_Update), null);
        this.RegistState((int)eState.Step2, new StateFunc.EnterFunc(Step2_Enter), null, null);
        this.RegistState((int)eState.Step3, new StateFunc.EnterFunc(Step3_Enter), null, null);
        this.RegistState((int)eState.Step4, new StateFunc.EnterFunc(Step4_Enter), null, null);
        this.RegistState((int)eState.Step5, new StateFunc.EnterFunc(Step5_Enter), null, null);
        // Step6 also gets an update function, so the trigger can wait for the parts result popup
        // to open.
        this.RegistState((int)eState.Step6, new StateFunc.EnterFunc(Step6_Enter), new StateFunc.UpdateFunc(Step6_Update), null);
        this.RegistState((int)eState.Step7, new StateFunc.EnterFunc(Step7_Enter), null, null);
        this.RegistState((int)eState.End, new StateFunc.EnterFunc(End_Enter), null, null);

        this.ChangeState((int)m_InitState);       // 강제 전환
    }

    // 액션
    public override void OnAction()
    {
        this.ChangeState((int)eState.Step1);
    }

    //------------------------------------------------------
    // Event Method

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

    public void OnCloseTutorialUI_3()
    {
        ChangeState((int)eState.End);
    }

    //------------------------------------------------------
    // State(step) Method

    public void Step1_Enter(StateParam param)
    {
    }

    public void Step1_Update(float delta)
    {
        // Polled in Step1; Step2 starts once IsOpenLobbyPopupUI returns false.
        bool bLobbyPopupUIOpen = ExTutorialManager.GetLobbyScene().IsOpenLobbyPopupUI();

        if (bLobbyPopupUIOpen == false)
            ChangeState((int)eState.Step2);
    }

    public void Step2_Enter(StateParam param)
    {
        TutorialTalkUI talkUI = ExTutorialManager.ShowTalkUI(1f, 0, 20075, -1, -1);    // Text Start
        talkUI.SetEndHandler(this.gameObject, "OnEndTalk_1");           // 말이 끝나면 호출되는 핸들러 등록
    }

    public void Step3_Enter(StateParam param)
    {
        ExTutorialManager.ShowTutorialUI(31, this.gameObject, "OnCloseTutorialUI_1");       // 1회 뽑기 버튼
    }

    public void Step4_Enter(StateParam param)
    {
        LobbyScene scene = ExTutorialManager.GetLobbyScene();
        scene.PushGachaBtnKind("PushRarePartsBtn");

        GameObject gachaObj = scene.GetGachaUI();
        // If the gacha UI or its component is missing, the step stops before scrolling and
        // talking, so OnEndTalk_2 is never set and the run waits at Step4.
        if (gachaObj == null)
        {
            Debug.LogError("GachaObj is null");
            return;
        }

        GachaUI gacha = gachaObj.GetComponent<GachaUI>();
        if (gacha == null)
        {
            Debug.LogError("GachaUI is null");
            return;
        }


        EnumDefine.JobT jobt = PlayerDataManager.GetActiveJobT();
       
        // The (int)jobt index needs an entry in m_JobTutorialRewardShopViewX for every JobT value
        // the player can have.
        gacha.ScrollToX(EnumDefine.m_JobTutorialRewardShopViewX[(int)jobt]);     // 젬 뽑기로 이동

        // 말
        TutorialTalkUI talkUI = ExTutorialManager.ShowTalkUI(1f, 0, 20076, 20077, 20078);    // Text Start
        talkUI.SetEndHandler(this.gameObject, "OnEndTalk_2");           // 말이 끝나면 호출되는 핸들러 등록
    }

    public void Step5_Enter(StateParam param)
    {
        ExTutorialManager.ShowTutorialUI(32, this.gameObject, "OnCloseTutorialUI_2");       // 뽑기 Pannel 가리기

        // GetCurUI is read right after ShowTutorialUI(32, ...), and the x shift is applied to that
        // overlay's m_ScreenBtn.
        GameObject curUIObj = ExTutorialManager.GetCurUI();
        ExTutorialUI curTutUI = curUIObj.GetComponent<ExTutorialUI>();
        EnumDefine.JobT jobt = PlayerDataManager.GetActiveJobT();
        
        Vector3 pos = curTutUI.m_ScreenBtn.transform.localPosition;
        pos.x = EnumDefine.m_JobTutorialRewardGachaBtnX[(int)jobt];
        // localPosition returns a Vector3 copy, so x is changed on the copy and the whole vector
        // is written back; changing pos.x alone would not move the button.
        curTutUI.m_ScreenBtn.transform.localPosition = pos;     // 뽑기 버튼 x 위치 이동
    }

    public void Step6_Enter(StateParam param)
    {
        SDebug.Log("Tutorial Reward Get");

        EnumDefine.JobT jobid = PlayerDataManager.GetActiveJobT();
        // The shop request and step 11 are sent once on entry; Step6_Update then waits for the
        // parts result popup rather than for a callback.
        HttpSendHelper.Instance.SendMsg_Shop(EnumDefine.ShopT.Gacha, EnumDefine.m_JobWpShopIds[(int)jobid], jobid, 0, true);     // 보상 받기 - Gacha
        HttpSendHelper.Instance.SendMsg_TutorialStep(11);
    }

    public void Step6_Update(float delta)
    {
        bool bPartsResultUIOpen = ExTutorialManager.GetLobbyScene().IsOpenPartsResultUI();
        
        // Step7 begins on the first update in which the parts result popup reports open.
        if(bPartsResultUIOpen == true)
            ChangeState((int)eState.Step7);
    }

    public void Step7_Enter(StateParam param)
    {
        ExTutorialManager.ShowTutorialUI(35, this.gameObject, "OnCloseTutorialUI_3");       // 화살표
        GameObject curUIObj = ExTutorialManager.GetCurUI();
        curUIObj.SendMessage("SetBtnAtiveTimer", 3.0f);
    }

    public void End_Enter(StateParam param)
    {
        // End is reached only through OnCloseTutorialUI_3. It presses OK on the lobby's parts
        // result popup before hiding the tutorial UIs and deactivating this object.
        ExTutorialManager.GetLobbyScene().GetPopUpPartsResultUI().SendMessage("PushOKBtn");        // 확인 누르기
        ExTutorialManager.HideAllUIs();

        this.gameObject.SetActive(false);
    }
}
