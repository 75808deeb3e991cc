/*
 * Switches the game scene between its Game and Result child objects. Init must run before any
 * change: it finds both children under _GameScene, stores them by enum value and hides them.
 * ChangeProcess sends ProcessEnd to the current child and hides it, then shows the new one and
 * sends it ProcessStart, so the child is already active when it gets that message.
 */
using UnityEngine;

public static class GameSceneManager
{
    public enum eProcess{
		None			= -1,
		Min				= 1,
		Game			= Min,
		Result,
		Max
	};
	
    private static GameObject[] m_Processes=null;
    private static eProcess m_CurProcess = eProcess.None;
	
	public static eProcess GetCurProcess()
	{
		return m_CurProcess;
	}
	
	//初期化
	public static void Init(){
		//各プロセスのゲームオブジェクトを保持しておく
		m_Processes   	= new GameObject[(int)eProcess.Max];
		
		// Max is 3 and Min is 1, so the array has three slots with slot 0 unused; Game fills slot
		// 1 and Result fills slot 2.
		m_Processes[(int)eProcess.Game   ] 	= GameObject.Find("_GameScene").transform.FindChild("_GameScene_Game"  ).gameObject;
		m_Processes[(int)eProcess.Result ]	= GameObject.Find("_GameScene").transform.FindChild("_GameScene_Result").gameObject;
		
		//ゲームオブジェクトを全部オフにしておく
		for(int i = (int)eProcess.Game; i < (int)eProcess.Max; ++i)
		 {
		 	m_Processes[i].SetActive(false);
		 }
		
		m_CurProcess = eProcess.None;
	}

    public static void ChangeProcess(eProcess process)
    {
		if( m_CurProcess != eProcess.None )
		{
	        // プロセス終了・非表示
	        ProcessEnd(m_CurProcess);
		}
		
        // 指定のプロセスの開始・表示
        ProcessStart(process);

        m_CurProcess = process;
	}
	
	//プロセス開始
	//OnWillRenderObjectなどを使うにはActiveをオンにした後じゃないといけない
    private static void ProcessStart(eProcess process)
    {
        m_Processes[(int)process].SetActive(true);
        m_Processes[(int)process].SendMessage("ProcessStart");
    }
	
	//プロセス終了
    private static void ProcessEnd(eProcess process)
    {
        m_Processes[(int)process].SendMessage("ProcessEnd");
        m_Processes[(int)process].SetActive(false);
    }
	
	
	//ステージクリア時はこの関数を呼び出すことによってProcessがResultに遷移する
	public static void StageClear()
	{
		//ステージクリアの処理が終わったらゲーム終了したっていうのをTCPで送る
	
		if( DebugForTestUI.IsLocalTest() )
		{
			// Local tests and disconnected clients switch to Result here; when connected, only a
			// super peer sends GameEnd, and the process is not changed by this method.
			ChangeProcess(eProcess.Result);
		}
		else if (TcpNetworks.Instance.GetConnectState()== TcpNetworks.ConnectionState.Connected)
        {
			// スーパーピアの場合は・・・・！
            if (PlayHelper.IsSuperPeer())
            {
				//接続している場合だけ、スーパーピアとして、GameEndを送信する
				TcpSendHelper.Instance.sendMsg_GameEnd((uint)PlayerDataManager.GetStageID(), 1);
				SDebug.Log("SendHelper.Instance.sendMsg_GameEnd");
			}
        }
        else
        {
			//接続していない場合はリザルトシーンへ
			ChangeProcess(eProcess.Result);
			return;
		}

	}
	

}
