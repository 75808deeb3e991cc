using UnityEngine;

public class PvpTeam_UnitUI : cUIScrollListBase
{
	//--------------------------------------------
	private enum CrownT
	{
		/// <summary>
		/// Each value is also the index into m_CrownObj; SetInfo maps rank 1 to Gold, rank 2 to
		/// Silver and rank 3 to Bronze.
		/// </summary>
		Gold = 0,
		Silver,
		Bronze,
		None,
	}

	//--------------------------------------------
	private PvpTeamUI.RankInfo		m_RankInfo;
	/// <summary>
	/// Whether the row's profile texture has been applied; while false and profile images are
	/// enabled, Update keeps polling the load step through CheckProfileImg.
	/// </summary>
	private bool					m_bSetProfile = false;

	//--------------------------------------------
	public GameObject[]				m_JobProfileObj;
	public GameObject				m_UITextureProfileObj;
	public UITexture				m_UITextureProfile;

	public UILabel					m_LabelName;
	public UILabel					m_LabelRank;
	public UILabel					m_LabelRankD;
	public UILabel					m_LabelScore;
	public UILabel					m_LabelScoreD;
	public UILabel					m_LabelVisit;

	//pvp level
	public UISprite					m_SprPvpLv;
	public UILabel					m_LabelPvpLv;
	
	public GameObject				m_VisitBtnObj;

	/// <summary>
	/// Indexed by CrownT, so entry 0 is gold, 1 silver and 2 bronze.
	/// </summary>
	public GameObject[]				m_CrownObj;
	public GameObject				m_CircleObj;
	public GameObject				m_LineObj;
	public UISprite					m_backgrondSpr;

	public UILabel m_LabelGuildName;
	public GuildFriendMark m_GuildMark;



	//--------------------------------------------
	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelName);
		UIHelper.ResetUILabelContent(m_LabelRank);
		UIHelper.ResetUILabelContent(m_LabelRankD);
		UIHelper.ResetUILabelContent(m_LabelScore);
		UIHelper.ResetUILabelContent(m_LabelScoreD);
		UIHelper.ResetUILabelContent(m_LabelVisit);
		UIHelper.ResetUILabelContent(m_LabelPvpLv);
		UIHelper.ResetUILabelContent(m_LabelGuildName);
		UIHelper.ResetUILabelContentGameObj(m_VisitBtnObj);
	}

	//--------------------------------------------
	void OnDestroy()
	{
		for (int i = 0; i < m_JobProfileObj.Length; ++i)
		{
			m_JobProfileObj[i] = null;
		}

		for (int i = 0; i < m_CrownObj.Length; ++i)
		{
			m_CrownObj[i] = null;
		}

		m_CircleObj = null;
		m_LineObj = null;
		m_CrownObj = null;
		m_JobProfileObj = null;
		m_UITextureProfileObj = null;
		m_UITextureProfile = null;
		m_LabelName = null;
		m_LabelRank = null;
		m_LabelRankD = null;
		m_LabelScore = null;
		m_LabelScoreD = null;
		m_LabelVisit = null;
		m_SprPvpLv = null;
		m_LabelPvpLv = null;
		m_VisitBtnObj = null;
		m_LabelGuildName = null;
		m_GuildMark = null;


	}


	//--------------------------------------------
	void Start()
	{
		// Fills the fixed captions from numeric text ids and shows the visit button; SetInfo then
		// enables or disables it depending on whose row this is.
		UIHelper.SetLabelContent(m_LabelRankD, 224, false);
		UIHelper.SetLabelContent(m_LabelScoreD, 503, true);
		UIHelper.SetLabelContent(m_LabelVisit, 177, false);		//방문
		m_VisitBtnObj.SetActive(true);
	}

	//--------------------------------------------
	public void SetInfo(PvpTeamUI.RankInfo rank)
	{
		m_RankInfo = rank;
		// Rank minus one is clamped to None: rank 1 gives Gold (0), rank 3 gives Bronze (2), and
		// rank 10 gives min(9, 3) = None. Rank 0 yields -1, which SetCrown treats like None.
		SetCrown((CrownT)(Mathf.Min(m_RankInfo.m_Rank - 1, (int)CrownT.None)));

		SetGuild(rank.m_strGuildName, rank.m_EmblemLayer1, rank.m_EmblemLayer2);

		if (GeneralDefine.m_bUseProfileImg)
		{
			m_UITextureProfileObj.SetActive(true);
			// If the texture has already finished loading it is applied now. Otherwise a load is
			// requested, the default texture is shown, and CheckProfileImg swaps in the real one
			// once the step reaches LOADEND.
			if(m_RankInfo.GetTexLoadStep() == EnumDefine.LoadStepT.LOADEND)
			{
				m_bSetProfile = true;
				if (m_RankInfo.GetProfileTexture() == null)
					m_UITextureProfile.mainTexture = UtilManager.Instance.m_DefaultProfileTex;
				else
					m_UITextureProfile.mainTexture = m_RankInfo.GetProfileTexture();
			}
			else
			{
				m_bSetProfile = false;
				UtilManager.Instance.LoadProfileTexureForPvpTeamRank(m_RankInfo);
				m_UITextureProfile.mainTexture = UtilManager.Instance.m_DefaultProfileTex;
			}
		}
		else
		{
			m_UITextureProfileObj.SetActive(false);
		}

		// Fixed at three job slots; a job value outside 0..2 leaves every job icon hidden.
		for (int i=0; i<3; ++i)
		{
			if ( i == (int)m_RankInfo.m_JobT)
				m_JobProfileObj[i].SetActive(true);
			else
				m_JobProfileObj[i].SetActive(false);
		}

		if (m_RankInfo.m_bKakao)
		{
			// The shared StringBuilder is cleared by setting Length to zero before each use, so
			// text from an earlier row never leaks into this one.
			GeneralDefine.m_SB.Length = 0;
			// For example, level 12 gives "Lv.12 KakaoName (Name)".
			GeneralDefine.m_SB.AppendFormat("Lv.{0} {1} ({2})", m_RankInfo.m_Level, m_RankInfo.m_KakaoName, m_RankInfo.m_Name);
			m_LabelName.text = GeneralDefine.m_SB.ToString();
		}
		else 
		{
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("Lv.{0} {1}", m_RankInfo.m_Level, m_RankInfo.m_Name);
			m_LabelName.text = GeneralDefine.m_SB.ToString();
		}

		if(GeneralDefine.m_bShowPvPSprAndLabel)
		{
			// If the lookup returns null, the sprite and label keep whatever they showed before.
			PvpExpData pvpExpData = FileManager.findPvpExpFromId(m_RankInfo.m_PvpLevel);
			if(pvpExpData != null)
			{
				m_SprPvpLv.spriteName = pvpExpData.SpriteName;
				UIHelper.SetContent(m_LabelPvpLv, pvpExpData.NameID, false);
			}
		}
		else
		{
			m_SprPvpLv.gameObject.SetActive(false);
			m_LabelPvpLv.gameObject.SetActive(false);
		}

		m_LabelRank.text = m_RankInfo.m_Rank.ToString();

		GeneralDefine.m_SB.Length = 0;
		// Formats the score with group separators and no decimals in the current culture, for
		// example 1234567 as "1,234,567".
		GeneralDefine.m_SB.AppendFormat("{0:n0}", m_RankInfo.m_Score);
		m_LabelScore.text = GeneralDefine.m_SB.ToString();

		// The player's own row gets a disabled visit button with its label tinted in the button's
		// disabled color; other rows restore the default color.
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

	void SetGuild( string strname, int Mark1, int Mark2)
	{
		m_LabelGuildName.text = strname;

		m_GuildMark.SetMark(strname, Mark1, Mark2);
	}


	//--------------------------------------------
	private void SetCrown(CrownT _crownT)
	{
		// Resets the background tint before the rank is checked, so a reused row does not keep the
		// top-three tint.
		m_backgrondSpr.color = new Color(255.0f, 255.0f, 255.0f);

		//--------------------------------------------
		foreach (GameObject obj in m_CrownObj)
		{
			obj.SetActive(false);
		}

		// The value -1 comes from a rank of 0 in SetInfo. Rows without a crown also hide the
		// circle and line decorations.
		if(_crownT == CrownT.None || _crownT == (CrownT)(-1))
		{
			m_CircleObj.SetActive(false);
			m_LineObj.SetActive(false);
			return;
		}

		m_backgrondSpr.color = new Color(0.0f, 255.0f, 255.0f); //only 1,2,3 rank row
		m_CircleObj.SetActive(true);
		m_LineObj.SetActive(true);
		//--------------------------------------------
		switch (_crownT)
		{
			case CrownT.Gold:		m_CrownObj[(int)CrownT.Gold].SetActive(true);		break;
			case CrownT.Silver:		m_CrownObj[(int)CrownT.Silver].SetActive(true); 	break;
			case CrownT.Bronze:		m_CrownObj[(int)CrownT.Bronze].SetActive(true); 	break;
		}
	}



	// Click Visit--------------------------------------------
	public void PushVisitBtn()
	{
		// Repeats the own-row check that disables the button, so visiting oneself is refused even
		// if this method is reached another way.
		if(PlayerDataManager.GetAccountID() == m_RankInfo.m_UID)
			return;

		// Stores the visited player, then tells the lobby scene object, if one exists, to switch
		// to the team visit state. After that it requests that player's info over HTTP, unless
		// running a local UI test.
		FriendUserInfo.SetInfo(m_RankInfo.m_JobT, m_RankInfo.m_UID, m_RankInfo.m_Name);
		GameObject go = GameObject.Find("_LobbyScene");
		if (go != null)
			go.SendMessage("SetVisitState", eVisitState.Team);

		// 새로 추가된 HTTP 프로토콜로 교체 
		if (!DebugForTestUI.IsLocalTest())
		{
			HttpSendHelper.Instance.SendMsg_PlayerInfo(FriendUserInfo.GetUID(), (int)eVisitState.Team);
		}

	}


	/// <summary>
	/// Polls every frame while profile images are enabled, so a texture that finishes loading after
	/// SetInfo still shows up.
	/// </summary>
	void Update()
	{
		if (GeneralDefine.m_bUseProfileImg)
		{
			CheckProfileImg();
		}
	}


	private void CheckProfileImg()
	{
		// Once the texture has been applied, m_bSetProfile stays true, so later frames do nothing
		// until SetInfo starts another load.
		if(!m_bSetProfile
			&& m_RankInfo.GetTexLoadStep() == EnumDefine.LoadStepT.LOADEND)
		{
			m_bSetProfile = true;
			if (m_RankInfo.GetProfileTexture() == null)
				m_UITextureProfile.mainTexture = UtilManager.Instance.m_DefaultProfileTex;
			else
				m_UITextureProfile.mainTexture = m_RankInfo.GetProfileTexture();
		}
	}
	









}
