/*
 * Runs one active skill button. SetSkillInfo loads the skill's table data and base cooldown.
 * Update ticks the cooldown, sets the fill sprite and toggles the button by available MP.
 * OnPressBtn checks the hero's state, spends MP, fires the skill and starts the cooldown. Cooldown
 * values are stored through AhHelper.EncFloat and read back with AhHelper.DecToFloat, and
 * m_CurCoolTimeStr counts down against m_NormalizedCoolTimeMaxStr. Item passives can waive the MP
 * cost, queue a second cast for UpdateTwinTrigger, or call UIHelper.ResetSkillCoolTime.
 */
using UnityEngine;

public class ActiveSkillBtn : MonoBehaviour
{
	private EnumDefine.JobT m_HeroJobType;

	private int m_Skilld = 0;
	private int m_SkillLv = 0;

	private SkillBaseData m_SkillBaseData = null;
	/// <summary>
	/// Base cooldown from the skill info, set in SetSkillInfo and rewritten with bonuses by
	/// RefreshNormalizedCoolTimeMaxStr.
	/// </summary>
	private string m_CoolTimeMaxStr;

	/// <summary>
	/// Set on the first cast so cooldown bonuses are applied to m_CoolTimeMaxStr only once; Start
	/// clears it.
	/// </summary>
	private bool m_bNormalizeCoolTimeStr = false;
	/// <summary>
	/// MP cost after reductions. Zero or less counts as not yet computed, so Update and OnPressBtn
	/// call RefreshNormalizedMpCost again while it stays there.
	/// </summary>
	private float m_NormalizedMpCost = 0.0f;

	private _BaseHero m_Hero;
	private _HeroCtrl m_HeroCtrl;

	public UIButton m_SkillBtn;
	public UISprite m_Sprite;

	public GameObject m_EffCoolTimeEnd;	// 쿨타임 해제 이펙트
	public GameObject m_EffCoolDown;	// 쿨타임 이펙트

	/// <summary>
	/// Remaining cooldown in seconds; any value above zero blocks a press.
	/// </summary>
	private string m_CurCoolTimeStr;
	/// <summary>
	/// Cooldown of the last cast with the CTU debuff applied; UpdateCoolTime divides by it for the
	/// fill ratio.
	/// </summary>
	private string m_NormalizedCoolTimeMaxStr;

	/// <summary>
	/// Set by the twin trigger passive in OnPressBtn and cleared by UpdateTwinTrigger once it casts
	/// or the hero dies.
	/// </summary>
	private bool m_bTwinTrigger = false;

	private SkillDefine.BaseActiveSkillInfo m_SkillInfo;
	
	public int GetSkillId()
	{
		return m_Skilld;
	}

	public int GetSkillLv()
	{
		return m_SkillLv;
	}

	public EnumDefine.SkillID GetEnumID()
	{
		if( m_SkillBaseData == null )
			return EnumDefine.SkillID.None;

		return m_SkillBaseData.EnumID;
	}
	
	/// <summary>
	/// Repeats the press checks without notices, MP spending or casting, so callers can ask whether
	/// a press would succeed.
	/// </summary>
	public bool IsPossibleTrigger()
	{
		//=====================================================
		if( m_Hero == null || m_HeroCtrl == null )
		{
			m_Hero = ObjectManager.m_MyHero.GetComponent< _BaseHero >() as _BaseHero;
			m_HeroCtrl = m_Hero.GetCtrl() as _HeroCtrl;	
		}
		//=====================================================

		if( m_Skilld <= 0 )
			return false;

		if( m_HeroCtrl.IsAwake() == false )
			return false;

		if( m_Hero.IsSkillState( m_SkillBaseData.EnumID ) == true )
			return false;

		if( m_Hero.IsItemSkillState() == true )
			return false;

		if( m_Hero.IsPetSkillState() == true )
			return false;

		if( m_Hero.IsPossibleSkill() == false )
			return false;

		if( AhHelper.DecToFloat( m_CurCoolTimeStr ) > 0.0f )
			return false;

		// 침묵 디버프상태라면 불가
		if( m_Hero.HasDebuff( EnumDefine.DebuffT.SLC ) == true )
		{
			Debuff_Silence tmp = m_Hero.GetDebuff( EnumDefine.DebuffT.SLC ) as Debuff_Silence;
			if( tmp != null )
			{
				// 침묵상태인데 슬롯이 침묵당한 값과 같다면 불가
				if( tmp.GetIntValue() == (int)GetEnumID() )
					return false;
			}
		}
		
		if( m_SkillInfo == null )
		{
			SDebug.Log( "Not Found Skill Info : Skill EnumID : "+ m_SkillBaseData.EnumID.ToString() +", Level : "+ m_SkillLv.ToString() );
			return false;
		}

		// Uses the cost with the MCU debuff applied. While m_NormalizedMpCost is still zero, any
		// MP amount passes.
		float currMp = m_Hero.GetStatusBase( EnumDefine.BaseStatT.MP );
		if( currMp < GetNormalizedMpCost() )
			return false;

		return true;
	}

	/// <summary>
	/// Raises the stored max cooldown by the CTU debuff percentage: 8 seconds with a debuff value
	/// of 25 gives 8 + 8 × 0.25 = 10.
	/// </summary>
	private float GetNormalizedCoolTimeMax()	// 쿨타임 적용 처리
	{
		float cooltimeCal = AhHelper.DecToFloat( m_CoolTimeMaxStr );

		BaseDebuff debuff = m_Hero.GetDebuff( EnumDefine.DebuffT.CTU );
		if( debuff != null )
		{
			float value = ( debuff.GetValue() / 100.0f );
			cooltimeCal = cooltimeCal + ( cooltimeCal * value );
		}

		return cooltimeCal;
	}

	/// <summary>
	/// Raises the reduced MP cost by the MCU debuff percentage: a cost of 35 with a debuff value of
	/// 20 gives 35 + 35 × 0.2 = 42.
	/// </summary>
	private float GetNormalizedMpCost()
	{
		float mpcostCal = m_NormalizedMpCost;

		BaseDebuff debuff = m_Hero.GetDebuff( EnumDefine.DebuffT.MCU );
		if( debuff != null )
		{
			float value = ( debuff.GetValue() / 100.0f );
			mpcostCal = mpcostCal + ( mpcostCal * value );
		}

		return mpcostCal;
	}
	

	void OnDestroy()
	{
		m_SkillBaseData = null;
		
		m_Hero = null;
		m_HeroCtrl = null;

		m_SkillBtn = null;
		m_Sprite = null;

		m_EffCoolTimeEnd = null;
		m_EffCoolDown = null;
	}

	/// <summary>
	/// Levels count from 1, so level 1 reads SkillBaseID[0]. If no active skill info is found,
	/// m_SkillInfo becomes null and m_CoolTimeMaxStr keeps its old value; the press checks then
	/// refuse to cast.
	/// </summary>
	public void SetSkillInfo( EnumDefine.JobT jobT, int skillID, int skillLv )
	{
		m_Skilld = skillID;
		m_SkillLv = skillLv;
		m_HeroJobType = jobT;

		SkillTreeJobData skdata = FileManager.findSkillTreeJobFromId( m_HeroJobType, m_Skilld );
		m_SkillBaseData = FileManager.findSkillBaseFromId( skdata.SkillBaseID[ m_SkillLv - 1 ] );

		m_SkillInfo = SkillDefine.FindActiveSkillInfo( m_SkillBaseData.EnumID, m_SkillLv );
		if( m_SkillInfo != null )
		{
			m_CoolTimeMaxStr = AhHelper.EncFloat( m_SkillInfo.GetCollTime() );
		}
	}
	
	// Use this for initialization
	void Start()
	{
		// Zeroing the cooldown and the normalized values makes the first Update compute the MP
		// cost and the first cast apply the cooldown bonuses.
		m_CurCoolTimeStr = AhHelper.EncFloat( 0.0f );

		m_EffCoolTimeEnd.SetActive( false );
		m_EffCoolDown.SetActive( false );

		m_Sprite.fillAmount = 1f;

		m_bNormalizeCoolTimeStr = false;
		m_NormalizedMpCost = 0;

		m_bTwinTrigger = false;
	}
	
	// Update is called once per frame
	void Update()
	{
		//=====================================================
		if( m_Hero == null || m_HeroCtrl == null )
		{
			// Resolves the hero and controller whenever either is missing. OnPressBtn does not do
			// this, so presses are ignored until an Update has run.
			m_Hero = ObjectManager.m_MyHero.GetComponent< _BaseHero >() as _BaseHero;
			m_HeroCtrl = m_Hero.GetCtrl() as _HeroCtrl;	
		}
		//=====================================================

		UpdateCoolTime( Time.deltaTime );

		// A cost reduced to exactly zero also lands here, so RefreshNormalizedMpCost then runs
		// every frame.
		if( m_NormalizedMpCost <= 0.0f )
		{
			RefreshNormalizedMpCost();
		}

		if( m_bTwinTrigger == true )	// Twin Trigger
		{
			UpdateTwinTrigger( Time.deltaTime );
		}
	}

	/// <summary>
	/// The queued second cast waits frame by frame until the hero can use a skill and is dropped if
	/// the hero dies. It fires through OnUseActiveSkill without spending MP or restarting the
	/// cooldown.
	/// </summary>
	private void UpdateTwinTrigger( float delta )
	{
		if( m_Hero.IsDead() == true )
		{
			m_bTwinTrigger = false;
			return;
		}

		if( m_Hero.IsPossibleSkill() == false )
		{
			return;
		}

		m_HeroCtrl.ResetItemSkillInfo();
		m_HeroCtrl.OnUseActiveSkill( m_SkillBaseData.EnumID, false );	// TwinTrigger이펙트를 발동시켜주는 스킬 효과

		m_bTwinTrigger = false;
		
		Vector3 pos = m_Hero.transform.position + Vector3.up;
		FxManager.PlayEff( 182, pos, 0.0f );
	}

	/// <summary>
	/// Uses 0.01 rather than zero so the next UpdateCoolTime tick crosses zero and still plays the
	/// end effect and sound and resets the fill.
	/// </summary>
	public void ResetCoolTime()
	{
		float cooltime = AhHelper.DecToFloat( m_CurCoolTimeStr );
		if( cooltime > 0.0f )
		{
			m_CurCoolTimeStr = AhHelper.EncFloat( 0.01f );
		}
	}

	/// <summary>
	/// Shortens a running cooldown and plays the cooldown effect, clamping to 0.01 like
	/// ResetCoolTime: with 3 seconds left and time 5, the value becomes 0.01.
	/// </summary>
	public void DecreaseCurCoolTime( float time )
	{
		if( m_SkillBaseData == null )
			return;

		float cooltime = AhHelper.DecToFloat( m_CurCoolTimeStr );

		if( cooltime <= 0.0f )
		{
			return;
		}

		cooltime -= time;

		if( cooltime <= 0.0f )
			cooltime = 0.01f;

		m_EffCoolDown.SetActive( true );
		m_EffCoolDown.SendMessage( "Play" );

		m_CurCoolTimeStr = AhHelper.EncFloat( cooltime );
	}

	private void UpdateCoolTime( float delta )
	{
		//==========================================================

		float cooltime = AhHelper.DecToFloat( m_CurCoolTimeStr );
		if( cooltime > 0.0f )
		{
			// The cooldown is frozen while the hero is still in this skill's state, so counting
			// starts after the cast ends.
			if( m_Hero.IsSkillState( m_SkillBaseData.EnumID ) == false )
			{
				cooltime -= delta;
			}

			if( cooltime <= 0.0f )
			{
				m_EffCoolTimeEnd.SetActive( true );
				m_EffCoolTimeEnd.SendMessage( "Play" );

				cooltime = 0.0f;
				m_Sprite.fillAmount = 1.0f;
				SndManager.PlaySnd( 117 );  //  스킬 쿨타임이 진행 후 발동되는 효과음
				m_CurCoolTimeStr = AhHelper.EncFloat( cooltime );
				return;
			}
			else
			{
				// Clamped to the last cast's max. With max 10 and 4 seconds left, rate is 0.4 and
				// fill is 0.6, so the sprite fills as the cooldown runs out.
				float cooltimeMax = AhHelper.DecToFloat( m_NormalizedCoolTimeMaxStr );	// 설정된 쿨타임으로
				if( cooltime > cooltimeMax )
				{
					cooltime = cooltimeMax;		// 초기화
				}		

				float rate = cooltime / cooltimeMax;
				m_Sprite.fillAmount = 1.0f - rate;

				m_CurCoolTimeStr = AhHelper.EncFloat( cooltime );
			}
		}

		//==========================================================

		if( m_SkillInfo != null )
		{
			// The enabled flag and sprite color change only when MP sufficiency flips, not every
			// frame.
			bool isEnableMP = true;

			float currMp = m_Hero.GetStatusBase( EnumDefine.BaseStatT.MP );
			if( currMp < GetNormalizedMpCost() )
			{
				isEnableMP = false;	// 마나가 부족하므로 쓸 수 없음
			}

			if( m_SkillBtn.isEnabled != isEnableMP )
			{
				m_SkillBtn.isEnabled = isEnableMP;
				
				if( isEnableMP == true )
				{
					m_Sprite.color = m_SkillBtn.defaultColor;
				}
				else
				{
					m_Sprite.color = m_SkillBtn.disabledColor;
				}
			}
		}
	//================================================================================
	}

	public void OnPressBtn()
	{
		if( UIManager.m_bBtnBlock == true ) // 버튼 무적 상태라면 return
			return;

		//=====================================================
		if( m_Hero == null || m_HeroCtrl == null )
		{
			return;
		}
		//=====================================================
		if( m_HeroCtrl.IsAwake() == false )
			return;

		// 이미 시전중인 스킬이 있으면 불가
		if( m_Hero.IsSkillState( m_SkillBaseData.EnumID ) == true )
			return;

		// 해당 스킬 쿨타임이 적용중 일 시 return
		if( AhHelper.DecToFloat( m_CurCoolTimeStr ) > 0.0f )
			return;

		// Unlike IsPossibleTrigger, a hero who cannot use skills, or who is silenced on this slot,
		// gets a bottom notice before the press is ignored.
		if( m_Hero.IsPossibleSkill() == false )
		{
			UIHelper.GameStateNotice( GameStateNoticeUI.NoticeT.BOTTOM, 96 );
			return;
		}

		// 침묵 디버프상태라면 불가
		if( m_Hero.HasDebuff( EnumDefine.DebuffT.SLC ) == true )
		{
			Debuff_Silence tmp = m_Hero.GetDebuff( EnumDefine.DebuffT.SLC ) as Debuff_Silence;
			if( tmp != null )
			{
				// 침묵상태인데 슬롯이 침묵당한 값과 같다면 불가
				if( tmp.GetIntValue() == (int)GetEnumID() )
				{
					UIHelper.GameStateNotice( GameStateNoticeUI.NoticeT.BOTTOM, 96 );
					return;
				}
			}
		}

		if( m_SkillInfo == null )
		{
			SDebug.Log( "Not Found Skill Info : Skill EnumID : "+ m_SkillBaseData.EnumID.ToString() +", Level : "+ m_SkillLv.ToString() );
			return;
		}

		// 처음 한번 쿨타임 수치 적용 계산후 저장형식
		if( m_bNormalizeCoolTimeStr == false )
		{
			// The bonuses are applied to m_CoolTimeMaxStr in place, so running this again would
			// reduce it again; the flag limits it to the first cast.
			RefreshNormalizedCoolTimeMaxStr();
			m_bNormalizeCoolTimeStr = true;
		}

		// 처음 한번 소모 MP 적용 계산후 저장형식
		if( m_NormalizedMpCost <= 0.0f )
		{
			RefreshNormalizedMpCost();
		}

		float currMp = m_Hero.GetStatusBase( EnumDefine.BaseStatT.MP );
		if( currMp < GetNormalizedMpCost() )
		{
			UIHelper.GameStateNotice( GameStateNoticeUI.NoticeT.BOTTOM, 97 );	// 마나가 부족합니다.

			return;
		}

		//=============================================================================================
		// MP 사용법

		bool bSuccessTrigger = false;
		// 아이템 스킬 능력으로 인해 ( MP사용 패시브 설정 ) 100%발동시에만 MP0
		float itemPassive = m_Hero.GetItemPassiveAccumRefValue1( 10149 );
		if( itemPassive > 0 )
		{
			// Random.Range with ints excludes the upper bound, so the roll is 1 to 100. A passive
			// value of 25 succeeds on rolls 1 to 25, and on success no MP is taken.
			int randCalc = Random.Range( 1, 101 );
			if( randCalc <= itemPassive )
			{			// 해당 확률을 충족하면
				Vector3 pos = m_Hero.transform.position + Vector3.up;
				FxManager.PlayEff( 182, pos, 0.0f );

				bSuccessTrigger = true;
			}
		}

		if( bSuccessTrigger == false )
		{
			// MP is floored at zero before being written back.
			currMp -= GetNormalizedMpCost();
			if( currMp < 0.0f )
				currMp = 0.0f;

			m_Hero.SetStatusBase( EnumDefine.BaseStatT.MP, currMp );
		}
		//=============================================================================================

		m_HeroCtrl.ResetItemSkillInfo();
		m_HeroCtrl.OnUseActiveSkill( m_SkillBaseData.EnumID, false );

		// 쿨타임 값 정상화하여 저장
		float temp = GetNormalizedCoolTimeMax();	// 쿨타임 적용하기위해
		// Current and max start equal, giving a nearly empty fill on the next tick. A CTU debuff
		// present at cast time lengthens this cooldown.
		m_NormalizedCoolTimeMaxStr = AhHelper.EncFloat( temp );
		
		m_CurCoolTimeStr = m_NormalizedCoolTimeMaxStr;	// CurCoolTimeStr의 값을 NormalizedCoolTimeMax의 값을 참조하기때문에 무조건 같은곳에 보관해야함


		// 아이템 스킬 능력으로 인해 ( 트윈 스킬 발동 & 쿨타임초기화 )
		
		// 1. 트윈트리거 발동
		itemPassive = m_Hero.GetItemPassiveAccumRefValue1( 10143 );
		if( itemPassive > 0 )
		{
			// Same 1 to 100 roll; success queues the second cast for UpdateTwinTrigger on a later
			// frame.
			int randCalc = Random.Range( 1, 101 );
			if( randCalc <= itemPassive )
			{			// 해당 확률을 충족하면
				m_bTwinTrigger = true;
			}
		}

		// 2. 쿨타임 초기화
		itemPassive = m_Hero.GetItemPassiveAccumRefValue1( 10145 );
		if( itemPassive > 0 )
		{
			// Same roll again; it runs after this button's cooldown was stored above.
			int randCalc = Random.Range( 1, 101 );
			if( randCalc <= itemPassive )
			{			// 해당 확률을 충족하면
				UIHelper.ResetSkillCoolTime();

				Vector3 pos = m_Hero.transform.position + Vector3.up;
				FxManager.PlayEff( 182, pos, 0.0f );
			}
		}
	}

	/// <summary>
	/// Takes the cooldown option matching this skill's ID and ignores values of zero or less. It
	/// adds the item passive, lets PvPManager.SkillCoolDownLimitor adjust the total, then cuts the
	/// base cooldown by that percentage: base 10 with a total of 20 gives 10 − 10 × 0.2 = 8. A
	/// total of 100 or more clamps it to zero, and the result overwrites m_CoolTimeMaxStr.
	/// </summary>
	private void RefreshNormalizedCoolTimeMaxStr()
	{
		float bonusApply = 0.0f;
		
		float fCoolTimeMaxStr = m_SkillInfo.GetCollTime();

		if( m_SkillBaseData.EnumID == 0 )
		{
			float strBonus = m_Hero.GetStatusOption( EnumDefine.OptT.WR_CD_PS );
			if( strBonus > 0.0f )
			{
				bonusApply = strBonus;
			}
		}

		if( m_SkillBaseData.EnumID == EnumDefine.SkillID.SHOCK_WAVE )
		{
			float buffBonus = m_Hero.GetStatusOption( EnumDefine.OptT.WR_CD_SW );
			if( buffBonus > 0.0f )
			{
				bonusApply = buffBonus;
			}
		}

		if( m_SkillBaseData.EnumID == EnumDefine.SkillID.WHIRL_WIND )
		{
			float shalBonus = m_Hero.GetStatusOption( EnumDefine.OptT.WR_CD_WW );
			if( shalBonus > 0.0f )
			{
				bonusApply = shalBonus;
			}
		}


		if( m_SkillBaseData.EnumID == EnumDefine.SkillID.FATAL_CIRCLE )
		{
			float devaBonus = m_Hero.GetStatusOption( EnumDefine.OptT.WR_CD_FC );
			if( devaBonus > 0.0f )
			{
				bonusApply = devaBonus;
			}
		}

		if( m_SkillBaseData.EnumID == EnumDefine.SkillID.CRY_OF_WARRIOR )
		{
			float rageBonus = m_Hero.GetStatusOption( EnumDefine.OptT.WR_CD_CW );
			if( rageBonus > 0.0f )
			{
				bonusApply = rageBonus;
			}
		}

		if( m_SkillBaseData.EnumID == EnumDefine.SkillID.FREEZE_SLASH )
		{
			float frendBonus = m_Hero.GetStatusOption( EnumDefine.OptT.WR_CD_FS );
			if( frendBonus > 0.0f )
			{
				bonusApply = frendBonus;
			}
		}

		if( m_SkillBaseData.EnumID == EnumDefine.SkillID.ELECTRIC_WIND )
		{
			float blazeBonus = m_Hero.GetStatusOption( EnumDefine.OptT.WR_CD_EW );
			if( blazeBonus > 0.0f )
			{
				bonusApply = blazeBonus;
			}
		}


		if( m_SkillBaseData.EnumID == EnumDefine.SkillID.SHADOW_DANCE )
		{
			float nacharBonus = m_Hero.GetStatusOption( EnumDefine.OptT.WR_CD_SD );
			if( nacharBonus > 0.0f )
			{
				bonusApply = nacharBonus;
			}
		}

		if( m_SkillBaseData.EnumID == EnumDefine.SkillID.MULTI_SHOT )
		{
			float dexBonus = m_Hero.GetStatusOption( EnumDefine.OptT.AC_CD_MS );
			if( dexBonus > 0.0f )
			{	
				bonusApply = dexBonus;
			}
		}

		if( m_SkillBaseData.EnumID == EnumDefine.SkillID.EXIT_SHOT )
		{
			float markBonus = m_Hero.GetStatusOption( EnumDefine.OptT.AC_CD_ES );
			if( markBonus > 0.0f )
			{	
				bonusApply = markBonus;
			}
		}

		if( m_SkillBaseData.EnumID == EnumDefine.SkillID.ARROW_SHOWER )
		{
			float hollingBonus = m_Hero.GetStatusOption( EnumDefine.OptT.AC_CD_AS );
			if( hollingBonus > 0.0f )
			{	
				bonusApply = hollingBonus;
			}
		}


		if( m_SkillBaseData.EnumID == EnumDefine.SkillID.FLAME_SHOT )
		{
			float pinicBonus = m_Hero.GetStatusOption( EnumDefine.OptT.AC_CD_FS );
			if( pinicBonus > 0.0f )
			{	
				bonusApply = pinicBonus;
			}
		}

		if( m_SkillBaseData.EnumID == EnumDefine.SkillID.LEOPARD_TECH )
		{
			float totemBonus = m_Hero.GetStatusOption( EnumDefine.OptT.AC_CD_LT );
			if( totemBonus > 0.0f )
			{	
				bonusApply = totemBonus;
			}
		}

		if( m_SkillBaseData.EnumID == EnumDefine.SkillID.MEDUSA_BOMB )
		{
			float gunnerBonus = m_Hero.GetStatusOption( EnumDefine.OptT.AC_CD_MB );
			if( gunnerBonus > 0.0f )
			{	
				bonusApply = gunnerBonus;
			}
		}


		if( m_SkillBaseData.EnumID == EnumDefine.SkillID.HAIL_SHOWER )
		{
			float skymanBonus = m_Hero.GetStatusOption( EnumDefine.OptT.AC_CD_HS );
			if( skymanBonus > 0.0f )
			{	
				bonusApply = skymanBonus;
			}
		}

		if( m_SkillBaseData.EnumID == EnumDefine.SkillID.PHOENIX_BOMB )
		{
			float sweeperBonus = m_Hero.GetStatusOption( EnumDefine.OptT.AC_CD_PB );
			if( sweeperBonus > 0.0f )
			{	
				bonusApply = sweeperBonus;
			}
		}

		if( m_SkillBaseData.EnumID == EnumDefine.SkillID.ENERGY_BALL )
		{
			float intelBonus = m_Hero.GetStatusOption( EnumDefine.OptT.WZ_CD_EB );
			if( intelBonus > 0.0f )
			{	
				bonusApply = intelBonus;
			}
		}

		if( m_SkillBaseData.EnumID == EnumDefine.SkillID.THUNDER_STORM )
		{
			float iyuBonus = m_Hero.GetStatusOption( EnumDefine.OptT.WZ_CD_TS );
			if( iyuBonus > 0.0f )
			{
				bonusApply = iyuBonus;
			}
		}

		if( m_SkillBaseData.EnumID == EnumDefine.SkillID.BLESS_CIRCLE )
		{
			float elifulBonus = m_Hero.GetStatusOption( EnumDefine.OptT.WZ_CD_BC );
			if( elifulBonus > 0.0f )
			{
				bonusApply = elifulBonus;
			}
		}

		if( m_SkillBaseData.EnumID == EnumDefine.SkillID.BLIZZARD )
		{
			float elininhaBonus = m_Hero.GetStatusOption( EnumDefine.OptT.WZ_CD_BZ );
			if( elininhaBonus > 0.0f )
			{
				bonusApply = elininhaBonus;
			}
		}

		if( m_SkillBaseData.EnumID == EnumDefine.SkillID.POISON_BALL )
		{
			float doomBonus = m_Hero.GetStatusOption( EnumDefine.OptT.WZ_CD_PB );
			if( doomBonus > 0.0f )
			{
				bonusApply = doomBonus;
			}
		}

		if( m_SkillBaseData.EnumID == EnumDefine.SkillID.METEO )
		{
			float freeBonus = m_Hero.GetStatusOption( EnumDefine.OptT.WZ_CD_MT );
			if( freeBonus > 0.0f )
			{
				bonusApply = freeBonus;
			}
		}

		if( m_SkillBaseData.EnumID == EnumDefine.SkillID.HEAL )
		{
			float matzBonus = m_Hero.GetStatusOption( EnumDefine.OptT.WZ_CD_HL );
			if( matzBonus > 0.0f )
			{
				bonusApply = matzBonus;
			}
		}

		if( m_SkillBaseData.EnumID == EnumDefine.SkillID.CURSE )
		{
			float duplBonus = m_Hero.GetStatusOption( EnumDefine.OptT.WZ_CD_CS );
			if( duplBonus > 0.0f )
			{
				bonusApply = duplBonus;
			}
		}

		bonusApply += m_Hero.GetItemPassiveAccumRefValue1( 10142 );
		PvPManager.SkillCoolDownLimitor( ref bonusApply );

		float percent = bonusApply / 100f;
		fCoolTimeMaxStr = fCoolTimeMaxStr - ( fCoolTimeMaxStr * percent );
		if( fCoolTimeMaxStr < 0.0f )
		{
			fCoolTimeMaxStr = 0.0f;
		}
		
		m_CoolTimeMaxStr = AhHelper.EncFloat( fCoolTimeMaxStr );
	}

	/// <summary>
	/// Adds the reduction option for the skill's damage attribute type, the all-skill option and
	/// the item passive, then cuts the table cost by that percentage, floored at zero: cost 50 with
	/// 20 + 10 gives 50 − 50 × 0.3 = 35. Other attribute types add nothing. Without hero skill
	/// info, the cost is left unchanged.
	/// </summary>
	private void RefreshNormalizedMpCost()
	{
		if( m_SkillBaseData == null )
			return;

		float totalBonus = 0.0f;

		HeroSkillInfo skillInfo = m_Hero.GetSkillInfo( m_SkillBaseData.EnumID );
		if( skillInfo == null )
		{
			Debug.LogError( "Not Found HeroSkillInfo: "+ m_SkillBaseData.EnumID );
			return;
		}

		// 자기 스킬 속성에 맞춰서 계산
		if( skillInfo.dmgAttType == EnumDefine.DmgAttT.PS )
		{
			float strBonus = m_Hero.GetStatusOption( EnumDefine.OptT.DW_MP_PS );
			if( strBonus > 0.0f )
			{
				totalBonus += strBonus;
			}
		}
		else if( skillInfo.dmgAttType == EnumDefine.DmgAttT.IC )
		{
			float dexBonus = m_Hero.GetStatusOption( EnumDefine.OptT.DW_MP_IC );
			if( dexBonus > 0.0f )
			{	
				totalBonus += dexBonus;
			}
		}
		else if( skillInfo.dmgAttType == EnumDefine.DmgAttT.FR )
		{
			float totBonus = m_Hero.GetStatusOption( EnumDefine.OptT.DW_MP_FR );
			if( totBonus > 0.0f )
			{	
				totalBonus += totBonus;
			}
		}
		else if( skillInfo.dmgAttType == EnumDefine.DmgAttT.TD )
		{
			float spiBonus = m_Hero.GetStatusOption( EnumDefine.OptT.DW_MP_TD );
			if( spiBonus > 0.0f )
			{
				totalBonus += spiBonus;
			}
		}

		float mp_all = m_Hero.GetStatusOption( EnumDefine.OptT.DW_MP_ALL );		// 전체 스킬 MP 소비량
		if( mp_all > 0.0f )
		{
			totalBonus += mp_all;
		}
		//============================================================

		// ACC 형 스킬능력 ( 일반스킬 MP소모 감소 ) 아이템을 위한 계산
		float itemPassive = m_Hero.GetItemPassiveAccumRefValue1( 10144 );
		totalBonus += itemPassive;

		float percent = totalBonus / 100f;	// %값을 연산시켜주기위해

		m_NormalizedMpCost = m_SkillInfo.GetMPCost() - m_SkillInfo.GetMPCost() * percent;
		//================================================

		if( m_NormalizedMpCost < 0.0f )
		{
			m_NormalizedMpCost = 0.0f;
		}
	}
	
}
