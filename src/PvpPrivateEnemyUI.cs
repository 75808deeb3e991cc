/*
 * Shows an enemy hero's name, level, job, HP bar and buff/debuff icons in PvP, read each frame
 * from the hero's _BaseHero component. SetInfo binds the hero and clears the init flag. The next
 * Update then runs InitYellowData once, which also fills the mini-shop buff slots from m_Info, so
 * SetGamePlayerInfo must have been called by then. After that, each frame updates the HP-gain
 * popup, the HP slider and its trailing yellow bar, the buff/debuff icons and the level label.
 * Losing the hero script hides the icons.
 */
using UnityEngine;
using System.Collections.Generic;

public class PvpPrivateEnemyUI : MonoBehaviour
{
	/// <summary>
	/// Player record that supplies the random buff id and the buff id list for the mini-shop slots.
	/// </summary>
	PlayerDataManager.GamePlayerInfo m_Info;
	GameObject m_EnemyHero;
	/// <summary>
	/// Component of m_EnemyHero that every stat, buff and level read goes through; Update treats
	/// null as no enemy.
	/// </summary>
	_BaseHero m_EnemyHeroScript;
	//
	public GameObject[] m_JobProfileObj;

	/// <summary>
	/// Timer labels indexed like m_BuffDebuffObj; every use checks the length first, so this array
	/// may be shorter.
	/// </summary>
	public UILabel[] m_LabelBuffCoolTime;

	public UILabel m_LabelName;
	public UILabel m_LabelLv;
	public UILabel m_LabelCurLevel;
	public UILabel m_LabelJob;
	public UISlider m_SliderHP;
	public UISprite m_SpriteBackHP;
	public UISlider m_SliderMP;
	public UISprite m_SpriteBackMP;
	public GameObject[] m_MiniShopBuffObjs;
	public UISprite[] m_SprMiniShopBuffImg;
	public GameObject m_HPUpObj;
	public UILabel m_LabelHPUp;
	public Animation m_AniHPUp;

	/// <summary>
	/// Last level written to the label, so the label is rewritten only when the level changes.
	/// </summary>
	private int m_PrevLv;

	/// <summary>
	/// Update draws nothing until InitYellowData has run and set this.
	/// </summary>
	private bool m_bInitYellowData = false;
	/// <summary>
	/// m_YellowTime is the yellow bar's blend weight, falling from 1 to 0; m_YellowDelayTime is how
	/// long to hold before it starts falling; m_YellowHP is the HP the yellow part marks.
	/// </summary>
	private float m_YellowDelayTime;
	private float m_YellowTime;
	private float m_PrevHP;
	private float m_YellowHP;
	
	// Mp
	private float m_YellowDelayTimeMP;
	private float m_YellowTimeMP;
	private float m_PrevMP;
	private float m_YellowMP;

	private float m_PrevMaxHP;
	private float m_PrevMaxMP;

	/// <summary>
	/// Icon slots shared by both kinds: buffs fill from index 0 upward, debuffs from the last index
	/// downward.
	/// </summary>
	public GameObject[] m_BuffDebuffObj;
	public UISprite[] m_SprBuffDebuff;
	/// <summary>
	/// Per-slot overlay sprites, shown only for buffs that have a variation sprite.
	/// </summary>
	public UISprite[] m_SprVariationBuffDebuff;

	public UILabel m_LabelHPL;
	public UILabel m_LabelHPR;
	public UILabel m_LabelMPL;
	public UILabel m_LabelMPR;

	/// <summary>
	/// Clears labels and hides icons and mini-shop slots so nothing stale shows before the hero
	/// data arrives.
	/// </summary>
	void Awake()
	{
		UIHelper.ResetUILabelContentArray( m_LabelBuffCoolTime );
		UIHelper.ResetUILabelContent( m_LabelName );
		UIHelper.ResetUILabelContent( m_LabelLv );
		UIHelper.ResetUILabelContent( m_LabelCurLevel );
		UIHelper.ResetUILabelContent( m_LabelJob );

		UIHelper.ResetUILabelContent( m_LabelHPUp );
		UIHelper.ResetUILabelContent( m_LabelHPL );
		UIHelper.ResetUILabelContent( m_LabelHPR );
		UIHelper.ResetUILabelContent( m_LabelMPL );
		UIHelper.ResetUILabelContent( m_LabelMPR );

		HideIcons();


		// 가시성 초기화
		for( int i=0; i< m_MiniShopBuffObjs.Length; ++i )
		{
			m_MiniShopBuffObjs[i].SetActive(false);
		}
	}

	void OnDestroy()
	{
		m_Info = null;
		for( int i=0; i< m_JobProfileObj.Length; ++i ) m_JobProfileObj[i] = null;
		for( int i=0; i< m_LabelBuffCoolTime.Length; ++i ) m_LabelBuffCoolTime[i] = null;
		m_LabelBuffCoolTime = null;
		m_JobProfileObj = null;
		m_LabelName = null;
		m_LabelLv = null;
		m_LabelCurLevel = null;
		m_LabelJob = null;
		m_SliderHP = null;
		m_SpriteBackHP = null;
		m_SliderMP = null;
		m_SpriteBackMP = null;

		for( int i=0; i< m_MiniShopBuffObjs.Length; ++i ) m_MiniShopBuffObjs[i] = null;
		m_MiniShopBuffObjs = null;
		for( int i=0; i< m_SprMiniShopBuffImg.Length; ++i ) m_SprMiniShopBuffImg[i] = null;
		m_SprMiniShopBuffImg = null;
	  
		m_HPUpObj = null;
		m_LabelHPUp = null;
		m_AniHPUp = null;

		for( int i=0; i< m_BuffDebuffObj.Length; ++i ) m_BuffDebuffObj[i] = null;
		m_BuffDebuffObj = null;
		for( int i=0; i< m_SprBuffDebuff.Length; ++i ) m_SprBuffDebuff[i] = null;
		m_SprBuffDebuff = null;

		m_LabelHPL = null;
		m_LabelHPR = null;
		m_LabelMPL = null;
		m_LabelMPR = null;

		/////////////////////////////////////////////
		m_EnemyHero = null;
		m_EnemyHeroScript = null;
	}

	public void SetGamePlayerInfo(PlayerDataManager.GamePlayerInfo info)
	{
		m_Info = info;
	}

	/// <summary>
	/// The job value picks which of the first three profile objects is active; a job outside 0 to 2
	/// leaves all three off.
	/// </summary>
	public void SetInfo(GameObject enemyHero)
	{
		m_EnemyHero = enemyHero;
		m_EnemyHeroScript = m_EnemyHero.GetComponent<_BaseHero>();

        // Start()에서 설정 대신 초기화를 통한 최적화 시, 적 영웅 정보가 약간 늦게 뜨는 문제가 발생합니다.
		EnumDefine.JobT enemyJob = m_EnemyHeroScript.GetJobT();
		for( int i = 0; i < 3; i++ )
		{
			if ( (int)enemyJob == i ) m_JobProfileObj[i].SetActive(true);
			else m_JobProfileObj[i].SetActive(false);
		}

		m_LabelName.text = m_EnemyHeroScript.GetNickName();
		m_LabelName.color = Color.red;
		m_LabelCurLevel.text = m_EnemyHeroScript.GetGrowth( EnumDefine.GrowthT.Min ).ToString();
		m_PrevLv = m_EnemyHeroScript.GetGrowth( EnumDefine.GrowthT.Min );

		UIHelper.SetContent( m_LabelJob, EnumDefine.m_JobTTexIDs[ (int)enemyJob ], false );
		m_LabelJob.color = UIHelper.GetJobTColor( enemyJob );

		// Makes the next Update rerun InitYellowData, so the HP tracking starts from this hero's
		// values instead of the previous one's.
		m_bInitYellowData = false;

	}

	void Start()
	{
		m_LabelLv.text = "Lv";
	}

	/// <summary>
	/// Seeds m_PrevHP and m_YellowHP with the current HP, so the first frame sees no drop and
	/// starts no yellow bar.
	/// </summary>
	void InitYellowData()
	{
		m_YellowTime = 0;
		m_PrevHP = m_EnemyHeroScript.GetStatusBase( EnumDefine.BaseStatT.Min );
		m_PrevMaxHP = m_EnemyHeroScript.GetStatusBase( EnumDefine.BaseStatT.MHP );
		m_YellowHP = m_EnemyHeroScript.GetStatusBase( EnumDefine.BaseStatT.Min );
		m_bInitYellowData = true;
		m_LabelHPL.text = ( (int)m_YellowHP ).ToString();
		m_LabelHPR.text = ( (int)m_PrevMaxHP ).ToString();

		InitMiniShopBuff();
	}

	/// <summary>
	/// The blessing buff goes first, then each positive buff id that has data. An id that is zero
	/// or less, or has no data, uses no slot. For example, random id 0 and buffIds {5, 0, 7}, both
	/// found, turn on slots 0 and 1 and turn the rest off. The found entries must fit in
	/// m_MiniShopBuffObjs.
	/// </summary>
	void InitMiniShopBuff()
	{
		int addedCnt = 0;
		
		int firstRandomBuffId = m_Info.m_RandomBuffId;
		if( firstRandomBuffId > 0 )
		{
			var blessingBuffData = FileManager.findIfMiniShopBlessingBuffDataFromId(firstRandomBuffId);
			if (blessingBuffData != null)
			{
				m_MiniShopBuffObjs[addedCnt].SetActive(true);
				m_SprMiniShopBuffImg[addedCnt].spriteName = blessingBuffData.IconImgInGame;
				++addedCnt;
			}
		}
		
		
		List<int> buffIds = m_Info.m_BuffIds;
		for (int i = 0; i < buffIds.Count; ++i)
		{
			if (buffIds[i]> 0)
			{
				var buffData = FileManager.findIfMiniShopBuffDataFromId(buffIds[i]);
				if (buffData != null)
				{
					m_MiniShopBuffObjs[addedCnt].SetActive(true);
					m_SprMiniShopBuffImg[addedCnt].spriteName = buffData.IconImgInGame;
					++addedCnt;
				}
			}
		}

		// 남은 것들을 끕니다.
		for(int i= addedCnt; i < m_MiniShopBuffObjs.Length; ++i )
		{
			m_MiniShopBuffObjs[i].SetActive(false);
		}
	}

	void Update()
	{
		if( !m_bInitYellowData && m_EnemyHeroScript != null ) InitYellowData();

		if( !m_bInitYellowData ) return;

		if( m_EnemyHeroScript != null )
		{
			float fLastCurHP = m_EnemyHeroScript.GetStatusBase( EnumDefine.BaseStatT.Min );
			// m_PrevHP still holds last frame's HP here, because UpdateYellowGageHP overwrites it
			// later in this frame. A rise from 120 to 150 shows "+30HP"; a rise from a previous
			// value of 0 shows nothing.
			if ( ( (int)m_PrevHP != 0 ) && ( ( (int)m_PrevHP ) < ( (int)fLastCurHP ) ) )
			{
				int upHP = (int)fLastCurHP - (int)m_PrevHP;
				// Turning the object off and then on makes it activate again even when it is
				// already showing.
				m_HPUpObj.SetActive(false);
				m_HPUpObj.SetActive(true);

				// Shared builder, emptied before each use.
				GeneralDefine.m_SB.Length = 0;
				GeneralDefine.m_SB.AppendFormat("+{0}HP",upHP);
				m_LabelHPUp.text = GeneralDefine.m_SB.ToString();
			}
			else
			{
				// The popup stays up until its animation stops playing.
				if( m_HPUpObj.activeSelf && !m_AniHPUp.isPlaying ) m_HPUpObj.SetActive(false);
			}

			UpdateSlider();
			UpdateBuffDebuff();
		}
		else
		{
			HideIcons();
			return;
		}

		// This runs only while the hero script is set.
		int curLv = m_EnemyHeroScript.GetGrowth( EnumDefine.GrowthT.Min );
		if( m_PrevLv != curLv )
		{
			m_PrevLv = curLv;
			m_LabelCurLevel.text = curLv.ToString();
		}
	}

	void UpdateSlider()
	{
		// Negative HP counts as 0; the rate is current over max, so 300 of 1000 gives 0.3.
		float fCurHP = m_EnemyHeroScript.GetStatusBase( EnumDefine.BaseStatT.Min );
        float endMaxHpValue = m_EnemyHeroScript.GetStatusBase(EnumDefine.BaseStatT.MHP);
        if (fCurHP < 0) fCurHP = 0;
		float curHpRate = fCurHP / endMaxHpValue;
		m_SliderHP.value = curHpRate;
		UpdateYellowGageHP( curHpRate, fCurHP, endMaxHpValue );
	}

	/// <summary>
	/// Runs in three phases. When idle, an HP drop since last frame captures the old HP as the
	/// yellow mark and sets the weight to 1. Next, the delay counts down. Then the weight shrinks
	/// by deltaTime times the speed. The fill blends the two rates: with yellow 800 and current 500
	/// of 1000, weight 1 gives 0.8, 0.5 gives 0.65, and 0 gives 0.5. A further drop while the bar
	/// is active moves only the current end.
	/// </summary>
	void UpdateYellowGageHP( float rate, float hp, float maxHp )	// <노란색 - 바>에 대한 추가 작업을 진행합니다.
	{
		// DownHP Widget <Yellow>
		if( m_YellowTime <= 0 )
		{
			if( m_PrevHP > hp )
			{
				m_YellowDelayTime = GeneralDefine.m_YellowDelayTime;
				m_YellowTime = 1f;
				m_YellowHP = m_PrevHP;
			}
		}
		else if( m_YellowDelayTime > 0 )
		{
			m_YellowDelayTime -= Time.deltaTime;
			if( m_YellowDelayTime < 0 ) m_YellowDelayTime = 0;
		}
		else 
		{
			m_YellowTime -= Time.deltaTime * GeneralDefine.m_YellowGageSpeed;
			if( m_YellowTime < 0 ) m_YellowTime = 0;
		}

		float yellowRate = m_YellowHP / maxHp;
		m_SpriteBackHP.fillAmount = rate * ( 1 - m_YellowTime ) + yellowRate * m_YellowTime;

		////////////

		//// HP Update
		float fCurHP = m_EnemyHeroScript.GetStatusBase( EnumDefine.BaseStatT.Min );
		// Labels change only when the integer part changes; m_PrevHP is stored for the next
		// frame's drop check and HP-gain popup.
		if( (int)fCurHP != (int)m_PrevHP ) m_LabelHPL.text = ( (int)fCurHP ).ToString();
		m_PrevHP = fCurHP;

		float fMaxHP = m_EnemyHeroScript.GetStatusBase( EnumDefine.BaseStatT.MHP );
		if( (int)fMaxHP != (int)m_PrevMaxHP ) m_LabelHPR.text = ( (int)fMaxHP ).ToString();
		m_PrevMaxHP = fMaxHP;
	}

	/// <summary>
	/// Same three-phase yellow bar as the HP version, using the MP fields and labels.
	/// </summary>
	void UpdateYellowGageMP( float rate, float mp, float maxMp )
	{
		// DownMp Widget <Yellow>
		if( m_YellowTimeMP <= 0 )
		{
			if( m_PrevMP > mp )
			{
				m_YellowDelayTimeMP = GeneralDefine.m_YellowDelayTime;
				m_YellowTimeMP = 1f;
				m_YellowMP = m_PrevMP;
			}
		}
		else if( m_YellowDelayTimeMP > 0 )
		{
			m_YellowDelayTimeMP -= Time.deltaTime;
			if( m_YellowDelayTimeMP < 0 ) m_YellowDelayTimeMP = 0;
		}
		else 
		{
			m_YellowTimeMP -= Time.deltaTime * GeneralDefine.m_YellowGageSpeed;
			if( m_YellowTimeMP < 0 ) m_YellowTimeMP = 0;
		}

		float yellowRate = m_YellowMP / maxMp;
		m_SpriteBackMP.fillAmount = rate * ( 1 - m_YellowTimeMP ) + yellowRate * m_YellowTimeMP;
		////////////
		//// MP Update
		float fCurMP = m_EnemyHeroScript.GetStatusBase( EnumDefine.BaseStatT.MP );
		if( (int)fCurMP != (int)m_PrevMP ) m_LabelMPL.text = ( (int)fCurMP ).ToString();
		m_PrevMP = fCurMP;

		float fMaxMP = m_EnemyHeroScript.GetStatusBase( EnumDefine.BaseStatT.MMP );
		if( (int)fMaxMP != (int)m_PrevMaxMP ) m_LabelMPR.text = ( (int)fMaxMP ).ToString();
		m_PrevMaxMP = fMaxMP;
	}

	/// <summary>
	/// An EndTime debuff counts only while its display time is above 0; other debuffs always count.
	/// Slots below the buff count are on, the last debuffEndTimeCount slots are on, and the rest
	/// are off. With 6 slots, 2 buffs and 1 counted debuff, slots 0, 1 and 5 are on.
	/// </summary>
	void UpdateBuffDebuff()
	{
		// Count
		List<BaseBuff> buffList = m_EnemyHeroScript.GetBuffList();
		List<BaseDebuff> debuffList = m_EnemyHeroScript.GetDebuffList();

		int debuffEndTimeCount = 0;
		for( int i = 0; i < debuffList.Count; i++)
		{
			if ( debuffList[i].GetLifeCycleType() == EnumDefine.DebuffLifeCycleType.EndTime )
			{
				if ( debuffList[i].GetDspTime() > 0f )  debuffEndTimeCount += 1; 
			}
			else debuffEndTimeCount += 1;
		}

    
		// Visible
		int maxValue = m_BuffDebuffObj.Length;
		int buffCount = buffList.Count;
		for ( int i = 0; i < maxValue; i++ )
		{
			if ( i < buffCount ) 
			{
				if ( !m_BuffDebuffObj[i].activeSelf ) m_BuffDebuffObj[i].SetActive( true );
				continue;
			}
			else if ( i > ( m_BuffDebuffObj.Length - 1 ) - debuffEndTimeCount)
			{	
				if ( !m_BuffDebuffObj[i].activeSelf ) m_BuffDebuffObj[i].SetActive( true );
				continue;
			}

			if ( m_BuffDebuffObj[i].activeSelf ) m_BuffDebuffObj[ i ].SetActive( false );
		}

		// Icon Set
		int curIconIndex = 0;
		int curDebufIndex = m_BuffDebuffObj.Length - 1;

		for ( var i = 0; i < buffList.Count; i++ )
		{
			// Extra buffs beyond the slot count are not shown.
			if ( curIconIndex >= maxValue ) break;

			EnumDefine.BuffT buffType = buffList[i].GetBuffType();
			if ( m_LabelBuffCoolTime.Length > curIconIndex )
			{
				m_LabelBuffCoolTime[curIconIndex].gameObject.SetActive( buffList[i].GetLifeCycleType() == EnumDefine.BuffLifeCycleType.Timer);
				if ( buffList[i].GetLifeCycleType() == EnumDefine.BuffLifeCycleType.Timer ) 
				{
					// Times under 2 seconds show one decimal, so 1.46 gives "1.5"; longer times
					// are rounded, so 7.3 gives "7".
					m_LabelBuffCoolTime[curIconIndex].text = ( buffList[i].m_Time < 2 ) ? buffList[i].m_Time.ToString( "F1" ) : buffList[i].m_Time.ToString( "F0" );
				}
			}

			SetBuffVariation( buffType, curIconIndex );

			// The sprite name is assigned only when it differs from the current one.
			if(m_SprBuffDebuff[curIconIndex].spriteName != PlayHelper.GetBuffSprName(buffType)){ m_SprBuffDebuff[ curIconIndex ].spriteName = PlayHelper.GetBuffSprName(buffType); }          

			BossInfoUI.BuffDebuff info = new BossInfoUI.BuffDebuff();
				info.m_bBuff = true;
				info.m_iBuffDebuffID = (int)buffList[i].GetBuffType();
				info.m_strBuffName = PlayHelper.GetBuffSprName(buffType);
			// Hands the buff's details to whatever component on the slot has a SetSkill method.
			m_BuffDebuffObj[curIconIndex].SendMessage( "SetSkill", info );
			curIconIndex += 1;
		}

		for ( var i = 0; i < debuffList.Count; i++ )
		{
			// Debuffs fill downward until they reach the first slot not taken by a buff.
			if ( curDebufIndex < curIconIndex ) break;

			float debufDspTime = debuffList[i].GetDspTime();

			if ( debuffList[i].GetLifeCycleType() == EnumDefine.DebuffLifeCycleType.EndTime ) 
			{
				// Skipped on the same rule used for the count above, so the icons line up with the
				// slots turned on.
				if ( debufDspTime <= 0f ) continue;
			}

			EnumDefine.DebuffT debuffType = debuffList[i].GetDebuffType();
			if ( m_LabelBuffCoolTime.Length > curDebufIndex )
			{
				m_LabelBuffCoolTime[curDebufIndex].gameObject.SetActive( debuffList[i].GetLifeCycleType() == EnumDefine.DebuffLifeCycleType.Timer);
				if ( debuffList[i].GetLifeCycleType() == EnumDefine.DebuffLifeCycleType.Timer ) 
				{
					m_LabelBuffCoolTime[curDebufIndex].text = ( debufDspTime < 2 ) ? debufDspTime.ToString( "F1" ) : debufDspTime.ToString( "F0" );
				}
			}

			// Debuff slots never show the variation overlay.
			if( m_SprVariationBuffDebuff[ curDebufIndex ].gameObject.activeSelf )m_SprVariationBuffDebuff[ curDebufIndex ].gameObject.SetActive( false );
			if(m_SprBuffDebuff[curDebufIndex].spriteName != PlayHelper.GetDebuffSprName(debuffType)){ m_SprBuffDebuff[ curDebufIndex ].spriteName = PlayHelper.GetDebuffSprName(debuffType); }

			BossInfoUI.BuffDebuff info = new BossInfoUI.BuffDebuff();
			info.m_bBuff = false;
			info.m_iBuffDebuffID = (int)debuffList[i].GetDebuffType();
			info.m_strBuffName = PlayHelper.GetDebuffSprName(debuffType);
			m_BuffDebuffObj[curDebufIndex].SendMessage( "SetSkill", info );
			curDebufIndex -= 1;
		}
	}

	/// <summary>
	/// A null variation sprite name hides the overlay for that slot.
	/// </summary>
	void SetBuffVariation( EnumDefine.BuffT buffT, int uiIndex )
	{
		string spriteName = PlayHelper.GetBuffVariationSprName( buffT );
		
		if( spriteName == null )
		{
			if( m_SprVariationBuffDebuff[ uiIndex ].gameObject.activeSelf ) m_SprVariationBuffDebuff[ uiIndex ].gameObject.SetActive( false );
			return;
		}

		if( !m_SprVariationBuffDebuff[ uiIndex ].gameObject.activeSelf ) m_SprVariationBuffDebuff[ uiIndex ].gameObject.SetActive( true );
		m_SprVariationBuffDebuff[ uiIndex ].spriteName = spriteName;
	}

	/// <summary>
	/// Turns off only the slots that are active.
	/// </summary>
	void HideIcons()
	{
		// Visible
		for ( var i = 0; i < m_BuffDebuffObj.Length; i++ )
		{
			if ( m_BuffDebuffObj[i].activeSelf ) m_BuffDebuffObj[ i ].SetActive( false );
		}
	}
}
