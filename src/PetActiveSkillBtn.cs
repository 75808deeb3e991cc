/*
 * Runs a pet active-skill button for the local hero. SetSkillInfo loads the skill's cooldown and
 * use count and the pet's icon. Update counts the cooldown down and redraws the radial fill.
 * OnPressBtn fires the skill through the hero controller, restarts the cooldown and spends one
 * use. The cooldown values and the remaining count are stored only in AhHelper's encoded forms and
 * decoded on every read; the hero and controller are found lazily from ObjectManager.m_MyHero.
 */
using UnityEngine;

public class PetActiveSkillBtn : MonoBehaviour
{
	// private values ----------------------------------------
	// private variables -------------------------------------
	public UIButton m_SkillBtn = null;
	public UISprite m_Sprite = null;
	public UISprite m_Back = null;
	public UnityEngine.GameObject m_EffCoolTimeEnd = null;
	public UnityEngine.GameObject m_EffShineEff = null;

	public UILabel m_LabelRemainCount = null;

	private int		m_PetSlotId;		//!< 펫 슬롯의 id
	private int		m_PetSkillId;		//!< 펫 스킬의 id
	private string	m_CoolTimeMaxStr;	//!< 경과시켜야할 쿨타임
	private _BaseHero m_Hero = null;
	private _HeroCtrl m_HeroCtrl = null;
	private string	m_CurCoolTimeStr;	//!< 현재 남은 쿨타임
	private int		m_EncRemainCount;	//!< 남은 사용 횟수

	// private func ------------------------------------------
	// public func -------------------------------------------
	
	public int GetPetSkillId()
	{
		return m_PetSkillId;
	}

	/// <summary>
	/// Resolves the hero lazily, then requires a skill id, an awake controller, no item, pet or
	/// skill state, permission to use a pet skill, zero cooldown and at least one use left.
	/// </summary>
	public bool IsPossibleTrigger()
	{
		if( m_Hero == null || m_HeroCtrl == null )
		{
			if( ObjectManager.m_MyHero == null ) return false;
			m_Hero = ObjectManager.m_MyHero.GetComponent<_BaseHero>();
			m_HeroCtrl = (_HeroCtrl)m_Hero.GetCtrl();
		}

		if( m_PetSkillId <= 0 ) return false;		// 등록된 펫 스킬 아이디가 없다.
		if( m_HeroCtrl.IsAwake() == false ) return false;		// 영웅 상태가 정상이 아님
		if( m_Hero.IsItemSkillState() ) return false;// 아이템 사용중
		if( m_Hero.IsPetSkillState() ) return false;// 펫 액티브 사용 중
		if( m_Hero.IsSkillState() ) return false;	// 스킬 컨텐츠 모드 입장중...
		if( m_Hero.IsPossiblePetSkill() == false ) return false;	// 펫 스킬을 쓸 수 있는 상태인지 체크...

		if( AhHelper.DecToFloat( m_CurCoolTimeStr ) > 0 )
		{
			return false;
		}

		if( AhHelper.XDecToInt( m_EncRemainCount ) <= 0 )
		{
			return false;
		}

		return true;
	}

	void OnDestroy()
	{
		m_Hero = null;
		m_HeroCtrl = null;
		m_SkillBtn = null;
		m_Sprite = null;
		m_Back = null;
		m_EffCoolTimeEnd = null;
	}

	//! 펫 버튼 정보 설정 CoolTime 포함
	public void SetSkillInfo(int petSlotId, int petId, int petGrade, int petSkillId)
	{
		m_PetSlotId = petSlotId;
		m_PetSkillId = petSkillId;
		
		PetSkillData petSkillData = FileManager.findPetSkillData( m_PetSkillId );
		if( petSkillData == null )
		{
			Debug.LogError( "Not Found PetSkillData - ID: " + m_PetSkillId );
			return;
		}

		// Current and max both start at the full cooldown, so a newly set button starts cooling
		// down rather than ready. The use count comes from RefValue4, truncated to int.
		m_CurCoolTimeStr = AhHelper.EncFloat( petSkillData.CoolTime );
		m_CoolTimeMaxStr = AhHelper.EncFloat( petSkillData.CoolTime );
		m_EncRemainCount = AhHelper.XEncInt( (int)petSkillData.RefValue4 );

		PetData petData = FileManager.findPetData( petId, petGrade );
		// When pet data is missing, the skill id, cooldown and count are already set; only the
		// icons and count label are skipped.
		if( petData == null )
		{
			Debug.LogError( "Not Found PetData: " + petId );
			return;
		}

		// The icon and its back share one sprite; the icon's fillAmount shows cooldown progress
		// over the back.
		UIAtlas uiAtlas = UIHelper.LoadAtlas( "UIs/__Basic/", petData.Atlas_SuperSkill, "BasicUI.unity3d" );
		m_Sprite.atlas = uiAtlas;
		m_Sprite.spriteName = petData.Icon_SuperSkill;
		m_Back.atlas = uiAtlas;
		m_Back.spriteName = petData.Icon_SuperSkill;

		m_LabelRemainCount.text = AhHelper.XDecToInt( m_EncRemainCount ).ToString();
	}

	// Use this for initialization
	void Start()
	{
		m_EffCoolTimeEnd.SetActive( false );
		m_Sprite.fillAmount = 1;
		m_EffShineEff.SetActive( false );
	}

	// Update is called once per frame
	void Update()
	{
		if( m_Hero == null || m_HeroCtrl == null )
		{
			if( ObjectManager.m_MyHero == null ) return;
			m_Hero = ObjectManager.m_MyHero.GetComponent<_BaseHero>();
			m_HeroCtrl = (_HeroCtrl)m_Hero.GetCtrl();
		}

		// The cooldown advances only while uses remain.
		if( AhHelper.XDecToInt( m_EncRemainCount ) > 0 )
		{
			UpdateCoolTime( Time.deltaTime );
		}
	}

	public void ResetCoolTime()
	{
		float curTime = AhHelper.DecToFloat( m_CurCoolTimeStr );
		if( curTime > 0f ) 
		{
			// Setting 0.01 rather than 0 keeps UpdateCoolTime in its counting branch, so the next
			// frame normally reaches zero there and plays the end effects and sound.
			m_CurCoolTimeStr = AhHelper.EncFloat( 0.01f );
		}
	}

	void UpdateCoolTime( float delta )
	{
		float coolTime = AhHelper.DecToFloat( m_CurCoolTimeStr );

		// The cooldown pauses while the hero is casting a pet skill. Reaching 0 plays the effects
		// once and stores 0. Otherwise the value is clamped to max, and the fill is 1 −
		// remaining/max; for example, 4 of 10 seconds left gives 0.6.
		if( coolTime > 0 )
		{
			// 영웅의 펫 스킬 시전 중엔 쿨타임 줄지 않음...
			if( m_Hero.IsPetSkillState() == false )
			{
				coolTime -= delta;
			}

			if( coolTime <= 0 )
			{
				m_EffCoolTimeEnd.SetActive( true );
				m_EffCoolTimeEnd.SendMessage( "Play" );

				m_EffShineEff.SetActive( true );

				coolTime = 0;
				m_Sprite.fillAmount = 1;

				SndManager.PlaySnd( 117 );
				m_CurCoolTimeStr = AhHelper.EncFloat( coolTime );
				return;
			}

			float maxTime = AhHelper.DecToFloat( m_CoolTimeMaxStr );
			if( coolTime > maxTime )
			{
				coolTime = maxTime;
			}

			float rate = coolTime / maxTime;
			m_Sprite.fillAmount = 1f - rate;
			m_CurCoolTimeStr = AhHelper.EncFloat( coolTime );
		}

		if( m_PetSkillId > 0 )
		{
			// isEnabled is fixed to true, so this block only re-enables the button whenever a
			// skill id is set.
			bool isEnabled = true;
			if( m_SkillBtn.isEnabled != isEnabled )
			{
				m_SkillBtn.isEnabled = isEnabled;
				if( isEnabled )
				{
					m_Sprite.color = m_SkillBtn.defaultColor;
				}
				else
				{
					m_Sprite.color = m_SkillBtn.disabledColor;
				}
			}
		}
	}

	/// <summary>
	/// Unlike IsPossibleTrigger, this does not resolve the hero itself and does not check item or
	/// skill states. Only a failed IsPossiblePetSkill shows a notice.
	/// </summary>
	public void OnPressBtn()
	{
		if( UIManager.m_bBtnBlock == true )
			return;

		if( m_Hero == null ||
			m_HeroCtrl == null ) return;

		if( m_HeroCtrl.IsAwake() == false ) return;
		
		if( m_Hero.IsPetSkillState() ) return;

		if( AhHelper.DecToFloat( m_CurCoolTimeStr ) > 0 ) return;
		if( AhHelper.XDecToInt( m_EncRemainCount ) <= 0 ) return;

		if( m_Hero.IsPossiblePetSkill() == false )
		{
			UIHelper.GameStateNotice( GameStateNoticeUI.NoticeT.BOTTOM, 96 );
			return;
		}

		m_HeroCtrl.OnUsePetActiveSkill( m_PetSlotId, m_PetSkillId );
		
		m_EffShineEff.SetActive( false );

		// 쿨타임을 초기화
		m_CurCoolTimeStr = m_CoolTimeMaxStr;

		int nCurResidueCount = AhHelper.XDecToInt( m_EncRemainCount );
		// At zero uses the icon takes the disabled colour, and Update stops advancing the
		// cooldown.
		nCurResidueCount -= 1;
		m_LabelRemainCount.text = nCurResidueCount.ToString();
		if(nCurResidueCount <= 0) {
			m_Sprite.color = m_SkillBtn.disabledColor;
		}
		m_EncRemainCount = AhHelper.XEncInt( nCurResidueCount );
	}
}
