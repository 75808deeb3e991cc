/*
 * Shows one ranking entry in a scrolling list. SetInfo fills the guild, crown, job icon, name, PvP
 * rank, rank number and score. If the profile texture is still loading, SetInfo shows the default
 * texture and asks UtilManager to load it. Update then polls through CheckProfileImg until loading
 * ends. The visit button is disabled on the player's own entry. PushVisitBtn sets the visited
 * user, tells the lobby scene to switch visit state and requests that player's data.
 */
using UnityEngine;

public class PosAdventRanking_UnitUI : cUIScrollListBase
{
	public GameObject[]			m_JobProfileObj;
	public GameObject			m_UITextureProfileObj;
	public UITexture            m_UITextureProfile;
	public UILabel              m_LabelName;
	public UILabel              m_LabelRank;
	public UILabel				m_LabelRankD;
	public UILabel              m_LabelScore;
	public UILabel				m_LabelScoreD;
	public UILabel              m_LabelVisit;
	public UILabel              m_LabelGuildName;
	public UISprite				m_SprPvpLv;
	public UILabel				m_LabelPvpLv;
	public UnityEngine.GameObject m_VisitBtnObj;
	public UnityEngine.GameObject[]	m_CrownObj;
	public UnityEngine.GameObject	m_CircleObj;
	public UnityEngine.GameObject	m_LineObj;
	public GuildFriendMark			m_GuildMark;			// ギルドマーク	

	public UISprite					m_backgrondSpr;     // 背景スプライト

	/// <summary>
	/// The entry passed to SetInfo. Update and PushVisitBtn read it later, so SetInfo has to run
	/// first.
	/// </summary>
	private PosAdventUI.RankInfo 	m_RankInfo;

	/// <summary>
	/// True once a final texture, loaded or default, has been applied. While it is false, Update
	/// keeps polling the load step.
	/// </summary>
	bool	m_bSetProfile = false;

	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelName);
		UIHelper.ResetUILabelContent(m_LabelRank);
		UIHelper.ResetUILabelContent( m_LabelRankD );
		UIHelper.ResetUILabelContent(m_LabelScore);
		UIHelper.ResetUILabelContent( m_LabelScoreD );
		UIHelper.ResetUILabelContent(m_LabelVisit);
		UIHelper.ResetUILabelContent(m_LabelGuildName);
		UIHelper.ResetUILabelContent(m_LabelPvpLv);
		UIHelper.ResetUILabelContentGameObj(m_VisitBtnObj);
	}

	void OnDestroy()
	{
		for(int i=0; i<m_JobProfileObj.Length; ++i )
		{
			m_JobProfileObj[i]	= null;
		}
		for(int i=0; i<m_CrownObj.Length; ++i )
		{
			m_CrownObj[i]	= null;
		}
		m_CrownObj					= null;
		m_JobProfileObj 			= null;
		m_UITextureProfileObj		= null;
		m_UITextureProfile			= null;
		m_CircleObj					= null;
		m_LineObj					= null;
		m_LabelName 				= null;
		m_LabelGuildName			= null;
		m_LabelRank 				= null;
		m_LabelRankD				= null;
		m_LabelScore 				= null;
		m_LabelScoreD 				= null;
		m_LabelVisit 				= null;
		m_SprPvpLv					= null;
		m_LabelPvpLv				= null;
		m_VisitBtnObj				= null;

		m_GuildMark					= null;
	}

	// Use this for initialization
	void Start()
	{
		UIHelper.SetLabelContent( m_LabelRankD, 224, false );
		UIHelper.SetLabelContent( m_LabelScoreD, 555, true );
		// 見る
		UIHelper.SetLabelContent( m_LabelVisit, 177, false );
		m_VisitBtnObj.SetActive( true );
	}

	public void SetInfo( PosAdventUI.RankInfo rank )
	{
		m_RankInfo 				= rank;
		SetGuild(m_RankInfo.m_strGuildName, m_RankInfo.m_EmblemLayer1, m_RankInfo.m_EmblemLayer2);
		
		if(GeneralDefine.m_bUseProfileImg)
		{
			m_UITextureProfileObj.SetActive(true);
			// プロフィールテクスチャ
			if(m_RankInfo.GetTexLoadStep() == EnumDefine.LoadStepT.LOADEND)
			{
				// The load has already finished, so the texture is set now and Update has nothing
				// left to do. A null result falls back to the default image.
				m_bSetProfile	= true;
				if(m_RankInfo.GetProfileTexture() == null)
				{
					m_UITextureProfile.mainTexture = UtilManager.Instance.m_DefaultProfileTex;
				}
				else
				{
					m_UITextureProfile.mainTexture = m_RankInfo.GetProfileTexture();
				}
				
			}
			else
			{
				// Until loading ends, the default image is shown. CheckProfileImg swaps in the
				// real texture once the step reaches LOADEND.
				m_bSetProfile	= false;
				UtilManager.Instance.LoadProfileTexureForPosAdventRank(m_RankInfo);
				m_UITextureProfile.mainTexture = UtilManager.Instance.m_DefaultProfileTex;
			}
		}
		else
		{
			m_UITextureProfileObj.SetActive(false);
		}
		
		// 冠
		SetCrown((CrownT)Mathf.Min(m_RankInfo.m_Rank-1, (int)(CrownT.None)));

		// プロフィール画像
		for( int i=0; i<3; i++)
		{
			// Only the object at the job's index is shown. This assumes jobs 0 to 2 line up with
			// m_JobProfileObj.
			if( i == (int)m_RankInfo.m_JobT )
			{
				m_JobProfileObj[i].SetActive(true);
			}
			else
			{
				m_JobProfileObj[i].SetActive(false);
			}
		}

		// プロフィール名
		if ( m_RankInfo.m_bKakao )
		{
			// GeneralDefine.m_SB is a shared builder, so its length is reset before every use.
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("Lv.{0} {1} ({2})", m_RankInfo.m_Level, m_RankInfo.m_KakaoName, m_RankInfo.m_Name );
			m_LabelName.text = GeneralDefine.m_SB.ToString();
		}
		else
		{
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("Lv.{0} {1}", m_RankInfo.m_Level, m_RankInfo.m_Name );
			m_LabelName.text = GeneralDefine.m_SB.ToString();
		}
		
		// ランクスプライト
		if(GeneralDefine.m_bShowPvPSprAndLabel)
		{
			PvpExpData data = FileManager.findPvpExpFromId( m_RankInfo.m_PvpLevel );
			if( data !=  null )
			{
				m_SprPvpLv.spriteName = data.SpriteName;
				UIHelper.SetContent( m_LabelPvpLv, data.NameID, false );
			}
		}
		else
		{
			m_SprPvpLv.gameObject.SetActive(false);
			m_LabelPvpLv.gameObject.SetActive(false);
		}
		
		// ランキング
		m_LabelRank.text = m_RankInfo.m_Rank.ToString();
		
		// スコア
		GeneralDefine.m_SB.Length = 0;
		// "n0" adds group separators and drops decimals: 1234567 becomes "1,234,567" under a
		// culture that uses commas.
		GeneralDefine.m_SB.AppendFormat("{0:n0}", m_RankInfo.m_Score );
		m_LabelScore.text = GeneralDefine.m_SB.ToString();
		
		// On the player's own entry, the visit button is disabled and its label takes the disabled
		// colour. PushVisitBtn makes the same check again.
		if( PlayerDataManager.GetAccountID() == m_RankInfo.m_UID )
		{
			m_VisitBtnObj.GetComponent<UIButton>().isEnabled	= false;
			m_VisitBtnObj.GetComponentInChildren<UILabel>().color		= m_VisitBtnObj.GetComponent<UIButton>().disabledColor;
		}
		else
		{
			m_VisitBtnObj.GetComponent<UIButton>().isEnabled	= true;
			m_VisitBtnObj.GetComponentInChildren<UILabel>().color		= m_VisitBtnObj.GetComponent<UIButton>().defaultColor;
		}
	}
	
	private void SetGuild(string strname, int Mark1, int Mark2)
	{
		m_LabelGuildName.text = strname;
		m_GuildMark.SetMark(strname, Mark1, Mark2);
	}
	
	/// <summary>
	/// SetInfo passes min(rank - 1, 3). Rank 1 gives Gold, 2 gives Silver and 3 gives Bronze. Rank
	/// 7 gives min(6, 3) = 3, which is None. Rank 0 gives -1.
	/// </summary>
	private void SetCrown(CrownT _crownT)
	{
		m_backgrondSpr.color = new Color(255, 255, 255);

		// 王冠表示	
		for(int i=0; i<m_CrownObj.Length; i++)
		{
			m_CrownObj[i].SetActive(false);
		}
		// -1 and None both mean no crown, so the circle and line are hidden and the background
		// keeps its first tint.
		if(_crownT == CrownT.None || _crownT == (CrownT)(-1))
		{
			m_CircleObj.SetActive(false);
			m_LineObj.SetActive(false);
		}
		else
		{
			m_backgrondSpr.color = new Color(0, 255, 255);
			m_CircleObj.SetActive(true);
			m_LineObj.SetActive(true);

			switch(_crownT)
			{
				case CrownT.Gold:
					// The crown index is the enum value, so m_CrownObj must be ordered Gold,
					// Silver, Bronze.
					m_CrownObj[(int)CrownT.Gold].SetActive(true);
					break;				
				case CrownT.Silver:
					m_CrownObj[(int)CrownT.Silver].SetActive(true);
					break;			
				case CrownT.Bronze:
					m_CrownObj[(int)CrownT.Bronze].SetActive(true);
					break;			
			}
		}
	}
	
	public void PushVisitBtn()
	{
		if( PlayerDataManager.GetAccountID() == m_RankInfo.m_UID )
		{
			return;
		}
		
		FriendUserInfo.SetInfo(m_RankInfo.m_JobT,
							   m_RankInfo.m_UID,
							   m_RankInfo.m_Name );

		// The lobby is found by object name. If it is missing, the visit state is not changed, but
		// the player-data request is still sent.
		GameObject lobbyObj = GameObject.Find("_LobbyScene");
		if( lobbyObj != null )
		{
			lobbyObj.SendMessage( "SetVisitState", eVisitState.PosAdvent );
		}

		if(!DebugForTestUI.IsLocalTest())
		{
			// プレイヤーデータリクエスト
			HttpSendHelper.Instance.SendMsg_PlayerInfo(FriendUserInfo.GetUID(), 2);
		}
	}

	// Update is called once per frame
	void Update()
	{
		// The poll runs only when profile images are enabled. In that case SetInfo has already
		// hidden nothing and started the load.
		if(GeneralDefine.m_bUseProfileImg) { CheckProfileImg(); }
	}

	private void CheckProfileImg()
	{
		// Once m_bSetProfile is true, the poll does nothing, so the texture is set only once per
		// SetInfo.
		if(!m_bSetProfile)
		{
			// プロフィールテクスチャ
			if(m_RankInfo.GetTexLoadStep() == EnumDefine.LoadStepT.LOADEND)
			{
				m_bSetProfile	= true;
				if(m_RankInfo.GetProfileTexture() == null)
				{
					m_UITextureProfile.mainTexture = UtilManager.Instance.m_DefaultProfileTex;
				}
				else
				{
					m_UITextureProfile.mainTexture = m_RankInfo.GetProfileTexture();
				}
			}
		}
	}

	// 王冠の種類
	private enum CrownT
	{
		/// <summary>
		/// These values index m_CrownObj, and None is the upper bound SetInfo clamps to.
		/// </summary>
		Gold	= 0,
		Silver	= 1,
		Bronze	= 2,
		None	= 3,
	}
}
