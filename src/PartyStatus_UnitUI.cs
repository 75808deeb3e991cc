/*
 * Drives one party member's status panel. SetInfo binds a player record and finds that player's
 * hero object in the scene. From then on, Update polls the hero every frame for level changes, HP,
 * buff and debuff icons, and death, which shows or hides a rebirth button. The HP bar has a second
 * "yellow" fill that holds the pre-damage ratio for a delay, then blends down to the current
 * ratio. Buff icons fill the slots from the front and debuff icons from the back. Button handlers
 * select this member for the local hero controller, move the camera to them while the local hero
 * is dead, or request a revive after a ruby check.
 */
using UnityEngine;

public class PartyStatus_UnitUI : MonoBehaviour
{
	// private values ----------------------------------------
	public UILabel m_LabelName;
	public UILabel m_LabelLv;
	public UILabel m_LabelCurLevel;
	public UILabel m_LabelJob;
	public UISlider m_SliderHP;
	public UISprite m_SpriteBackHP;
	/// <summary>
	/// Indexed by the same slot index as m_BuffDebuffObj; it may be shorter, since every write
	/// first checks its length.
	/// </summary>
	public UILabel[] m_LabelBuffCoolTime;

	// private parameters ------------------------------------
	// public parameters -------------------------------------
	private GameObject m_Hero = null;
	private _BaseHero m_HeroScript = null;
	private int m_PrevLv = -1;
	private PlayerDataManager.GamePlayerInfo m_Info = null;
	/// <summary>
	/// These four fields drive the delayed yellow HP fill; m_YellowTime is a 0..1 weight between
	/// the current HP ratio (0) and m_YellowHP's ratio (1).
	/// </summary>
	private float m_YellowDelayTime = 0;	// Yellow 게이지 출력 지연 시간
	private float m_YellowTime = 0;			// 화면에 표시될 상태
	private float m_PrevHP = 0;				// HP 변경 감지
	private float m_YellowHP = 0;			// 변경되기 직전의 과거 HP

	public GameObject m_ActiveCamObj = null;
	public GameObject m_RebirthBtnObj = null;
	public UIButton m_BtnRebirth = null;
	public UILabel m_LabelRebirth = null;
	public GameObject m_SelectHeroObj = null;
	public GameObject m_FocusObj = null;
	/// <summary>
	/// Icon slots: buffs take indexes from 0 upward, debuffs from the last index downward.
	/// m_SprBuffDebuff and m_SprVariationBuffDebuff are read at the same indexes, so they need at
	/// least as many entries.
	/// </summary>
	public GameObject[] m_BuffDebuffObj = null;
	public UISprite[] m_SprBuffDebuff = null;
	public GameObject m_PosGuideForLevelupEff = null;
    /// <summary>
    /// Filled in order by RefreshMiniShopBuff; m_SprMiniShopBuffImg is read at the same indexes.
    /// </summary>
    public GameObject[] m_MiniShopBuffObjs = null;
    public UISprite[] m_SprMiniShopBuffImg = null;
	public UISprite[] m_SprVariationBuffDebuff = null;

	/// <summary>
	/// Found lazily by PushSelectBtn through a scene path lookup.
	/// </summary>
	private PartyStatusUI m_PartyStatusUI = null;

	// private func ------------------------------------------
	// public func -------------------------------------------
	void Awake()
	{
		UIHelper.ResetUILabelContent( m_LabelName );
		UIHelper.ResetUILabelContent( m_LabelLv );
		UIHelper.ResetUILabelContent( m_LabelCurLevel );
		UIHelper.ResetUILabelContent( m_LabelJob );
		UIHelper.ResetUILabelContentArray( m_LabelBuffCoolTime );
		UIHelper.ResetUILabelContent( m_LabelRebirth );

		// Hides every icon slot so none shows stale content before the first Update fills them.
		HideBuffDeffIcon();
	}

	void OnDestroy()
	{
		m_LabelName = null;
		m_LabelLv = null;
		m_LabelCurLevel = null;
		m_LabelJob = null;
		m_SliderHP = null;
		m_SpriteBackHP = null;

		m_Hero = null;
		m_HeroScript = null;
		m_Info = null;
		m_ActiveCamObj = null;
		m_RebirthBtnObj = null;
		m_BtnRebirth = null;
		m_LabelRebirth = null;
		m_FocusObj = null;
		// These loops read each array's Length, so the inspector arrays are expected to be
		// assigned.
		for( int i = 0; i < m_LabelBuffCoolTime.Length; ++i )
		{
			m_LabelBuffCoolTime[i] = null;
		}
		m_LabelBuffCoolTime = null;
		for( int i = 0; i < m_BuffDebuffObj.Length; ++i )
		{
			m_BuffDebuffObj[i] = null;
		}
		m_BuffDebuffObj = null;
		for( int i = 0; i < m_SprBuffDebuff.Length; ++i )
		{
			m_SprBuffDebuff[i] = null;
		}
		m_SprBuffDebuff = null;
		m_PosGuideForLevelupEff = null;
        for (int i = 0; i < m_MiniShopBuffObjs.Length; ++i)
        {
            m_MiniShopBuffObjs[i] = null;
        }
        m_MiniShopBuffObjs = null;
        for (int i = 0; i < m_SprMiniShopBuffImg.Length; ++i)
        {
            m_SprMiniShopBuffImg[i] = null;
        }
        m_SprMiniShopBuffImg = null;
		for( int i = 0; i < m_SprVariationBuffDebuff.Length; ++i )
		{
			m_SprVariationBuffDebuff[i] = null;
		}
		m_SprVariationBuffDebuff = null;
	}

	// Use this for initialization
	void Start ()
	{
		// Lv 아랫줄을 죽이면 지통과 상관없이 Lv이 표시되긴 한다.
		// 		하지만 지통 + Lv을 바로 지우면 Lv 숫지가 Center 정렬이 안 된다.
		//		따라서 prefab에서 m_LabelLv, m_LabelCurLevel는 지우면(Active 제거) 안된다.
		m_LabelLv.text = "Lv";
	}

	public int GetAccountId()
	{
		// -1 means SetInfo has not been called yet.
		if( m_Info == null ) return -1;
		return m_Info.m_AccountId;
	}
	public int GetParentAccountId()
	{
		if( m_Info == null ) return -1;
		return m_Info.m_ParentAccountId;
	}

	public string GetNickName()
	{
		if( m_Info == null ) return string.Empty;
		return m_Info.m_NickName;
	}

    /// <summary>
    /// Packs the active mini-shop buffs into the leading slots and hides the rest. Example: no
    /// blessing buff and m_BuffIds {5, 0, 7}, both found, shows slots 0 and 1 and hides slot 2
    /// onward. count indexes the slot arrays without a bound check, so they must hold as many
    /// entries as there can be buffs.
    /// </summary>
    public void RefreshMiniShopBuff()
    {
        if (m_Info == null)
        {
            SDebug.Log("Not Set m_Info in RefreshMiniShopBuff");
            return;
        }

        int count = 0;

        // 축복의 영약 - 여신의 축복
        int miniShopBlessingBuffId = m_Info.m_RandomBuffId;
        // The blessing buff, when present and found, always takes slot 0.
        if (miniShopBlessingBuffId > 0)
        {
            MiniShopBlessingBuffData miniShopBlessingBuffData = FileManager.findIfMiniShopBlessingBuffDataFromId(miniShopBlessingBuffId);
            if (miniShopBlessingBuffData != null)
            {
                m_MiniShopBuffObjs[count].SetActive(true);
                m_SprMiniShopBuffImg[count].spriteName = miniShopBlessingBuffData.IconImgInGame;
                count++;
            }
        }

        // 일반 미니샵 버프
        var buffIds = m_Info.m_BuffIds;
        for (int i = 0; i < buffIds.Count; ++i)
        {
            if (buffIds[i] > 0)
            {
                MiniShopBuffData miniShopBuffData = FileManager.findIfMiniShopBuffDataFromId(buffIds[i]);
                if (miniShopBuffData != null)
                {
                    m_MiniShopBuffObjs[count].SetActive(true);
                    m_SprMiniShopBuffImg[count].spriteName = miniShopBuffData.IconImgInGame;
                    count++;
                }
            }
        }

        // Hides trailing slots, so icons from an earlier, longer call do not linger.
        for (int i = count; i < m_MiniShopBuffObjs.Length; ++i)
        {
            m_MiniShopBuffObjs[i].SetActive(false);
        }
    }

    public void SetInfo(PlayerDataManager.GamePlayerInfo pInfo)
    {
        m_Info = pInfo;

        m_LabelName.text = m_Info.m_NickName;
        m_LabelCurLevel.text = m_Info.m_Lv.ToString();
        // Syncing m_PrevLv here keeps CheckLevelUp from playing the level-up effect for the
        // starting level.
        m_PrevLv = m_Info.m_Lv;
        UIHelper.SetContent(m_LabelJob, EnumDefine.m_JobTTexIDs[(int)m_Info.m_JobT], false);
        m_LabelJob.color = UIHelper.GetJobTColor(m_Info.m_JobT);


        _BaseHero hero = null;
        // In PARTY rooms the hero object is named by the account id. Otherwise each sub-class hero
        // with a matching job maps to "<accountId>_<i+1>", and the last match wins; for example,
        // account 42 matched at i = 1 gives "42_2".
        if (PlayerDataManager.GetGameRoomT() == EnumDefine.GameRoomT.PARTY)
        {
            m_Hero = ObjectManager.FindObject(m_Info.m_AccountId.ToString());
            hero = m_Hero.GetComponent<_BaseHero>();
        }
        else
        {
            for (int i = 0; i < ObjectManager.m_SubClassHeroScript.Length; ++i)
            {
                if (null == ObjectManager.m_SubClassHeroScript[i]) continue;
                if (ObjectManager.m_SubClassHeroScript[i].GetJobT() == pInfo.m_JobT)
                {
                    m_Hero = ObjectManager.FindObject(m_Info.m_AccountId.ToString() + "_" + (i + 1));
                    hero = m_Hero.GetComponent<_BaseHero>();
                }
            }
        }

        // m_HeroScript is set only when a hero component was found.
        if (hero != null)
        {
            m_HeroScript = hero;
            m_YellowTime = 0;
            // Both prior-HP fields start at current HP (the stat UpdateSlider reads as current
            // HP), so the first frame draws no yellow gap.
            m_PrevHP = m_HeroScript.GetStatusBase(EnumDefine.BaseStatT.Min);
            m_YellowHP = m_HeroScript.GetStatusBase(EnumDefine.BaseStatT.Min);
        }

        // A fresh binding starts with the rebirth button hidden and focus off; Update and
        // CheckDeadAndRebirth reshow them as state requires.
        m_RebirthBtnObj.SetActive(false);
        m_SelectHeroObj.SetActive(true);
        m_FocusObj.SetActive(false);
    }

	public void SetRedName()
	{
		m_LabelName.color = Color.red;
	}

	public void PushRebirthBtn()
    {
		GlobalRefData _grd = FileManager.findGlobalRefFromId( "NRFR" );
		// With fewer rubies than the configured Max, a bottom notice naming this player is shown
		// and no revive is sent.
		if ( PlayerDataManager.GetRuby() < _grd.Max )
		{
			TextData _td = FileManager.findTextDataFromId( 374 );
			// GeneralDefine.m_SB is a shared builder, so it is emptied by setting Length to 0
			// before each reuse.
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat( _td.name, m_Info.m_NickName );
			UIHelper.GameStateNotice( GameStateNoticeUI.NoticeT.BOTTOM, GeneralDefine.m_SB.ToString() );
			return;
		}
		// Party rooms revive by nickname over TCP; other rooms revive by job over HTTP.
		if (PlayerDataManager.GetGameRoomT() == EnumDefine.GameRoomT.PARTY)
		{
			TcpSendHelper.Instance.sendMsg_Revive(m_Info.m_NickName);
		}
		else
		{
			HttpSendHelper.Instance.SendMsg_Revive(m_Info.m_JobT);
		}	
	}

	public void SetFocus( bool flag )
	{
		m_FocusObj.SetActive( flag );
	}
	
	//! 선택버튼을 눌렀을 시...
	public void PushSelectBtn()
	{
		if( m_PartyStatusUI == null )
		{
			GameObject obj = GameObject.Find("Anchor(TopLeft)").transform.FindChild("PartyStatusUI").gameObject;
			if( obj != null )
			{
				m_PartyStatusUI = obj.GetComponent<PartyStatusUI>();
			}
		}
		if( m_PartyStatusUI == null ) return;
		m_PartyStatusUI.ResetFocus();
		SetFocus( true );

		SndManager.PlaySnd( 161 );
		// Hands this member's hero script to the local hero controller; it is null if SetInfo
		// found no hero.
		CtrlManager.m_MyHeroCtrl.SendMessage( "SetSelectPartyHero", m_HeroScript );
	}

	// Update is called once per frame
	void Update()
	{
		// Per-hero updates run only once SetInfo has found a hero object; until then the icons are
		// hidden every frame.
		if( m_Hero != null )
		{
			CheckLevelUp();
			UpdateSlider();
			UpdateBuffDebuff();
			CheckDeadAndRebirth();	
		}
		else
		{
			// 멀티의 경우, 파티장이 아닌 이상 자신은 보이지 않는다.
			HideBuffDeffIcon();
		}

		// While the local hero is dead, the camera button replaces the select button. The
		// activeSelf checks avoid calling SetActive every frame.
		if( ObjectManager.m_MyHeroScript != null && ObjectManager.m_MyHeroScript.IsDead() == true )
		{
			if( m_ActiveCamObj.activeSelf == false ) m_ActiveCamObj.SetActive( true );
			if( m_SelectHeroObj.activeSelf == true ) m_SelectHeroObj.SetActive( false );
		}
		else
		{
			if( m_ActiveCamObj.activeSelf == true ) m_ActiveCamObj.SetActive( false );
			if( m_SelectHeroObj.activeSelf == false ) m_SelectHeroObj.SetActive( true );
		}
	}

	void CheckLevelUp()
	{
		if( m_Info == null ) return;
		// Polls the bound record's level against the last level shown; a change updates the label
		// and plays the effect once.
		if( m_PrevLv != m_Info.m_Lv )
		{
			m_PrevLv = m_Info.m_Lv;
			m_LabelCurLevel.text = m_Info.m_Lv.ToString();
			PlayLevelupEff();
		}
	}

	void UpdateSlider()
	{
		float curHP = m_HeroScript.GetStatusBase(EnumDefine.BaseStatT.Min);
		float maxHP = m_HeroScript.GetStatusBase(EnumDefine.BaseStatT.MHP);
		// Clamping negative HP keeps the ratio from going below 0.
		if (curHP < 0)
		{
			curHP = 0;
		}
		float rate = (float)(curHP / maxHP);
		m_SliderHP.value = rate;

		UpdateYellowGageHP( rate, curHP, maxHP );
	}

	/// <summary>
	/// Idle (weight 0) and HP lower than last frame: arm the delay, set the weight to 1, and freeze
	/// the pre-damage HP. The weight stays 1 during the delay, then falls by deltaTime × speed to
	/// 0. Example with max 100 and HP dropping from 80 to 50: the fill is 0.8 at weight 1, 0.65 at
	/// 0.5, and 0.5 at 0. Further damage while the weight is above 0 does not rearm, and heals
	/// never arm it.
	/// </summary>
	void UpdateYellowGageHP( float rate, float hp, float maxHp )
	{
		if( m_YellowTime <= 0 )
		{
			if( m_PrevHP > hp )
			{
				m_YellowDelayTime = GeneralDefine.m_YellowDelayTime;
				m_YellowTime = 1;
				m_YellowHP = m_PrevHP;
			}
		}
		else
		{
			if( m_YellowDelayTime > 0 )
			{
				m_YellowDelayTime -= Time.deltaTime;
				if( m_YellowDelayTime < 0 ) m_YellowDelayTime = 0;
			}
			else
			{
				m_YellowTime -= Time.deltaTime * GeneralDefine.m_YellowGageSpeed;
				if( m_YellowTime < 0 ) m_YellowTime = 0;
			}
		}

		float yellowRate = (float)(m_YellowHP/maxHp);
		m_SpriteBackHP.fillAmount = rate*(1-m_YellowTime) + yellowRate*m_YellowTime;

		// Stored every frame, so the next comparison sees only the drop within one frame.
		m_PrevHP = m_HeroScript.GetStatusBase(EnumDefine.BaseStatT.Min);	// 항상 저번 HP는 최신 값으로 저장
	}

	void UpdateBuffDebuff()
	{
		var buffList = m_HeroScript.GetBuffList();
		var debuffList = m_HeroScript.GetDebuffList();

		// Counts the debuffs that will show: Time-type debuffs only while their display time is
		// above 0, every other type always.
		int iDebuffOnIconCount =  0;
		for( int i = 0; i < debuffList.Count; ++i )
		{
			if( debuffList[i].GetLifeCycleType() == EnumDefine.DebuffLifeCycleType.Time )
			{
				if( debuffList[i].GetDspTime() > 0.0f )
				{
					iDebuffOnIconCount++;
				}
			}
			else
			{
				iDebuffOnIconCount++;
			}
		}

		int end = m_BuffDebuffObj.Length;
		int buffBegin = buffList.Count;
		// Slot i is active when it is below the buff count or among the last iDebuffOnIconCount
		// slots. With 6 slots, 2 buffs and 1 debuff, slots 0, 1 and 5 are active and 2–4 are
		// hidden.
		for( int i = 0; i < end; ++i )
		{
			if( i < buffBegin )
			{
				if( m_BuffDebuffObj[i].activeSelf == false ) m_BuffDebuffObj[i].SetActive( true );
				continue;
			}

			if( i > (m_BuffDebuffObj.Length - 1) - iDebuffOnIconCount )
			{
				if( m_BuffDebuffObj[i].activeSelf == false ) m_BuffDebuffObj[i].SetActive( true );
			}
			else
			{
				if( m_BuffDebuffObj[i].activeSelf == true ) m_BuffDebuffObj[i].SetActive( false );
			}
		}

		int uiIndex = 0;
		int debuffUiIndex = m_BuffDebuffObj.Length - 1;

		for( int i = 0; i < buffList.Count; ++i )
		{
			if( uiIndex >= end ) break;
			EnumDefine.BuffT buffT = buffList[i].GetBuffType();
			bool bLifeTimerBuf = (buffList[i].GetLifeCycleType() == EnumDefine.BuffLifeCycleType.Timer);

			if( m_LabelBuffCoolTime.Length > uiIndex )
			{
				m_LabelBuffCoolTime[uiIndex].gameObject.SetActive( bLifeTimerBuf );
				if( buffList[i].GetLifeCycleType() == EnumDefine.BuffLifeCycleType.Timer )
				{
					// Timer buffs show one decimal under 2 seconds and a whole number otherwise;
					// for example, 1.46 shows "1.5" and 7.8 shows "8".
					m_LabelBuffCoolTime[uiIndex].text = buffList[i].m_Time < 2.0f ? buffList[i].m_Time.ToString( "F1" ) : buffList[i].m_Time.ToString( "F0" );
				}
			}

			SetBuffVariation( buffT, uiIndex );

			// The name is compared first, so the sprite is assigned only when it changes.
			if( m_SprBuffDebuff[uiIndex].spriteName != PlayHelper.GetBuffSprName( buffT ) )
			{
				m_SprBuffDebuff[uiIndex].spriteName = PlayHelper.GetBuffSprName( buffT );
			}

			uiIndex++;
		}

		for( int i = 0; i < debuffList.Count; ++i )
		{
			// Stops once the debuffs reach the slots already used by buffs.
			if( debuffUiIndex < uiIndex ) break;
			
			float dspTime = debuffList[i].GetDspTime();

			// Skips the same hidden Time-type debuffs that the count above left out, so the slots
			// match the activation pass.
			if( debuffList[i].GetLifeCycleType() == EnumDefine.DebuffLifeCycleType.Time &&
				dspTime <= 0.0f )
			{
				continue;
			}

			EnumDefine.DebuffT debuffT = debuffList[i].GetDebuffType();
			bool bLifeTimerBuf = (debuffList[i].GetLifeCycleType() == EnumDefine.DebuffLifeCycleType.Timer);

			if( m_LabelBuffCoolTime.Length > debuffUiIndex )
			{
				m_LabelBuffCoolTime[debuffUiIndex].gameObject.SetActive( bLifeTimerBuf );
				if( debuffList[i].GetLifeCycleType() == EnumDefine.DebuffLifeCycleType.Timer )
				{
					m_LabelBuffCoolTime[debuffUiIndex].text = dspTime < 2.0f ? dspTime.ToString( "F1" ) : dspTime.ToString( "F0" );
				}
			}

			// Debuff slots never show the variation overlay, which may be left over from a buff
			// that used the slot.
			if( m_SprVariationBuffDebuff[debuffUiIndex].gameObject.activeSelf ) m_SprVariationBuffDebuff[debuffUiIndex].gameObject.SetActive( false );

			if( m_SprBuffDebuff[debuffUiIndex].spriteName != PlayHelper.GetDebuffSprName( debuffT ) )
			{
				m_SprBuffDebuff[debuffUiIndex].spriteName = PlayHelper.GetDebuffSprName( debuffT );
			}

			debuffUiIndex--;
		}
	}

	/// <summary>
	/// A null variation name hides the overlay. Otherwise the name is written only when the overlay
	/// is switched on; if it is already active, its current sprite is kept.
	/// </summary>
	void SetBuffVariation( EnumDefine.BuffT buffT, int uiIndex )
	{
		string spriteName = PlayHelper.GetBuffVariationSprName( buffT );
		if( spriteName == null )
		{
			if( m_SprVariationBuffDebuff[uiIndex].gameObject.activeSelf == true )
				m_SprVariationBuffDebuff[uiIndex].gameObject.SetActive( false );

			return;
		}

		if( m_SprVariationBuffDebuff[uiIndex].gameObject.activeSelf == false )
		{
			m_SprVariationBuffDebuff[uiIndex].gameObject.SetActive( true );
			m_SprVariationBuffDebuff[uiIndex].spriteName = spriteName;
		}
	}

	void HideBuffDeffIcon()
	{
		for( int i = 0; i < m_BuffDebuffObj.Length; ++i )
		{
			if( m_BuffDebuffObj[i].activeSelf == true ) 
                m_BuffDebuffObj[i].SetActive( false );
		}
	}

    void CheckDeadAndRebirth()
    {
		EnumDefine.GameModeT modeT = PlayerDataManager.GetGameModeT();
	    // Rebirth is never offered in these modes, and the button is left as is.
	    if( modeT == EnumDefine.GameModeT.TUTORIAL ||	// Tutorial 에선 부활 불가능...
			modeT == EnumDefine.GameModeT.PVP_PRIVATE ||// PVP에선 부활 불가능...
			modeT == EnumDefine.GameModeT.PVP_TEAM ||// PVP에선 부활 불가능...
			modeT == EnumDefine.GameModeT.GVG ||
			modeT == EnumDefine.GameModeT.GVG_SIEGE )
		{
		    return;
		}

        if (PlayerDataManager.GetStageClearT() == EnumDefine.StageClearT.TIMEATTACK)
        {
            // Once the time-attack clock has run out, the button is hidden and stays hidden.
            if (BattleManager.GetTAModeTime() <= 0){
				m_RebirthBtnObj.SetActive(false);
                return;
            }
           
        }
                
        if (m_RebirthBtnObj.activeSelf == false &&
            m_HeroScript.IsDead() == true)
        {
			PlayerDataManager.GamePlayerInfo pInfo = PlayerDataManager.GetGamePlayerInfoByAccountID( m_Info.m_AccountId );
			bool bShowRespawnBtn = true;
			// POSADVENT mode shows no respawn button even when the hero is dead.
			if( PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.POSADVENT )
			{
				bShowRespawnBtn = false;
			}
			if( bShowRespawnBtn == true )
			{
				m_RebirthBtnObj.SetActive( true );
				GlobalRefData grd = FileManager.findGlobalRefFromId( "NRFR" );
				TextData td = FileManager.findTextDataFromId( 106 );
				GeneralDefine.m_SB.Length = 0;
				GeneralDefine.m_SB.AppendFormat( td.name, grd.Max );
				// The text template stores line breaks as the two characters backslash and n;
				// Replace turns them into real newlines.
				m_LabelRebirth.text = GeneralDefine.m_SB.Replace( "\\n", "\n" ).ToString();
			}
        }
        else if (m_RebirthBtnObj.activeSelf == true &&
            m_HeroScript.IsDead() == false)
        {
			// After a revive, the button is re-enabled before it is hidden, so it is clickable the
			// next time it appears.
			m_BtnRebirth.isEnabled = true;
            m_RebirthBtnObj.SetActive(false);
        }
    }

	//! 본인버튼을 눌렀을 시...
	public void PushSelfBtn()
	{
		// 선택된 멤버가 죽었을 시, 부활한 후에 다시 본인으로 카메라를 전환할 수 있다.
		if( ObjectManager.m_MyHeroScript != null && ObjectManager.m_MyHeroScript.IsDead() == false ) return;

		// Only reached while the local hero is missing or dead; the camera then follows this
		// member's hero.
		PlayHelper.SetCameraChaseTarget( m_Hero, false );
	}

	public void PlayLevelupEff()
	{
		GameObject effObj = FxManager.PlayEff( 73, new Vector3(0,0,0), 0.0f );
		// The effect is parented before its local position and scale are set, so the guide
		// object's local values apply relative to this unit.
		effObj.transform.parent = this.gameObject.transform;
		effObj.transform.localPosition = m_PosGuideForLevelupEff.transform.localPosition;
		effObj.transform.localScale = m_PosGuideForLevelupEff.transform.localScale;
	}

	public bool IsDead()
	{
		// Reports false when no hero is bound.
		if( m_HeroScript == null ) return false;
		return m_HeroScript.IsDead();
	}
	
	public bool IsShowRebirthBtn()
	{
		if( m_RebirthBtnObj != null && m_RebirthBtnObj.activeSelf )return true;
		return false;
	}
}
