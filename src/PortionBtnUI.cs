/*
 * Runs one in-battle potion button, HP or MP, chosen by m_PortionT. Start reads the owned count,
 * caps it, and sets the label and enabled state. OnPressBtn checks a fixed series of conditions,
 * applies the heal, spends one potion and starts a cooldown. Update then counts that cooldown down
 * and drains or refills the icon. The remaining count is kept only in AhHelper's encoded form, and
 * the cooldown length is kept as an encoded string; both are decoded at each read.
 */
using UnityEngine;

public class PortionBtnUI : MonoBehaviour
{
	public enum PortionT
	{
		None = -1,

		Min = 0,

		HPPortion = 0,
		MPPortion = 1,

		Max,
	}

	/// <summary>
	/// Start and OnPressBtn treat any value other than HPPortion as the MP potion.
	/// </summary>
	public PortionT		m_PortionT = PortionT.None;

	public UISprite		m_Sprite = null;
	public UILabel		m_LabelCount = null;
	public GameObject	m_EffCoolTimeEnd = null;
	public UIButton		m_PortionBtn = null;

	_BaseHero			m_Hero = null;
	_HeroCtrl			m_HeroCtrl = null;

	//---------------------------------------------------------------------------------------
	static int m_UseHPPortionNum = 0;
	/// <summary>
	/// Per-type use counters shared by every button instance. Start resets the counter for its own
	/// type and each successful press adds one, so the getters report uses since the matching
	/// button started.
	/// </summary>
	static int m_UseMPPortionNum = 0;
	public static int GetUseHPPortionNum()
	{
		return m_UseHPPortionNum;
	}
	public static int GetUseMPPortionNum()
	{
		return m_UseMPPortionNum;
	}
	//---------------------------------------------------------------------------------------

	float m_CoolTimeMax = 0f;
	/// <summary>
	/// Seconds left in the current cooldown; zero or less means the potion is ready. Each use sets
	/// it to the full length, and UpdateCoolTime counts it down.
	/// </summary>
	float m_CurCoolTime = 0f;

	/// <summary>
	/// Cooldown length for the current cycle, written by OnPressBtn before m_CurCoolTime becomes
	/// positive. Because of that order, UpdateCoolTime decodes it only after a value exists.
	/// </summary>
	string m_NormalizedCoolTimeMaxStr;

	/// <summary>
	/// Remaining potion count; every change re-encodes it with XEncInt.
	/// </summary>
	int m_CurPortionNumEnc = AhHelper.XEncInt(0);

	void Awake()
	{
		UIHelper.ResetUILabelContent( m_LabelCount );
	}

	void OnDestroy()
	{
		m_Sprite = null;
		m_LabelCount = null;
		m_EffCoolTimeEnd = null;
		m_PortionBtn = null;

		m_Hero = null;
		m_HeroCtrl = null;
	}

	// Use this for initialization
	void Start ()
	{
		m_CurCoolTime = 0f;
		m_EffCoolTimeEnd.SetActive( false );
		m_Sprite.fillAmount = 1.0f;
		m_CoolTimeMax = GeneralDefine.m_PortionCoolTime;

		int portionNum = AhHelper.XDecToInt( m_CurPortionNumEnc );

		if( m_PortionT == PortionT.HPPortion )
		{
			portionNum = ItemHelper.GetHPPortionNum();

			m_UseHPPortionNum = 0;
		}
		else
		{
			portionNum = ItemHelper.GetMPPortionNum();

			m_UseMPPortionNum = 0;
		}

		// Caps the carried count for the battle: with 12 owned and a limit of 5, the button starts
		// with 5.
		if( portionNum > GeneralDefine.m_PortionMaxNumInBattle )
			portionNum = GeneralDefine.m_PortionMaxNumInBattle;

		m_CurPortionNumEnc = AhHelper.XEncInt( portionNum );

		RefreshPortionNum();

		if( AhHelper.XDecToInt( m_CurPortionNumEnc ) == 0 )
		{
			m_PortionBtn.isEnabled = false;
			m_Sprite.color = m_PortionBtn.disabledColor;
			m_LabelCount.color = m_PortionBtn.disabledColor;
		}
	}

	void RefreshPortionNum()
	{
		float curPotionNum = AhHelper.XDecToInt( m_CurPortionNumEnc );

		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat( "X {0}", curPotionNum );
		m_LabelCount.text = GeneralDefine.m_SB.ToString();

		// At zero, the button, the sprite and the label switch to the disabled color;
		// UpdateCoolTime also keeps isEnabled in step with the count each frame.
		if( curPotionNum == 0.0f )
		{
			m_PortionBtn.isEnabled = false;
			m_Sprite.color = m_PortionBtn.disabledColor;
			m_LabelCount.color = m_PortionBtn.disabledColor;
		}
	}

	// Update is called once per frame
	void Update ()
	{
		float delta = Time.deltaTime;


		UpdateCoolTime( delta );
	}

	float GetNormalizedCoolTimeMax()
	{
		float normalizedCoolTimeMax = m_CoolTimeMax;

		// A CTU debuff lengthens the cooldown by its value read as a percent: a base of 10 s and a
		// value of 20 give 10 + 10*0.2 = 12 s.
		BaseDebuff debuff = m_Hero.GetDebuff( EnumDefine.DebuffT.CTU );
		if( debuff != null )
		{
			float debuffValue = debuff.GetValue()/100.0f;
			normalizedCoolTimeMax += (normalizedCoolTimeMax*debuffValue);
		}

		return normalizedCoolTimeMax;
	}

	public void ResetCoolTime()
	{
		if( m_CurCoolTime > 0f )
		{
			// Leaves a tiny remainder rather than zero, so the next countdown still takes the
			// expiry branch, which plays the end effect and refills the sprite.
			m_CurCoolTime = 0.01f;
		}
	}

	void UpdateCoolTime( float delta )
	{
		if( m_CurCoolTime > 0f )
		{
			m_CurCoolTime -= delta;
			if( m_CurCoolTime <= 0f )
			{
				// The ready effect plays only while potions remain.
				if( AhHelper.XDecToInt( m_CurPortionNumEnc ) > 0 )
				{
					m_EffCoolTimeEnd.SetActive( true );
					m_EffCoolTimeEnd.SendMessage( "Play" );
				}
				
				m_CurCoolTime = 0f;
				
				m_Sprite.fillAmount = 1.0f;
				return;
			}
			
			float normalizedCoolTimeMax = AhHelper.DecToFloat( m_NormalizedCoolTimeMaxStr );
			// Clamps to the cycle's length, then fills the icon as it recovers: 4 s left of 10
			// gives a ratio of 0.4 and a fillAmount of 0.6.
			if( m_CurCoolTime > normalizedCoolTimeMax )
				m_CurCoolTime = normalizedCoolTimeMax;
			
			float ratio = m_CurCoolTime / normalizedCoolTimeMax;
			m_Sprite.fillAmount = 1.0f-ratio;
		}

		// Runs every frame, cooling down or not, so the enabled state always follows the count.
		bool isEnable = true;
		if( AhHelper.XDecToInt( m_CurPortionNumEnc ) < 1 )
			isEnable = false;

		if( m_PortionBtn.isEnabled != isEnable )
			m_PortionBtn.isEnabled = isEnable;
	}

	public void OnPressBtn()
	{
		if( UIManager.m_bBtnBlock == true )
			return;



		// The hero and its controller are looked up on the first press rather than in Start.
		if( m_Hero == null || m_HeroCtrl == null )
		{
			m_Hero = ObjectManager.m_MyHero.GetComponent<_BaseHero>();
			m_HeroCtrl = (_HeroCtrl)m_Hero.GetCtrl();
		}

		if( AhHelper.XDecToInt(m_CurPortionNumEnc) <= 0 )
		{
			return;
		}

		// 회복하기엔 HP가 이미 꽉차있음..
		if( m_PortionT == PortionT.HPPortion )
		{
			// Either of these two debuffs blocks an HP potion with notice 325 before any count or
			// cooldown is spent.
			if( m_Hero.HasDebuff( EnumDefine.DebuffT.CommonDebuffMin ) )
			{
				UIHelper.GameStateNotice( GameStateNoticeUI.NoticeT.BOTTOM, 325 );
				return;
			}
			else if( m_Hero.HasDebuff( EnumDefine.DebuffT.HNG ) )
			{
				UIHelper.GameStateNotice( GameStateNoticeUI.NoticeT.BOTTOM, 325 );
				return;
			}
			else
			{
				if( m_Hero.GetStatusBase( EnumDefine.BaseStatT.Min ) >= m_Hero.GetStatusBase( EnumDefine.BaseStatT.MHP ) )
					return;
			}
		}
		else
		{
			if( m_Hero.GetStatusBase( EnumDefine.BaseStatT.MP ) >= m_Hero.GetStatusBase( EnumDefine.BaseStatT.MMP ) )
				return;
		}



		// Any failed check up to IsPossiblePotion returns before the count or the use counters
		// change.
		if( m_HeroCtrl.IsAwake() == false )
		{
			return;
		}

		if( m_CurCoolTime > 0f )
		{
			return;
		}


		if( m_Hero.IsPossiblePotion() == false )
		{
			if( m_PortionT == PortionT.HPPortion )
				UIHelper.GameStateNotice( GameStateNoticeUI.NoticeT.BOTTOM, 325 );
			else
				UIHelper.GameStateNotice( GameStateNoticeUI.NoticeT.BOTTOM, 326 );

			return;
		}

		if( m_PortionT == PortionT.HPPortion )
		{
			{
				m_UseHPPortionNum++;

				float hp = m_Hero.GetStatusBase( EnumDefine.BaseStatT.MHP );
				float optP = m_Hero.GetStatusOption( EnumDefine.OptT.HP_PTUP );
				// The heal percent is the base raised by the option percent, plus the item passive
				// value. A base of 30 with option 10 gives 30 + 3 = 33, so 1000 max HP heals 330
				// when the passive adds nothing.
				float healP = GeneralDefine.m_HPPortionHealP + (GeneralDefine.m_HPPortionHealP*(optP/100.0f));

				// itempassive add ref value 1
				healP += m_Hero.GetItemPassiveAccumRefValue1(10192);

				float healHP = hp*( healP/100.0f );
				// Under UDD the heal amount goes to OnDebuffAttacked instead of a buff. Under WEK
				// or ATH no heal buff is sent, but the use still counts, spends a potion and
				// starts the cooldown.
				if( m_Hero.HasDebuff( EnumDefine.DebuffT.UDD ) )
				{
					SndManager.PlaySnd(_SndInfo.SND_157);
					m_HeroCtrl.OnDebuffAttacked( m_Hero, EnumDefine.DebuffT.UDD, healHP );
				}
				else
				{
					SndManager.PlaySnd(_SndInfo.SND_60);

					if( m_Hero.HasDebuff( EnumDefine.DebuffT.WEK ) == false &&
						m_Hero.HasDebuff( EnumDefine.DebuffT.ATH ) == false )
						SendObjMsgHelper.SendMsg_Buff( m_Hero.GetName(), m_Hero.GetName(), (int)EnumDefine.BuffT.HR_POTION, 0f, healHP, 0f );
				}
			}
		}
		else
		{
			{
				m_UseMPPortionNum++;

				float mmp = m_Hero.GetStatusBase( EnumDefine.BaseStatT.MMP );
				float optP = m_Hero.GetStatusOption( EnumDefine.OptT.MP_PTUP );
				float healP = GeneralDefine.m_MPPortionHealP + (GeneralDefine.m_MPPortionHealP*(optP/100.0f));

				// itempassive add ref value 1
				healP += m_Hero.GetItemPassiveAccumRefValue1(10193);

				float healMP = mmp*( healP/100.0f );

				SendObjMsgHelper.SendMsg_Buff( m_Hero.GetName(), m_Hero.GetName(), (int)EnumDefine.BuffT.MR_POTION, 0f, healMP, 0f );
				
				SndManager.PlaySnd(_SndInfo.SND_60);
			}
		}

		// 현재 갯수 감소
		int num = AhHelper.XDecToInt( m_CurPortionNumEnc );
		num -= 1;
		m_CurPortionNumEnc = AhHelper.XEncInt( num );
		RefreshPortionNum();

		// The cooldown starts at the debuff-adjusted length, and that same length is stored for
		// UpdateCoolTime to clamp and scale against.
		float normalizedCoolTimeMax = GetNormalizedCoolTimeMax();
		m_NormalizedCoolTimeMaxStr = AhHelper.EncFloat( normalizedCoolTimeMax );
		m_CurCoolTime = normalizedCoolTimeMax;
	}
}
