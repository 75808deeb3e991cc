/*
 * Fills one row of the ranking scroll list from a RankInfo record. SetInfo stores the record and
 * sets the guild, profile image, tier mark or crown and job icon, name, PvP level, rank, score and
 * visit button; Update then keeps polling until a pending profile texture has finished loading.
 * The renewal flag chooses between a tier mark taken from the rank reward table and the older
 * crown-plus-job-icon layout. PushVisitBtn reads the stored record, so SetInfo must run before it.
 */
using UnityEngine;

public class PvpPrivate_UnitUI : cUIScrollListBase 
{
	#region Variables
	
	// Edit in the Editor
	
	public GameObject[] 	m_JobProfileObj;
	public GameObject		m_UITextureProfileObj;
	public UITexture		m_UITextureProfile;
	public UILabel			m_LabelName;
	public UILabel			m_LabelRank;
	public UILabel			m_LabelRankD;
	public UILabel			m_LabelScore;
	public UILabel			m_LabelScoreD;
	public UILabel			m_LabelVisit;
	public UILabel			m_LabelGuildName;
	
	public UISprite			m_SprPvpLv;
	public UILabel			m_LabelPvpLv;
	public GameObject 		m_VisitBtnObj;

	public GameObject[]		m_CrownObj;
	public GameObject 		m_CircleObj;
	public GameObject		m_LineObj;
	public GuildFriendMark  m_GuildMark;

    public UISprite         m_backgrondSpr;
    public GameObject m_TierMarkObj;
    public UILabel m_LabelTierNum;
    /// <summary>
    /// Reward-table row matched to this entry's rank and score in SetInfo; null means SetTierMark
    /// shows no tier mark.
    /// </summary>
    private PvpRankRewardData m_RenewalRankdata;
    // Temp
	PvpPrivateUI.RankInfo 	m_RankInfo;
	/// <summary>
	/// True once the loaded profile texture, or the default, has been applied; false while a load
	/// is pending, so CheckProfileImg keeps checking every frame.
	/// </summary>
	bool 					m_bSetProfile;
	#endregion Variables
	
	void Awake()
	{
		UIHelper.ResetUILabelContent( m_LabelName );
		UIHelper.ResetUILabelContent( m_LabelRank );
		UIHelper.ResetUILabelContent( m_LabelRankD );
		UIHelper.ResetUILabelContent( m_LabelScore );
		UIHelper.ResetUILabelContent( m_LabelScoreD );
		UIHelper.ResetUILabelContent( m_LabelVisit );
		UIHelper.ResetUILabelContent( m_LabelGuildName );
		UIHelper.ResetUILabelContent( m_LabelPvpLv );
        UIHelper.ResetUILabelContent(m_LabelTierNum);
		UIHelper.ResetUILabelContentGameObj( m_VisitBtnObj );
	}
	void OnDestroy()
	{
		for(int i = 0 ; i < m_JobProfileObj.Length ; ++i)
			m_JobProfileObj[i] = null;

        for (int i = 0; i < m_CrownObj.Length; ++i)
            m_CrownObj[i] = null;
        m_CrownObj = null;

		m_JobProfileObj = null;
		m_UITextureProfileObj = null;
		m_UITextureProfile = null;
        m_CircleObj = null;
        m_LineObj = null;
		
		m_LabelName = null;
		m_LabelGuildName = null;
		m_LabelRank = null;
		m_LabelRankD = null;
		m_LabelScore = null;
		m_LabelScoreD = null;
		m_LabelVisit = null;
		m_SprPvpLv = null;
		m_LabelPvpLv = null;
		m_VisitBtnObj = null;
		m_GuildMark = null;
        m_TierMarkObj = null;
        m_RenewalRankdata = null;
        m_LabelTierNum = null;
	}
	
	void Start () 
	{
		UIHelper.SetLabelContent( m_LabelRankD , 224 , false);
		UIHelper.SetLabelContent( m_LabelScoreD , 555 , true);
		UIHelper.SetLabelContent( m_LabelVisit , 177 , false);
		
		m_VisitBtnObj.SetActive(true);
	}
	
	public void SetInfo( PvpPrivateUI.RankInfo rank )
	{
		m_RankInfo = rank;
		SetGuild( m_RankInfo.m_strGuildName , m_RankInfo.m_EmblemLayer1 , m_RankInfo.m_EmblemLayer2);

        // Looked up before the renewal branch because SetTierMark reads it.
        m_RenewalRankdata = FileManager.findPvp11RankRewardData(m_RankInfo.m_Rank, m_RankInfo.m_Score);
		if(GeneralDefine.m_bUseProfileImg)
		{
			m_UITextureProfileObj.SetActive(true);
			
			// If loading already finished, the texture is applied now; a finished load that
			// produced no texture falls back to the default image.
			if( m_RankInfo.GetTexLoadStep() == EnumDefine.LoadStepT.LOADEND )
			{
				m_bSetProfile = true;
				if( m_RankInfo.GetProfileTexture() == null )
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
				// Starts the load and shows the default image until CheckProfileImg sees the load
				// end.
				m_bSetProfile = false;
				UtilManager.Instance.LoadProfileTexureForPvpPrivateRank( m_RankInfo );
				m_UITextureProfile.mainTexture = UtilManager.Instance.m_DefaultProfileTex;
			}
		}
		else
		{
			m_UITextureProfileObj.SetActive(false);
		}

        if(GeneralDefine.m_bPvPRenewalFlag)
        {
            //reset ui
            SetTierMark();
            SetCrown(CrownT.None);
            // Indices 0 to 2 are the three job icons; in the renewal layout all of them are
            // hidden.
            for (int i = 0; i < 3; ++i)
            {
                m_JobProfileObj[i].SetActive(false);
            }
        }
        else
        {
            // Rank 1 maps to Gold, 2 to Silver and 3 to Bronze; rank 4 or higher clamps to None,
            // and rank 0 gives -1, which SetCrown treats like None.
            SetCrown(((CrownT)Mathf.Min(m_RankInfo.m_Rank - 1, (int)CrownT.None)));
            for (int i = 0; i < 3; ++i)
            {
                // Only the icon whose index equals the job enum value is shown.
                if (i == (int)m_RankInfo.m_JobT)
                    m_JobProfileObj[i].SetActive(true);
                else
                    m_JobProfileObj[i].SetActive(false);
            }
        }
			
		if(m_RankInfo.m_bKakao)
		{
			// The shared builder is reused across these UI classes, so it is emptied by setting
			// Length to 0 before each use.
			GeneralDefine.m_SB.Length = 0;
			// Both names are shown here, with the character name in parentheses after the
			// alternate name.
			GeneralDefine.m_SB.AppendFormat("Lv.{0} {1} ({2})" ,  m_RankInfo.m_Level , m_RankInfo.m_KakaoName , m_RankInfo.m_Name);
			m_LabelName.text = GeneralDefine.m_SB.ToString();
		}
		else
		{
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("Lv.{0} {1}" ,  m_RankInfo.m_Level , m_RankInfo.m_Name );
			m_LabelName.text = GeneralDefine.m_SB.ToString();
		}
		
		if(GeneralDefine.m_bShowPvPSprAndLabel)
		{
			PvpExpData data = FileManager.findPvpExpFromId(m_RankInfo.m_PvpLevel);
			// A PvP level with no table entry leaves the sprite and label as they were.
			if(data != null)
			{
				m_SprPvpLv.spriteName = data.SpriteName;
				UIHelper.SetContent( m_LabelPvpLv , data.NameID , false);
			}
		}
		else
		{
			m_SprPvpLv.gameObject.SetActive(false);
			m_LabelPvpLv.gameObject.SetActive(false);
		}	

		m_LabelRank.text = m_RankInfo.m_Rank.ToString();
		
		GeneralDefine.m_SB.Length = 0;
		// n0 adds group separators and drops decimals, e.g. 1234567 becomes 1,234,567 under a
		// culture that groups with commas.
		GeneralDefine.m_SB.AppendFormat("{0:n0}" , m_RankInfo.m_Score );
		m_LabelScore.text = GeneralDefine.m_SB.ToString();
				
		// The player's own row gets a disabled visit button, and the button label is tinted with
		// the disabled colour to match.
		if(PlayerDataManager.GetAccountID() == m_RankInfo.m_UID)
		{
			m_VisitBtnObj.GetComponent<UIButton>().isEnabled = false;
			m_VisitBtnObj.GetComponentInChildren<UILabel>().color = m_VisitBtnObj.GetComponent<UIButton>().disabledColor;
		}
		else
		{
			m_VisitBtnObj.GetComponent<UIButton>().isEnabled = true;
			m_VisitBtnObj.GetComponentInChildren<UILabel>().color = m_VisitBtnObj.GetComponent<UIButton>().defaultColor;
		}
	}
	
	private void SetGuild(string strname, int Mark1, int Mark2)
	{
		m_LabelGuildName.text = strname;
		m_GuildMark.SetMark(strname, Mark1, Mark2);
	}
	
	enum CrownT
	{
		Gold = 0,
		Silver,
		Bronze,
		None,
	}
    
	private void SetCrown(CrownT _crownT )
	{
        // The background colour is reset first so that clearing the crown also removes its
        // highlight.
        m_backgrondSpr.color = new Color(255,255,255);

		// All crowns are hidden before at most one is shown again.
		for(int i = 0 ; i < m_CrownObj.Length ; ++i)
			m_CrownObj[i].SetActive(false);
		
		// -1 is what a rank of 0 produces in SetInfo.
		if( _crownT == CrownT.None || _crownT == (CrownT)(-1))
		{
			m_CircleObj.SetActive(false);
			m_LineObj.SetActive(false);
			return;
		}
        m_backgrondSpr.color = new Color(0, 255, 255);
		m_CircleObj.SetActive(true);
		m_LineObj.SetActive(true);

		switch(_crownT)
		{
		case CrownT.Gold:
			m_CrownObj[0].SetActive(true);
			break;
		case CrownT.Silver:
			m_CrownObj[1].SetActive(true);
			break;
		case CrownT.Bronze:
			m_CrownObj[2].SetActive(true);
			break;
		}
	}
	
	/// <summary>
	/// Visiting yourself is ignored. Otherwise the target's job, id and name are stored in
	/// FriendUserInfo, the lobby scene object, if found by name, is switched to the PvP visit
	/// state, and a player-info request is sent unless running a local test.
	/// </summary>
	public void PushVisitBtn()
	{
		if(PlayerDataManager.GetAccountID() == m_RankInfo.m_UID)
			return;
		
		FriendUserInfo.SetInfo ( m_RankInfo.m_JobT , m_RankInfo.m_UID , m_RankInfo.m_Name);
				
		GameObject oLobbyScene = GameObject.Find("_LobbyScene");
		if(oLobbyScene != null)
		{
			oLobbyScene.SendMessage("SetVisitState" , eVisitState.PVP );
		}
		
		if(DebugForTestUI.IsLocalTest() == false)
		{
			HttpSendHelper.Instance.SendMsg_PlayerInfo(FriendUserInfo.GetUID() ,  2 );
		}		
	}

    private void SetTierMark()
    {
        // Hidden by default so a missing reward row shows no mark; when a row exists, its DescNum
        // is shown with group separators.
        m_TierMarkObj.SetActive(false);
        
        if(m_RenewalRankdata != null)
        {
            m_TierMarkObj.SetActive(true);
            m_TierMarkObj.GetComponent<UISprite>().spriteName = m_RenewalRankdata.SpriteName;
            GeneralDefine.m_SB.Length = 0;
            GeneralDefine.m_SB.AppendFormat("{0:n0}", m_RenewalRankdata.DescNum);
            m_LabelTierNum.text = GeneralDefine.m_SB.ToString();
         }
    }

	void Update () 
	{
		// Polling is only needed when profile images are enabled, matching the branch in SetInfo.
		if(GeneralDefine.m_bUseProfileImg)
		{
			CheckProfileImg();
		}
	}

	private void CheckProfileImg()
	{
		// Applies the texture only once: setting the flag stops later frames from repeating this
		// step.
		if( m_bSetProfile == false && m_RankInfo.GetTexLoadStep() == EnumDefine.LoadStepT.LOADEND)
		{
			m_bSetProfile = true;
			if( m_RankInfo.GetProfileTexture() == null )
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
