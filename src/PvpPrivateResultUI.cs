/*
 * Drives the end-of-match result screen for private PvP and guild siege matches. Awake resets
 * every label and Start fills them from text IDs and player data. Start also picks which score
 * panels to show from the 1v1/3v3 tier-change flags and the placement play count. In siege mode,
 * SetSiegeInfo then overrides those panels and Siege_GainMedal lights the earned medals after a
 * delay. The gained score comes in through the static setter before Start reads it, and SetResult,
 * PushExitBtn and PushConChallengeBtn are public entry points for the win/lose state and the
 * buttons.
 */
using UnityEngine;
using System.Collections;

public class PvpPrivateResultUI : MonoBehaviour
{
    /// <summary>
    /// Static, so the value outlives this component and keeps the last score set until
    /// SetGainGameScore is called again.
    /// </summary>
    static int m_GainGameScore = 0;

	public GameObject m_FlashBackObj = null;
	public GameObject m_SuccessObj = null;
	public GameObject m_FailObj = null;

	public GameObject m_MaxRecordObj = null;

	public GameObject m_ConRebirthBtnObj = null;

	public UILabel m_LabelResultVictory = null;
	public UILabel m_LabelResultFail = null;
	
	public UILabel m_LabelSuccess_ConChallenge = null;
	public UILabel m_LabelSuccess_Exit = null;
	public UILabel m_LabelFail_ConRebirth = null;
	public UILabel m_LabelFail_Exit = null;
	
	// GameScore
	public GameObject m_GameScoreObj = null;
	public UILabel m_LabelGameScore = null;
	public UILabel m_LabelGameScoreT = null;
	public UILabel m_LabelGameScoreD = null;
	// CurScore
	public GameObject m_CurScoreObj = null;
	public UILabel m_LabelCurScore = null;
	public UILabel m_LabelCurScoreT = null;
	public UILabel m_LabelCurScoreD = null;

	public GameObject m_UITextureProfileObj = null;
	public UITexture m_UITextureProfile = null;
	public GameObject m_JobProfileParentObj = null;
    public GameObject[] m_JobProfileObj = null;

    public UISprite m_SprPvpLv = null;
	public UILabel m_LabelPvpLv = null;
    public UILabel m_LabelLevel = null;
    public UILabel m_LabelName = null;
    public UILabel m_LabelWinnerTitle = null;
    public UILabel m_LabelWinnerName = null;

	public GameObject m_VictoryMsgObj = null;
	public UILabel m_VictoryLabel = null;

	// GuildMark
	public UILabel m_LabelGuildName = null;
	public GuildFriendMark m_GuildMark = null;

	public GameObject m_PlacementMatchObj = null;
	public UILabel m_LabelPMatches = null;

	public GameObject[] m_RetryBtns = null;

	/// <summary>
	/// Static like the gained score, so a value set before this screen exists is kept across its
	/// creation and destruction.
	/// </summary>
	static int m_PrevConVictoryNum = 0;
	// 이전 연승 기록 저장
	public static void SetPreConVictoryNum(int num) { m_PrevConVictoryNum = num;	}
	/// <summary>
	/// Start formats this value into the label only once, so it must be set before Start runs for
	/// the new score to appear.
	/// </summary>
	public static void SetGainGameScore(int score) { m_GainGameScore = score; }

	public GameObject m_SiegeObjcts = null;
	public GameObject m_Medal1_OnObj = null;
	public GameObject m_Medal1_OffObj = null;
	public UILabel m_LabelMedal1_Desc = null;

	public GameObject m_Medal2_OnObj = null;
	public GameObject m_Medal2_OffObj = null;
	public UILabel m_LabelMedal2_Desc = null;

	public UILabel m_LabelPlayTimeN = null;
	public UILabel m_LabelPlayTimeD = null;

	/// <summary>
	/// Unity runs Awake before Start, so each label passes through UIHelper.ResetUILabelContent
	/// before Start writes its real content.
	/// </summary>
	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelResultVictory);
		UIHelper.ResetUILabelContent(m_LabelResultFail);
		UIHelper.ResetUILabelContent(m_LabelSuccess_ConChallenge);
		UIHelper.ResetUILabelContent(m_LabelSuccess_Exit);
		UIHelper.ResetUILabelContent(m_LabelFail_ConRebirth);
		UIHelper.ResetUILabelContent(m_LabelFail_Exit);
		// GameScore
		UIHelper.ResetUILabelContent(m_LabelGameScore);
		UIHelper.ResetUILabelContent(m_LabelGameScoreT);
		UIHelper.ResetUILabelContent(m_LabelGameScoreD);
		// CurScore
		UIHelper.ResetUILabelContent(m_LabelCurScore);
		UIHelper.ResetUILabelContent(m_LabelCurScoreT);
		UIHelper.ResetUILabelContent(m_LabelCurScoreD);

		UIHelper.ResetUILabelContent(m_LabelPvpLv);
		UIHelper.ResetUILabelContent(m_LabelLevel);
		UIHelper.ResetUILabelContent(m_LabelName);
		UIHelper.ResetUILabelContent(m_LabelWinnerTitle);
		UIHelper.ResetUILabelContent(m_LabelWinnerName);

		UIHelper.ResetUILabelContent(m_VictoryLabel);

		UIHelper.ResetUILabelContent(m_LabelGuildName);

		UIHelper.ResetUILabelContent(m_LabelPMatches);

		// SiegeMode
		UIHelper.ResetUILabelContent(m_LabelMedal1_Desc);
		UIHelper.ResetUILabelContent(m_LabelMedal2_Desc);
		UIHelper.ResetUILabelContent(m_LabelPlayTimeN);
		UIHelper.ResetUILabelContent(m_LabelPlayTimeD);
	}

	/// <summary>
	/// Clears every serialized reference, including each element of the two arrays before the
	/// arrays themselves.
	/// </summary>
	void OnDestroy()
	{
		m_FlashBackObj = null;
		m_SuccessObj = null;
		m_FailObj = null;
		
		m_MaxRecordObj = null;
		
		m_ConRebirthBtnObj = null;
		
		m_LabelResultVictory = null;
		m_LabelResultFail = null;
		
		m_LabelSuccess_ConChallenge = null;
		m_LabelSuccess_Exit = null;
		m_LabelFail_ConRebirth = null;
		m_LabelFail_Exit = null;
		// GameScore
		m_GameScoreObj = null;
		m_LabelGameScore = null;
		m_LabelGameScoreT = null;
		m_LabelGameScoreD = null;
		// CurScore
		m_CurScoreObj = null;
		m_LabelCurScore = null;
		m_LabelCurScoreT = null;
		m_LabelCurScoreD = null;
		
		m_UITextureProfileObj = null;
		m_UITextureProfile = null;
		m_JobProfileParentObj = null;
		
		for(int i=0; i<m_JobProfileObj.Length; i++)
			m_JobProfileObj[i] = null;
		m_JobProfileObj = null;

		m_SprPvpLv = null;
        m_LabelPvpLv = null;
		m_LabelLevel = null;
        m_LabelName = null;
        m_LabelWinnerTitle = null;
        m_LabelWinnerName = null;

		m_LabelGuildName = null;
		m_GuildMark = null;
		
		m_PlacementMatchObj = null;
		m_LabelPMatches = null;
		
		for(int i=0; i<m_RetryBtns.Length; i++)
			m_RetryBtns[i] = null;
		m_RetryBtns = null;

		m_SiegeObjcts = null;
		m_Medal1_OnObj = null;
		m_Medal1_OffObj = null;
		m_LabelMedal1_Desc = null;

		m_Medal2_OnObj = null;
		m_Medal2_OffObj = null;
		m_LabelMedal2_Desc = null;

		m_LabelPlayTimeN = null;
		m_LabelPlayTimeD = null;
	}

	IEnumerator LoadProfileImg(UITexture textureProfile, string url)
	{
		WWW www = new WWW(url);
		
		yield return www;

		if (string.IsNullOrEmpty(www.error))
		{
			textureProfile.mainTexture = (Texture2D)www.texture;
    	}
		else
		{
			// Failed to download image
			SDebug.Log("Image Load Error : " + www.error + ", path :" + url);
		}

	    www.Dispose();
	    www = null;
	}

	void Start()
	{
		// Set GuildMark
		if(GuildManager.GetGuildState() == GuildManager.GuildState.JOIN)
		{
			// Guild name and emblem layers are shown only for a joined guild; otherwise an empty
			// name and zero layers are passed.
			SetGuild(GuildManager.GetGuildName(), GuildManager.GetGuildEmblemLayer1(), GuildManager.GetGuildEmblemLayer2());
		}
		else
		{
			SetGuild(string.Empty, 0, 0);
		}

		// The numbers are text IDs for UIHelper; both "continue" buttons share 457 and both exit
		// buttons share 458.
		UIHelper.SetContent(m_LabelResultVictory, 556, false);
		UIHelper.SetContent(m_LabelResultFail, 557, false);

		UIHelper.SetContent(m_LabelSuccess_ConChallenge, 457, false);
		UIHelper.SetContent(m_LabelSuccess_Exit, 458, false);

		UIHelper.SetContent(m_LabelFail_ConRebirth, 457, false);
		UIHelper.SetContent(m_LabelFail_Exit, 458, false);

		// GameScore
		UIHelper.SetContent(m_LabelGameScoreT, 558, false);
		UIHelper.SetContent(m_LabelGameScoreD, 555, true);
		// CurScore
		UIHelper.SetContent(m_LabelCurScoreT, 555, false);
		UIHelper.SetContent(m_LabelCurScoreD, 555, true);

		if(GeneralDefine.m_bShowPvpVictoryMsg)
		{
			// With the victory-message flag set, the winner is shown by name from PvPScene_Result;
			// otherwise the local player's own nickname is shown.
			m_LabelWinnerName.text = PvPScene_Result.GetWinnerName();
		}
		else
		{
			m_LabelWinnerName.text = PlayerDataManager.GetNickName();;
		}

		// // Set LocalAccount Info
		EnumDefine.JobT eJobT = PlayerDataManager.GetActiveJobT();
		PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(eJobT);
		
		// Exactly one of the two portrait parents is active: the downloaded profile image or the
		// per-job portrait set.
		if(GeneralDefine.m_bUseProfileImg)
		{
			m_UITextureProfileObj.SetActive(true);
			m_JobProfileParentObj.SetActive(false);
			
			// load user profile img
			if(string.IsNullOrEmpty(KakaoManager.GetMyKakaoThumbnailImg()) == false)
			    StartCoroutine(LoadProfileImg(m_UITextureProfile, KakaoManager.GetMyKakaoThumbnailImg()));		
		}
		else
		{
			m_UITextureProfileObj.SetActive(false);
			m_JobProfileParentObj.SetActive(true);
			
			// Indexes 0 to 2 are matched against the job enum's int value, so m_JobProfileObj
			// needs at least three elements; for example, a job value of 1 leaves only element 1
			// active.
			for(int i=0; i<3; ++i)
				m_JobProfileObj[i].SetActive(i == (int) eJobT);
		}

		if(GeneralDefine.m_bShowPvPSprAndLabel)
		{
			// If no PvP level entry is found, the sprite and label keep their previous content and
			// stay visible.
			PvpExpData kPvP = FileManager.findPvpExpFromId(heroInfo.m_PvpLv);
	        if(kPvP != null )
	        {
	        	m_SprPvpLv.spriteName = kPvP.SpriteName;
				UIHelper.SetContent(m_LabelPvpLv, kPvP.NameID, false);
	        }
		}
		else
		{
			m_SprPvpLv.gameObject.SetActive(false);
			m_LabelPvpLv.gameObject.SetActive(false);
		}


        // The StringBuilder is shared through GeneralDefine, so its Length is reset to 0 before
        // each use; for example, level 25 gives "Lv 25".
        GeneralDefine.m_SB.Length = 0;
        GeneralDefine.m_SB.AppendFormat("{0}{1}", "Lv ", heroInfo.m_Lv.ToString());
        m_LabelLevel.text = GeneralDefine.m_SB.ToString();
        
	    m_LabelName.text = PlayerDataManager.GetNickName();
	    
		GeneralDefine.m_SB.Length = 0;
		// "{0:n0}" adds group separators and drops decimals, so 12345 becomes "12,345" in a
		// culture that uses commas.
		GeneralDefine.m_SB.AppendFormat("{0:n0}", m_GainGameScore);
		m_LabelGameScore.text = GeneralDefine.m_SB.ToString();

		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("{0:n0}", PlayerDataManager.GetPvP11CurScore());
		m_LabelCurScore.text = GeneralDefine.m_SB.ToString();

	    // Animation effect for flashback text
	    m_FlashBackObj.SetActive(false);
	    m_FlashBackObj.SetActive(true);
		
		m_MaxRecordObj.SetActive(false);

		// Retry buttons are turned on here first; the siege branch below hides them again in
		// SetSiegeInfo, so this must run before it.
		foreach (GameObject btnObj in m_RetryBtns)
		{
			btnObj.SetActive(true);
		}

		if(GeneralDefine.m_bShowPvpVictoryMsg)
		{
			m_VictoryMsgObj.SetActive(true);
			m_VictoryLabel.text = PvPScene_Result.GetWinnerVictoryMsg();
		}
		else
		{
			m_VictoryMsgObj.SetActive(false);
		}

		// If either mode was promoted, the rank effect plays, and the current score is hidden only
		// when the accumulated 1v1 count exactly equals the placement maximum. Otherwise, a None
		// flag in either mode shows only the gained score. The last branch covers both flags being
		// neither Promoted nor None: below the placement maximum, only the placement panel shows;
		// from the maximum on, both score panels show.
		if(PlayerDataManager.GetPvP11TierChangeFlag() == EnumDefine.TierChangeFlagState.Rank_Promoted ||
		   PlayerDataManager.GetPvP33TierChangeFlag() == EnumDefine.TierChangeFlagState.Rank_Promoted)
		{
			UIHelper.ShowEffChangePvpRank(true);
	        
			if(PlayerDataManager.GetPvP11AcumPlayCount() == GeneralDefine.m_PvPPlacementMatchMaxCnt)
			{
				m_CurScoreObj.SetActive(false);
				m_GameScoreObj.SetActive(true);
				m_PlacementMatchObj.SetActive(false);
			}
			else
			{
				m_CurScoreObj.SetActive(true);
				m_GameScoreObj.SetActive(true);
				m_PlacementMatchObj.SetActive(false);
			}
		}
		else if(PlayerDataManager.GetPvP11TierChangeFlag() == EnumDefine.TierChangeFlagState.None ||
			    PlayerDataManager.GetPvP33TierChangeFlag() == EnumDefine.TierChangeFlagState.None)
		{
			UIHelper.ShowEffChangePvpRank(false);
			
			m_CurScoreObj.SetActive(false);
			m_GameScoreObj.SetActive(true);
			m_PlacementMatchObj.SetActive(false);
		}
		else
		{
			if(PlayerDataManager.GetPvP11AcumPlayCount() < GeneralDefine.m_PvPPlacementMatchMaxCnt)
			{
				m_CurScoreObj.SetActive(false);
				m_GameScoreObj.SetActive(false);			
				m_PlacementMatchObj.SetActive(true);
				
				UIHelper.SetLabelContent(m_LabelPMatches, 5469, false);
			}
			else
			{
				m_CurScoreObj.SetActive(true);
				m_GameScoreObj.SetActive(true);
				m_PlacementMatchObj.SetActive(false);
			}
		}

		// siege mode : game score disable
		if(PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.GVG_SIEGE)
		{
			SetSiegeInfo();

			// show gained medals
			StartCoroutine(Siege_GainMedal());
		}
		else
		{
			m_SiegeObjcts.SetActive(false);
		}
	}

	/// <summary>
	/// Hides the score, placement and victory panels and every retry button, then shows the siege
	/// group. Both medals start in their off state with gray descriptions, which Siege_GainMedal
	/// later switches on.
	/// </summary>
	void SetSiegeInfo()
	{
		m_PlacementMatchObj.SetActive(false);
		m_GameScoreObj.SetActive(false);
		m_CurScoreObj.SetActive(false);
		m_VictoryMsgObj.SetActive(false);

		for(int i=0; i<m_RetryBtns.Length; ++i)
			m_RetryBtns[i].SetActive(false);

		m_SiegeObjcts.SetActive(true);

		UIHelper.SetContent(m_LabelMedal1_Desc, 5587, false);
		UIHelper.SetContentArgs(m_LabelMedal2_Desc, 5587, true, GeneralDefine.m_GvGSiegeMedalCon);

		UIHelper.SetContent(m_LabelPlayTimeN, 5588, false);
		// The mode time is cast to int, which truncates; for example, 125.9 is shown as 125.
		UIHelper.SetContentArgs(m_LabelPlayTimeD, 5588, true, (int)BattleManager.GetPvpModeTime());

		m_Medal1_OnObj.SetActive(false);
		m_Medal2_OnObj.SetActive(false);

		m_Medal1_OffObj.SetActive(true);
		m_Medal2_OffObj.SetActive(true);

		m_LabelMedal1_Desc.color = Color.gray;
		m_LabelMedal2_Desc.color = Color.gray;
	}

	/// <summary>
	/// The same name string goes both to the label and to the mark, together with the two emblem
	/// layers.
	/// </summary>
	void SetGuild(string strname ,int Mark1, int Mark2)
	{
		m_LabelGuildName.text = strname;
		m_GuildMark.SetMark(strname, Mark1, Mark2);
	}
	
	// 결과 셋팅
    public void SetResult(bool bWin)
    {
		if(bWin)
		{
			m_SuccessObj.SetActive(true);
			m_FailObj.SetActive(false);
		}
		else
		{
			m_SuccessObj.SetActive(false);
			m_FailObj.SetActive(true);
			
			m_ConRebirthBtnObj.SetActive(true);
		}

		if(GeneralDefine.m_bShowPvpVictoryMsg)
		{
			UIHelper.SetContent(m_LabelWinnerTitle, 514, false);
		}
		else
		{
			if(bWin)
				UIHelper.SetContent(m_LabelWinnerTitle, 889, false);
			else
				UIHelper.SetContent(m_LabelWinnerTitle, 889, true);
		}
    }

	// 나가기
	public void PushExitBtn()
	{
		if(PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.GVG_SIEGE)
		{
			PlayerDataManager.SetRoomID(0);
			
			if(Application.loadedLevelName == "06_PvPScene")
				ResetScene.LoadLevel("03_LobbyScene", true);
		}
		else
		{
            TcpSendHelper.Instance.sendMsg_PvPExitRoom(PlayerDataManager.GetAccountID(), 0);
		}
	}

	// 다시 시작하기
	public void PushConChallengeBtn()
	{
		int rubyCount = (int)FileManager.findGlobalRefFromId("NRFAP").Min;
		
		if( PlayerDataManager.GetPvP11PlayCount() < 1 )
		{
			UIHelper.PopupUI_SmallSell(525,
				(PopUpSmallSelUI.FuncOK)SelectAttendByRuby,
				null,
				new object[]{rubyCount});
		}
		else
		{
			PvPMatchScene.SetReMatching();

			ResetScene.LoadLevel("07_PvPMatchScene", false);
		}
	}
	/// <summary>
	/// Only sends the ticket purchase request with argument 4; this method itself neither retries
	/// matching nor changes scene.
	/// </summary>
	public void SelectAttendByRuby()
	{
		HttpSendHelper.Instance.SendMsg_PvPBuyTicket(4);
	}


	/// <summary>
	/// Medal count 0, or any count other than 1 and 2, leaves both medals off as SetSiegeInfo set
	/// them. A count of 1 lights medal 1 after 1 second. A count of 2 lights medal 1 after 1 second
	/// and then both medals 0.25 seconds later, 1.25 seconds in total.
	/// </summary>
	IEnumerator Siege_GainMedal()
	{
		// 0, 1, 2
		if(GvGSiegeManager.GetCurGainMedalCnt() == 0)
		{
		}
		else if(GvGSiegeManager.GetCurGainMedalCnt() == 1)
		{
			// 1초
			yield return new WaitForSeconds(1f);
			
			m_Medal1_OnObj.SetActive(true);
			m_Medal2_OnObj.SetActive(false);
			
			m_Medal1_OffObj.SetActive(false);
			m_Medal2_OffObj.SetActive(true);
			
			m_LabelMedal1_Desc.color = Color.white;
			m_LabelMedal2_Desc.color = Color.gray;
		}
		else if(GvGSiegeManager.GetCurGainMedalCnt() == 2)
		{
			// 1초
			yield return new WaitForSeconds(1f);
			
			m_Medal1_OnObj.SetActive(true);
			m_Medal2_OnObj.SetActive(false);
			
			m_Medal1_OffObj.SetActive(false);
			m_Medal2_OffObj.SetActive(true);
			
			m_LabelMedal1_Desc.color = Color.white;
			m_LabelMedal2_Desc.color = Color.gray;

			// 0.25초
			yield return new WaitForSeconds(0.25f);

			m_Medal1_OnObj.SetActive(true);
			m_Medal2_OnObj.SetActive(true);
			
			m_Medal1_OffObj.SetActive(false);
			m_Medal2_OffObj.SetActive(false);
			
			m_LabelMedal1_Desc.color = Color.white;
			m_LabelMedal2_Desc.color = Color.white;
		}
	}

    void Update()
    {

    }
}
