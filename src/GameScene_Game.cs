/*
 * Drives the battle every frame while the Game process runs. In time-attack stages it ends the run
 * once the timer reaches zero: it hides the control pad, shows a notice, waits five seconds and
 * sends GiveupGame to _GameScene.
 */
using UnityEngine;
using System.Collections;

public class GameScene_Game : MonoBehaviour
{
	private bool m_TAModeEndCheck = false;
	
	//--------------------------------------------------------

    void Start()
    {
		
		
    }
	
    public void ProcessStart()
    {
        // プロセス開始時に呼ばれるメソッド

    }
	
    public void ProcessEnd()
    {
        // プロセス終了時に呼ばれるメソッド
    }
	//--------------------------------------------------------

    void Update()
    {
		BattleManager.Update();
		// The check stops after the first time-over so the give-up starts only once.
		if( m_TAModeEndCheck == false )CheckTimeOverInTAMode();
		
    }

	IEnumerator TAModeFail()
	{
		UIHelper.SetActiveControlPad(false);
		UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.Min,210,0);
		
		// WaitForSeconds uses scaled time, so a time scale of zero holds the give-up.
		yield return new WaitForSeconds(5);
		
		GameObject gameScene = GameObject.Find("_GameScene");
		gameScene.SendMessage("GiveupGame");
	}
	
	void CheckTimeOverInTAMode()
	{
		if( PlayerDataManager.GetStageClearT() == EnumDefine.StageClearT.TIMEATTACK && BattleManager.GetTAModeTime() == 0 )
		{
			m_TAModeEndCheck = true;
			StartCoroutine(TAModeFail());
		}
		
	}
	

}
