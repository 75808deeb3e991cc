/*
 * One row of the infinity tower ranking list. SetInfo copies a RankInfo into the row: crown and
 * highlight for the top three, guild mark, profile picture, job icon, name, PvP level, rank,
 * score, and whether the visit button is enabled. Profile pictures load asynchronously. When the
 * texture is not ready, the row shows a default image, and Update polls CheckProfileImg until the
 * load ends. PushVisitBtn opens the ranked player's info unless the row belongs to the local
 * player.
 */
using UnityEngine;

public class InfinityTowerRank_Item : cUIScrollListBase 
{
	/// <summary>
	/// Values 0 to 2 also index m_CrownObj; None hides all crown decoration.
	/// </summary>
	private enum CrownT : int
	{
		Gold = 0,
		Silver,
		Bronze,
		None,
	}
	
	private InfinityTowerUI.RankInfo m_RankInfo = null;

	/// <summary>
	/// True once the row shows its final profile texture; stops further polling in Update.
	/// </summary>
	private bool m_bSetProfile = false;

	public GameObject[] m_JobProfileObj = null;
	public GameObject[] m_CrownObj = null;
	public GameObject m_CircleObj = null;
	public GameObject m_LineObj = null;

	public UISprite m_backgrondSpr = null;
	public GameObject m_UITextureProfileObj = null;
	public UITexture  m_UITextureProfile = null;
	public UILabel  m_LabelName = null;
	public UILabel  m_LabelRank = null;
	public UILabel  m_LabelRankD = null;
	public UILabel  m_LabelScore = null;
	public UILabel  m_LabelScoreD = null;
	public UILabel  m_LabelVisit = null;
	public UISprite m_SprPvpLv = null;
	public UILabel m_LabelPvpLv = null;
	public GameObject m_VisitBtnObj = null;

	public UILabel m_LabelGuildName = null;
	public GuildFriendMark m_GuildMark = null;

	//-----------------------------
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
	
	void OnDestroy()
	{
		for(int i=0; i<m_JobProfileObj.Length; ++i)
			m_JobProfileObj[i] = null;
		m_JobProfileObj = null;

		for(int i=0; i<m_CrownObj.Length; ++i)
			m_CrownObj[i] = null;
		m_CrownObj = null;

		m_UITextureProfileObj = null;
		m_UITextureProfile = null;
		m_CircleObj = null;
		m_LineObj = null;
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
	
	void Start()
	{
		UIHelper.SetLabelContent(m_LabelRankD, 224, false);
		UIHelper.SetLabelContent(m_LabelScoreD, 224, true);
		UIHelper.SetLabelContent(m_LabelVisit, 177, false);

		m_VisitBtnObj.SetActive(true);
	}		

	public void SetInfo(InfinityTowerUI.RankInfo rank)
	{
		m_RankInfo = rank;
		// Rank minus one, clamped to 3: rank 1 gives Gold, 2 Silver, 3 Bronze, any rank from 4
		// gives None, and rank 0 gives -1, which SetCrown treats like None.
		SetCrown((CrownT)Mathf.Min(m_RankInfo.m_Rank-1, 3));
		SetGuild(rank.m_strGuildName, rank.m_EmblemLayer1, rank.m_EmblemLayer2);

        if (GeneralDefine.m_bUseProfileImg)
        {
            m_UITextureProfileObj.SetActive(true);

            if (EnumDefine.LoadStepT.LOADEND == m_RankInfo.GetTexLoadStep())
            {
                m_bSetProfile = true;

                if (null == m_RankInfo.GetProfileTexture())
                    m_UITextureProfile.mainTexture = UtilManager.Instance.m_DefaultProfileTex;
                else
                    m_UITextureProfile.mainTexture = m_RankInfo.GetProfileTexture();
            }
            else
            {
                m_bSetProfile = false;

                // Starts the load and shows the default texture until CheckProfileImg sees
                // LOADEND.
                UtilManager.Instance.LoadProfileTexureForIFRank(m_RankInfo);
                m_UITextureProfile.mainTexture = UtilManager.Instance.m_DefaultProfileTex;
            }
        }
        else
        {
            m_UITextureProfileObj.SetActive(false);
        }

		// Expects at least three job icons, one per job value 0 to 2; the matching one is shown
		// and the others hidden.
		for(int i=0; i<3; ++i)
		{
			if( i == (int)m_RankInfo.m_JobT)
			{
				m_JobProfileObj[i].SetActive(true);
			}
			else
			{
				m_JobProfileObj[i].SetActive(false);
			}
		}
		
		if(m_RankInfo.m_bKakao)
		{
			GeneralDefine.m_SB.Length = 0;
            // When m_bKakao is set, the in-game name follows the Kakao name in parentheses.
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
			// If no PvP entry matches the level, the sprite and label keep their previous
			// contents.
			PvpExpData pvpExpData =FileManager.findPvpExpFromId((int)m_RankInfo.m_PvpLevel);
			if(pvpExpData != null)
			{
				m_SprPvpLv.spriteName = pvpExpData.SpriteName;
				UIHelper.SetContent(m_LabelPvpLv, pvpExpData.NameID);
			}
		}
		else
		{
			m_SprPvpLv.gameObject.SetActive(false);
			m_LabelPvpLv.gameObject.SetActive(false);
		}


		m_LabelRank.text = m_RankInfo.m_Rank.ToString();
		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("{0:n0}", m_RankInfo.m_Score);
		m_LabelScore.text = GeneralDefine.m_SB.ToString();

		// The local player's own row gets a disabled visit button, with the label tinted to the
		// button's disabled colour.
		if( PlayerDataManager.GetAccountID() == m_RankInfo.m_UID )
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
		m_GuildMark.SetMark( strname, Mark1, Mark2 );
	}

	/// <summary>
	/// Hides every crown first, then either hides the circle and line for unranked values or shows
	/// them with the highlighted background and one crown.
	/// </summary>
	private void SetCrown(CrownT _crownT)
	{
		m_backgrondSpr.color = new Color(255f, 255f, 255f);

		foreach(GameObject obj in m_CrownObj)
			obj.SetActive(false);
		
		switch(_crownT)
		{
		case CrownT.None:
		case (CrownT)(-1):
			m_CircleObj.SetActive(false);
			m_LineObj.SetActive(false);
			return;
		}

		{
			m_backgrondSpr.color = new Color(0, 255f, 255f);
			m_CircleObj.SetActive(true);
			m_LineObj.SetActive(true);
		}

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

	public void PushVisitBtn()
	{
		// Repeats the own-account check, so the local player's row never sends a visit request.
		if( PlayerDataManager.GetAccountID() == m_RankInfo.m_UID )
			return;

		FriendUserInfo.SetInfo(m_RankInfo.m_JobT, m_RankInfo.m_UID, m_RankInfo.m_Name);
		
		GameObject lobbyScene = GameObject.Find( "_LobbyScene" );
		if (lobbyScene != null)
		{
			// Lets the lobby know the visit comes from the infinity tower.
			lobbyScene.SendMessage( "SetVisitState", eVisitState.Infinity );
		}
		
		if ( !DebugForTestUI.IsLocalTest() )
		{
			HttpSendHelper.Instance.SendMsg_PlayerInfo(FriendUserInfo.GetUID(),4);
		}
	}

	void Update()
	{
		// SetInfo must have set m_RankInfo before the first Update while profile images are
		// enabled.
		if(GeneralDefine.m_bUseProfileImg)
			CheckProfileImg();
	}

	/// <summary>
	/// Same texture choice as SetInfo, falling back to the default when the loaded texture is null.
	/// </summary>
	void CheckProfileImg()
	{
		if (false == m_bSetProfile)
		{
			if (EnumDefine.LoadStepT.LOADEND == m_RankInfo.GetTexLoadStep())
			{
				m_bSetProfile = true;

				if (null == m_RankInfo.GetProfileTexture())
					m_UITextureProfile.mainTexture = UtilManager.Instance.m_DefaultProfileTex;
				else
					m_UITextureProfile.mainTexture = m_RankInfo.GetProfileTexture();
			}
		}
	}
}
