/*
 * Plays an opening cutscene as a timed state machine. Init registers an enter and an update
 * handler for each eState value, then enters m_InitState. Each update adds delta to m_StateTimer
 * and, past a fixed threshold, calls ChangeState with the next state named in the code, so the run
 * goes Start, Intro1 to Intro3, Text1 to Text3, and on to Intro10. The states share the screen
 * cover m_ScreenBG, camera clips sent as messages to the main camera, and the first entry of
 * ObjectManager.m_Monsters, which Intro1 treats as the boss and which later states index directly.
 * The last state removes that monster, restores the UI hidden in Intro1, enables zone 1 and
 * deactivates the trigger's GameObject.
 */
using UnityEngine;

/// <summary>
/// Opening tutorial script: fades, camera shots, captions, boss reveal and boss removal, then hands
/// control to the player and enables zone 1.
/// </summary>
public class TutorialTrig_001 : _BaseTrig
{
    /// <summary>
    /// Each handler names its successor explicitly, so the order of these values does not set the
    /// flow. m_InitState can skip ahead, though. Starting at Intro4 or later bypasses Intro1's boss
    /// setup while still indexing m_Monsters[0].
    /// </summary>
    public enum eState
    {
        Start,
        Intro1,
        Intro2,
        Intro3,
        Text1,
        Text2,
        Text3,
        Intro4,
        Intro5,
        Text4,
        Intro6,
        Intro7,
        Text5,
        Text6,
        Intro8,
        Intro9,
        Intro10,
    }

    // Data //

    public TutorialTrig_001.eState m_InitState = TutorialTrig_001.eState.Start;
    /// <summary>
    /// Assigned only in Intro1_Update and cleared in Init. Later states reach the boss again
    /// through m_Monsters[0] rather than through this field.
    /// </summary>
    protected _BaseMonster m_BossMonster = null;

    /// <summary>
    /// Returns true for this trigger.
    /// </summary>
    public override bool IsPreOrderTrig()
    {
        return true;
    }

    /// <summary>
    /// All 17 states are registered before ChangeState runs, because entering m_InitState needs its
    /// handlers in place.
    /// </summary>
    public override void Init()
    {
        base.Init();
        
        this.RegistState(( int )TutorialTrig_001.eState.Start, new StateFunc.EnterFunc(Start_Enter), new StateFunc.UpdateFunc(Start_Update), null);
        this.RegistState(( int )TutorialTrig_001.eState.Intro1, new StateFunc.EnterFunc(Intro1_Enter), new StateFunc.UpdateFunc(Intro1_Update), null);
        this.RegistState(( int )TutorialTrig_001.eState.Intro2, new StateFunc.EnterFunc(Intro2_Enter), new StateFunc.UpdateFunc(Intro2_Update), null);
        this.RegistState(( int )TutorialTrig_001.eState.Intro3, new StateFunc.EnterFunc(Intro3_Enter), new StateFunc.UpdateFunc(Intro3_Update), null);
        this.RegistState(( int )TutorialTrig_001.eState.Text1, new StateFunc.EnterFunc(Text1_Enter), new StateFunc.UpdateFunc(Text1_Update), null);
        this.RegistState(( int )TutorialTrig_001.eState.Text2, new StateFunc.EnterFunc(Text2_Enter), new StateFunc.UpdateFunc(Text2_Update), null);
        this.RegistState(( int )TutorialTrig_001.eState.Text3, new StateFunc.EnterFunc(Text3_Enter), new StateFunc.UpdateFunc(Text3_Update), null);
        this.RegistState(( int )TutorialTrig_001.eState.Intro4, new StateFunc.EnterFunc(Intro4_Enter), new StateFunc.UpdateFunc(Intro4_Update), null);
        this.RegistState(( int )TutorialTrig_001.eState.Intro5, new StateFunc.EnterFunc(Intro5_Enter), new StateFunc.UpdateFunc(Intro5_Update), null);
        this.RegistState(( int )TutorialTrig_001.eState.Text4, new StateFunc.EnterFunc(Text4_Enter), new StateFunc.UpdateFunc(Text4_Update), null);
        this.RegistState(( int )TutorialTrig_001.eState.Intro6, new StateFunc.EnterFunc(Intro6_Enter), new StateFunc.UpdateFunc(Intro6_Update), null);
        this.RegistState(( int )TutorialTrig_001.eState.Intro7, new StateFunc.EnterFunc(Intro7_Enter), new StateFunc.UpdateFunc(Intro7_Update), null);
        this.RegistState(( int )TutorialTrig_001.eState.Text5, new StateFunc.EnterFunc(Text5_Enter), new StateFunc.UpdateFunc(Text5_Update), null);
        this.RegistState(( int )TutorialTrig_001.eState.Text6, new StateFunc.EnterFunc(Text6_Enter), new StateFunc.UpdateFunc(Text6_Update), null);
        this.RegistState(( int )TutorialTrig_001.eState.Intro8, new StateFunc.EnterFunc(Intro8_Enter), new StateFunc.UpdateFunc(Intro8_Update), null);
        this.RegistState(( int )TutorialTrig_001.eState.Intro9, new StateFunc.EnterFunc(Intro9_Enter), new StateFunc.UpdateFunc(Intro9_Update), null);
        this.RegistState(( int )TutorialTrig_001.eState.Intro10, new StateFunc.EnterFunc(Intro10_Enter), new StateFunc.UpdateFunc(Intro10_Update), null);

        // Intro1_Update searches for the boss only while this is null. Clearing it here makes a
        // repeated Init look the boss up again.
        this.m_BossMonster = null;

        this.ChangeState((int)m_InitState);

    }

    /// <summary>
    /// Empty, because the script starts by itself from m_InitState in Init.
    /// </summary>
    public override void OnAction()
    {
        
    }

    public void Start_Enter(StateParam param)
    {
        // The cover is activated before its alpha tween starts. Start, Intro3 and Intro8 all do
        // this, and nothing in this file deactivates it.
        PlayHelper.GetGameScene().m_ScreenBG.gameObject.SetActive(true);
        // Fades the screen cover from 1 to 0 in 2 seconds to reveal the scene.
        TweenHelper.PlayAlpha(PlayHelper.GetGameScene().m_ScreenBG, true, 2.0f, 1.0f, 0.0f);
        
        SndManager.StopBGM();
        // m_SndOff is set true here and cleared in Intro2_Enter.
        GeneralDefine.m_SndOff = true;
    }

    public void Start_Update(float delta)
    {
        this.m_StateTimer += delta;

        // Start leaves after a tenth of a second without waiting for the 2-second fade, so the
        // fade is still running when Intro1 begins.
        if (this.m_StateTimer >= 0.1f)
        {
            this.ChangeState(( int )TutorialTrig_001.eState.Intro1);
            return;
        }
    }

    public void Intro1_Enter(StateParam param)
    {
        // BGM 86 starts in Intro1 while m_SndOff is still true. The flag stays set until
        // Intro2_Enter.
        SndManager.PlayBGM(86);

        // The hero stays without collision movement for the whole script; nothing in this file
        // turns it back on.
        m_MyHero.SetCollisionMove(false);
        
        // The hand-held shake and the first cinema clip play together. Intro2 stops the shake and
        // switches clips.
        ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_HandHeld_001");
        ObjectManager.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_Cinema_001");
        
        ObjectManager.m_MyHeroScript.ChangeState(NorHeroState.Show);

        // Control pad, top UI and monster guide stay hidden until Intro10 restores them.
        UIHelper.SetActiveControlPad(false);
        UIHelper.SetActiveGameTopUIs(false);
        GuideMonPosUI.SetHideMonGuidePos(true);
        
        // With auto play on, the hero's AI is put to sleep so it stays out of the cutscene.
        if (UIManager.IsActiveAutoPlay())
        {
            PlayHelper.GetMyHeroAiCtrl().SetAwake(false);
        }
        
        // The logo is found by its path under the UI root and shown. Nothing in this file hides it
        // again.
        GameObject logoObj = GameObject.Find("UI Root/Camera/Anchor(Center)").transform.FindChild("Logo_Jalvaza").gameObject;
        logoObj.SetActive(true);
    }

    public void Intro1_Update(float delta)
    {
        // The boss is looked up each frame until a monster exists, then kept; its HP bar is hidden
        // and its AI put to sleep.
        if (this.m_BossMonster == null)
        {
            if (ObjectManager.m_Monsters.Count > 0)
            {
                // Only the first monster in the list is taken. With several monsters, this is the
                // one all later states use.
                this.m_BossMonster = ObjectManager.m_Monsters[0].GetComponent<_BaseMonster>();
                this.m_BossMonster.SetActiveHpBar(false);
                this.m_BossMonster.ChangeState(MonsterState.Show);
                // Its AI is put to sleep so the boss stays passive. This file never wakes it;
                // Intro10 removes it instead.
                this.m_BossMonster.GetCtrl().SetAwake(false);
            }
        }

        this.m_StateTimer += delta;

        // Stays 5 seconds whether or not the boss has been found.
        if (this.m_StateTimer >= 5.0f)
        {
            this.ChangeState(( int )TutorialTrig_001.eState.Intro2);
            return;
        }
    }

    public void Intro2_Enter(StateParam param)
    {
        GeneralDefine.m_SndOff = false;

        ObjectManager.m_MainCamObj.SendMessage("StopShakeAni");
        // Intro2 holds this clip for 10 seconds.
        ObjectManager.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_Cinema_002");
    }

    public void Intro2_Update(float delta)
    {
        this.m_StateTimer += delta;

        if (this.m_StateTimer >= 10.0f)
        {
            this.ChangeState(( int )TutorialTrig_001.eState.Intro3);
            return;
        }
    }

    public void Intro3_Enter(StateParam param)
    {
        PlayHelper.GetGameScene().m_ScreenBG.gameObject.SetActive(true);
        // Intro3 repeats the same 2-second fade from full cover to clear, as in Start_Enter.
        TweenHelper.PlayAlpha(PlayHelper.GetGameScene().m_ScreenBG, true, 2.0f, 1.0f, 0.0f);
        
        ObjectManager.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_Cinema_003");
    }

    public void Intro3_Update(float delta)
    {
        this.m_StateTimer += delta;

        if (this.m_StateTimer >= 8.0f)
        {
            this.ChangeState(( int )TutorialTrig_001.eState.Text1);
            return;
        }
    }

    public void Text1_Enter(StateParam param)
    {
        // Each caption shows for 5 seconds, while the state waits longer, 8 seconds here, leaving
        // a gap before the next.
        UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.BOTTOM2, 10000, 5.0f);
    }

    public void Text1_Update(float delta)
    {
        this.m_StateTimer += delta;

        if (this.m_StateTimer >= 8.0f)
        {
            this.ChangeState(( int )TutorialTrig_001.eState.Text2);
            return;
        }
    }

    public void Text2_Enter(StateParam param)
    {
        // Text2 uses the same 5-second caption and 8-second wait as Text1, leaving a 3-second gap.
        UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.BOTTOM2, 10001, 5.0f);
    }

    public void Text2_Update(float delta)
    {
        this.m_StateTimer += delta;

        if (this.m_StateTimer >= 8.0f)
        {
            this.ChangeState(( int )TutorialTrig_001.eState.Text3);
            return;
        }
    }

    public void Text3_Enter(StateParam param)
    {
        UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.BOTTOM2, 10002, 5.0f);
    }

    public void Text3_Update(float delta)
    {
        this.m_StateTimer += delta;

        // Text3 waits exactly as long as its caption shows, so no gap follows it before Intro4's
        // flash.
        if (this.m_StateTimer >= 5.0f)
        {
            this.ChangeState(( int )TutorialTrig_001.eState.Intro4);
            return;
        }
    }

    public void Intro4_Enter(StateParam param)
    {
        // Intro4 to Intro7 each open with this flash and sound 35, while the camera target
        // switches between m_Monsters[0] and the hero.
        FxManager.PlayFlashEff();
        SndManager.PlaySnd(35);

        // Later states use m_Monsters[0] directly, so at least one monster must exist by now.
        PlayHelper.SetCameraChaseTarget(ObjectManager.m_Monsters[0]);

        ObjectManager.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_Cinema_004");

        // Sound 72 is played on the monster's GameObject, not globally.
        SndManager.PlaySnd(72, ObjectManager.m_Monsters[0].gameObject);
    }

    public void Intro4_Update(float delta)
    {
        this.m_StateTimer += delta;

        if (this.m_StateTimer >= 1.5f)
        {
            this.ChangeState(( int )TutorialTrig_001.eState.Intro5);
            return;
        }
    }

    public void Intro5_Enter(StateParam param)
    {
        FxManager.PlayFlashEff();
        SndManager.PlaySnd(35);

        // Intro5 returns the camera to the hero and reuses the third cinema clip.
        PlayHelper.SetCameraChaseTarget(ObjectManager.m_MyHero);

        ObjectManager.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_Cinema_003");
    }

    public void Intro5_Update(float delta)
    {
        this.m_StateTimer += delta;

        if (this.m_StateTimer >= 3.0f)
        {
            this.ChangeState(( int )TutorialTrig_001.eState.Text4);
            return;
        }
    }

    public void Text4_Enter(StateParam param)
    {
        // The caption shows for 5 seconds, but the state waits 10 seconds before Intro6.
        UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.BOTTOM2, 10003, 5.0f);
    }

    public void Text4_Update(float delta)
    {
        this.m_StateTimer += delta;

        if (this.m_StateTimer >= 10.0f)
        {
            this.ChangeState(( int )TutorialTrig_001.eState.Intro6);
            return;
        }
    }

    public void Intro6_Enter(StateParam param)
    {
        FxManager.PlayFlashEff();
        SndManager.PlaySnd(35);

        // If the first monster is missing or lacks the component, the GetComponent result below is
        // null and ChangeState throws.
        PlayHelper.SetCameraChaseTarget(ObjectManager.m_Monsters[0]);
        
        ObjectManager.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_Cinema_005");

        // The first monster must carry Warrior008_Monster here and in Intro10_Update.
        Warrior008_Monster bossMonster = ObjectManager.m_Monsters[0].GetComponent<Warrior008_Monster>();
        // The boss is sent into GimmickDie here, and Intro10 sends it into GimmickDie again before
        // returning it.
        bossMonster.ChangeState(MonsterState.GimmickDie);

        // Sound 56 is attached to the boss's GameObject, like sound 72 in Intro4.
        SndManager.PlaySnd(56, ObjectManager.m_Monsters[0].gameObject);
    }

    public void Intro6_Update(float delta)
    {
        this.m_StateTimer += delta;

        if (this.m_StateTimer >= 1.5f)
        {
            this.ChangeState(( int )TutorialTrig_001.eState.Intro7);
            return;
        }
    }

    public void Intro7_Enter(StateParam param)
    {
        FxManager.PlayFlashEff();
        SndManager.PlaySnd(35);

        // Intro7 repeats Intro5's cut back to the hero, but holds it for 4 seconds instead of 3.
        PlayHelper.SetCameraChaseTarget(ObjectManager.m_MyHero);
        
        ObjectManager.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_Cinema_003");
    }

    public void Intro7_Update(float delta)
    {
        this.m_StateTimer += delta;

        if (this.m_StateTimer >= 4.0f)
        {
            this.ChangeState(( int )TutorialTrig_001.eState.Text5);
            return;
        }
    }

    public void Text5_Enter(StateParam param)
    {
        UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.BOTTOM2, 10004, 5.0f);
    }

    public void Text5_Update(float delta)
    {
        this.m_StateTimer += delta;

        // Text5 shows a 5-second caption and waits 10 seconds, the same spacing as Text4.
        if (this.m_StateTimer >= 10.0f)
        {
            this.ChangeState(( int )TutorialTrig_001.eState.Text6);
            return;
        }
    }

    public void Text6_Enter(StateParam param)
    {
        // This caption runs only 2 seconds, and the state leaves after 3.
        UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.BOTTOM2, 10005, 2.0f);
    }

    public void Text6_Update(float delta)
    {
        this.m_StateTimer += delta;

        if (this.m_StateTimer >= 3.0f)
        {
            this.ChangeState(( int )TutorialTrig_001.eState.Intro8);
            return;
        }
    }

    public void Intro8_Enter(StateParam param)
    {
        SndManager.PlaySnd(35);
        // The BGM started in Intro1 stops here. No later state starts another.
        SndManager.StopBGM();

        // A Z-axis shake plays while the screen is covered.
        ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");
        PlayHelper.GetGameScene().m_ScreenBG.gameObject.SetActive(true);
        // Fades the cover the other way, 0 to 1 in 0.5 seconds, to black out the scene.
        TweenHelper.PlayAlpha(PlayHelper.GetGameScene().m_ScreenBG, true, 0.5f, 0.0f, 1.0f);
    }

    public void Intro8_Update(float delta)
    {
        this.m_StateTimer += delta;

        if (this.m_StateTimer >= 5.0f)
        {
            this.ChangeState(( int )TutorialTrig_001.eState.Intro9);
            return;
        }
    }

    public void Intro9_Enter(StateParam param)
    {
        // The caption is centred and shows over the opaque cover, lasting as long as the state's
        // 5-second wait.
        UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.CENTER, 10006, 5.0f);
    }

    public void Intro9_Update(float delta)
    {
        this.m_StateTimer += delta;

        if (this.m_StateTimer >= 5.0f)
        {
            this.ChangeState(( int )TutorialTrig_001.eState.Intro10);
            return;
        }
    }

    /// <summary>
    /// Intro10 has no entry work; everything happens once its 2-second timer runs out.
    /// </summary>
    public void Intro10_Enter(StateParam param)
    {
        
    }

    public void Intro10_Update(float delta)
    {
        this.m_StateTimer += delta;

        // After 2 seconds the boss is killed and returned to the pool, the hidden UI comes back
        // and zone 1 opens, before the trigger deactivates.
        if (this.m_StateTimer >= 2.0f)
        {
            Warrior008_Monster bossMonster = ObjectManager.m_Monsters[0].GetComponent<Warrior008_Monster>();
            bossMonster.ChangeState(MonsterState.GimmickDie);
            // The boss is handed back with its id, GameObject and grade, so it no longer appears
            // as a live monster in the scene.
            ObjectManager.PayBackMon(bossMonster.GetId(), bossMonster.gameObject, bossMonster.GetGrade());

            UIHelper.SetActiveControlPad(true);
            UIHelper.SetActiveGameTopUIs(true);
            GuideMonPosUI.SetHideMonGuidePos(false);

            // The hero's AI is woken only when auto play is active at this moment, mirroring the
            // check in Intro1_Enter.
            if (UIManager.IsActiveAutoPlay())
            {
                PlayHelper.GetMyHeroAiCtrl().SetAwake(true);
            }

            // Zone 1 is enabled only after the pad and UI are restored.
            StageManager.EnableZone(1);

            // After this, the trigger's GameObject is inactive and this state machine stops here.
            this.gameObject.SetActive(false);
            return;
        }
    }
}
