/*
 * End-of-run screen for the infinity tower. SetResultInfo shows the static score set through
 * SetCurScore, together with the best score, battle gold and stage, all formatted through the
 * shared GeneralDefine.m_SB builder. A play-end panel shows first, and a coroutine swaps in the
 * result panel after three seconds. Only after that swap do the OK and retry buttons act: OK sends
 * the tower scene back to the lobby, and retry checks the required entry item, then starts a new
 * run through the server or, in local tests, directly.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InfinityTowerResultUI : MonoBehaviour 
{
	/// <summary>
	/// Static, so SetCurScore works without an instance; OnDestroy resets it to 0.
	/// </summary>
	private static int m_CurScore = 0;
	
	//private
	private bool m_bEnableExit = false;

	public UILabel m_LabelTitle = null;
	public UILabel m_LabelTitleS = null;
	public UILabel m_LabelMyBestScoreName = null;
	public UILabel m_LabelMyBestScoreV = null;
	public UILabel m_LabelGainGoldName = null;
	public UILabel m_LabelGainGoldV = null;
	public UILabel m_LabelClearStageName = null;
	public UILabel m_LabelClearStageV = null;
	public UILabel m_LabelScore = null;
	public UILabel m_LabelScoreV = null;
	public UILabel m_LabelOK = null;
	public UILabel m_LabelRetry = null;
	public GameObject m_NewRecord = null;
	public GameObject m_ResultUI = null;
	public GameObject m_PlayEndUI = null;
	public UILabel m_LabelPlayEnd = null;

	//------------
	public static void SetCurScore(int score)
	{
		m_CurScore = score;
	}
	
	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelTitle);
		UIHelper.ResetUILabelContent(m_LabelTitleS);
		UIHelper.ResetUILabelContent(m_LabelMyBestScoreName);
		UIHelper.ResetUILabelContent(m_LabelMyBestScoreV);
		UIHelper.ResetUILabelContent(m_LabelGainGoldName);
		UIHelper.ResetUILabelContent(m_LabelGainGoldV);
		UIHelper.ResetUILabelContent(m_LabelClearStageName);
		UIHelper.ResetUILabelContent(m_LabelClearStageV);
		UIHelper.ResetUILabelContent(m_LabelScore);
		UIHelper.ResetUILabelContent(m_LabelScoreV);
		UIHelper.ResetUILabelContent(m_LabelOK);
		UIHelper.ResetUILabelContent(m_LabelRetry);
		UIHelper.ResetUILabelContent(m_LabelPlayEnd);

	}	
	
	void OnDestroy()
	{
		m_CurScore = 0;
		
		m_LabelTitle = null;
		m_LabelTitleS = null;
		m_LabelMyBestScoreName = null;
		m_LabelMyBestScoreV = null;
		m_LabelGainGoldName = null;
		m_LabelGainGoldV = null;
		m_LabelClearStageName = null;
		m_LabelClearStageV = null;
		m_LabelScore = null;
		m_LabelScoreV = null;
		m_LabelOK = null;
		m_NewRecord = null;
		m_ResultUI = null;
		m_PlayEndUI = null;
		m_LabelPlayEnd = null;
	}

	void Start()
	{
		UIHelper.SetContent(m_LabelTitle, 296);
		UIHelper.SetContent(m_LabelTitleS, 296);
		UIHelper.SetContent(m_LabelMyBestScoreName, 297);
		UIHelper.SetContent(m_LabelGainGoldName, 298);
		UIHelper.SetContent(m_LabelClearStageName, 299);
		UIHelper.SetContent(m_LabelScore, 300);
		UIHelper.SetContent(m_LabelOK, 103, true);
		UIHelper.SetContent(m_LabelRetry, 457);
		UIHelper.SetContent(m_LabelPlayEnd, 321, true);
		
		if(OptionUI.GetVibrate() == 1)
			Handheld.Vibrate();
	}

	public void SetResultInfo()
	{
		SndManager.PlaySnd(117);
		
		m_ResultUI.SetActive(true);
		
		TextData textData = null;
		textData = FileManager.findTextDataFromId(297);

		// The shared builder is cleared before each use, because other code reuses the same
		// instance.
		GeneralDefine.m_SB.Length = 0;
		// Text 297's desc serves as the format string, so its placeholders receive the best score.
		GeneralDefine.m_SB.AppendFormat(textData.desc, PlayerDataManager.GetIFTowerMyScore());
		m_LabelMyBestScoreV.text = GeneralDefine.m_SB.ToString();
		GeneralDefine.m_SB.Length = 0;
		// Battle gold is truncated to int and grouped, e.g. 15320.7 shows as 15,320.
		GeneralDefine.m_SB.AppendFormat("{0:n0}", (int)BattleManager.GetGoldInBattleApplyAddPercent());
		m_LabelGainGoldV.text = GeneralDefine.m_SB.ToString();
		GeneralDefine.m_SB.Length = 0;
		
		textData = FileManager.findTextDataFromId(299);
		GeneralDefine.m_SB.AppendFormat(textData.desc, PlayerDataManager.GetStageID());
		m_LabelClearStageV.text = GeneralDefine.m_SB.ToString();
		GeneralDefine.m_SB.Length = 0;
		
		textData = FileManager.findTextDataFromId(300);
		GeneralDefine.m_SB.AppendFormat(textData.desc, m_CurScore);
		m_LabelScoreV.text = GeneralDefine.m_SB.ToString();
		
		// A new record is flagged whenever this run's score equals the stored best, so a tie also
		// shows it.
		if(m_CurScore == PlayerDataManager.GetIFTowerMyScore())
		{
			m_NewRecord.SetActive(true);
		}
		else
		{
			m_NewRecord.SetActive(false);
		}

		// The result panel stays hidden until ResultAni_Start swaps it in.
		m_ResultUI.SetActive(false);
		m_PlayEndUI.SetActive(true);
		StartCoroutine(ResultAni_Start());
	}

	IEnumerator ResultAni_Start()
	{
		yield return new WaitForSeconds(3.0f);
		
		m_ResultUI.SetActive(true);
		m_PlayEndUI.SetActive(false);
		// Exit buttons stay inert until this point.
		m_bEnableExit = true;
		
		SndManager.PlaySnd(33);
	}
	
	public void PushOKBtn()
	{
		if(m_bEnableExit == true)
		{
			GameObject battleScene = GameObject.Find( "_InfinityTowerScene" );
			battleScene.SendMessage("GoLobbyScene");
		}
	}
	public void PushRetryBtn()
	{
		if(m_bEnableExit == true)
		{
			// Entry costs a horn unless private tower tickets are enabled; with none left a popup
			// appears and nothing starts.
			if ( !GeneralDefine.m_bUseInfinityTowerPrivateTicket )
			{
				if( PlayerDataManager.GetHorn() < 1 )
				{					
					UIHelper.PopupUI_SmallOk(487, null);
				}
				else
				{
					GoGameRetryFunc();
				}
			}
			else
			{
				if( PlayerDataManager.GetInfinityTowerTicket() < 1 )
				{
					UIHelper.PopupUI_SmallOk(5460, null);
				}
				else
				{
					GoGameRetryFunc();
				}
			}
		}
	}
	
	public void RecvInfinityTowerRetry(int stageId, EnumDefine.JobT jobT)
	{
		// Sets job, stage, mode and room type, then reloads the tower scene; room type is SINGLE
		// with networking on and Min otherwise.
		PlayerDataManager.SetActiveJobT(jobT);
		
		PlayerDataManager.SetStageID(stageId);
		PlayerDataManager.SetGameModeT(EnumDefine.GameModeT.INFINITY_TOWER);
        if (NetworkHelper.bNetworkOnOff)
            PlayerDataManager.SetGameRoomT(EnumDefine.GameRoomT.SINGLE);
        else
            PlayerDataManager.SetGameRoomT(EnumDefine.GameRoomT.Min);
		
		ResetScene.LoadLevel("05_InfinityTowerScene", true);
	}

	public void GoGameRetryFunc()
	{		
		if (DebugForTestUI.IsLocalTest())
		{
			// Local tests skip the server and restart at stage 1 with the current job.
			this.RecvInfinityTowerRetry(1, PlayerDataManager.GetActiveJobT());
		}
		else
		{
			EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();
			
			GeneralDefine.m_SB.Length = 0;
			// Builds one id per skill slot, each followed by a semicolon; ids not in the job's
			// skill tree become -1, e.g. slots 101, 7 and 205 with 7 unknown give 101;-1;205;.
			for (int i = 0; i < GeneralDefine.m_SkillSlotMax; i++)
			{
				PlayerDataManager.SkillInfo skillInfo = PlayerDataManager.GetSkillSlotInfo(jobT, i);
				int id = skillInfo.m_Id;

				if(FileManager.findSkillTreeJobFromId(jobT, id) == null)
					id = -1;
					
				GeneralDefine.m_SB.Append(id.ToString());
				GeneralDefine.m_SB.Append(";");
			}
			
			// Sent with the same stage 1 used by the local-test path.
			HttpSendHelper.Instance.SendMsg_InfiniteTowerStart(jobT, 1, GeneralDefine.m_SB.ToString());
		}
	}
	void Update()
	{
	}
}
