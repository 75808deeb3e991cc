/*
 * Runs the Result process: when its ProcessStart message arrives it computes the rank, then either
 * fills in gold and experience totals and builds the result screen at once for local tests, or
 * sends the mode's game-end report to the server. RecvGameEnd builds the screen: it hides guide
 * and invite UI, loads the standard or POSADVENT result prefab, records stage clears for UNLIMITED
 * and TRAINING, and hides the battle HUD. IsOpenResultUI reports whether the standard panel is
 * showing with its clear bonus hidden, and OnDestroy applies the gold and experience rewards.
 */
using UnityEngine;

public class GameScene_Result : MonoBehaviour
{
	/// <summary>
	/// Battle HUD pieces set in the Inspector; RecvGameEnd hides each of them without a null check,
	/// so every one must be assigned.
	/// </summary>
	public GameObject m_MyStatusUI;
	public GameObject m_PartyStatusUI;
	public GameObject m_GetGoldUI;
	public GameObject m_StageInfoUI;
	public GameObject m_OptionBtnUI;
	public GameObject m_InDeadUI;
	public GameObject m_LineChatObj;
	public GameObject m_TAModeCountObj;
	
	/// <summary>
	/// Parent transform the standard result prefab is loaded under; m_ResultUISrc and m_ResultUIObj
	/// are passed by reference to UIHelper.LoadPrefabUIEx.
	/// </summary>
	public GameObject m_ResultUIRoot;
	private GameObject m_ResultUIObj;
	private GameObject m_ResultUISrc;
	/// <summary>
	/// Filled lazily by IsOpenResultUI, so it stays null until that method has run while the panel
	/// is active.
	/// </summary>
	private ResultUI m_ResultUI;
	
	/// <summary>
	/// Same role as m_ResultUIRoot, for the POSADVENT result prefab.
	/// </summary>
	public GameObject m_PosAdventResultUIRoot;
	private GameObject m_PosAdventResultUIObj;
	private GameObject m_PosAdventResultUISrc;

	//--------------------------------------------------------
	
	void OnDestroy()
	{
		// Runs on every destruction of this component, whether or not a result screen was built,
		// and before the references are cleared.
		BattleManager.ApplyRewardGoldAndExp();
		m_MyStatusUI = null;
		m_PartyStatusUI = null;
		m_GetGoldUI = null;
		m_StageInfoUI = null;
		m_OptionBtnUI = null;
		m_InDeadUI = null;
		m_ResultUIObj = null;
		m_LineChatObj = null;
		m_TAModeCountObj = null;
		m_ResultUISrc = null;
		m_ResultUIRoot = null;
		m_ResultUI = null;
		m_PosAdventResultUIRoot = null;
		m_PosAdventResultUIObj = null;
		m_PosAdventResultUISrc = null;
	}
	
	void Awake()
	{
	}
	//--------------------------------------------------------

    void Start()
    {
    }
	
	//ステージクリア後、リザルトへこの関数をメッセージしてくる
	public void RecvGameEnd( int stageId, EnumDefine.StageClearT stageClearT, EnumDefine.StageRankT rank )
	{
		
		//ヘルプパーティ募集中ユーザー表示を隠す
		UIHelper.HideInviteParty();
		
		//ガイドピン非表示
		GuideMonPosUI.SetHideGuidePos(true);
		GuideMonPosUI.SetHideMonGuidePos(true);
		
		//ステージクリアメニューを生成
		EnumDefine.GameModeT gamemode = PlayerDataManager.GetGameModeT();
		SDebug.Log("Current GameModeT : "+gamemode );
		// Every mode other than POSADVENT gets the standard result panel; only UNLIMITED and
		// TRAINING below also record the clear, and other modes just show it.
		if( gamemode != EnumDefine.GameModeT.POSADVENT)
		{
			EnumDefine.JobT jobId = PlayerDataManager.GetActiveJobT();
			bool firstClear = false;
			
			//ここにクリアした時のResultUIを呼び出し
			UIHelper.LoadPrefabUIEx( m_ResultUIRoot.transform, ref m_ResultUISrc, ref m_ResultUIObj, "UIs/__Basic/_GameScene/", "Panel_UI_12_Result", "BasicUI.unity3d", true );
			
			m_ResultUIObj.SetActive( true );
			if( PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.UNLIMITED )
			{
				int curClearStageId = PlayerDataManager.GetClearStageID(jobId);
				// Distance from the highest cleared stage for this job, e.g. stage 12 after clear
				// ID 10 gives 2 and takes the first branch.
				int nowStageGroupId = stageId-curClearStageId;
				if(nowStageGroupId > 1)
				{
					
					// The return value of SetStageClear decides whether the panel shows its
					// first-clear mark.
					firstClear = PlayerDataManager.SetStageClear(jobId,stageId,stageClearT,rank,BattleManager.GetPlayTime());
					m_ResultUIObj.GetComponent<ResultUI>().SetFirstClearOn(firstClear);
					
					//今クリアしたステージのほうがデカかったら
					if(curClearStageId < stageId)
					{
						PlayerDataManager.SetClearStageID(jobId,stageId);
					}
				}
				else
				{
					
					firstClear = PlayerDataManager.SetStageClear(jobId,stageId,stageClearT,rank,BattleManager.GetPlayTime());
					m_ResultUIObj.GetComponent<ResultUI>().SetFirstClearOn(firstClear);
					
					//今クリアしたステージのほうがデカかったら
					if(curClearStageId < stageId)
					{
						PlayerDataManager.SetClearStageID(jobId,stageId);
					}
				}
			}
			else if( PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.TRAINING )
			{
				
				// Training reads and writes its highest clear without a job argument, unlike
				// UNLIMITED.
				int curClearStageId = PlayerDataManager.GetTrainingClearStageID();
				int nowStageGroupId = stageId-curClearStageId;
				if(nowStageGroupId > 1)
				{
					firstClear = PlayerDataManager.SetTrainingStageClear(jobId,stageId,stageClearT,rank,BattleManager.GetPlayTime());
					m_ResultUIObj.GetComponent<ResultUI>().SetFirstClearOn(firstClear);
					
					//今クリアしたステージのほうがデカかったら
					if(curClearStageId < stageId)
					{
						PlayerDataManager.SetTrainingClearStageID(stageId);
					}
				}
				else
				{
					firstClear = PlayerDataManager.SetTrainingStageClear(jobId,stageId,stageClearT,rank,BattleManager.GetPlayTime());
					m_ResultUIObj.GetComponent<ResultUI>().SetFirstClearOn(firstClear);
					
					//今クリアしたステージのほうがデカかったら
					if(curClearStageId < stageId)
					{
						PlayerDataManager.SetTrainingClearStageID(stageId);
					}
				}
				
				
			}
			
			m_ResultUIObj.SetActive( true );
			
			// SetResultInfo is called only after any clear has been recorded above.
			ResultUI resultUI = m_ResultUIObj.GetComponent<ResultUI>();
			resultUI.SetResultInfo( );
			
			// Receives the rank in every non-POSADVENT mode, including modes that record no clear.
			ChallengeModeManager.OnGameEnd(rank);
		}
		else if(gamemode == EnumDefine.GameModeT.POSADVENT)
		{
			UIHelper.LoadPrefabUIEx( m_PosAdventResultUIRoot.transform, ref m_PosAdventResultUISrc, ref m_PosAdventResultUIObj, "UIs/__Basic/_GameScene/", "PF_PosAdventResultUI", "BasicUI.unity3d", true );
			
			//エフェクト開始
			m_PosAdventResultUIObj.SetActive( true );
		}
		
		//戦闘ステータスを非表示
		UIHelper.SetActiveControlPad(false);
		m_MyStatusUI.SetActive(false);
		m_PartyStatusUI.SetActive(false);
		m_GetGoldUI.SetActive(false);
		m_StageInfoUI.SetActive(false);
		m_OptionBtnUI.SetActive(false);
		m_InDeadUI.SetActive(false);
		m_LineChatObj.SetActive(false);
		m_TAModeCountObj.SetActive(false);
		
		//エディットメニューが開いていれば閉じる
		GameObject commonUI = UIManager.GetCommonUI(UIManager.CommonUI.Base_Max);
		// A missing or inactive Base_Max common UI is left alone.
		if( commonUI != null && commonUI.activeSelf )
		{
			//一番最初のButtonが押された時の処理を呼ぶ
			commonUI.SendMessage("PushBackBtn");
		}
	
	}
	
	//結果リザルトが開いている状態 + クリアフラグが立っている時返す関数
	public bool IsOpenResultUI()
	{
		if(m_ResultUIObj == null )	return false;
		if( m_ResultUIObj.activeSelf)
		{
			if(m_ResultUI == null)
				m_ResultUI = m_ResultUIObj.GetComponent<ResultUI>();
			// True only while the panel is active and its clear bonus object is hidden; while the
			// bonus shows, the result does not count as open.
			if( !m_ResultUI.m_ClearBonus.gameObject.activeSelf)
			{
				return true;
			}
		}

		return false;
	}
	
	public ResultUI GetResultUI()
	{
		// Returns the value cached by IsOpenResultUI, so it is null until that method has seen the
		// panel active.
		return m_ResultUI;
	}

	//프로세스 시작 시 호출됨 (Awake, Start, OnEnable 시점에는 아직 Instantiate 되지 않음)
	public void ProcessStart()
	{
		// 리절트 성공 실패 계산
		EnumDefine.StageRankT rank = BattleManager.CalcRank();
		
		//ローカルテスト時は強制全部かちま
		if( DebugForTestUI.IsLocalTest() )
		{
			//ローカルプレイヤーデータを保証するためすべてのパーツ＆ジョブの強化ステータスを反映する
			BattleManager.SetHeroAndPartsExpForLocalTest();
			
			
			//アイテム
			int dropNum = 0;
			
			_BaseItem[] newItem = new _BaseItem[3];
			for( int i=0; i<3; i++ )	newItem[i] = new _BaseItem();
		
			int itemIdx;
			for( itemIdx = 0; itemIdx < dropNum; itemIdx++ )
			{
				PlayerDataManager.AddItem(newItem[itemIdx]);
				BattleManager.SetResultRewardItem( newItem[itemIdx] );
			}

			//骸
			if( dropNum == 0)
			{
				// Total gold is held gold plus battle gold after the bonus percent plus the
				// no-item reward, each truncated to int: 1000 held, 150.7 battle and 50 reward
				// give 1200.
				BattleManager.SetTotalGold( PlayerDataManager.GetGold() + (int)BattleManager.GetGoldInBattleApplyAddPercent() + (int)BattleManager.GetRewardGoldInNoItemResult() );
			}
			else
			{
				// Same sum without the no-item reward: 1000 held and 150.7 battle give 1150.
				BattleManager.SetTotalGold( PlayerDataManager.GetGold() + (int)BattleManager.GetGoldInBattleApplyAddPercent() );
			}
			
			//ほいで獲得共同経験値
			EnumDefine.JobT nowJobId = PlayerDataManager.GetActiveJobT();
			PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo( nowJobId );
			
			// Total experience is the active job's stored experience plus battle experience after
			// the bonus percent, truncated: 500 stored and 80.9 gained give 580.
			BattleManager.SetTotalExp( (int)heroInfo.m_Exp + (int)BattleManager.GetExpInBattleApplyAddPercent() );
			
			if( PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.POSADVENT)
			{
				PosAdventManager.SetPosAdventGameEnd(true);
			}
			
			//ステージクリア時の状態ｖによるリザルト画面へ遷移する
			RecvGameEnd( PlayerDataManager.GetStageID(), PlayerDataManager.GetStageClearT(), rank );
		}
		else
		{
			// Attack and defence stay 0 when there is no local hero script, and are truncated to
			// int in every report.
			float myAtt = 0;
			float myDef = 0;
			if( ObjectManager.m_MyHeroScript != null )
			{
				myAtt = ObjectManager.m_MyHeroScript.GetStatusBase(EnumDefine.BaseStatT.ATT);
				myDef = ObjectManager.m_MyHeroScript.GetStatusBase(EnumDefine.BaseStatT.DEF);
			}
		
			//プレイデータの保存をさせるためにサーバーにゲーム終了を飛ばす
			if( PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.UNLIMITED )
			{
				// On this path the game end is only reported to the server, one message per mode;
				// this method does not call RecvGameEnd here, and a mode matching no branch sends
				// nothing.
				HttpSendHelper.Instance.SendMsg_GameEnd
				(
					PlayerDataManager.GetActiveJobT(), PlayerDataManager.GetStageID(), PlayerDataManager.GetStageClearT(), rank,
					(int)BattleManager.GetPlayTime(),
					(int)BattleManager.GetGoldInBattleApplyAddPercent(), 
					(int)BattleManager.GetExpInBattleApplyAddPercent(), 
					(int)BattleManager.GetExpInBattleApplyAddPercent_Parts(), 
					ItemHelper.GetDropUpValue(),
					(int)BattleManager.GetRewardGoldInNoItemResult(),
					(int)myAtt, (int)myDef,
					PlayerDataManager.GetPartyPlayerAccountList()
				);
			}
			else if( PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.RAID )
			{
				// RAID, ADVENT and DAILY send the same fields in the same order, with play time
				// after the constant 1, unlike UNLIMITED, which puts it right after the rank.
				HttpSendHelper.Instance.SendMsg_RaidEnd
				(
					PlayerDataManager.GetActiveJobT(), PlayerDataManager.GetStageID(), rank,
					(int)BattleManager.GetGoldInBattleApplyAddPercent(), 
					(int)BattleManager.GetExpInBattleApplyAddPercent(), 
					(int)BattleManager.GetExpInBattleApplyAddPercent_Parts(), 
					ItemHelper.GetDropUpValue(),
					1,//分散計算バトル
					(int)BattleManager.GetPlayTime(),
					(int)BattleManager.GetRewardGoldInNoItemResult(),
					(int)myAtt, (int)myDef,
					PlayerDataManager.GetPartyPlayerAccountList()
				);
			}
			else if( PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.ADVENT )
			{
				HttpSendHelper.Instance.SendMsg_AdventEnd
				(
					PlayerDataManager.GetActiveJobT(), PlayerDataManager.GetStageID(), rank,
					(int)BattleManager.GetGoldInBattleApplyAddPercent(), 
					(int)BattleManager.GetExpInBattleApplyAddPercent(), 
					(int)BattleManager.GetExpInBattleApplyAddPercent_Parts(), 
					ItemHelper.GetDropUpValue(),
					1,//分散計算バトル
					(int)BattleManager.GetPlayTime(),
					(int)BattleManager.GetRewardGoldInNoItemResult(),
					(int)myAtt, (int)myDef,
					PlayerDataManager.GetPartyPlayerAccountList()
				);
			}
			else if( PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.DAILY )
			{
				HttpSendHelper.Instance.SendMsg_DailyEnd
				(
					PlayerDataManager.GetActiveJobT(), PlayerDataManager.GetStageID(), rank,
					(int)BattleManager.GetGoldInBattleApplyAddPercent(), 
					(int)BattleManager.GetExpInBattleApplyAddPercent(), 
					(int)BattleManager.GetExpInBattleApplyAddPercent_Parts(), 
					ItemHelper.GetDropUpValue(),
					1,//分散計算バトル
					(int)BattleManager.GetPlayTime(),
					(int)BattleManager.GetRewardGoldInNoItemResult(),
					(int)myAtt, (int)myDef,
					PlayerDataManager.GetPartyPlayerAccountList()
				);
			}
			else if( PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.TRAINING )
			{
				// TRAINING sends the same fields as DAILY except the party account list.
				HttpSendHelper.Instance.SendMsg_TrainingEnd
				(
					PlayerDataManager.GetActiveJobT(), PlayerDataManager.GetStageID(), rank,
					(int)BattleManager.GetGoldInBattleApplyAddPercent(), 
					(int)BattleManager.GetExpInBattleApplyAddPercent(), 
					(int)BattleManager.GetExpInBattleApplyAddPercent_Parts(), 
					ItemHelper.GetDropUpValue(),
					1,//分散計算バトル
					(int)BattleManager.GetPlayTime(),
					(int)BattleManager.GetRewardGoldInNoItemResult(),
					(int)myAtt, (int)myDef
				);
			}
			else if( PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.POSADVENT)
			{
				// The ended flag is set before the report goes out; the report takes score, key
				// and chapter from PosAdventManager instead of battle rewards.
				PosAdventManager.SetPosAdventGameEnd(true);
				
				//更新時間は帰ってからなので、マネージャで保持しておいて、マネージャ経由で渡す。
				//大量の情報を送るのでマネージャに保持したほうがいいです。
				HttpSendHelper.Instance.SendMsg_PosAdventEnd
				(
					true, (int)PosAdventManager.GetScore(), PosAdventManager.GetPosAdventKey(),PosAdventManager.GetChapter(), (int)BattleManager.GetPlayTime(), 
					(int)myAtt, (int)myDef
				);
			}

		}
	}
	
	public void ProcessEnd()
	{
		// プロセス終了時に呼ばれるメソッド
	}
	//--------------------------------------------------------
	void Update()
	{
	}
}
